/*
 * Serializable supplier record with identity, tax details, a profession and contact fields. The
 * constructor fills the core values and wraps the tax office and profession IDs in nested ID-only
 * objects. A blank ID gives a null reference. The address and contact members are not among the
 * constructor's parameters and stay null until set separately.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class Supplier
    {
        /// <summary>
        /// Leaves every member at its default (null or 0).
        /// </summary>
        public Supplier() { }

        /// <summary>
        /// Code, Name, TIN, Notes and Profession are copied as given, even when blank. Only
        /// TaxOfficeID and ProfessionID get the blank-to-null rule. AddressID through ElectrPayCode
        /// are not set here.
        /// </summary>
        public Supplier(string ID,
            string Code,
            string Name,
            string TIN,
            string TaxOfficeID,
            byte TaxLevel,
            string Notes,
            string Profession,
            string ProfessionID)
        {
            this.ID = ID;
            this.Code = Code;
            this.Name = Name;
            this.TIN = TIN;
            // An ID that is null, empty or whitespace gives a null myTaxOffice. For example, "7"
            // gives a MyTaxOffice with ID "7", while "" gives null.
            if (!string.IsNullOrWhiteSpace(TaxOfficeID))
            {
                myTaxOffice = new MyTaxOffice();
                myTaxOffice.ID = TaxOfficeID;
            }
            else
            {
                myTaxOffice = null; ;
            }
            if (!string.IsNullOrWhiteSpace(ProfessionID))
            {
                myProfession = new MyProfession();
                myProfession.ID = ProfessionID;
            }
            else
            {
                myProfession = null;
            }
            this.TaxLevel = TaxLevel;
            this.Notes = Notes;
            // The Profession text and the myProfession reference are stored independently, so they
            // can differ or one can be set without the other.
            this.Profession = Profession;

        }

        [DataContract]
        public class MyTaxOffice
        {
            [DataMember]
            public string ID { get; set; }
        }

        [DataContract]
        public class MyProfession
        {
            [DataMember]
            public string ID { get; set; }
        }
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
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string Profession { get; set; }
        [DataMember]
        public MyProfession myProfession { get; set; }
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
        /// <summary>
        /// Being a byte, TaxLevel ranges from 0 to 255; it defaults to 0 when unset.
        /// </summary>
        [DataMember]
        public byte TaxLevel { get; set; }
    }
}
