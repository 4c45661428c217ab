/*
 * Serializable record that links a customer, an address and a stock reference with a quantity, all
 * held as strings, so the quantity is not parsed or checked here. The only constructor requires
 * all five values.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class Deals
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string CUSID { get; set; }

        [DataMember]
        public string ADRID { get; set; }

        [DataMember]
        public string STOID { get; set; }

        [DataMember]
        public string QUANTITY { get; set; }

        public Deals(string ID, string CUSID, string ADRID, string STOID, string QUANTITY)
        {
            this.ID = ID;
            this.CUSID = CUSID;
            this.ADRID = ADRID;
            this.STOID = STOID;
            this.QUANTITY = QUANTITY;
        }
    }
}
