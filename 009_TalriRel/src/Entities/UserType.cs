/*
 * Serializable ID and Description pair, used as User.usertype.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class UserType
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
