/*
 * Serializable transport purpose lookup entry: an ID, Code, Description, an AADECODE and an Active
 * flag. The constructor copies all five values as given, without blank checks.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class TransportPurpose
    {
        /// <summary>
        /// Leaves every member at its default (null or false).
        /// </summary>
        public TransportPurpose() { }

        public TransportPurpose(string ID,
            string Code,
            string Description,
            string AADECODE,
            bool Active)
        {
            this.ID = ID;
            this.Code = Code;
            this.Description = Description;
            this.AADECODE = AADECODE;
            this.Active = Active;
        }

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string AADECODE { get; set; }
        [DataMember]
        public bool Active { get; set; }
    }
}
