/*
 * Serializable financial document made of a header and a list of lines. Header values are mostly
 * strings, including the date, the time and the mail and print flags, while Total is a double.
 * Each FinInvoiceLine carries its own InvoiceID, company, bank, date, number and value fields,
 * plus an integer type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class FinInvoice
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Device { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string SerID { get; set; }

        [DataMember]
        public string SerNumber { get; set; }

        [DataMember]
        public string Payment { get; set; }

        [DataMember]
        public string ActiveCompanyID { get; set; }

        [DataMember]
        public string CustomerID { get; set; }

        [DataMember]
        public string AddressID { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string Time { get; set; }

        [DataMember]
        public string SellerID { get; set; }

        [DataMember]
        public string isMail { get; set; }

        [DataMember]
        public string isPrint { get; set; }

        [DataMember]
        public string Notes { get; set; }

        /// <summary>
        /// Total is stored as given. Nothing here sums the lines' Value strings into it, so the two
        /// can disagree unless the caller keeps them aligned.
        /// </summary>
        [DataMember]
        public double Total { get; set; }

        [DataMember]
        public List<FinInvoiceLine> Lines { get; set; }
    }

    [DataContract]
    public class FinInvoiceLine
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string InvoiceID { get; set; }

        [DataMember]
        public string CompanyID { get; set; }

        [DataMember]
        public string BankID { get; set; }

        [DataMember]
        public string ExDate { get; set; }

        [DataMember]
        public string Number { get; set; }

        /// <summary>
        /// Value is text, so the caller must parse it before doing any arithmetic.
        /// </summary>
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public int Type { get; set; }
    }
}
