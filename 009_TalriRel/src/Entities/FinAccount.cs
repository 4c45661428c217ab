/*
 * Internal serializable account record with an ID, a code, a description and an integer type whose
 * values are not interpreted here.
 */
using System;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    internal class FinAccount
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int Type { get; set; }
    }
}
