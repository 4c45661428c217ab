/*
 * Holds the header fields of one invoice document, its Item lines and many generic extra slots,
 * notifying listeners through PropertyChanged when a wrapper property is assigned (the date
 * setters only when the text differs). Most properties pair a public underscore-prefixed
 * auto-property that stores the value with a wrapper that reads it and notifies on write. Date0,
 * Date1 and Date2 are the exception: their setters parse input as en-US and store it as dd/MM/yy,
 * and their getters reparse the stored text, trying el-GR first and then en-US. Copy produces a
 * clone whose Lines are fresh Item copies.
 */
using System;
using AlnoRexWMS.Entities;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Globalization;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Entities
{
    /// <summary>
    /// Listeners learn which property changed by the name string passed to OnPropertyChanged; each
    /// name matches its wrapper property exactly, so renaming a property means updating its string
    /// too.
    /// </summary>
    public class WMSInvoice : INotifyPropertyChanged
    {
        /// <summary>
        /// The underscore-prefixed members are public auto-properties, not private fields:
        /// assigning _ID directly stores the value without raising PropertyChanged, so only the ID
        /// wrapper notifies. Every pair below follows the same split.
        /// </summary>
        public string _ID { get; set; }
        public string ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public string _Device { get; set; }
        /// <summary>
        /// Device and LastDevice are separate values; setting one leaves the other as it was.
        /// </summary>
        public string Device
        {
            get { return _Device; }
            set
            {
                _Device = value; OnPropertyChanged("Device");
            }
        }

        public string _Type { get; set; }
        public string Type
        {
            get { return _Type; }
            set
            {
                _Type = value; OnPropertyChanged("Type");
            }
        }

        public string _Payment { get; set; }
        public string Payment
        {
            get { return _Payment; }
            set
            {
                _Payment = value; OnPropertyChanged("Payment");
            }
        }

        public string _ShippingMethodID { get; set; }
        public string ShippingMethodID
        {
            get { return _ShippingMethodID; }
            set
            {
                _ShippingMethodID = value; OnPropertyChanged("ShippingMethodID");
            }
        }

        public string _CustomerID { get; set; }
        public string CustomerID
        {
            get { return _CustomerID; }
            set
            {
                _CustomerID = value; OnPropertyChanged("CustomerID");
            }
        }

        public string _AddressID { get; set; }
        public string AddressID
        {
            get { return _AddressID; }
            set
            {
                _AddressID = value; OnPropertyChanged("AddressID");
            }
        }

        public string _SupplierID { get; set; }
        public string SupplierID
        {
            get { return _SupplierID; }
            set
            {
                _SupplierID = value; OnPropertyChanged("SupplierID");
            }
        }

        public string _SupAddressID { get; set; }
        public string SupAddressID
        {
            get { return _SupAddressID; }
            set
            {
                _SupAddressID = value; OnPropertyChanged("SupAddressID");
            }
        }

        public string _WarehouseID { get; set; }
        public string WarehouseID
        {
            get { return _WarehouseID; }
            set
            {
                _WarehouseID = value; OnPropertyChanged("WarehouseID");
            }
        }

        public string _DeliveryWarehouseID { get; set; }
        public string DeliveryWarehouseID
        {
            get { return _DeliveryWarehouseID; }
            set
            {
                _DeliveryWarehouseID = value; OnPropertyChanged("DeliveryWarehouseID");
            }
        }

        public string _DepartmentID { get; set; }
        public string DepartmentID
        {
            get { return _DepartmentID; }
            set
            {
                _DepartmentID = value; OnPropertyChanged("DepartmentID");
            }
        }

        public string _DeliveryDepartmentID { get; set; }
        public string DeliveryDepartmentID
        {
            get { return _DeliveryDepartmentID; }
            set
            {
                _DeliveryDepartmentID = value; OnPropertyChanged("DeliveryDepartmentID");
            }
        }

        public string _Date { get; set; }
        /// <summary>
        /// Date and Time are stored and returned exactly as given, with no parsing or format
        /// change, unlike Date0 to Date2.
        /// </summary>
        public string Date
        {
            get { return _Date; }
            set
            {
                _Date = value;
                OnPropertyChanged("Date");
            }

        }

        public string _Time { get; set; }
        public string Time
        {
            get { return _Time; }
            set
            {
                _Time = value;
                OnPropertyChanged("Time");
            }
        }

        public string _SerID { get; set; }
        public string SerID
        {
            get { return _SerID; }
            set
            {
                _SerID = value;
                OnPropertyChanged("SerID");
            }
        }

        public string _SerNumber { get; set; }
        public string SerNumber
        {
            get { return _SerNumber; }
            set
            {
                _SerNumber = value;
                OnPropertyChanged("SerNumber");
            }
        }

        public string _SellerID { get; set; }
        public string SellerID
        {
            get { return _SellerID; }
            set
            {
                _SellerID = value;
                OnPropertyChanged("SellerID");
            }
        }

        public string _UserID { get; set; }
        public string UserID
        {
            get { return _UserID; }
            set
            {
                _UserID = value;
                OnPropertyChanged("UserID");
            }
        }

        public string _Notes { get; set; }
        public string Notes
        {
            get { return _Notes; }
            set
            {
                _Notes = value;
                OnPropertyChanged("Notes");
            }
        }

        public string _Email1 { get; set; }
        public string Email1
        {
            get { return _Email1; }
            set
            {
                _Email1 = value;
                OnPropertyChanged("Email1");
            }
        }

        public string _Email2 { get; set; }
        public string Email2
        {
            get { return _Email2; }
            set
            {
                _Email2 = value;
                OnPropertyChanged("Email2");
            }
        }

        /// <summary>
        /// Plain bool flags default to false on a new instance, so false cannot tell unset from
        /// explicitly cleared; the bool? members further down can.
        /// </summary>
        public bool _isMail { get; set; }
        public bool isMail
        {
            get { return _isMail; }
            set
            {
                _isMail = value;
                OnPropertyChanged("isMail");
            }
        }

        public bool _isPrint { get; set; }
        public bool isPrint
        {
            get { return _isPrint; }
            set
            {
                _isPrint = value;
                OnPropertyChanged("isPrint");
            }
        }

        public bool _isSent { get; set; }
        public bool isSent
        {
            get { return _isSent; }
            set
            {
                _isSent = value;
                OnPropertyChanged("isSent");
            }
        }

        public bool _isNew { get; set; }
        public bool isNew
        {
            get { return _isNew; }
            set
            {
                _isNew = value;
                OnPropertyChanged("isNew");
            }
        }
        /// <summary>
        /// Discount, DiscountPercentage and TotalValue are independent: none is derived from the
        /// others or from Lines here, and each keeps whatever value was last assigned, 0 by
        /// default.
        /// </summary>
        public decimal _Discount { get; set; }
        public decimal Discount
        {
            get { return _Discount; }
            set
            {
                _Discount = value;
                OnPropertyChanged("Discount");
            }
        }

        public decimal _DiscountPercentage { get; set; }
        public decimal DiscountPercentage
        {
            get { return _DiscountPercentage; }
            set
            {
                _DiscountPercentage = value;
                OnPropertyChanged("DiscountPercentage");
            }
        }

        public decimal _TotalValue { get; set; }
        public decimal TotalValue
        {
            get { return _TotalValue; }
            set
            {
                _TotalValue = value;
                OnPropertyChanged("TotalValue");
            }
        }

        /// <summary>
        /// Assigning a new collection raises PropertyChanged for Lines; adding, removing or
        /// replacing items inside it raises only the collection's own CollectionChanged, and edits
        /// to an Item's fields raise nothing since Item has no notification.
        /// </summary>
        public ObservableCollection<Item> _Lines { get; set; }
        public ObservableCollection<Item> Lines
        {
            get { return _Lines; }
            set
            {
                _Lines = value;
                OnPropertyChanged("Lines");
            }
        }

        /// <summary>
        /// Source is a plain int with default 0; nothing here restricts its range.
        /// </summary>
        public int _Source { get; set; }
        public int Source
        {
            get { return _Source; }
            set
            {
                _Source = value;
                OnPropertyChanged("Source");
            }
        }

        public string _CounterID { get; set; }
        public string CounterID
        {
            get { return _CounterID; }
            set
            {
                _CounterID = value;
                OnPropertyChanged("CounterID");
            }
        }

        public string _Description { get; set; }
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        public string _CountNum { get; set; }
        public string CountNum
        {
            get { return _CountNum; }
            set
            {
                _CountNum = value;
                OnPropertyChanged("CountNum");
            }
        }

        public string _Status { get; set; }
        public string Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// String0 to String6, Number0 to Number6 and the date and bool groups are generic extra
        /// slots with no meaning fixed in this class.
        /// </summary>
        public string _String0 { get; set; }
        public string String0
        {
            get { return _String0; }
            set
            {
                _String0 = value;
                OnPropertyChanged("String0");
            }
        }

        public string _String1 { get; set; }
        public string String1
        {
            get { return _String1; }
            set
            {
                _String1 = value;
                OnPropertyChanged("String1");
            }
        }

        public string _String2 { get; set; }
        public string String2
        {

            get { return _String2; }
            set
            {
                _String2 = value;
                OnPropertyChanged("String2");
            }
        }

        public string _String3 { get; set; }
        public string String3
        {
            get { return _String3; }
            set
            {
                _String3 = value;
                OnPropertyChanged("String3");
            }
        }

        public string _String4 { get; set; }
        public string String4
        {
            get { return _String4; }
            set
            {
                _String4 = value;
                OnPropertyChanged("String4");
            }
        }

        public string _String5 { get; set; }
        public string String5
        {
            get { return _String5; }
            set
            {
                _String5 = value;
                OnPropertyChanged("String5");
            }
        }

        public string _String6 { get; set; }
        public string String6
        {
            get { return _String6; }
            set
            {
                _String6 = value;
                OnPropertyChanged("String6");
            }
        }

        /// <summary>
        /// The NumberN slots are decimal, defaulting to 0, which cannot be told apart from an
        /// explicit zero.
        /// </summary>
        public decimal _Number0 { get; set; }
        public decimal Number0
        {
            get { return _Number0; }
            set
            {
                _Number0 = value;
                OnPropertyChanged("Number0");
            }
        }

        public decimal _Number1 { get; set; }
        public decimal Number1
        {
            get { return _Number1; }
            set
            {
                _Number1 = value;
                OnPropertyChanged("Number1");
            }
        }

        public decimal _Number2 { get; set; }
        public decimal Number2
        {
            get { return _Number2; }
            set
            {
                _Number2 = value;
                OnPropertyChanged("Number2");
            }
        }

        public decimal _Number3 { get; set; }
        public decimal Number3
        {
            get { return _Number3; }
            set
            {
                _Number3 = value;
                OnPropertyChanged("Number3");
            }
        }

        public decimal _Number4 { get; set; }
        public decimal Number4
        {
            get { return _Number4; }
            set
            {
                _Number4 = value;
                OnPropertyChanged("Number4");
            }
        }

        public decimal _Number5 { get; set; }
        public decimal Number5
        {
            get { return _Number5; }
            set
            {
                _Number5 = value;
                OnPropertyChanged("Number5");
            }
        }

        public decimal _Number6 { get; set; }
        public decimal Number6
        {
            get { return _Number6; }
            set
            {
                _Number6 = value;
                OnPropertyChanged("Number6");
            }
        }

        public string _Date0 { get; set; }
        /// <summary>
        /// Date0 returns dd/MM/yy text or null whatever order the stored string uses, provided one
        /// of the two cultures can parse it; otherwise the getter throws.
        /// </summary>
        public string Date0
        {
            get
            {
                // Both cultures are built on every read; the getter caches nothing.
                CultureInfo enUS = new System.Globalization.CultureInfo("en-us");
                CultureInfo elGR = new System.Globalization.CultureInfo("el-GR");
                try
                {
                    // An empty stored string is returned as null, not as empty, so readers see the
                    // same value for never-set and cleared dates.
                    if (!string.IsNullOrEmpty(_Date0))
                    {
                        // el-GR reads day first: stored '14/03/24' parses as 14 March 2024 and
                        // comes back as '14/03/24'. The '/' in the output format is replaced by
                        // the current culture's date separator, so the exact text depends on the
                        // thread culture.
                        var temp = DateTime.Parse(_Date0, elGR);
                        return temp.ToString("dd/MM/yy");
                    }

                    else return null;
                }
                catch (Exception ex)
                {
                    // Text that came through the setter is already day first; this branch serves
                    // month-first text written straight into _Date0. For example '12/31/2024'
                    // fails el-GR, having no month 31, then reads here as 31 December and returns
                    // '31/12/24'.
                    try
                    {
                        // The first exception is discarded; only this second attempt decides the
                        // outcome.
                        var temp = DateTime.Parse(_Date0, enUS);
                        return temp.ToString("dd/MM/yy");
                    }
                    catch (Exception s)
                    {
                        // If en-US also fails, the exception rethrown is the en-US one, and it
                        // propagates out of the getter to whoever read Date0.
                        throw;
                    }
                }
            }
            set
            {
                // Assigning the stored text again returns early without an event. The comparison
                // is against the normalised string, so '03/14/2024' still passes and raises the
                // event again even when it names the day already stored as '14/03/24'.
                if (value == _Date0)
                    return;
                try
                {
                    CultureInfo enUS = new System.Globalization.CultureInfo("en-us");
                    // Input is read month first: '03/14/2024' becomes 14 March and is stored as
                    // '14/03/24', while '05/06/2024' is read as 6 May and stored as '06/05/24'.
                    // Null or empty input is stored unchanged.
                    if (!string.IsNullOrEmpty(value))
                        _Date0 = DateTime.Parse(value, enUS).ToString("dd/MM/yy");
                    else
                        _Date0 = value;
                    // The event fires only after the new text is stored, so a handler reading
                    // Date0 sees the new value.
                    OnPropertyChanged("Date0");
                }
                catch (Exception s)
                {
                    // throw; keeps the original stack, so a parse failure reaches the caller as if
                    // uncaught, with _Date0 unchanged and no event raised.
                    throw;
                }
            }
        }

        public string _Date1 { get; set; }
        /// <summary>
        /// Date1 repeats Date0's rules on _Date1: el-GR then en-US on read, en-US month-first on
        /// write, stored as dd/MM/yy, empty read back as null.
        /// </summary>
        public string Date1
        {
            get
            {
                CultureInfo enUS = new System.Globalization.CultureInfo("en-us");
                CultureInfo elGR = new System.Globalization.CultureInfo("el-GR");
                try
                {
                    if (!string.IsNullOrEmpty(_Date1))
                    {
                        var temp = DateTime.Parse(_Date1, elGR);
                        return temp.ToString("dd/MM/yy");
                    }

                    else return null;
                }
                catch (Exception ex)
                {
                    try
                    {
                        var temp = DateTime.Parse(_Date1, enUS);
                        return temp.ToString("dd/MM/yy");
                    }
                    catch (Exception s)
                    {
                        throw;
                    }
                }
            }
            set
            {
                // Returns early for the already stored text; anything else is reparsed as en-US
                // and may throw.
                if (value == _Date1)
                    return;
                try
                {
                    CultureInfo enUS = new System.Globalization.CultureInfo("en-us");
                    if (!string.IsNullOrEmpty(value))
                        _Date1 = DateTime.Parse(value, enUS).ToString("dd/MM/yy");
                    else
                        _Date1 = value;
                    OnPropertyChanged("Date1");
                }
                catch (Exception s)
                {
                    throw;
                }

            }
        }

        public string _Date2 { get; set; }
        /// <summary>
        /// Date2 follows the same read and write rules as Date0, on _Date2.
        /// </summary>
        public string Date2
        {
            get
            {
                CultureInfo enUS = new System.Globalization.CultureInfo("en-us");
                CultureInfo elGR = new System.Globalization.CultureInfo("el-GR");
                try
                {
                    if (!string.IsNullOrEmpty(_Date2))
                    {
                        var temp = DateTime.Parse(_Date2, elGR);
                        return temp.ToString("dd/MM/yy");
                    }

                    else return null;
                }
                catch (Exception ex)
                {
                    try
                    {
                        var temp = DateTime.Parse(_Date2, enUS);
                        return temp.ToString("dd/MM/yy");
                    }
                    catch (Exception s)
                    {
                        throw;
                    }
                }
            }
            set
            {
                // Like the other date setters, a parse failure leaves _Date2 unchanged and raises
                // no event.
                if (value == _Date2)
                    return;
                try
                {
                    CultureInfo enUS = new System.Globalization.CultureInfo("en-us");
                    if (!string.IsNullOrEmpty(value))
                        _Date2 = DateTime.Parse(value, enUS).ToString("dd/MM/yy");
                    else
                        _Date2 = value;
                    OnPropertyChanged("Date2");
                }
                catch (Exception s)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The bool? slots start as null, so null, false and true are three distinct states; the
        /// same holds for the other nullable flags such as isCancelRules, isInProgress and
        /// fromMerge.
        /// </summary>
        public bool? _bool0 { get; set; }
        public bool? bool0
        {
            get { return _bool0; }
            set
            {
                _bool0 = value;
                OnPropertyChanged("bool0");

            }
        }

        public bool? _bool1 { get; set; }
        public bool? bool1
        {
            get { return _bool1; }
            set
            {
                _bool1 = value;
                OnPropertyChanged("bool1");
            }
        }

        public bool? _bool2 { get; set; }
        public bool? bool2
        {
            get { return _bool2; }
            set
            {
                _bool2 = value;
                OnPropertyChanged("bool2");
            }
        }

        public bool? _bool3 { get; set; }
        public bool? bool3
        {
            get { return _bool3; }
            set
            {
                _bool3 = value;
                OnPropertyChanged("bool3");
            }
        }

        public bool? _bool4 { get; set; }
        public bool? bool4
        {
            get { return _bool4; }
            set
            {
                _bool4 = value;
                OnPropertyChanged("bool4");
            }
        }

        public bool? _bool5 { get; set; }
        public bool? bool5
        {
            get { return _bool5; }
            set
            {
                _bool5 = value;
                OnPropertyChanged("bool5");
            }
        }

        public string _BOCODE { get; set; }
        public string BOCODE
        {
            get { return _BOCODE; }
            set
            {
                _BOCODE = value;
                OnPropertyChanged("BOCODE");
            }
        }

        public bool? _IsEpikairopoiimeno { get; set; }
        public bool? IsEpikairopoiimeno
        {
            get { return _IsEpikairopoiimeno; }
            set
            {
                _IsEpikairopoiimeno = value;
                OnPropertyChanged("IsEpikairopoiimeno");
            }
        }

        public bool? _isCancelRules { get; set; }
        public bool? isCancelRules
        {
            get { return _isCancelRules; }
            set
            {
                _isCancelRules = value;
                OnPropertyChanged("isCancelRules");
            }
        }

        public bool? _isInProgress { get; set; }
        public bool? isInProgress
        {
            get { return _isInProgress; }
            set
            {
                _isInProgress = value;
                OnPropertyChanged("isInProgress");
            }
        }

        public string _LastDevice { get; set; }
        public string LastDevice
        {
            get { return _LastDevice; }
            set
            {
                _LastDevice = value;
                OnPropertyChanged("LastDevice");
            }
        }

        public string _CreatedUsername { get; set; }
        /// <summary>
        /// CreatedUsername and UpdatedUsername are plain text; nothing here fills them from UserID.
        /// </summary>
        public string CreatedUsername
        {
            get { return _CreatedUsername; }
            set
            {
                _CreatedUsername = value;
                OnPropertyChanged("CreatedUsername");
            }
        }

        public string _UpdatedUsername { get; set; }
        public string UpdatedUsername
        {
            get { return _UpdatedUsername; }
            set
            {
                _UpdatedUsername = value;
                OnPropertyChanged("UpdatedUsername");
            }
        }

        public string _SystemNotes { get; set; }
        public string SystemNotes
        {
            get { return _SystemNotes; }
            set
            {
                _SystemNotes = value;
                OnPropertyChanged("SystemNotes");
            }
        }

        public string _TrackingNumber { get; set; }
        public string TrackingNumber
        {
            get { return _TrackingNumber; }
            set
            {
                _TrackingNumber = value;
                OnPropertyChanged("TrackingNumber");
            }
        }

        /// <summary>
        /// isSystem is a plain bool, so unlike the nullable flags nearby it is false until set.
        /// </summary>
        public bool _isSystem { get; set; }
        public bool isSystem
        {
            get { return _isSystem; }
            set
            {
                _isSystem = value;
                OnPropertyChanged("isSystem");
            }
        }

        public string _FirstInvoiceID { get; set; }
        /// <summary>
        /// Stored as given; nothing here links it to ID.
        /// </summary>
        public string FirstInvoiceID
        {
            get { return _FirstInvoiceID; }
            set
            {
                _FirstInvoiceID = value;
                OnPropertyChanged("FirstInvoiceID");
            }
        }

        public bool? _fromMerge{ get; set; }
        public bool? fromMerge
        {
            get { return _fromMerge; }
            set
            {
                _fromMerge = value;
                OnPropertyChanged("fromMerge");
            }
        }

        /// <summary>
        /// Field-like event: subscribers live in a delegate field on the instance, which
        /// MemberwiseClone in Copy also copies.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so the check lets setters run on instances
            // nobody listens to.
            if (this.PropertyChanged != null)
            {
                // Handlers run synchronously on the thread that called the setter, in subscription
                // order, before the setter returns.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Returns a copy whose Lines collection is new and holds new Item objects, so adding or
        /// removing lines on one invoice leaves the other alone; every other field is copied
        /// shallowly.
        /// </summary>
        public WMSInvoice Copy()
        {
            // MemberwiseClone copies every field, including the PropertyChanged delegate, so the
            // clone starts with the original's subscribers attached.
            WMSInvoice temp = (WMSInvoice)this.MemberwiseClone();
            // When Lines is null the clone's Lines stays null and no event is raised.
            if (Lines != null)
            {
                // Assigning through the Lines setter raises PropertyChanged on the clone, which
                // reaches the handlers copied from the original, with the clone as sender.
                temp.Lines = new ObservableCollection<Item>();
                foreach (var item in Lines)
                {
                    // Item.Copy is itself shallow, so each copied line still shares its myItem,
                    // myShelf, myShelf2 and QualityCheckLines objects with the original line.
                    temp.Lines.Add(item.Copy());
                }
            }

            return temp;
        }



    }
}
