/*
 * Holds one commercial document as a serializable data contract. Header references are string IDs,
 * dates and times are strings, monetary discounts are decimals, and lines and surcharges are child
 * collections. Every property is a public auto-property marked as a data member, so the object
 * round-trips through DataContractSerializer and has no logic of its own. No constructor is
 * declared, so both lists stay null until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class ComInvoice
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
        public string ShippingMethodID { get; set; }

        [DataMember]
        public string TransportPurposeID { get; set; }

        [DataMember]
        public string CustomerID { get; set; }

        [DataMember]
        public string AddressID { get; set; }

        [DataMember]
        public string SupplierID { get; set; }

        [DataMember]
        public string SupAddressID { get; set; }

        /// <summary>
        /// Date, ExecutionDate, Time and Date0 are plain strings, so no format is checked here.
        /// Whatever text a caller puts in is serialized as is.
        /// </summary>
        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string ExecutionDate { get; set; }

        [DataMember]
        public string Time { get; set; }

        [DataMember]
        public string SellerID { get; set; }

        [DataMember]
        public string SerID { get; set; }

        [DataMember]
        public string SerNumber { get; set; }

        [DataMember]
        public string Date0 { get; set; }

        [DataMember]
        public string String0 { get; set; }

        [DataMember]
        public string String1 { get; set; }

        [DataMember]
        public string String2 { get; set; }

        /// <summary>
        /// isMail and isPrint are strings, unlike bool0 to bool5 further down, so whoever fills
        /// them decides which values they accept.
        /// </summary>
        [DataMember]
        public string isMail { get; set; }

        [DataMember]
        public string isPrint { get; set; }

        [DataMember]
        public string Notes { get; set; }

        /// <summary>
        /// Discount and DiscountPercentage are independent decimals. Nothing here derives one from
        /// the other or keeps them consistent, so a caller must set both.
        /// </summary>
        [DataMember]
        public decimal Discount { get; set; }

        [DataMember]
        public decimal DiscountPercentage { get; set; }

        [DataMember]
        public string Email1 { get; set; }

        [DataMember]
        public string Email2 { get; set; }


        /// <summary>
        /// This list is null unless it is assigned, so readers should check it before iterating.
        /// The same holds for SurCharges.
        /// </summary>
        [DataMember]
        public List<Item> Lines { get; set; }

        [DataMember]
        public string Number0 { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Number1 { get; set; }

        [DataMember]
        public string Number2 { get; set; }

        [DataMember]
        public string WarID { get; set; }

        [DataMember]
        public int Source { get; set; }

        [DataMember]
        public string SummaryReportID { get; set; }

        [DataMember]
        public List<SurCharge> SurCharges { get; set; }

        [DataMember]
        public bool bool0 { get; set; }

        [DataMember]
        public bool bool1 { get; set; }

        [DataMember]
        public bool bool2 { get; set; }

        [DataMember]
        public bool bool3 { get; set; }

        [DataMember]
        public bool bool4 { get; set; }

        [DataMember]
        public bool bool5 { get; set; }

        [DataMember]
        public string FInvoiceID { get; set; }

        [DataMember]
        public string IsCanceled { get; set; }

        [DataMember]
        public string CanceledID { get; set; }
    }
}
