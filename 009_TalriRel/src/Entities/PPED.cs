/*
 * Serializable data contract for a PPED record that points to a header and an attribute through
 * nested objects holding only an ID, and carries value limits, a default value, a position and
 * mandatory and active flags.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class PPED
    {
        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// The nested contracts hold just an ID, so the serialized form nests an object with one ID
        /// member; myPPEH and myAttribute stay null until assigned.
        /// </summary>
        [DataContract]
        public class MyPPEH
        {
            [DataMember]
            public string ID { get; set; }

        }
        [DataMember]
        public MyPPEH myPPEH { get; set; }

        [DataContract]
        public class MyAttribute
        {
            [DataMember]
            public string ID { get; set; }

        }
        [DataMember]
        public MyAttribute myAttribute { get; set; }

        /// <summary>
        /// MinValue, MaxValue, Header_Details and LineIndex are non-nullable ints, so an unset
        /// value reads as 0 rather than missing.
        /// </summary>
        [DataMember]
        public int MinValue { get; set; }
        [DataMember]
        public int MaxValue { get; set; }
        [DataMember]
        public bool isMandatory { get; set; }
        [DataMember]
        public string DefaultValue { get; set; }
        [DataMember]
        public int Header_Details { get; set; }
        [DataMember]
        public int LineIndex { get; set; }
        [DataMember]
        public bool Active { get; set; }

    }
}
