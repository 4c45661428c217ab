/*
 * Top of a three-level plan: a QuickPlan holds QuickPlanD tabs, each holding QuickPlanDD entries.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class QuickPlan
    {
       
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string CreatedUsername { get; set; }
        [DataMember]
        public string UpdatedUsername { get; set; }
        /// <summary>
        /// Null until assigned; ObservableCollection raises change events as tabs are added or
        /// removed.
        /// </summary>
        [DataMember]
        public ObservableCollection<QuickPlanD> QuickPlanDs { get; set; }
    }
}
