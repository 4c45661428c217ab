/*
 * Leaf entry of a plan tab, linked to its QuickPlanD by QuickPlanDID, placed by ItemIndex and
 * holding a StoID string.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class QuickPlanDD 
    {
        #region Properties

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public int ItemIndex { get; set; }
        [DataMember]
        public string QuickPlanDID { get; set; }
        [DataMember]
        public string StoID { get; set; }
        [DataMember]
        public bool IsActive { get; set; }

        #endregion
    }
}
