/*
 * Mutable line record made of auto-properties: codes and identifiers as strings, quantities, price
 * and both discount values as float, plus a lot-tracking flag with its lot identifiers and an
 * Active flag.
 */
namespace AlnoRexUser.Entities
{
    public class Item
    {
        public string ID { get; set; }
        public string MBID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// float keeps only about seven significant digits, so large quantities or prices can round
        /// when stored here.
        /// </summary>
        public float Quantity { get; set; }

        public float PQuantity { get; set; }
        public float RQuantity { get; set; }
        public float Price { get; set; }
        public float Discount { get; set; }
        public float DiscountA { get; set; }

        public string Company { get; set; }
        public string CompanyItem { get; set; }

        public float QuantityB { get; set; }
        public float QuantitySpecial { get; set; }

        public float PreviousQuantity { get; set; }

        public bool isLotTracking { get; set; }

        public string LotID { get; set; }
        public string LotCode { get; set; }

        public bool Active { get; set; }

    }
}
