/*
 * Serializable surcharge definition: a code, description and method, a VAT reference held as an
 * ID-only nested object, a decimal Value, and classification codes. Nothing here computes or
 * interprets Value or Method.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class SurCharge
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Method { get; set; }
        [DataMember]
        public MyVAT myVAT { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public string AADECODE { get; set; }
        [DataMember]
        public string AADECLASSIFICATION { get; set; }
        [DataMember]
        public string StoID { get; set; }

        /// <summary>
        /// A separate type from ShortItem.MyVAT and TradePolicy.MyVAT, although all three hold only
        /// an ID, so values are not assignable between them.
        /// </summary>
        public class MyVAT
        {
            [DataMember]
            public string ID { get; set; }
        }
    }
}
