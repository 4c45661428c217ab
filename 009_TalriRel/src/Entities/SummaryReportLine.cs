/*
 * Serializable line of a summary report. mySummaryReportID points back to its header's ID.
 * Quantities, price and discounts are doubles here, while the header uses decimal.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    public class SummaryReportLine
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string MBID { get; set; }
        [DataMember]
        public string mySummaryReportID { get; set; }
        [DataMember]
        public string ItemID { get; set; }
        [DataMember]
        public double Quantity { get; set; }
        [DataMember]
        public double QuantityB { get; set; }
        [DataMember]
        public double Price { get; set; }
        [DataMember]
        public double Discount { get; set; }
        [DataMember]
        public double DiscountA { get; set; }
        [DataMember]
        public double PQuantity { get; set; }
        [DataMember]
        public double RQuantity { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// Every member is a string or a double, so this shallow copy can be changed without
        /// affecting the original.
        /// </summary>
        public SummaryReportLine Copy()
        {
            return (SummaryReportLine)this.MemberwiseClone();
        }
    }
}
