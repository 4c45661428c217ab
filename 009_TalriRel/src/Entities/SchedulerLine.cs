/*
 * Data contract for one scheduler entry: start and end dates, create and update stamps and users,
 * deleted and completed flags, duration, overtime, status, quantity, customer, product and stock
 * source.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    [DataContract]
    public class SchedulerLine
    {
        /// <summary>
        /// IDs here are longs, unlike the string IDs used by most other contracts in this
        /// namespace.
        /// </summary>
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public long PsQualityID { get; set; }
        /// <summary>
        /// All four dates are strings, so no DateTime parsing happens during serialization.
        /// </summary>
        [DataMember]
        public string StartDate { get; set; }  
        [DataMember]
        public string EndDate { get; set; }  
        [DataMember]
        public string Cdate { get; set; }  
        [DataMember]
        public string Udate { get; set; }  
        [DataMember]
        public string CreateUsername { get; set; }  
        /// <summary>
        /// Deleted is a flag on the record, so a deleted line can still be serialized and sent.
        /// </summary>
        [DataMember]
        public bool Deleted { get; set; }  
        [DataMember]
        public bool Completed { get; set; }  
        /// <summary>
        /// Duration and OverTime are decimals defaulting to 0; this class does not fix their units.
        /// </summary>
        [DataMember]
        public decimal Duration { get; set; }
        [DataMember] 
        public string UpdateUsername { get; set; }  
        [DataMember]
        public long DODID { get; set; }
        [DataMember]
        public long Status { get; set; }  
        [DataMember]
        public decimal Quantity { get; set; }  
        [DataMember]
        public string CusCode { get; set; }  
        [DataMember]
        public string CusName { get; set; }  
        [DataMember]
        public string Notes { get; set; }  
        [DataMember]
        public string Subject { get; set; }  
        [DataMember]
        public long ProductID { get; set; }
        [DataMember]
        public bool IsFromStock { get; set; }
        [DataMember]
        public decimal OverTime { get; set; }
    }
}
