/*
 * Defines the data-contract shapes for items, customer-item links, invoices and their lines, lots,
 * pallets, payment terms and several lookup, login and appointment records. Most are property bags
 * with no behaviour; the constructors only copy arguments, except PaymentLine's, which also
 * decides whether a payment-term reference exists. Records point at each other by string or long
 * ids, often through small nested classes holding only an ID, and child collections such as
 * invoice lines and pallet items are nested lists. Dates and times travel as strings and are not
 * parsed here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    /// <summary>
    /// One item line: codes and description, a starting price, a price and three discount fields,
    /// quantities in several units, and location, lot and production references. Quantities and
    /// prices are float while Packing and ProductionUnit are decimal, and C# has no implicit
    /// conversion between float and decimal, so arithmetic mixing them needs an explicit cast.
    /// </summary>
    [DataContract]
    public class Item
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string MBID { get; set; }
        [DataMember]
        public string Image { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public float StartingPrice { get; set; }
        [DataMember]
        public float Price { get; set; }
        [DataMember]
        public float DiscountA { get; set; }
        [DataMember]
        public float DiscountB { get; set; }
        /// <summary>
        /// Quantity, PreviousQuantity, QuantityB, QuantitySpecial and PQuantity are independent
        /// values; nothing in this class derives one from another or applies ABRatio or
        /// SpecialRatio, so whoever sets them must keep them consistent.
        /// </summary>
        [DataMember]
        public float Quantity { get; set; }
        [DataMember]
        public float PreviousQuantity { get; set; }
        [DataMember]
        public float QuantityB { get; set; }
        [DataMember]
        public float ABRatio { get; set; }
        [DataMember]
        public float QuantitySpecial { get; set; }
        [DataMember]
        public bool HasSpecialRatio { get; set; }
        [DataMember]
        public float SpecialRatio { get; set; }
        [DataMember]
        public float Discount { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string CompanyItem { get; set; }
        [DataMember]
        public string BRCID { get; set; }
        [DataMember]
        public string WSTOID { get; set; }
        [DataMember]
        public string ShelfID { get; set; }
        [DataMember]
        public int Ptime { get; set; }
        [DataMember]
        public decimal Packing { get; set; }
        [DataMember]
        public int PRtime { get; set; }
        [DataMember]
        public decimal ProductionUnit { get; set; }
        [DataMember]
        public string QualityID { get; set; }
        [DataMember]
        public string STOID { get; set; }
        [DataMember]
        public string LotID { get; set; }
        [DataMember]
        public string LotCode { get; set; }
        /// <summary>
        /// Date and Time are plain strings with no format enforced here, so the code that writes
        /// them and the code that reads them must agree on a format.
        /// </summary>
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string Time { get; set; }
        [DataMember]
        public float PQuantity { get; set; }
        [DataMember]
        public string schid { get; set; }

        public Item() { }
    }

    /// <summary>
    /// Links one customer to one item with a price, a discount and running totals of quantity and
    /// orders. Both sides are nested objects carrying only an ID, so the serialized form holds an
    /// object with an ID member rather than a bare id string.
    /// </summary>
    [DataContract]
    public class ItemCustomer
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public MyCustomer myCustomer { get; set; }
        [DataMember]
        public MyItem myItem { get; set; }
        [DataMember]
        public float Price { get; set; }
        [DataMember]
        public float Discount { get; set; }
        /// <summary>
        /// TotalQuantity is an int, unlike the float quantities on Item, so it cannot hold a
        /// fractional total.
        /// </summary>
        [DataMember]
        public int TotalQuantity { get; set; }
        [DataMember]
        public int TotalOrders { get; set; }
        [DataMember]
        public string CDate { get; set; }
        [DataMember]
        public string UDate { get; set; }
        [DataMember]
        public bool Active { get; set; }
        public ItemCustomer() { }

        /// <summary>
        /// This MyItem is a different type from Lot.MyItem even though both hold only an ID, so
        /// moving a reference between them means copying the ID across.
        /// </summary>
        [DataContract]
        public class MyItem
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
    }

    /// <summary>
    /// An invoice header that ties a type, a counter, source and delivery warehouses and a
    /// transport purpose together by string ids, with its item lines in Lines. The constructor does
    /// not create Lines, so it is null until assigned or deserialized.
    /// </summary>
    [DataContract]
    public class ItemInvoice
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string FirstInvoiceID { get; set; }
        [DataMember]
        public string Device { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string CounterID { get; set; }
        [DataMember]
        public string WarehouseID { get; set; }
        [DataMember]
        public string DeliveryWarehouseID { get; set; }
        [DataMember]
        public string TransportPurposeID { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CountNum { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// Status is nullable, so it has three states, null, false and true, and readers must
        /// handle null separately.
        /// </summary>
        [DataMember]
        public bool? Status { get; set; }
        [DataMember]
        public List<Item> Lines { get; set; }
        /// <summary>
        /// Source is an int here but a string on LoadedInvoice, so copying between the two needs a
        /// conversion.
        /// </summary>
        [DataMember]
        public int Source { get; set; }
        [DataMember]
        public bool bool0 { get; set; }
        [DataMember]
        public string Number1 { get; set; }

        public ItemInvoice() { }
    }

    [DataContract]
    public class ItemNature
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public int Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool Active { get; set; }

        public ItemNature() { }

        /// <summary>
        /// Copies the four arguments as given; the string ID and the int Identifier are separate
        /// values, and neither is derived from the other.
        /// </summary>
        public ItemNature(string ID, int Identifier, string Description, bool Active)
        {
            this.ID = ID;
            this.Identifier = Identifier;
            this.Description = Description;
            this.Active = Active;
        }
    }

    [DataContract]
    public class ItemWarehouseBalance
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public List<WarehouseBalance> myWarehouseBalance { get; set; }
        public ItemWarehouseBalance() { }
        /// <summary>
        /// This overload sets only ID and leaves myWarehouseBalance null, so the list must be
        /// created before anything is added to it.
        /// </summary>
        public ItemWarehouseBalance(string ID)
        {
            this.ID = ID;
        }
    }

    /// <summary>
    /// One past purchase: document number, date, price, DPrice and quantity. All properties are
    /// protected and there is no parameterless constructor, so new instances come only from this
    /// constructor; deserialization does not need one because DataContractSerializer skips
    /// constructors.
    /// </summary>
    [DataContract]
    public class LastPurchase
    {
        [DataMember]
        protected string DocNumber { get; set; }
        [DataMember]
        protected string Date { get; set; }
        [DataMember]
        protected float Price { get; set; }
        [DataMember]
        protected float DPrice { get; set; }
        [DataMember]
        protected float Quantity { get; set; }

        public LastPurchase(string docNumber, string date, float price, float dPrice, float quantity)
        {
            DocNumber = docNumber;
            Date = date;
            Price = price;
            DPrice = dPrice;
            Quantity = quantity;
        }
    }

    /// <summary>
    /// Joins a user id, a customer id and an address id under its own ID; with no parameterless
    /// constructor, code that creates one must supply all four values.
    /// </summary>
    [DataContract]
    public class LinkUserCus
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string MBUSERID { get; set; }
        [DataMember]
        public string CUSID { get; set; }
        [DataMember]
        public string ADRID { get; set; }

        public LinkUserCus(string ID, string MBUSERID, string CUSID, string ADRID)
        {
            this.ID = ID;
            this.MBUSERID = MBUSERID;
            this.CUSID = CUSID;
            this.ADRID = ADRID;
        }
    }

    /// <summary>
    /// A fuller invoice view than ItemInvoice: ids paired with display names for customer,
    /// supplier, two branches and two warehouses, payment and shipping notes, flags isMail,
    /// isPrint, isSent and isFinal, and its lines in LoadedInvoiceLines, which stays null until
    /// assigned or deserialized.
    /// </summary>
    [DataContract]
    public class LoadedInvoice
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Device { get; set; }
        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string SupplierID { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string PayID { get; set; }
        [DataMember]
        public string PayNotes { get; set; }
        [DataMember]
        public string ShippingID { get; set; }
        [DataMember]
        public string ShippingNotes { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string InvoiceID { get; set; }
        [DataMember]
        public string InvoiceNotes { get; set; }
        /// <summary>
        /// Each branch and warehouse id has a name field of its own, and nothing here checks that
        /// an id and its name match.
        /// </summary>
        [DataMember]
        public string BraID { get; set; }
        [DataMember]
        public string BraName { get; set; }
        [DataMember]
        public string BraID2 { get; set; }
        [DataMember]
        public string BraName2 { get; set; }
        [DataMember]
        public string WarID { get; set; }
        [DataMember]
        public string WarName { get; set; }
        [DataMember]
        public string WarID2 { get; set; }
        [DataMember]
        public string WarName2 { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string CounterID { get; set; }
        [DataMember]
        public bool isMail { get; set; }
        [DataMember]
        public bool isPrint { get; set; }
        [DataMember]
        public bool isSent { get; set; }
        [DataMember]
        public bool isFinal { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public bool bool0 { get; set; }
        [DataMember]
        public bool bool1 { get; set; }

        [DataMember]
        public string Number1 { get; set; }
        [DataMember]
        public string Number2 { get; set; }
        [DataMember]
        public string LookUpField3 { get; set; }
        [DataMember]
        public string FirstInvoiceID { get; set; }

        [DataMember]
        public List<LoadedInvoiceLine> LoadedInvoiceLines { get; set; }

        public LoadedInvoice() { }
    }

    /// <summary>
    /// One line of a LoadedInvoice, held in public fields rather than properties, with quantities
    /// and price as double. myLoadedInvoiceID refers back to the owning invoice by id, while myItem
    /// embeds a whole Item whose quantities are float, so copying values between them converts
    /// between float and double.
    /// </summary>
    public class LoadedInvoiceLine
    {
        [DataMember]
        public string ID;
        [DataMember]
        public string myLoadedInvoiceID;
        [DataMember]
        public string ItemID;
        [DataMember]
        public Item myItem;
        [DataMember]
        public double Quantity;
        [DataMember]
        public double PickedQuantity;
        [DataMember]
        public double PreviousQuantity;
        [DataMember]
        public double Price;
        [DataMember]
        public string Notes;
        [DataMember]
        public string InvoiceHistory;
        [DataMember]
        public bool isNew;
        [DataMember]
        public string BRCID;
        [DataMember]
        public string LotID;
        [DataMember]
        public string LotCode;
        [DataMember]
        public string SetItemID;
    }

    /// <summary>
    /// Login record for a customer: customer and trader ids, a name, a username and password, a
    /// code and a TIN. The class is internal, so only this assembly can use it directly.
    /// </summary>
    [DataContract]
    internal class LoginCusGlx
    {
        [DataMember]
        public string CustID { get; set; }
        [DataMember]
        public string TraderID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string TIN { get; set; }

        public LoginCusGlx() { }

        public LoginCusGlx(string CustID, string TraderID, bool Name, string Username, string Password,
                           string Code, string TIN)
        {
            this.CustID = CustID;
            this.TraderID = TraderID;
            this.Username = Username;
            this.Password = Password;
            this.Code = Code;
            this.TIN = TIN;
        }
    }

    [DataContract]
    internal class LookUp
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string TableOrder { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
    }

    /// <summary>
    /// A lot of one item, referenced through the nested MyItem id, with production and expiration
    /// dates as strings, two day counts and a BlockSales flag. The day counts are stored as given;
    /// nothing here computes them from the dates.
    /// </summary>
    public class Lot
    {
        [DataMember]
        public string ID { get; set; }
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
        public int DaysBeforeExpire { get; set; }
        [DataMember]
        public int DaysAfterExpired { get; set; }
        [DataMember]
        public bool BlockSales { get; set; }
        [DataMember]
        public bool Active { get; set; }
        public Lot() { }
        [DataContract]
        public class MyItem
        {
            [DataMember]
            public string ID { get; set; }
        }
    }

    /// <summary>
    /// Initial values for a portal login: ids, name, credentials and the flags IsComposition,
    /// IsSticker and IsAdmin, each false on a new instance.
    /// </summary>
    [DataContract]
    internal class WeltevikPortalLoginInitialValues
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string TraID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string MadeInID { get; set; }
        [DataMember]
        public string ItemCodeID { get; set; }
        [DataMember]
        public bool IsComposition { get; set; }
        [DataMember]
        public bool IsSticker { get; set; }
        [DataMember]
        public bool IsAdmin { get; set; }

        public WeltevikPortalLoginInitialValues() { }
    }

    /// <summary>
    /// One appointment: device, user, customer and address ids, a date with start and end times as
    /// strings, and notes; nothing here checks that TimeEnd comes after TimeStart.
    /// </summary>
    [DataContract]
    internal class MAppointment
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string DeviceID { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string TimeStart { get; set; }
        [DataMember]
        public string TimeEnd { get; set; }
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string AddressID { get; set; }
        [DataMember]
        public string Notes { get; set; }

        public MAppointment() { }
    }

    [DataContract]
    public class MeasurementUnit
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string AADECODE { get; set; }

        public MeasurementUnit() { }

        /// <summary>
        /// Keeps the internal Code and the separate AADECODE side by side, copied as given.
        /// </summary>
        public MeasurementUnit(string ID, string Code, string AADECODE)
        {
            this.ID = ID;
            this.Code = Code;
            this.AADECODE = AADECODE;
        }
    }

    /// <summary>
    /// Describes a report by ID, code, description and Path, with four flags isFromDate, isToDate,
    /// isCustomer and isSalesman.
    /// </summary>
    [DataContract]
    public class OnlineReport
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Path { get; set; }
        [DataMember]
        public bool isFromDate { get; set; }
        [DataMember]
        public bool isToDate { get; set; }
        [DataMember]
        public bool isCustomer { get; set; }
        [DataMember]
        public bool isSalesman { get; set; }

        public OnlineReport() { }

        /// <summary>
        /// Sets everything except Path, which stays null; the next overload differs only by taking
        /// Path as its fourth argument.
        /// </summary>
        public OnlineReport(string ID, string Code, string Description, bool isFromDate, bool isToDate, bool isCustomer, bool isSalesman)
        {
            this.ID = ID;
            this.Code = Code;
            this.Description = Description;
            this.isFromDate = isFromDate;
            this.isToDate = isToDate;
            this.isCustomer = isCustomer;
            this.isSalesman = isSalesman;
        }

        public OnlineReport(string ID, string Code, string Description, string Path, bool isFromDate, bool isToDate, bool isCustomer, bool isSalesman)
        {
            this.ID = ID;
            this.Code = Code;
            this.Description = Description;
            this.Path = Path;
            this.isFromDate = isFromDate;
            this.isToDate = isToDate;
            this.isCustomer = isCustomer;
            this.isSalesman = isSalesman;
        }
    }

    /// <summary>
    /// A pallet with code, notes, status and nullable dimensions, weight and volume, so an unknown
    /// measurement is null rather than 0. Volume is stored as given, not computed from Width, Depth
    /// and Height.
    /// </summary>
    [DataContract]
    public class Pallet
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public double? Width { get; set; }
        [DataMember]
        public double? Depth { get; set; }
        [DataMember]
        public double? Height { get; set; }
        [DataMember]
        public double? Weight { get; set; }
        [DataMember]
        public double? Volume { get; set; }
        [DataMember]
        public bool? Active { get; set; }
        /// <summary>
        /// The initializer gives a pallet built with new an empty list ready for Add.
        /// DataContractSerializer creates instances without running constructors or initializers,
        /// so a deserialized pallet's list comes only from the data and is null if the member is
        /// missing.
        /// </summary>
        [DataMember]
        public List<PalletItem> items { get; set; } = new List<PalletItem>();
        public Pallet() { }
    }

    [DataContract]
    public class PalletItem
    {
        [DataMember]
        public string itemID { get; set; }
        [DataMember]
        public double balance { get; set; }
        public PalletItem() { }
    }

    [DataContract]
    internal class PaymentLine
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public MyPaymentTerm myPaymentTerm { get; set; }
        [DataMember]
        public double NumberOfDays { get; set; }
        [DataMember]
        public double Amount { get; set; }

        public PaymentLine() { }

        /// <summary>
        /// Turns a numeric payment-term id into a nested reference: a non-zero id gets a
        /// MyPaymentTerm carrying it, while 0 means no term. For example, PaymentTermID 7 gives
        /// myPaymentTerm.ID 7, and PaymentTermID 0 gives a null myPaymentTerm rather than an object
        /// whose ID is 0.
        /// </summary>
        public PaymentLine(string ID, long PaymentTermID, double NumberOfDays, double Amount)
        {
            this.ID = ID;

            if (PaymentTermID != 0)
            {
                this.myPaymentTerm = new MyPaymentTerm();
                this.myPaymentTerm.ID = PaymentTermID;
            }
            else
            {
                this.myPaymentTerm = null;
            }

            this.NumberOfDays = NumberOfDays;
            this.Amount = Amount;
        }

        /// <summary>
        /// Holds only the term's id, so a serialized line refers to a term without repeating its
        /// Description or AADECODE.
        /// </summary>
        [DataContract]
        public class MyPaymentTerm
        {
            [DataMember]
            public long ID { get; set; }
        }
    }

    /// <summary>
    /// A payment term with a long ID, a description and an AADECODE. The properties are protected,
    /// so outside code sets them only through the constructor or by deserialization.
    /// </summary>
    [DataContract]
    public class PaymentTerm
    {
        [DataMember]
        protected long ID { get; set; }
        [DataMember]
        protected string Description { get; set; }
        [DataMember]
        protected string AADECODE { get; set; }

        public PaymentTerm() { }

        public PaymentTerm(long ID, string Description, string AADECODE)
        {
            this.ID = ID;
            this.Description = Description;
            this.AADECODE = AADECODE;
        }
    }
}
