/*
 * Data contract for a sale document with its type, device, payment, supplier, address, seller,
 * series and number, mail and print choices, notes, two emails and a list of Item lines.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    [DataContract]
    public class SaleInvoice
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Device { get; set; }
        [DataMember]
        public string Payment { get; set; }
        [DataMember]
        public string SupplierID { get; set; }
        [DataMember]
        public string AddressID { get; set; }
        /// <summary>
        /// Date and Time are separate strings, so their format and parsing are left to whoever
        /// fills and reads them.
        /// </summary>
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string Time { get; set; }
        [DataMember]
        public string SellerID { get; set; }
        [DataMember]
        public string SerID { get; set; }
        [DataMember]
        public string SerNumber { get; set; }
        /// <summary>
        /// isMail and isPrint are strings rather than bools, so their accepted values are set by
        /// the readers.
        /// </summary>
        [DataMember]
        public string isMail { get; set; }
        [DataMember]
        public string isPrint { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string Email1 { get; set; }
        [DataMember]
        public string Email2 { get; set; }
        /// <summary>
        /// Lines is null unless a list is assigned.
        /// </summary>
        [DataMember]
        public List<Item> Lines { get; set; }
    }
}
