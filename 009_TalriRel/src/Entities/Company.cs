/*
 * Defines two serializable company records. Company keeps its members protected, so outside code
 * can fill them only through the four-argument constructor or through deserialization, because
 * DataContractSerializer reads and writes data members whatever their visibility. CompanySite
 * mixes public and private members. It wraps its company and country references in nested classes
 * that each carry only an ID, so the serialized form nests those IDs as objects.
 */
using System;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class Company
    {
        [DataMember]
        protected string ID { get; set; }

        [DataMember]
        protected string Code { get; set; }

        [DataMember]
        protected string Description { get; set; }
        /// <summary>
        /// Neither constructor sets this member, so it stays 0 unless a deserialized payload
        /// supplies it.
        /// </summary>
        [DataMember]
        protected byte InAppID { get; set; }

        [DataMember]
        protected string TIN { get; set; }

        public Company()
        {
        }

        public Company(String ID, String Code, String Description, String TIN)
        {
            this.ID = ID;
            this.Code = Code;
            this.Description = Description;
            this.TIN = TIN;
        }
    }


    [DataContract]
    public class CompanySite
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ServiceSite { get; set; }

        [DataMember]
        public MyCompany myCompany { get; set; }

        [DataMember]
        public bool isMain { get; set; }

        /// <summary>
        /// Street through PostalCode are private. After construction they change only through
        /// deserialization, and code outside the class can neither read nor set them.
        /// </summary>
        [DataMember]
        private string Street { get; set; }

        [DataMember]
        private string Number { get; set; }

        [DataMember]
        private string City { get; set; }

        [DataMember]
        private string Phone { get; set; }

        [DataMember]
        private string Email { get; set; }

        [DataMember]
        private bool Active { get; set; }

        [DataMember]
        private string BranchNumber { get; set; }

        [DataMember]
        private string PostalCode { get; set; }

        [DataContract]
        public class MyCompany
        {
            [DataMember]
            public string ID { get; set; }
        }

        [DataMember]
        public MyCountry myCountry { get; set; }

        [DataContract]
        public class MyCountry
        {
            [DataMember]
            public string ID { get; set; }

        }


        public CompanySite()
        {
        }

        /// <summary>
        /// myCompany is always created, even when myCompanyID is null or blank. myCountry is
        /// created only for a non-blank CountryID: "5" gives myCountry.ID "5", while "" or "   "
        /// leaves myCountry null.
        /// </summary>
        public CompanySite(string ID, string Code, string Description, string myCompanyID, bool isMain, string ServiceSite, string Street, string Number, string City, string Phone, string Email, bool Active, string BranchNumber, string PostalCode, string CountryID)
        {
            myCompany = new MyCompany();
            myCompany.ID = myCompanyID;
            this.ID = ID;
            this.Code = Code;
            this.Description = Description;
            this.isMain = isMain;
            this.ServiceSite = ServiceSite;
            this.Street = Street;
            this.Number = Number;
            this.City = City;
            this.Phone = Phone;
            this.Email = Email;
            this.Active = Active;
            this.BranchNumber = BranchNumber;
            this.PostalCode = PostalCode;
            if (!String.IsNullOrWhiteSpace(CountryID))
            {
                myCountry = new MyCountry();
                myCountry.ID = CountryID;
            }
            else
            {
                myCountry = null;
            }
            

        }
    }
}
