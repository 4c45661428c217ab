/*
 * One tab of a QuickPlan, tied back by QuickPlanID and placed by TabIndex, with its own collection
 * of QuickPlanDD entries.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class QuickPlanD 
    {
        #region Properties

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string QuickPlanID { get; set; }
        [DataMember]
        public int TabIndex { get; set; }
        [DataMember]
        public string TabTitle { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// Stays null until assigned, as QuickPlan.QuickPlanDs does.
        /// </summary>
        [DataMember]
        public ObservableCollection<QuickPlanDD> QuickPlanDDs { get; set; }

        #endregion
    }
}
