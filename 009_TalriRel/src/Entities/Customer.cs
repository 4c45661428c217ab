/*
 * Serializable customer record with identity, tax, balance and address fields. Nested classes wrap
 * the tax office, user and profession references as objects that hold only an ID. The full
 * constructor fills the identity, tax, balance and flag fields, and it builds each wrapper only
 * when its ID is non-blank, leaving it null otherwise. The constructor does not touch the address
 * properties or the Addresses list, so they stay null until set separately.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class Customer
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string TIN { get; set; }

        [DataMember]
        public MyTaxOffice myTaxOffice { get; set; }

        [DataContract]
        public class MyTaxOffice
        {
            [DataMember]
            public string ID { get; set; }
        }


        [DataMember]
        public string Notes { get; set; }

        /// <summary>
        /// Profession is free text and is separate from myProfession, which carries only an ID. The
        /// constructor sets the two from different arguments and does not reconcile them.
        /// </summary>
        [DataMember]
        public string Profession { get; set; }

        [DataMember]
        public MyUser myUser { get; set; }

        [DataContract]
        public class MyProfession
        {
            [DataMember]
            public string ID { get; set; }
        }

        [DataMember]
        public MyProfession myProfession { get; set; }

        /// <summary>
        /// Discount, Debit, Credit and Balance are floats, unlike the decimals used on invoices.
        /// The constructor stores Balance as given and does not compute it from Debit and Credit.
        /// </summary>
        [DataMember]
        public float Discount { get; set; }

        [DataMember]
        public string AddressID { get; set; }

        [DataMember]
        public string AddressDescription { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string AddressCode { get; set; }

        [DataMember]
        public string StreetNumber { get; set; }

        [DataMember]
        public string BranchNumber { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string CityID { get; set; }

        [DataMember]
        public string PostalCode { get; set; }

        [DataMember]
        public string Phone1 { get; set; }

        [DataMember]
        public string Phone2 { get; set; }

        [DataMember]
        public string Mobile { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string ElectrPayCode { get; set; }

        [DataMember]
        public float Debit { get; set; }

        [DataMember]
        public float Credit { get; set; }

        [DataMember]
        public float Balance { get; set; }

        [DataMember]
        public byte TaxLevel { get; set; }

        [DataMember]
        public bool isMember { get; set; }

        /// <summary>
        /// This list is null after either constructor, so a caller must assign it before adding
        /// addresses.
        /// </summary>
        [DataMember]
        public List<Address> Addresses { get; set; }

        [DataMember]
        public string Operator { get; set; }

        [DataMember]
        public bool BlockTimologisi { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataContract]
        public class MyUser
        {
            [DataMember]
            public string ID { get; set; }
        }


        public Customer()
        {
        }

        public Customer(string ID, string Code, bool isMember, string Name, string TIN, string TaxOfficeID, byte TaxLevel, string Notes, string Profession, string UserID, string ProfessionID, 
            float Discount, float Debit, float Credit, float Balance, bool BlockTimologisi, bool Active)
        {
            this.ID = ID;
            this.Code = Code;
            this.isMember = isMember;
            this.Name = Name;
            this.TIN = TIN;
            // The three wrappers follow the same rule. IsNullOrWhiteSpace treats null, "" and "  "
            // alike, and any of them yields a null reference, while "12" yields a wrapper with ID
            // "12". Serialized consumers therefore see either a nested object or null, never an
            // object with an empty ID.
            if (!String.IsNullOrWhiteSpace(TaxOfficeID))
            {
                myTaxOffice = new MyTaxOffice() { ID = TaxOfficeID};
            }
            else
            {
                myTaxOffice = null;
            }
            if (!String.IsNullOrWhiteSpace(UserID))
            {
                myUser = new MyUser() { ID = UserID };
            }
            else
            {
                myUser = null;
            }
            if (!String.IsNullOrWhiteSpace(ProfessionID))
            {
                myProfession = new MyProfession() { ID = ProfessionID };
            }
            else
            {
                myProfession = null;
            }
            this.TaxLevel = TaxLevel;
            this.Notes = Notes;
            this.Discount = Discount;
            this.Profession = Profession;
            this.Debit = Debit;
            this.Credit = Credit;
            this.Balance = Balance;
            this.Active = Active;
            this.BlockTimologisi = BlockTimologisi;
        }
    }
}
