/*
 * Data contract bundling identity, tax, profession, user, address, contact and balance fields plus
 * an address list, usable as a set of search criteria. Related records appear as nested contracts
 * holding only an ID, and Operator carries one extra string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    [DataContract]
    public class SearchParams 
    {
        [DataMember]
        public string ID { get; set; }
        /// <summary>
        /// Nested contract with only an ID; myTaxOffice is null unless assigned, so readers must
        /// null-check before reading its ID.
        /// </summary>
        [DataContract]
        public class MyTaxOffice
        {
            [DataMember]
            public string ID { get; set; }
        }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string TIN { get; set; }
        [DataMember]
        public MyTaxOffice myTaxOffice { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// Profession is a plain string while myProfession carries an ID, so both forms can travel
        /// side by side.
        /// </summary>
        [DataMember]
        public string Profession { get; set; }
        [DataContract]
        public class MyUser
        {
            [DataMember]
            public string ID { get; set; }
        }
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
        /// Discount, Debit, Credit and Balance are float values that default to 0 when absent;
        /// Balance is stored, not computed from Debit and Credit.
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
        /// <summary>
        /// TaxLevel is a byte, so it holds only 0 to 255.
        /// </summary>
        [DataMember]
        public byte TaxLevel { get; set; }
        [DataMember]
        public bool isMember { get; set; }
        /// <summary>
        /// Addresses is null until a list is assigned.
        /// </summary>
        [DataMember]
        public List<Address> Addresses { get; set; }

        /// <summary>
        /// Operator is a free string whose meaning is left to whoever reads it.
        /// </summary>
        [DataMember]
        public string Operator { get; set; }

    }
}
