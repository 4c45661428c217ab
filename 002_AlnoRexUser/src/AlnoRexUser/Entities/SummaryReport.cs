/*
 * Holds one summary record for data binding: each public property wraps a public backing
 * auto-property and raises PropertyChanged with its own name when set. SummaryDate, Date0, Date1
 * and Date2 store text, not DateTime. Their setters parse input month-first and store it as
 * dd/MM/yy, and their getters read the stored text day-first, fall back to month-first, and return
 * dd/MM/yy. Only those four setters skip a value equal to the stored one; every other setter
 * notifies on every assignment. Writing a backing auto-property directly skips both the conversion
 * and the notification, and Copy returns a shallow clone.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Globalization;

namespace AlnoRexUser.Entities
{
    /// <summary>
    /// Property names reach OnPropertyChanged as string literals. Renaming a property means
    /// changing its literal too, or bound views stop refreshing for it.
    /// </summary>
    public class SummaryReport : INotifyPropertyChanged
    {
        #region - Properties - 

        //String 0
        public string _ID { get; set; }
        /// <summary>
        /// Each setter raises its event synchronously inside the set call, so handlers run before
        /// the assignment returns.
        /// </summary>
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        // String 1
        public string _MobID { get; set; }
        public string MobID
        {
            get
            {
                return _MobID;
            }
            set
            {
                _MobID = value;
                OnPropertyChanged("MobID");
            }
        }

        // String 2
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

        // String 3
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

        // Datetime
        public string _CDate { get; set; }
        /// <summary>
        /// Raw text: no parsing or dd/MM/yy formatting is applied, unlike SummaryDate.
        /// </summary>
        public string CDate
        {
            get
            {
                return _CDate;
            }
            set
            {
                _CDate = value;
                OnPropertyChanged("CDate");
            }
        }

        // Datetime
        public string _SummaryDate { get; set; }
        public string SummaryDate
        {
            get
            {
                CultureInfo engCulture = new CultureInfo("en-us");
                CultureInfo greekCulture = new CultureInfo("el-GR");

                DateTime convertedDate;

                try
                {
                    if (!string.IsNullOrEmpty(_SummaryDate))
                    {
                        // Stored text is read day-first: "04/05/24" gives 4 May 2024 and is
                        // returned as "04/05/24". The culture calendar's two-digit-year setting
                        // expands the two-digit year.
                        convertedDate = DateTime.Parse(_SummaryDate, greekCulture);
                        return convertedDate.ToString("dd/MM/yy");
                    }
                    // Null or empty stored text is returned as null, not as an empty string.
                    return null;
                }
                catch (Exception)
                {
                    try
                    {
                        // Reached when day-first parsing fails. For "12/31/2024" written straight
                        // into _SummaryDate, month 31 is rejected, en-us reads 31 December, and
                        // the getter returns "31/12/24".
                        convertedDate = DateTime.Parse(_SummaryDate, engCulture);
                        return convertedDate.ToString("dd/MM/yy");
                    }
                    catch (Exception)
                    {
                        // If neither culture can parse the text, the exception reaches the caller,
                        // so a binding reading this property gets the error.
                        throw;
                    }
                }
            }
            // Input is parsed month-first. Example: "05/04/2024" is 4 May and is stored as
            // "04/05/24". The getter's own output fed back in is kept as it is.
            set
            {
                // The comparison is on text. Setting "4/5/2024" while "05/04/24" is stored passes
                // this check, is parsed to the same "05/04/24", and still raises the event.
                if (value == _SummaryDate)
                    return;
                try
                {
                    CultureInfo engCulture = new CultureInfo("en-us");

                    // Null or empty is stored unchanged. A value en-us cannot parse, such as
                    // "13/01/2024", throws before the field is written, so the old value stays and
                    // no event is raised.
                    if (!string.IsNullOrEmpty(value)) _SummaryDate = DateTime.Parse(value, engCulture).ToString("dd/MM/yy");
                    else _SummaryDate = value;

                    OnPropertyChanged("SummaryDate");
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        // Datetime
        public string _BDate { get; set; }
        /// <summary>
        /// Raw text, returned exactly as set.
        /// </summary>
        public string BDate
        {
            get
            {
                return _BDate;
            }
            set
            {
                _BDate = value;
                OnPropertyChanged("BDate");
            }
        }

        // String 4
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

        // String 5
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

        // String 6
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

        // Number 0
        public decimal _TotalValue { get; set; }
        /// <summary>
        /// Decimal keeps exact decimal digits, and a record never filled reads 0 rather than null.
        /// </summary>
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

        // Boolean 6
        public bool _hasBeenOpened { get; set; }
        public bool hasBeenOpened
        {
            get
            {
                return _hasBeenOpened;
            }
            set
            {
                _hasBeenOpened = value;
                OnPropertyChanged("hasBeenOpened");
            }
        }

        // Boolean 7
        public bool _isNew { get; set; }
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

        // Collections
        public ObservableCollection<AlnoRexUser.Entities.Item> _Lines { get; set; }
        /// <summary>
        /// Replacing the collection raises "Lines". Adding or removing items raises
        /// CollectionChanged on the collection itself, not PropertyChanged here. Copy shares this
        /// same instance.
        /// </summary>
        public ObservableCollection<AlnoRexUser.Entities.Item> Lines   
        {
            get
            {
                return _Lines;
            }
            set
            {
                _Lines = value;
                OnPropertyChanged("Lines");
            }
        }

        // String 7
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

        // String 8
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

        // String 9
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

        // String 10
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

        // String 11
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

        // NUMBER 1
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

        // NUMBER 2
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

        // NUMBER 3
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

        // DateTime 0
        public string _Date0 { get; set; }
        /// <summary>
        /// Same conversion as SummaryDate, applied to _Date0.
        /// </summary>
        public string Date0
        {
            get
            {
                CultureInfo engCulture = new CultureInfo("en-us");
                CultureInfo greekCulture = new CultureInfo("el-GR");

                DateTime convertedDate;

                try
                {
                    if (!string.IsNullOrEmpty(_Date0))
                    {
                        // Reads back text written by the setter below, so a value set as
                        // "12/31/2024" was stored as "31/12/24" and is returned the same way.
                        convertedDate = DateTime.Parse(_Date0, greekCulture);
                        return convertedDate.ToString("dd/MM/yy");
                    }
                    return null;
                }
                catch (Exception)
                {
                    try
                    {
                        convertedDate = DateTime.Parse(_Date0, engCulture);
                        return convertedDate.ToString("dd/MM/yy");
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            set
            {
                if (value == _Date0)
                    return;
                try
                {
                    CultureInfo engCulture = new CultureInfo("en-us");

                    // An ISO value such as "2024-03-05" parses the same way in either culture,
                    // giving 5 March and the stored "05/03/24".
                    if (!string.IsNullOrEmpty(value)) _Date0 = DateTime.Parse(value, engCulture).ToString("dd/MM/yy");
                    else _Date0 = value;

                    OnPropertyChanged("Date0");
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        // DateTime 1
        public string _Date1 { get; set; }
        /// <summary>
        /// Same conversion as SummaryDate, applied to _Date1.
        /// </summary>
        public string Date1
        {
            get
            {
                CultureInfo engCulture = new CultureInfo("en-us");
                CultureInfo greekCulture = new CultureInfo("el-GR");

                DateTime convertedDate;

                try
                {
                    if (!string.IsNullOrEmpty(_Date1))
                    {
                        convertedDate = DateTime.Parse(_Date1, greekCulture);
                        return convertedDate.ToString("dd/MM/yy");
                    }
                    return null;
                }
                catch (Exception)
                {
                    try
                    {
                        convertedDate = DateTime.Parse(_Date1, engCulture);
                        return convertedDate.ToString("dd/MM/yy");
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            set
            {
                if (value == _Date1)
                    return;
                try
                {
                    CultureInfo engCulture = new CultureInfo("en-us");

                    // Any time part is dropped: "3/5/2024 14:30" is read as 5 March and stored as
                    // "05/03/24".
                    if (!string.IsNullOrEmpty(value)) _Date1 = DateTime.Parse(value, engCulture).ToString("dd/MM/yy");
                    else _Date1 = value;

                    OnPropertyChanged("Date1");
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        // DateTime 2
        public string _Date2 { get; set; }
        /// <summary>
        /// Same conversion as SummaryDate, applied to _Date2.
        /// </summary>
        public string Date2
        {
            get
            {
                CultureInfo engCulture = new CultureInfo("en-us");
                CultureInfo greekCulture = new CultureInfo("el-GR");

                DateTime convertedDate;

                try
                {
                    if (!string.IsNullOrEmpty(_Date2))
                    {
                        convertedDate = DateTime.Parse(_Date2, greekCulture);
                        return convertedDate.ToString("dd/MM/yy");
                    }
                    return null;
                }
                catch (Exception)
                {
                    try
                    {
                        convertedDate = DateTime.Parse(_Date2, engCulture);
                        return convertedDate.ToString("dd/MM/yy");
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            set
            {
                if (value == _Date2)
                    return;
                try
                {
                    CultureInfo engCulture = new CultureInfo("en-us");

                    // A value with only a month and day, such as "3/5", takes the current year, so
                    // the stored text depends on when it was set.
                    if (!string.IsNullOrEmpty(value)) _Date2 = DateTime.Parse(value, engCulture).ToString("dd/MM/yy");
                    else _Date2 = value;

                    OnPropertyChanged("Date2");
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        // Boolean 0
        public bool? _bool0 { get; set; }
        /// <summary>
        /// bool? also allows null besides true and false. The setter stores and reports null like
        /// any other value.
        /// </summary>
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

        // Boolean 1
        public bool? _bool1 { get; set; }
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

        // Boolean 2
        public bool? _bool2 { get; set; }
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

        // String 12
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

        // String 13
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

        // String 14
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
        #endregion

        #region - Init Properties -

        // RaisePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        // RaisePropertyChanged
        protected void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged is null until something subscribes, so this check keeps unbound
            // objects from throwing NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region - Copy -

        /// <summary>
        /// Κάνει αντιγραφή του αντικειμένου (Δεν κάνει Binding ως προς τα Lines!!!).
        /// </summary>
        /// <returns></returns>
        public SummaryReport Copy()
        {
            // MemberwiseClone copies every field as it is. The copy shares the Lines collection
            // and also gets the PropertyChanged delegate, so handlers subscribed to the original
            // are also called for changes made on the copy.
            return (SummaryReport)this.MemberwiseClone();
        }

        #endregion
    }
}
