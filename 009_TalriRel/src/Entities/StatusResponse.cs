/*
 * Result object that pairs a numeric Status with Description and Message text and an AllowEdit
 * flag.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    public class StatusResponse
    {
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool AllowEdit { get; set; }
    }
}
