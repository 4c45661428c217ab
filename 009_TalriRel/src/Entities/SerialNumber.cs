/*
 * Serial number record linked to an item through the nested MyItem holding only an ID, with code,
 * alternative code, production and expiration dates as strings and an active flag.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    public class SerialNumber
    {

        [DataMember]
        public string ID { get; set; }
        [DataContract]
        public class MyItem
        {
            [DataMember]
            public string ID { get; set; }

        }
        [DataMember]
        public MyItem myItem { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string AlterCode { get; set; }
        [DataMember]
        public string ProductionDate { get; set; }
        [DataMember]
        public string ExpirationDate { get; set; }
        [DataMember]
        public bool Active { get; set; }
    }
}
