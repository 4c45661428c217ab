/*
 * Data contract for a profession entry holding an identifier, a code and a description.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class Profession
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }

    }
}
