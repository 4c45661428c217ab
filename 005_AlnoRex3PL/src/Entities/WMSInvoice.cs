/*
 * Holds one warehouse document's header fields and its line items as an object that UI bindings
 * can watch. Each public property wraps a matching underscore-prefixed auto-property: the setter
 * stores the value there and then raises PropertyChanged with the property's own name. Code that
 * writes the underscore member directly changes the value without notifying anyone. Date0, Date1
 * and Date2 work differently: their setters read input as US-style dates and store a day-first
 * "dd/MM/yy" string, and their getters parse that string again, trying Greek rules first and then
 * US rules, before returning it. Copy returns a duplicate whose Lines list is rebuilt from each
 * line's own Copy.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace AlnoRex3PL.Entities
{   
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views refresh when a setter runs; the class
    /// itself keeps no rules between fields, so totals, discounts and flags are only what callers
    /// assign.
    /// </summary>
    public class WMSInvoice : INotifyPropertyChanged
    {
        /// <summary>
        /// The underscore member is public and has its own setter, so it can be serialized or
        /// filled without raising change events; only the wrapper property below notifies.
        /// </summary>
        public string _ID { get; set; }
        public string ID
        {
            get
            {
                return _ID;
            }
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one; listeners must tolerate repeated notifications.
            set
            {
                _ID = value;
                // The string passed here must match the property name exactly, or bindings
                // listening for "ID" will not refresh; the same holds for every wrapper in this
                // class.
                OnPropertyChanged("ID");
            }
        }
        public string _Device { get; set; }
        public string Device
        {
            get
            {
                return _Device;
            }
            set
            {
                _Device = value;
                OnPropertyChanged("Device");
            }
        }
        public string _Type { get; set; }
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
                OnPropertyChanged("Type");
            }
        }
        public string _Payment { get; set; }
        public string Payment
        {
            get
            {
                return _Payment;
            }
            set
            {
                _Payment = value;
                OnPropertyChanged("Payment");
            }
        }
        public string _ShippingMethodID { get; set; }
        public string ShippingMethodID
        {
            get
            {
                return _ShippingMethodID;
            }
            set
            {
                _ShippingMethodID = value;
                OnPropertyChanged("ShippingMethodID");
            }
        }
        public string _CustomerID { get; set; }
        public string CustomerID
        {
            get
            {
                return _CustomerID;
            }
            set
            {
                _CustomerID = value;
                OnPropertyChanged("CustomerID");
            }
        }
        public string _AddressID { get; set; }
        public string AddressID
        {
            get
            {
                return _AddressID;
            }
            set
            {
                _AddressID = value;
                OnPropertyChanged("AddressID");
            }
        }
        public string _SupplierID { get; set; }
        public string SupplierID
        {
            get
            {
                return _SupplierID;
            }
            set
            {
                _SupplierID = value;
                OnPropertyChanged("SupplierID");
            }
        }
        public string _SupAddressID { get; set; }
        public string SupAddressID
        {
            get
            {
                return _SupAddressID;
            }
            set
            {
                _SupAddressID = value;
                OnPropertyChanged("SupAddressID");
            }
        }
        public string _WarehouseID { get; set; }
        public string WarehouseID
        {
            get
            {
                return _WarehouseID;
            }
            set
            {
                _WarehouseID = value;
                OnPropertyChanged("WarehouseID");
            }
        }
        public string _DeliveryWarehouseID { get; set; }
        public string DeliveryWarehouseID
        {
            get
            {
                return _DeliveryWarehouseID;
            }
            set
            {
                _DeliveryWarehouseID = value;
                OnPropertyChanged("DeliveryWarehouseID");
            }
        }
        public string _DepartmentID { get; set; }
        public string DepartmentID
        {
            get
            {
                return _DepartmentID;
            }
            set
            {
                _DepartmentID = value;
                OnPropertyChanged("DepartmentID");
            }
        }
        public string _DeliveryDepartmentID { get; set; }
        public string DeliveryDepartmentID
        {
            get
            {
                return _DeliveryDepartmentID;
            }
            set
            {
                _DeliveryDepartmentID = value;
                OnPropertyChanged("DeliveryDepartmentID");
            }
        }
        /// <summary>
        /// Date and Time are stored and returned unchanged, with no parsing, unlike the Date0 to
        /// Date2 slots further down.
        /// </summary>
        public string _Date { get; set; }
        public string Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
                OnPropertyChanged("Date");
            }
        }
        public string _Time { get; set; }
        public string Time
        {
            get
            {
                return _Time;
            }
            set
            {
                _Time = value;
                OnPropertyChanged("Time");
            }
        }
        /// <summary>
        /// SerID and SerNumber are plain strings; nothing here checks their format or links them to
        /// ID.
        /// </summary>
        public string _SerID { get; set; }
        public string SerID
        {
            get
            {
                return _SerID;
            }
            set
            {
                _SerID = value;
                OnPropertyChanged("SerID");
            }
        }
        public string _SerNumber { get; set; }
        public string SerNumber
        {
            get
            {
                return _SerNumber;
            }
            set
            {
                _SerNumber = value;
                OnPropertyChanged("SerNumber");
            }
        }
        public string _SellerID { get; set; }
        public string SellerID
        {
            get
            {
                return _SellerID;
            }
            set
            {
                _SellerID = value;
                OnPropertyChanged("SellerID");
            }
        }
        public string _Notes { get; set; }
        public string Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                _Notes = value;
                OnPropertyChanged("Notes");
            }
        }
        public string _Email1 { get; set; }
        public string Email1
        {
            get
            {
                return _Email1;
            }
            set
            {
                _Email1 = value;
                OnPropertyChanged("Email1");
            }
        }
        public string _Email2 { get; set; }
        public string Email2
        {
            get
            {
                return _Email2;
            }
            set
            {
                _Email2 = value;
                OnPropertyChanged("Email2");
            }
        }
        /// <summary>
        /// The four non-nullable flags start as false on a new instance, and so does a copy's flag
        /// until it is set.
        /// </summary>
        public bool _isMail { get; set; } = false;
        public bool isMail
        {
            get
            {
                return _isMail;
            }
            set
            {
                _isMail = value;
                OnPropertyChanged("isMail");
            }
        }
        public bool _isPrint { get;  set; } = false;
        public bool isPrint
        {
            get
            {
                return _isPrint;
            }
            set
            {
                _isPrint = value;
                OnPropertyChanged("isPrint");
            }
        }
        public bool _isSent { get; set; } = false;
        public bool isSent
        {
            get
            {
                return _isSent;
            }
            set
            {
                _isSent = value;
                OnPropertyChanged("isSent");
            }
        }
        public bool _isNew { get; set; } = false;
        public bool isNew
        {
            get
            {
                return _isNew;
            }
            set
            {
                _isNew = value;
                OnPropertyChanged("isNew");
            }
        }
        /// <summary>
        /// Discount and DiscountPercentage are independent stored values; setting one does not
        /// recompute the other or TotalValue.
        /// </summary>
        public decimal _Discount { get; set; }
        public decimal Discount
        {
            get
            {
                return _Discount;
            }
            set
            {
                _Discount = value;
                OnPropertyChanged("Discount");
            }
        }
        public decimal _DiscountPercentage { get; set; }
        public decimal DiscountPercentage
        {
            get
            {
                return _DiscountPercentage;
            }
            set
            {
                _DiscountPercentage = value;
                OnPropertyChanged("DiscountPercentage");
            }
        }
        /// <summary>
        /// TotalValue is not derived from Lines or Discount here; it holds whatever the loader or
        /// caller assigns.
        /// </summary>
        public decimal _TotalValue { get; set; }
        public decimal TotalValue
        {
            get
            {
                return _TotalValue;
            }
            set
            {
                _TotalValue = value;
                OnPropertyChanged("TotalValue");
            }
        }
        /// <summary>
        /// Starts as null until assigned. Replacing the whole collection raises "Lines", while
        /// adding or removing items raises only the collection's own CollectionChanged event, not
        /// this class's PropertyChanged.
        /// </summary>
        public ObservableCollection<Item> _Lines { get; set; }
        public ObservableCollection<Item> Lines
        {
            get
            {
                return _Lines;
            }
            // Assigning a new collection swaps the reference; the old collection is left as it was
            // and is not copied into the new one.
            set
            {
                _Lines = value;
                OnPropertyChanged("Lines");
            }
        }
        /// <summary>
        /// Source defaults to 0 and is a plain int; this class gives no meaning to particular
        /// values.
        /// </summary>
        public int _Source { get; set; } = 0;
        public int Source
        {
            get
            {
                return _Source;
            }
            set
            {
                _Source = value;
                OnPropertyChanged("Source");
            }
        }
        public string _CounterID { get; set; }
        public string CounterID
        {
            get
            {
                return _CounterID;
            }
            set
            {
                _CounterID = value;
                OnPropertyChanged("CounterID");
            }
        }
        public string _Description { get; set; }
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }
        public string _CountNum { get; set; }
        public string CountNum
        {
            get
            {
                return _CountNum;
            }
            set
            {
                _CountNum = value;
                OnPropertyChanged("CountNum");
            }
        }
        /// <summary>
        /// Status is free text; no transition between values is enforced here.
        /// </summary>
        public string _Status { get; set; }
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }
        /// <summary>
        /// String0 to String6, Number0 to Number6, Date0 to Date2 and bool0 to bool5 are
        /// general-purpose slots whose meaning depends on the code that fills them.
        /// </summary>
        public string _String0 { get; set; }
        public string String0
        {
            get
            {
                return _String0;
            }
            set
            {
                _String0 = value;
                OnPropertyChanged("String0");
            }
        }
        public string _String1 { get; set; }
        public string String1
        {
            get
            {
                return _String1;
            }
            set
            {
                _String1 = value;
                OnPropertyChanged("String1");
            }
        }
        public string _String2 { get; set; }
        public string String2
        {
            get
            {
                return _String2;
            }
            set
            {
                _String2 = value;
                OnPropertyChanged("String2");
            }
        }
        public string _String3 { get; set; }
        public string String3
        {
            get
            {
                return _String3;
            }
            set
            {
                _String3 = value;
                OnPropertyChanged("String3");
            }
        }
        public string _String4 { get; set; }
        public string String4
        {
            get
            {
                return _String4;
            }
            set
            {
                _String4 = value;
                OnPropertyChanged("String4");
            }
        }
        public string _String5 { get; set; }
        public string String5
        {
            get
            {
                return _String5;
            }
            set
            {
                _String5 = value;
                OnPropertyChanged("String5");
            }
        }
        public string _String6 { get; set; }
        public string String6
        {
            get
            {
                return _String6;
            }
            set
            {
                _String6 = value;
                OnPropertyChanged("String6");
            }
        }
        /// <summary>
        /// The decimal slots default to 0 on a new instance, so a zero cannot be told apart from a
        /// value that was never set.
        /// </summary>
        public decimal _Number0 { get; set; }
        public decimal Number0
        {
            get
            {
                return _Number0;
            }
            set
            {
                _Number0 = value;
                OnPropertyChanged("Number0");
            }
        }
        public decimal _Number1 { get; set; }
        public decimal Number1
        {
            get
            {
                return _Number1;
            }
            set
            {
                _Number1 = value;
                OnPropertyChanged("Number1");
            }
        }
        public decimal _Number2 { get; set; }
        public decimal Number2
        {
            get
            {
                return _Number2;
            }
            set
            {
                _Number2 = value;
                OnPropertyChanged("Number2");
            }
        }
        public decimal _Number3 { get; set; }
        public decimal Number3
        {
            get
            {
                return _Number3;
            }
            set
            {
                _Number3 = value;
                OnPropertyChanged("Number3");
            }
        }
        public decimal _Number4 { get; set; }
        public decimal Number4
        {
            get
            {
                return _Number4;
            }
            set
            {
                _Number4 = value;
                OnPropertyChanged("Number4");
            }
        }
        public decimal _Number5 { get; set; }
        public decimal Number5
        {
            get
            {
                return _Number5;
            }
            set
            {
                _Number5 = value;
                OnPropertyChanged("Number5");
            }
        }
        public decimal _Number6 { get; set; }
        public decimal Number6
        {
            get
            {
                return _Number6;
            }
            set
            {
                _Number6 = value;
                OnPropertyChanged("Number6");
            }
        }
        /// <summary>
        /// Holds the date already normalised to "dd/MM/yy" by the Date0 setter; writing here
        /// directly skips that normalisation, and the getter must then cope with whatever text was
        /// stored.
        /// </summary>
        public string _Date0 { get; set; }
        public string Date0
        {
            get
            {
                // Both cultures are created on each read; en-US reads month first and el-GR reads
                // day first, which is what lets the two parse attempts below differ.
                var en_us = new CultureInfo("en-us");
                var gr_GR = new CultureInfo("el-GR");
                try
                {
                    // Null and empty are checked first, so an empty stored string is returned as
                    // null rather than as an empty string.
                    if (!string.IsNullOrEmpty(_Date0))
                    {
                        // Parses the stored text day-first. Example: stored "14/03/24" becomes 14
                        // March with the century taken from the calendar's two-digit-year rule, so
                        // the century of the original date is not kept.
                        var dt = DateTime.Parse(_Date0, gr_GR);
                        // The "/" in the pattern is the current culture's date separator, so under
                        // a culture that uses another separator the returned text contains that
                        // separator instead.
                        return dt.ToString("dd/MM/yy");
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    // Reached when the day-first parse fails, for example when _Date0 was written
                    // directly as "3/14/2024": month 14 is invalid under el-GR, but en-US reads
                    // March 14 and the getter returns "14/03/24".
                    try
                    {
                        var dt = DateTime.Parse(_Date0, en_us);
                        return dt.ToString("dd/MM/yy");
                    }
                    catch (Exception)
                    {

                        // If neither culture can parse the text, the exception is rethrown from
                        // the getter itself, so a binding reading this property sees the failure.
                        throw;
                    }
                }
            }
            set
            {
                // Returns early without notifying when the incoming text equals the stored text. A
                // view writing back the same "14/03/24" it just read therefore stops here, whereas
                // parsing it month-first would fail because 14 is not a month.
                if (value == _Date0)
                    return;
                try
                {
                    var en_us = new CultureInfo("en-us");
                    // Non-empty input is parsed month-first and stored day-first. Example:
                    // "03/14/2024" becomes 14 March 2024 and is stored as "14/03/24", and "1/2/24"
                    // is stored as "02/01/24".
                    if (!string.IsNullOrEmpty(value))
                        _Date0 = (DateTime.Parse(value, en_us)).ToString("dd/MM/yy");
                    else
                        _Date0 = value;  // For Empty 
                    // Notification is raised only after a successful store, including when the
                    // value is cleared.
                    OnPropertyChanged("Date0");
                }
                catch (Exception)
                {

                    // A parse failure is rethrown before the field is written, so _Date0 keeps its
                    // previous value and no change event is raised.
                    throw;
                }
            }
        }
        /// <summary>
        /// Same storage rule as _Date0: the Date1 setter stores the day-first "dd/MM/yy" form, and
        /// a direct write here bypasses that.
        /// </summary>
        public string _Date1 { get; set; }
        public string Date1
        {
            // Reads exactly as Date0 does: null for empty, a day-first parse, a month-first
            // fallback, and a rethrow if both parse attempts fail.
            get
            {
                var en_us = new CultureInfo("en-us");
                var gr_GR = new CultureInfo("el-GR");
                try
                {
                    if (!string.IsNullOrEmpty(_Date1))
                    {
                        var dt = DateTime.Parse(_Date1, gr_GR);
                        return dt.ToString("dd/MM/yy");
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        var dt = DateTime.Parse(_Date1, en_us);
                        return dt.ToString("dd/MM/yy");
                    }
                    catch (Exception)
                    {

                        throw;
                    }
                }
            }
            set
            {
                // The early return compares against the stored formatted text, not the parsed
                // date, so "1/2/24" and "01/02/24" count as different values and both go through
                // parsing.
                if (value == _Date1)
                    return;
                try
                {
                    var en_us = new CultureInfo("en-us");
                    // Input is parsed with en-US rules, so a day-first string such as "25/12/24"
                    // fails with month 25 unless it matches the stored text exactly.
                    if (!string.IsNullOrEmpty(value))
                        _Date1 = (DateTime.Parse(value, en_us)).ToString("dd/MM/yy");
                    else
                        _Date1 = value;  // For Empty 
                    OnPropertyChanged("Date1");
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }
        /// <summary>
        /// Third date slot, kept in the same day-first form as _Date0 and _Date1.
        /// </summary>
        public string _Date2 { get; set; }
        public string Date2
        {
            get
            {
                var en_us = new CultureInfo("en-us");
                var gr_GR = new CultureInfo("el-GR");
                try
                {
                    if (!string.IsNullOrEmpty(_Date2))
                    {
                        var dt = DateTime.Parse(_Date2, gr_GR);
                        return dt.ToString("dd/MM/yy");
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        var dt = DateTime.Parse(_Date2, en_us);
                        return dt.ToString("dd/MM/yy");
                    }
                    catch (Exception)
                    {

                        throw;
                    }
                }
            }
            // Same behaviour as the Date0 setter: an unchanged value returns early, empty input is
            // stored as is, parsed input is stored as "dd/MM/yy", and a failed parse is rethrown
            // before anything is written.
            set
            {
                if (value == _Date2)
                    return;
                try
                {
                    var en_us = new CultureInfo("en-us");
                    if (!string.IsNullOrEmpty(value))
                        _Date2 = (DateTime.Parse(value, en_us)).ToString("dd/MM/yy");
                    else
                        _Date2 = value;  // For Empty 
                    OnPropertyChanged("Date2");
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }
        /// <summary>
        /// The nullable flags start as false but can be set to null, so they carry a third, unset
        /// state; checkbox-style bindings can show that state as indeterminate.
        /// </summary>
        public bool? _bool0 { get; set; } = false;
        public bool? bool0
        {
            get
            {
                return _bool0;
            }
            set
            {
                _bool0 = value;
                OnPropertyChanged("bool0");
            }
        }
        public bool? _bool1 { get; set; } = false;
        public bool? bool1
        {
            get
            {
                return _bool1;
            }
            set
            {
                _bool1 = value;
                OnPropertyChanged("bool1");
            }
        }
        public bool? _bool2 { get; set; } = false;
        public bool? bool2
        {
            get
            {
                return _bool2;
            }
            set
            {
                _bool2 = value;
                OnPropertyChanged("bool2");
            }
        }
        public bool? _bool3 { get; set; } = false;
        public bool? bool3
        {
            get
            {
                return _bool3;
            }
            set
            {
                _bool3 = value;
                OnPropertyChanged("bool3");
            }
        }
        public bool? _bool4 { get; set; } = false;
        public bool? bool4
        {
            get
            {
                return _bool4;
            }
            set
            {
                _bool4 = value;
                OnPropertyChanged("bool4");
            }
        }
        public bool? _bool5 { get; set; } = false;
        public bool? bool5
        {
            get
            {
                return _bool5;
            }
            set
            {
                _bool5 = value;
                OnPropertyChanged("bool5");
            }
        }
        /// <summary>
        /// BOCODE is stored as given, with no check on length or format.
        /// </summary>
        public string _BOCODE { get; set; }
        public string BOCODE
        {
            get
            {
                return _BOCODE;
            }
            set
            {
                _BOCODE = value;
                OnPropertyChanged("BOCODE");
            }
        }

        /// <summary>
        /// Nullable like the bool slots: it starts as false but can be set to null.
        /// </summary>
        public bool? _IsEpikairopoiimeno { get; set; } = false;
        public bool? IsEpikairopoiimeno
        {
            get
            {
                return _IsEpikairopoiimeno;
            }
            set
            {
                _IsEpikairopoiimeno = value;
                OnPropertyChanged("IsEpikairopoiimeno");
            }
        }
        public bool? _isCancelRules { get; set; } = false;
        public bool? isCancelRules
        {
            get
            {
                return _isCancelRules;
            }
            set
            {
                _isCancelRules = value;
                OnPropertyChanged("isCancelRules");
            }
        }

        /// <summary>
        /// isInProgress is only a stored flag; no locking or timing is attached to it in this
        /// class.
        /// </summary>
        public bool? _isInProgress { get; set; } = false;
        public bool? isInProgress
        {
            get
            {
                return _isInProgress;
            }
            set
            {
                _isInProgress = value;
                OnPropertyChanged("isInProgress");
            }
        }
        /// <summary>
        /// LastDevice is kept apart from Device, so the two can hold different values on the same
        /// record.
        /// </summary>
        public string _LastDevice { get; set; }
        public string LastDevice
        {
            get
            {
                return _LastDevice;
            }
            set
            {
                _LastDevice = value;
                OnPropertyChanged("LastDevice");
            }
        }
        /// <summary>
        /// The created and updated usernames are plain text and are not filled in automatically
        /// when other properties change.
        /// </summary>
        public string _CreatedUsername { get; set; }
        public string CreatedUsername
        {
            get
            {
                return _CreatedUsername;
            }
            set
            {
                _CreatedUsername = value;
                OnPropertyChanged("CreatedUsername");
            }
        }
        public string _UpdatedUsername { get; set; }
        public string UpdatedUsername
        {
            get
            {
                return _UpdatedUsername;
            }
            set
            {
                _UpdatedUsername = value;
                OnPropertyChanged("UpdatedUsername");
            }
        }

        public string _SystemNotes { get; set; }
        public string SystemNotes
        {
            get
            {
                return _SystemNotes;
            }
            set
            {
                _SystemNotes = value;
                OnPropertyChanged("SystemNotes");
            }
        }

        /// <summary>
        /// Unlike the nullable flags, isSystem is a plain bool, so it defaults to false and cannot
        /// be null.
        /// </summary>
        public bool _isSystem { get; set; }
        public bool isSystem
        {
            get
            {
                return _isSystem;
            }
            set
            {
                _isSystem = value;
                OnPropertyChanged("isSystem");
            }
        }


        /// <summary>
        /// FirstInvoiceID is stored as given; nothing here checks that it refers to an existing
        /// record.
        /// </summary>
        public string _FirstInvoiceID { get; set; }
        public string FirstInvoiceID
        {
            get
            {
                return _FirstInvoiceID;
            }
            set
            {
                _FirstInvoiceID = value;
                OnPropertyChanged("FirstInvoiceID");
            }
        }

        /// <summary>
        /// fromMerge is a nullable flag starting at false, like the other bool? members.
        /// </summary>
        public bool? _fromMerge { get; set; } = false;
        public bool? fromMerge
        {
            get
            {
                return _fromMerge;
            }
            set
            {
                _fromMerge = value;
                OnPropertyChanged("fromMerge");
            }
        }



        /// <summary>
        /// Subscribers are held in this field-like event; Copy duplicates the reference along with
        /// the other fields.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every wrapper setter funnels through here with its own name, so it is the single place
        /// where change events are raised.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising when nobody is subscribed, which is the normal case for
            // objects built outside a view.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Returns a new instance sharing every scalar value with this one, but with its own Lines
        /// list.
        /// </summary>
        public WMSInvoice Copy()
        {
            // MemberwiseClone copies every field, including the backing members, the Lines
            // reference and the PropertyChanged delegate, so the clone starts with the same
            // subscribers as the original.
            WMSInvoice newObject = (WMSInvoice)this.MemberwiseClone();
            // When Lines is null the clone keeps the shared null and no list is created.
            if (Lines != null)
            {
                // Assigning through the Lines property raises "Lines" on the clone; because the
                // subscribers were copied, the original's listeners receive that event with the
                // clone as sender.
                newObject.Lines = new ObservableCollection<Item>();
                foreach (var line in Lines)
                {
                    // Each line is replaced by the result of its own Copy, so removing or adding
                    // lines on the clone leaves the original's list unchanged.
                    newObject.Lines.Add(line.Copy());
                }
            }
            // String members are shared between the two objects, which is harmless because strings
            // cannot be changed in place.
            return newObject;
        }
    }
}
