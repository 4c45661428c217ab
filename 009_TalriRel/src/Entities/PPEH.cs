/*
 * Data contract for a PPEH record: identifier, code, description, notes and an active flag, each
 * serialized as a member.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class PPEH
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public bool Active { get; set; }

    }
}
