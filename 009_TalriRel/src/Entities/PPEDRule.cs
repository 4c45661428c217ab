/*
 * Data contract for a rule tied to a PPED entry by the ID in myPPED, pairing a value string with a
 * rejection flag, warning text and an active flag.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class PPEDRule
    {
        [DataMember]
        public string ID { get; set; }
        /// <summary>
        /// Carries only an ID, not the full PPED record; myPPED is null unless set.
        /// </summary>
        [DataContract]
        public class MyPPED
        {
            [DataMember]
            public string ID { get; set; }

        }
        [DataMember]
        public MyPPED myPPED { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public bool Rejected { get; set; }
        [DataMember]
        public string WarningMessage { get; set; }
        [DataMember]
        public bool Active { get; set; }

    }
}
