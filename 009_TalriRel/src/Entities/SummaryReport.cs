/*
 * Serializable header of a summary report with its Lines. All dates are held as strings and the
 * totals as decimals. String0–2, Number0–2, Date0–2 and bool0–2 are numbered general-purpose slots
 * with no meaning fixed here. Copy gives a shallow duplicate, so the copy and the original share
 * one Lines list until one of them is given a new list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class SummaryReport
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string MobID { get; set; }
        [DataMember]
        public string WarehouseID { get; set; }
        /// <summary>
        /// CDate, SummaryDate, BDate and Date0–2 are strings, so ordering or comparing them depends
        /// on the format the caller writes.
        /// </summary>
        [DataMember]
        public string CDate { get; set; }
        [DataMember]
        public string SummaryDate { get; set; }
        [DataMember]
        public string BDate { get; set; }
        [DataMember]
        public string SerID { get; set; }
        [DataMember]
        public string SerNumber { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public decimal TotalValue { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string String0 { get; set; }
        [DataMember]
        public string String1 { get; set; }
        [DataMember]
        public string String2 { get; set; }
        [DataMember]
        public decimal Number0 { get; set; }
        [DataMember]
        public decimal Number1 { get; set; }
        [DataMember]
        public decimal Number2 { get; set; }
        [DataMember]
        public string Date0 { get; set; }
        [DataMember]
        public string Date1 { get; set; }
        [DataMember]
        public string Date2 { get; set; }
        [DataMember]
        public bool bool0 { get; set; }
        [DataMember]
        public bool bool1 { get; set; }
        [DataMember]
        public bool bool2 { get; set; }
        [DataMember]
        public bool hasBeenOpened { get; set; }
        [DataMember]
        public string CreatedUsername { get; set; }
        [DataMember]
        public string UpdatedUsername { get; set; }
        [DataMember]
        public string BOCODE { get; set; }
        [DataMember]
        public List<SummaryReportLine> Lines { get; set; }
        /// <summary>
        /// MemberwiseClone copies each member value. Strings and decimals behave independently
        /// afterwards, but Lines points to the same list object. For example, adding a line to
        /// copy.Lines also adds it to the original's Lines.
        /// </summary>
        public SummaryReport Copy()
        {
            return (SummaryReport)this.MemberwiseClone();
        }
    }
}
