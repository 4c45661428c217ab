/*
 * Internal data contract for a quality resource with a long ID, code, description, notes, active
 * flag and color text.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    class QualityResource
    {
        [DataMember]
        public long ID{ get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public string Color { get; set; }
    }
}
