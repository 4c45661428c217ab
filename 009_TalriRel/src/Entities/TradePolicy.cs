/*
 * Serializable price rule that links an item, a customer and a VAT, each held as an ID-only nested
 * object, to a Price and DiscountPercentage. The constructor stores the numbers as given and
 * creates a reference only for a non-blank ID. Nothing here computes a final price from these
 * values.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class TradePolicy
    {
        public TradePolicy() { }

        /// <summary>
        /// Price and DiscountPercentage are floats stored unchanged; no range check keeps the
        /// percentage between 0 and 100.
        /// </summary>
        public TradePolicy(string ID,
            string ItemID,
            string CusID,
            string VATID,
            float Price,
            float DiscountPercentage)
        {
            this.ID = ID;
            this.Price = Price;
            this.DiscountPercentage = DiscountPercentage;
            // A null, empty or whitespace ItemID leaves myItem null. Any other value is kept
            // unchanged as its ID.
            if (!string.IsNullOrWhiteSpace(ItemID))
            {
                myItem = new MyItem();
                myItem.ID = ItemID;
            }
            else
            {
                myItem = null;
            }
            // myCustomer is only ever assigned inside this if, so a blank CusID leaves it at its
            // default null.
            if (!string.IsNullOrWhiteSpace(CusID))
            {
                myCustomer = new MyCustomer();
                myCustomer.ID = CusID;
            }
            else
            {
                myVAT = null;
            }
            if (!string.IsNullOrWhiteSpace(VATID))
            {
                myVAT = new MyVAT();
                myVAT.ID = VATID;
            }
            else
            {
                myVAT = null;
            }
        }

        [DataContract]
        public class MyVAT
        {
            [DataMember]
            public string ID { get; set; }
        }


        [DataContract]
        public class MyCustomer
        {
            [DataMember]
            public string ID { get; set; }

        }

        [DataContract]
        public class MyItem
        {
            [DataMember]
            public string ID { get; set; }

        }

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public MyVAT myVAT { get; set; }
        [DataMember]
        public MyCustomer myCustomer { get; set; }
        [DataMember]
        public MyItem myItem { get; set; }
        [DataMember]
        public float Price { get; set; }
        [DataMember]
        public float DiscountPercentage { get; set; }
    }
}
