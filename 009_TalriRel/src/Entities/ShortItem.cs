/*
 * Describes an item as a serializable data contract: prices, discounts, flags and classification
 * codes, plus references to a category, a VAT, two measurement units and three lookups. Each
 * reference is held as a small nested object that carries only an ID. The long constructor builds
 * the item from separate values. It turns each blank reference ID into a null reference and copies
 * every other argument as given. Members that are not among its parameters keep their defaults
 * until later code assigns them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class ShortItem
    {
        /// <summary>
        /// Leaves every member at its default (null, 0 or false), for code that fills the
        /// properties one by one afterwards.
        /// </summary>
        public ShortItem() { }
        /// <summary>
        /// MBRatio, MBREFQTY, MBID, MBCODE, MBDESCR, StartingPrice and Quantity are not parameters
        /// here, so they stay at 0 or null after this constructor runs. Parameter names match the
        /// property names, so each assignment must go through this.
        /// </summary>
        public ShortItem(string ID, string CategoryID, string VATID, string MUID, string MUBID, float ABRatio, bool Active, bool HasSpecialUnit, bool BlockSales, bool BlockPurchase, float SpecialUnitRatio, string Code, string Description, float Price, float DiscountA, float DiscountB, string String0, string String1, string MyLookUpID0, string MyLookUpID1, string MyLookUpID2, string PageValue, string ItemSalesRemark, bool Deleted, bool isLotTracking, List<Shelf> shelves, string NatureID, string CPVCODE, string SALESAADECLASSCODE, string PURCHASEAADECLASSCODE, string AADECLASSIFICATIONTYPESCODE, string AADECLASSIFICATIONVATCODE, List<MySurCharge> surCharges, bool AllowOverQuantityInWMS, bool isSNTracking, string PPEHID)
        {
            this.ID = ID;
            // Each reference ID uses the same rule: null, empty or whitespace-only gives a null
            // reference, and anything else gives a wrapper holding the ID unchanged. For example,
            // CategoryID "  " leaves myCategory null, while "12" gives a MyCategory whose ID is
            // "12", not trimmed.
            if (!string.IsNullOrWhiteSpace(CategoryID))
            {
                myCategory = new MyCategory();
                myCategory.ID = CategoryID;
            }
            else
            {
                myCategory = null; ;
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
            if (!string.IsNullOrWhiteSpace(MUID))
            {
                myUnit = new MyMeasurementUnit();
                myUnit.ID = MUID;
            }
            else
            {
                myUnit = null;
            }
            if (!string.IsNullOrWhiteSpace(MUBID))
            {
                myUnitB = new MyMeasurementUnit();
                myUnitB.ID = MUBID;
            }
            else
            {
                myUnitB = null;
            }
            // The three lookup slots are independent of each other, so any mix of them may be
            // null.
            if (!string.IsNullOrWhiteSpace(MyLookUpID0))
            {
                myLookUp0 = new MyLookUp();
                myLookUp0.ID = MyLookUpID0;
            }
            else
            {
                myLookUp0 = null;
            }
            if (!string.IsNullOrWhiteSpace(MyLookUpID1))
            {
                myLookUp1 = new MyLookUp();
                myLookUp1.ID = MyLookUpID1;
            }
            else
            {
                myLookUp1 = null;
            }
            if (!string.IsNullOrWhiteSpace(MyLookUpID2))
            {
                myLookUp2 = new MyLookUp();
                myLookUp2.ID = MyLookUpID2;
            }
            else
            {
                myLookUp2 = null;
            }
            this.String0 = String0;
            this.String1 = String1;

            // The numeric and flag values are stored with no range check or rounding; a negative
            // Price or a DiscountA above 100 is kept as given.
            this.ABRatio = ABRatio;
            this.Active = Active;
            this.HasSpecialUnit = HasSpecialUnit;
            this.BlockSales = BlockSales;
            this.BlockPurchase = BlockPurchase;
            this.SpecialUnitRatio = SpecialUnitRatio;
            this.Code = Code;
            this.Description = Description;
            this.Price = Price;
            this.DiscountA = DiscountA;
            this.DiscountB = DiscountB;
            this.PageValue = PageValue;
            this.ItemSalesRemark = ItemSalesRemark;
            this.Deleted = Deleted;
            // The caller's list object is stored, not a copy, so later changes to that list show
            // through Shelves. A null list stays null.
            this.Shelves = shelves;
            this.isLotTracking = isLotTracking;
            this.NatureID = NatureID;
            this.CPVCODE = CPVCODE;
            this.SALESAADECLASSCODE = SALESAADECLASSCODE;
            this.PURCHASEAADECLASSCODE = PURCHASEAADECLASSCODE;
            this.AADECLASSIFICATIONTYPESCODE = AADECLASSIFICATIONTYPESCODE;
            this.AADECLASSIFICATIONVATCODE = AADECLASSIFICATIONVATCODE;
            // Like Shelves, this keeps the caller's list reference, and a null argument gives a
            // null SurCharges.
            this.SurCharges = surCharges;
            this.AllowOverQuantityInWMS = AllowOverQuantityInWMS;
            this.isSNTracking = isSNTracking;
            this.PPEHID = PPEHID;
        }

        /// <summary>
        /// The nested reference types carry only an ID, so a serialized item holds these links as
        /// small objects with one ID member rather than as full records.
        /// </summary>
        [DataContract]
        public class MyCategory
        {
            [DataMember]
            public string ID { get; set; }
        }
        [DataContract]
        public class MySurCharge
        {
            [DataMember]
            public string ID { get; set; }



        }
        [DataContract]
        public class MyVAT
        {
            [DataMember]
            public string ID { get; set; }
        }


        [DataContract]
        public class MyMeasurementUnit
        {
            [DataMember]
            public string ID { get; set; }
        }


        [DataContract]
        public class MyLookUp
        {
            [DataMember]
            public string ID { get; set; }

        }
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public MyCategory myCategory { get; set; }
        [DataMember]
        public MyVAT myVAT { get; set; }
        [DataMember]
        public MyMeasurementUnit myUnit { get; set; }
        [DataMember]
        public MyMeasurementUnit myUnitB { get; set; }
        [DataMember]
        public float ABRatio { get; set; }
        [DataMember]
        public float MBRatio { get; set; }
        [DataMember]
        public int MBREFQTY { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public bool HasSpecialUnit { get; set; }
        [DataMember]
        public bool BlockSales { get; set; }
        [DataMember]
        public bool BlockPurchase { get; set; }
        [DataMember]
        public float SpecialUnitRatio { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string MBID { get; set; }
        [DataMember]
        public string MBCODE { get; set; }
        [DataMember]
        public string MBDESCR { get; set; }
        [DataMember]
        public float Price { get; set; }
        [DataMember]
        public float StartingPrice { get; set; }

        [DataMember]
        public float Quantity { get; set; }
        [DataMember]
        public float DiscountA { get; set; }
        [DataMember]
        public float DiscountB { get; set; }
        [DataMember]
        public string String0 { get; set; }
        [DataMember]
        public string String1 { get; set; }
        [DataMember]
        public MyLookUp myLookUp0 { get; set; }
        [DataMember]
        public MyLookUp myLookUp1 { get; set; }
        [DataMember]
        public MyLookUp myLookUp2 { get; set; }
        [DataMember]
        public string PageValue { get; set; }
        [DataMember]
        public string ItemSalesRemark { get; set; }
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public bool isLotTracking { get; set; }

        [DataMember]
        public List<Shelf> Shelves { get; set; }
        [DataMember]
        public string NatureID { get; set; }
        [DataMember]
        public string CPVCODE { get; set; }
        [DataMember]
        public string SALESAADECLASSCODE { get; set; }
        [DataMember]
        public string PURCHASEAADECLASSCODE { get; set; }
        [DataMember]
        public string AADECLASSIFICATIONTYPESCODE { get; set; }
        [DataMember]
        public string AADECLASSIFICATIONVATCODE { get; set; }
        [DataMember]
        public bool AllowOverQuantityInWMS { get; set; }
        [DataMember]
        public bool isSNTracking { get; set; }
        [DataMember]
        public string PPEHID { get; set; }
        [DataMember]
        public List<MySurCharge> SurCharges { get; set; }
    }
}
