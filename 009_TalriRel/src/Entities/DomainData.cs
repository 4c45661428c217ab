/*
 * Serializable domain lookup entry with a type, an owning domain ID and a description. It also
 * holds an image both as a string and as a byte array, and neither is derived from the other here.
 */
using System;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class DomainData
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string DomainID { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public byte[] ImageArray { get; set; }
    }
}
