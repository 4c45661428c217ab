/*
 * Defines the data shapes that are passed around for logins, VAT rates, warehouses, stock
 * balances, warehouse invoices with their lines, and print layout entries. Classes marked with
 * DataContract can be serialized by the .NET DataContractSerializer, which writes only the members
 * marked with DataMember. The invoice graph is nested: a WMSInvoice holds a list of WMSInvoiceLine
 * objects, and each line holds small reference wrappers such as MyItem, MyShelf and a list of
 * QualityInvoiceLine. WMSInvoice.Copy and WMSInvoiceLine.Copy are the only behaviour here. They
 * duplicate an invoice so that its line list can be changed independently of the original.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    // ************************************************
    //           SECURITY
    [DataContract]
    public class UserSenLogin
    {
        /// <summary>
        /// Login record; every field is a plain settable property, so nothing here checks that ID,
        /// Username or Email are filled or consistent with each other.
        /// </summary>
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string TraID { get; set; }
        [DataMember]
        public string TraCode { get; set; }
        /// <summary>
        /// Held as an int rather than a bool, so any integer round-trips; which values grant admin
        /// rights is decided by the code that reads it.
        /// </summary>
        [DataMember]
        public int IsAdmin { get; set;}
        [DataMember]
        public string Email{ get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string Name { get; set; }
    }


    /// <summary>
    /// Internal, so only code in this assembly can use it, and it uses public fields instead of
    /// properties; DataMember works on fields as well, so all five values are serialized.
    /// </summary>
    [DataContract]
    internal class VAT
    {
        [DataMember]
        public string ID;
        [DataMember]
        public string Name;
        /// <summary>
        /// Basic, Low and Free are three independent doubles with no range check, so a value
        /// outside any expected rate range is stored as given.
        /// </summary>
        [DataMember]
        public double Basic;
        [DataMember]
        public double Low;
        [DataMember]
        public double Free;
    }


    // ************************************************
    //          WMS
   [DataContract]
    public class Warehouse
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// Only the ID of the company site is carried, inside a nested wrapper object rather than
        /// as a plain string.
        /// </summary>
        [DataMember]
        public MyCompanySite myCompanySite { get; set; }

        /// <summary>
        /// The parameterless constructor leaves myCompanySite null, so callers must create it
        /// before setting myCompanySite.ID.
        /// </summary>
        public Warehouse() { }


        /// <summary>
        /// Builds a complete warehouse and creates the site wrapper first, because assigning
        /// myCompanySite.ID on a null wrapper would throw a NullReferenceException.
        /// </summary>
        public Warehouse(string ID, string Code, string Description, string CompanySiteID, bool Active)
        {
            myCompanySite = new MyCompanySite();
            this.ID = ID;
            this.Code = Code;
            this.Description = Description;
            this.myCompanySite.ID = CompanySiteID;
            this.Active = Active;
        }


        /// <summary>
        /// Nested type, referred to from outside as Warehouse.MyCompanySite; it is a different type
        /// from the top-level classes that share the "My" prefix.
        /// </summary>
        [DataContract]
        public class MyCompanySite
        {
            [DataMember]
            public string ID { get; set; }
        }

    }

    /// <summary>
    /// One stock balance row: a quantity held for a warehouse and shelf, optionally narrowed by
    /// lot, serial number and pallet codes.
    /// </summary>
    [DataContract]
    public class WarehouseBalance
    {
        [DataMember]
        public string ID { get; set; }
       
        [DataMember]
        public string Warehouse { get; set; }
        [DataMember]
        public string Shelf { get; set; }
        /// <summary>
        /// A double, so balances can be fractional, and sums of many balances can show small
        /// rounding error.
        /// </summary>
        [DataMember]
        public double Balance { get; set; }
        [DataMember]
        public int WarehouseNumber { get; set; }
        [DataMember]
        public string ItemCode { get; set; }
        [DataMember]
        public string LotCode { get; set; }
        [DataMember]
        public string SNCode { get; set; }
        [DataMember]
        public string PalletCode { get; set; }

        public WarehouseBalance()
        { }
        /// <summary>
        /// ItemCode is not a parameter and stays null after this constructor, so callers that need
        /// it must set the property afterwards. The parameter order is warehouse then shelf, while
        /// the body assigns Shelf first; the order of the assignments has no effect.
        /// </summary>
        public WarehouseBalance(string ID,  string warehouse, string shelf, double balance, int warehousenumber, string lotcode, string sncode, string palletcode)
        {
            this.ID = ID;
            this.Shelf = shelf;
            this.Warehouse = warehouse;
            this.Balance = balance;
            this.WarehouseNumber = warehousenumber;
            this.LotCode = lotcode;
            this.SNCode = sncode;
            this.PalletCode = palletcode;
        }
    }


    
    /// <summary>
    /// Warehouse document header together with its lines. Besides the named fields it has untyped
    /// slots (String0–6, Number0–6, Date0–2, bool0–5) that the consuming code can fill with any
    /// values.
    /// </summary>
    public class WMSInvoice
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string TypeDescription { get; set; }
        [DataMember]
        public string Device { get; set; }
        [DataMember]
        public string Payment { get; set; }
        [DataMember]
        public string ShippingMethodID { get; set; }
        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string AddressID { get; set; }
        [DataMember]
        public string SupplierID { get; set; }
        [DataMember]
        public string SupAddressID { get; set; }
        /// <summary>
        /// Dates and times are kept as strings, so no format is enforced here and a value that
        /// cannot be parsed is accepted without error.
        /// </summary>
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string ExecutionDate { get; set; }
        [DataMember]
        public string Time { get; set; }
        [DataMember]
        public string SellerID { get; set; }
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string SerID { get; set; }
        [DataMember]
        public string SerNumber { get; set; }
        [DataMember]
        public string isMail { get; set; }
        [DataMember]
        public string isPrint { get; set; }

        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// Header money values are decimal while line Price and Discount are double, so totalling
        /// lines into TotalValue needs an explicit cast from double to decimal.
        /// </summary>
        [DataMember]
        public decimal TotalValue { get; set; }
        [DataMember]
        public decimal Discount { get; set; }
        [DataMember]
        public decimal DiscountPercentage { get; set; }
        [DataMember]
        public string Email1 { get; set; }
        [DataMember]
        public string Email2 { get; set; }
        /// <summary>
        /// May be null; Copy checks for null and then leaves the copy's Lines null as well.
        /// </summary>
        [DataMember]
        public List<WMSInvoiceLine> Lines { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int Source { get; set; }
        [DataMember]
        public string FirstInvoiceID { get; set; }
        [DataMember]
        public string CounterID { get; set; }
        [DataMember]
        public string WarehouseID { get; set; }
        [DataMember]
        public string DeliveryWarehouseID { get; set; }
        [DataMember]
        public string DepartmentID { get; set; }
        [DataMember]
        public string DeliveryDepartmentID { get; set; }

        [DataMember]
        public string CountNum { get; set; }
        [DataMember]
        public int Status { get; set; }
        /// <summary>
        /// String0–String6, together with the Number, Date and bool slots below, carry no fixed
        /// meaning in this class; their use is decided by the code that reads them.
        /// </summary>
        [DataMember]
        public string String0 { get; set; }
        [DataMember]
        public string String1 { get; set; }
        [DataMember]
        public string String2 { get; set; }
        [DataMember]
        public string String3 { get; set; }
        [DataMember]
        public string String4 { get; set; }
        [DataMember]
        public string String5 { get; set; }
        [DataMember]
        public string String6 { get; set; }
        [DataMember]
        public decimal Number0 { get; set; }
        [DataMember]
        public decimal Number1 { get; set; }
        [DataMember]
        public decimal Number2 { get; set; }
        [DataMember]
        public decimal Number3 { get; set; }
        [DataMember]
        public decimal Number4 { get; set; }
        [DataMember]
        public decimal Number5 { get; set; }
        [DataMember]
        public decimal Number6 { get; set; }
        [DataMember]
        public string Date0 { get; set; }
        [DataMember]
        public string Date1 { get; set; }
        [DataMember]
        public string Date2 { get; set; }
        /// <summary>
        /// These flags are plain bool, so an unset flag reads as false and cannot be told apart
        /// from an explicit false. The line-level flags are bool? and can.
        /// </summary>
        [DataMember]
        public bool bool0 { get; set; }
        [DataMember]
        public bool bool1 { get; set; }
        [DataMember]
        public bool bool2 { get; set; }
        [DataMember]
        public bool bool3 { get; set; }
        [DataMember]
        public bool bool4 { get; set; }

        [DataMember]
        public bool bool5 { get; set; }

        [DataMember]
        public bool isCancelRules { get; set; }

        [DataMember]
        public bool isInProgress { get; set; }

        [DataMember]
        public string LastDevice { get; set; }

        [DataMember]
        public string CreatedUsername { get; set; }

        [DataMember]
        public string UpdatedUsername { get; set; }

        [DataMember]
        public string SystemNotes { get; set; }

        [DataMember]
        public bool isSystem { get; set; }

        [DataMember]
        public bool SkipShelfCheck { get; set; }

        [DataMember]
        public bool CheckShelfBalance { get; set; }

        [DataMember]
        public bool isLotTracking { get; set; }

        [DataMember]
        public bool isSNTracking { get; set; }

        [DataMember]
        public bool ISFORQUALITYCHECK { get; set; }

        [DataMember]
        public bool AddItemInPallet { get; set; }

        [DataMember]
        public bool IsEpikairopoiimeno { get; set; }

        [DataMember]
        public string BOCODE { get; set; }
        /// <summary>
        /// The customer, address, supplier, warehouse and user references are wrapper objects that
        /// can stand apart from the plain ID strings above. Nothing here keeps CustomerID equal to
        /// myCustomer.ID.
        /// </summary>
        [DataMember]
        public MyCustomer myCustomer { get; set; }
        [DataMember]
        public MyAddress myAddress { get; set; }
        [DataMember]
        public MySupplier mySupplier { get; set; }
        [DataMember]
        public MyWarehouse myWarehouse { get; set; }
        [DataMember]
        public DeliveryWarehouse deliveryWarehouse { get; set; }
        [DataMember]
        public MyUser myUser { get; set; }
        [DataMember]
        public bool fromMerge { get; set; }

        [DataMember]
        public string TrackingNumber { get; set; }


        /// <summary>
        /// Returns a copy whose Lines list and its line objects are separate from the original's,
        /// so lines can be added, removed or edited on the copy without touching the source
        /// invoice.
        /// </summary>
        public WMSInvoice Copy()
        {
            // MemberwiseClone copies every field shallowly. The copy shares myCustomer, myAddress,
            // mySupplier, myWarehouse, deliveryWarehouse and myUser with the original, so changing
            // a property on one of them shows in both.
            WMSInvoice c = (WMSInvoice)MemberwiseClone();
            // Without this step the copy would share the same List instance, and adding or
            // removing lines on one invoice would change the other.
            if (Lines != null)
            {
                c.Lines = new List<WMSInvoiceLine>();
                // Each line is copied through WMSInvoiceLine.Copy, which is also shallow. A null
                // entry in Lines throws a NullReferenceException here. Example: an invoice with 3
                // lines gives a new list of 3 new line objects that still share their myItem,
                // myShelf and QualityCheckLines with the source lines.
                foreach (WMSInvoiceLine wIL in Lines)
                {
                    c.Lines.Add(wIL.Copy());
                }
            }
            return c;
        }
    }

    /// <summary>
    /// Customer snapshot carried on an invoice, including contact and address fields, so the
    /// invoice can be shown without a separate customer lookup.
    /// </summary>
    [DataContract]
    public class MyCustomer
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string TIN { get; set; }
        [DataMember]
        public string AddressID { get; set; }
        [DataMember]
        public string Street { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string Phone1 { get; set; }
        [DataMember]
        public string Phone2 { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        [DataMember]
        public string Email { get; set; }


    }

    /// <summary>
    /// Wrapper that holds only an address ID, used by WMSInvoice.myAddress.
    /// </summary>
    [DataContract]
    public class MyAddress
    {
        [DataMember]
        public string ID { get; set; }
    }
    
    /// <summary>
    /// Supplier snapshot; unlike MyCustomer, it stores the street as Address and adds
    /// AddressDescription and Profession.
    /// </summary>
    [DataContract]
    public class MySupplier
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string TIN { get; set; }
        [DataMember]
        public string AddressID { get; set; }
        [DataMember]
        public string AddressDescription { get; set; }
        
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string Profession { get; set; }
        [DataMember]
        public string Phone1 { get; set; }
        [DataMember]
        public string Phone2 { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        [DataMember]
        public string Email { get; set; }
    }
    /// <summary>
    /// MyWarehouse and DeliveryWarehouse have the same single ID member but are separate types, so
    /// a value of one cannot be assigned to a property of the other without copying the ID.
    /// </summary>
    [DataContract]
    public class MyWarehouse
    {

        [DataMember]
        public string ID { get; set; }

    }
     [DataContract]
    public class DeliveryWarehouse
    {
         [DataMember]
         public string ID { get; set; }

    }

    /// <summary>
    /// One line of a WMSInvoice, recording the item, quantities, prices, source and second shelf,
    /// lot and serial number, and optional quality-check results.
    /// </summary>
    public class WMSInvoiceLine
   
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string PickingWDODID { get; set; }

        /// <summary>
        /// Back-reference to the owning invoice by ID only. Copy keeps the same wrapper object, so
        /// a copied line still points at the original invoice's ID until it is reassigned.
        /// </summary>
        [DataMember]
        public MyWMSInvoice myWMSInvoice { get; set; }
        [DataMember]
        public MyItem myItem { get; set; }
        /// <summary>
        /// Quantity, QuantityB, PQuantity, PQuantityB and the two Previous values are independent
        /// doubles; nothing here keeps any relation between them.
        /// </summary>
        [DataMember]
        public double Quantity { get; set; }
        [DataMember]
        public double QuantityB { get; set; }
        [DataMember]
        public double PQuantity { get; set; }
        [DataMember]
        public double PQuantityB { get; set; }
        [DataMember]
        public double PreviousQuantity { get; set; }
        [DataMember]
        public double PreviousQuantityB { get; set; }
        [DataMember]
        public double Price { get; set; }
        [DataMember]
        public double Discount { get; set; }
        /// <summary>
        /// Two shelf references, myShelf and myShelf2, each with an optional PalletID. ShelfID
        /// below is a separate string that is not kept in step with either of them.
        /// </summary>
        [DataMember]
        public MyShelf myShelf { get; set; }
        [DataMember]
        public MyShelf myShelf2 { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string CompanyItem { get; set; }
        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public string Notes2 { get; set; }

        [DataMember]
        public string Notes3 { get; set; }

        [DataMember]
        public string SystemNotes { get; set; }

        [DataMember]
        public string BRCID { get; set; }

        [DataMember]
        public string WSTOID { get; set; }

        [DataMember]
        public string WSTOID2 { get; set; }

        [DataMember]
        public string ShelfID { get; set; }
        [DataMember]
        public string ItemID { get; set; }
        [DataMember]
        public string SetItemID { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string Time { get; set; }

        [DataMember]
        public string LotID { get; set; }
        [DataMember]
        public string LotCode { get; set; }
        [DataMember]
        public string SNID { get; set; }
        [DataMember]
        public string SNCode { get; set; }
        [DataMember]
        public string ISREJECTED { get; set; }
        [DataMember]
        public string ToWDODID { get; set; }
        [DataMember]
        public string ToWDOCID { get; set; }
        [DataMember]
        public string String0 { get; set; }
        [DataMember]
        public string String1 { get; set; }
        [DataMember]
        public string String2 { get; set; }
        [DataMember]
        public decimal Number0 { get; set; }
        [DataMember]
        public decimal Number1 { get; set; }
        [DataMember]
        public decimal Number2 { get; set; }
        [DataMember]
        public string Date0 { get; set; }
        [DataMember]
        public string Date1 { get; set; }
        [DataMember]
        public string Date2 { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays null instead of defaulting to false. Code that reads
        /// it needs to handle null, for example with GetValueOrDefault() or a null check.
        /// </summary>
        [DataMember]
        public Boolean? bool0 { get; set; }

        [DataMember]
        public Boolean? bool1 { get; set; }

        [DataMember]
        public Boolean? bool2 { get; set; }

        /// <summary>
        /// Plain int with no range or concurrency handling here; any increment or decrement is done
        /// by the code that uses it.
        /// </summary>
        [DataMember]
        public int LOCKUSERCOUNT { get; set; }

        /// <summary>
        /// Shared by reference between a line and its Copy, so adding a quality-check entry through
        /// one line also shows it on the other.
        /// </summary>
        [DataMember]
        public List<QualityInvoiceLine> QualityCheckLines { get; set; }

        /// <summary>
        /// Shallow copy only: value fields and strings are copied, but myWMSInvoice, myItem,
        /// myShelf, myShelf2 and QualityCheckLines still point at the same objects as the source
        /// line.
        /// </summary>
        public WMSInvoiceLine Copy()
        {
            return (WMSInvoiceLine)MemberwiseClone();
        }
    }

    [DataContract]
    public class MyWMSInvoice
    {
        [DataMember]
        public string ID { get; set; }
    }
    [DataContract]
    public class MyShelf
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string PalletID { get; set; }
    }
    /// <summary>
    /// Price and Discount are float here, double on WMSInvoiceLine and decimal on WMSInvoice.
    /// Moving a value from this class to the line widens it without loss, but moving it into
    /// decimal needs an explicit cast.
    /// </summary>
    [DataContract]
    public class MyItem
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public float Price { get; set; }
        [DataMember]
        public float Discount { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string CompanyItem { get; set; }
    }
    /// <summary>
    /// Quality-check entry tied to an invoice line through InvoiceLineID. Value is a string, so any
    /// kind of result can be stored without conversion.
    /// </summary>
    [DataContract]
    public class QualityInvoiceLine
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string InvoiceLineID { get; set; }
        [DataMember]
        public string PPEDID { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string Time { get; set; }
        [DataMember]
        public double Quantity { get; set; }
        [DataMember]
        public string Value { get; set; }
    }
    [DataContract]
    public class MyUser
    {
        [DataMember]
        public string ID { get; set; }
    }

  /// <summary>
  /// Print layout entry: Text placed at Column and Line with a Length, plus an isVariable flag, a
  /// Type code and an Active switch. How these numbers are used is decided by the code that reads
  /// them.
  /// </summary>
  [DataContract]
  public class XVANPrintCollectionsFromVariable
  {
      [DataMember]
      public string ID { get; set; }
      [DataMember]
      public bool isVariable { get; set; }
      [DataMember]
      public string Text { get; set; }
      [DataMember]
      public int Column { get; set; }
      [DataMember]
      public int Line { get; set; }

      [DataMember]
      public int Length { get; set; }

      [DataMember]
      public int Type { get; set; }

      [DataMember]
      public bool Active { get; set; }
  }

  /// <summary>
  /// Has the same members as XVANPrintCollectionsFromVariable but is a separate type, so converting
  /// between the two means copying each property.
  /// </summary>
  [DataContract]
  public class XVANPrintFromVariable
  {
      [DataMember]
      public string ID { get; set; }
      [DataMember]
      public bool isVariable { get; set; }
      [DataMember]
      public string Text { get; set; }
      [DataMember]
      public int Column { get; set; }
      [DataMember]
      public int Line { get; set; }

      [DataMember]
      public int Length { get; set; }

      [DataMember]
      public int Type { get; set; }

      [DataMember]
      public bool Active { get; set; }
  }



 
}
