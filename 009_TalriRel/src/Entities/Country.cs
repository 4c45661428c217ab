/*
 * Serializable lookup record for a country, carrying an ID, a code and a description, with no
 * behavior.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class Country
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        
    }
}
