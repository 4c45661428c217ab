/*
 * Serializable tax office lookup entry: an ID with a Code and Description.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class TaxOffice
    {

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }

    }
}
