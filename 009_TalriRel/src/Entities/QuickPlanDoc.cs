/*
 * Document header from a device: user, date and time as strings, notes and an observable
 * collection of QuickPlanLine rows.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class QuickPlanDoc 
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string DeviceID { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string Time { get; set; }
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// Lines is null on a new instance until a collection is assigned, so an empty document
        /// needs one set explicitly.
        /// </summary>
        [DataMember]
        public ObservableCollection<QuickPlanLine> Lines { get; set; }
    }
}
