/*
 * Data holders for one line of a WMSInvoice (Item, the element type of WMSInvoice.Lines) plus the
 * item and shelf details a line can point to. Quantities, prices and balances are float, unlike
 * the decimal fields of Sistatiko and WMSInvoice.
 */
using System.Collections.Generic;
using AlnoRexWMS.Entities;
using System.Data.SqlClient;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Entities
{
    public partial class Item
    {
        public string ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// float keeps about seven significant digits, so a value such as 1234567.8 is stored only
        /// approximately, as 1234567.75.
        /// </summary>
        public float Balance { get; set; }
        public string UniName { get; set; }
        public string UniName2 { get; set; }
        public float Quantity { get; set; }
        public float PQuantity { get; set; }
        public float PreviousQuantity { get; set; }
        public float Price { get; set; }
        public float Discount { get; set; }
        public float DiscountA { get; set; }
        public string Company { get; set; }
        public string CompanyItem { get; set; }
        public float QuantityB { get; set; }
        public float PQuantityB { get; set; }
        public float PreviousQuantityB { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string PickingWDODID { get; set; }
        public string PARENTDODID { get; set; }
        public bool Active { get; set; }
        public string WSTOID { get; set; }
        public string WSTOID2 { get; set; }
        public float Difference { get; set; }
        /// <summary>
        /// These references are shared between an Item and its Copy rather than duplicated.
        /// </summary>
        public MyItem myItem { get; set; }
        public MyShelf myShelf { get; set; }
        public MyShelf myShelf2 { get; set; } 
        public bool isLotTracking { get; set; }
        public string PPEHID { get; set; }
        public string LotID { get; set; }
        public string LotCode { get; set; }
        public bool isSNTracking { get; set; }
        public string SNID { get; set; }
        public string SNCode { get; set; }
        public string SetItemID { get; set; }//setitem ID
        public string SetCode { get; set; }//setitem code
        public string SetNotes { get; set; }//setitem Description
        public string String0 { get; set; }//extra fields..
        public string String1 { get; set; }
        public string String2 { get; set; }
        public decimal Number0 { get; set; }
        public decimal Number1 { get; set; }
        public decimal Number2 { get; set; }
        public string Date0 { get; set; }
        public string Date1 { get; set; }
        public string Date2 { get; set; }
        public bool? bool0 { get; set; }
        public bool? bool1 { get; set; }
        public bool? bool2 { get; set; }
        public int LOCKUSERCOUNT { get; set; }
        public string ItemNature { get; set; }
        public bool ISREJECTED { get; set; } //For Quality Check
        /// <summary>
        /// Stays null until assigned; nothing here creates the list.
        /// </summary>
        public List<QualityInvoiceLine> QualityCheckLines { get; set; }

        /// <summary>
        /// Shallow copy: value fields and string references are copied, while myItem, myShelf,
        /// myShelf2 and QualityCheckLines still point at the same objects, so editing them through
        /// the copy changes the original too. Fields declared in other parts of this partial class
        /// are copied the same way.
        /// </summary>
        public Item Copy()
        {
            return (Item)this.MemberwiseClone();
        }

    }

    /// <summary>
    /// Per-item price, discount and company details, referenced from Item.myItem.
    /// </summary>
    public class MyItem
    {
        public string ID { get; set; }
        public float Price { get; set; }
        public float Discount { get; set; }
        public string Company { get; set; }
        public string CompanyItem { get; set; }
    }

    /// <summary>
    /// Shelf location with its code and pallet ID, referenced from Item.myShelf and Item.myShelf2.
    /// </summary>
    public class MyShelf
    {
        public string ID { get; set; }
        public string Code { get; set; }
        public string PalletID { get; set; }
    }
}
