/*
 * One quantity line of a QuickPlanDoc, keyed to an item, a plan and a plan item by string IDs,
 * with the tab and item positions copied in.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class QuickPlanLine
    {
        #region Integers
        /// <summary>
        /// Despite the region label, these IDs are strings, not integers.
        /// </summary>
        [DataMember]
        public string ItemID { get; set; }
        [DataMember]
        public string QuickPlanID { get; set; }
        [DataMember]
        public string QuickPlanItemID { get; set; }
        #endregion

        #region Doubles
        /// <summary>
        /// Quantity is a decimal, despite its region label, and defaults to 0.
        /// </summary>
        [DataMember]
        public decimal Quantity { get; set; }
        #endregion

        #region Other Properties
        [DataMember]
        public string TabTitle { get; set; }
        [DataMember]
        public int TabIndex { get; set; }
        [DataMember]
        public int ItemIndex { get; set; }

        #endregion
    }
}
