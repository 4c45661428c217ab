/*
 * Plain data classes for warehouse records: items with their shelf, lot, serial-number, set and
 * quality-check details, item sets with their component lines, users with their type, and simple
 * ID/description models. They only hold values; apart from Item.Copy they have no behaviour, so
 * any agreement between related fields, such as an ID and the object it names, is up to the code
 * that fills them.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AlnoRexWMS.Entities
{
    public class ItemSet
    {
        public string SETID { get; set; }
        public string SETCODE { get; set; }

        public string SETNOTES { get; set; }
        public int MaxBalance { get; set; }
        public int FinalBalance { get; set; }
        public Boolean FullSet  { get; set; }
        /// <summary>
        /// ObservableCollection raises change notifications when lines are added or removed, so
        /// bound views follow those changes. Assigning a whole new collection through this setter
        /// raises nothing, because ItemSet does not implement property-change notification.
        /// </summary>
        public ObservableCollection<Sistatiko> sistatika { get; set; }

    }

    public class Sistatiko
    {
        public string SETID { get; set; }
        public string STOID { get; set; }
        public string STOCODE { get; set; }
        public string STONOTES { get; set; }        
        /// <summary>
        /// Quantities here are decimal while Item uses float, so moving values between the two
        /// needs an explicit cast and may round.
        /// </summary>
        public Decimal Balance { get; set; }        
        public Decimal Quantity { get; set; }        
        public Decimal QuantityLiveAnalwsis { get; set; }        
        public Decimal FinalQuantity { get; set; }


    }

    public class Model
    {
        public string ID { get; set; }
        public string Description { get; set; }
        public string Number1 { get; set; }

    }

    public class User
    {
        public string ID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string SlmID { get; set; }
        public string MBUSerTypeID { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Nothing here keeps usertype in step with MBUSerTypeID; code that reads both must set
        /// both.
        /// </summary>
        public UserType usertype { get; set; }
    }

    public class UserType
    {
        public string ID { get; set; }
        public string Description { get; set; }
    }

    public class Item
    {
        public string ID { get; set; }
        public string Code { get; set; }

        public string Description { get; set; }

        public float Balance { get; set; }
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
        /// <summary>
        /// Date and Time are kept as text, so sorting or comparing them depends on the format the
        /// producer writes.
        /// </summary>
        public string Date { get; set; }
        public string Time { get; set; }
        public string PickingWDODID { get; set; }
        public string PARENTDODID { get; set; }
        public bool Active { get; set; }
        public string WSTOID { get; set; }
        public string WSTOID2 { get; set; }
        public float Difference { get; set; }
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
        public string SetItemID { get; set; }
        public string SetCode { get; set; }
        public string SetNotes { get; set; }

        public string ItemNature { get; set; }

        public bool ISREJECTED { get; set; }

        public List<QualityInvoiceLine> QualityCheckLines { get; set; }

        /// <summary>
        /// Returns a shallow copy. Value fields and strings are independent, but myItem, myShelf,
        /// myShelf2 and QualityCheckLines refer to the same objects as the original. Changing a
        /// shelf's Code or adding a quality line through the copy therefore also shows on the
        /// source, while assigning a new object to one of those properties on the copy does not.
        /// </summary>
        public Item Copy()
        {
            return (Item)this.MemberwiseClone();
        }
    }

    public class MyItem
    {
        public string ID { get; set; }
        public float Price { get; set; }
        public float Discount { get; set; }
        public string Company { get; set; }
        public string CompanyItem { get; set; }

    }

    public class MyShelf
    {
        public string ID { get; set; }
        public string Code { get; set; }
    }
}
