/*
 * Holds one alternative code for an item, with the item ID and code, the AlterMUCode and
 * AlterCodeTypeCode strings and a decimal quantity.
 */
namespace TalriRel.Entities
{
    public class PylonAlterCode
    {
        public string ItemAlterCode { get; set; }

        public string ItemID { get; set; }

        public string ItemCode { get; set; }

        public string AlterMUCode { get; set; }

        public string AlterCodeTypeCode { get; set; }

        public decimal AQuantity { get; set; }
        
    }
}
