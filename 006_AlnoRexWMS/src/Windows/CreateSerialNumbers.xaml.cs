/*
 * A window that builds a serial-number document from a CSV file and sends it to the server. The
 * constructor calls Set, which fills cbWar with active warehouses, reads the CSV separator and
 * PleonasmatikoID from the settings table, and creates a fresh invoice. Choosing a warehouse
 * reloads cbShelf with that warehouse's shelves. Importing a CSV parses it into a DataTable and
 * passes its rows to AddItem, which looks up each item code and appends one Item per new code and
 * serial pair to lines, the grid's source. BtnSave_Click validates the inputs, copies the notes,
 * warehouse and shelf onto the invoice, and calls SaveSerialNumbers, closing the window when the
 * result is positive.
 */
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Entities;
using System.Drawing.Printing;
using System;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Data;
using AlnoRexWMS.Functions;
using System.Collections.ObjectModel;
using DevExpress.Data.Filtering;
using System.Text;
using System.Security.Principal;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Core;
using Microsoft.Win32;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for CreateSerialNumbers.xaml
    /// </summary>
    public partial class CreateSerialNumbers : ThemedWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// The grid rows, one Item per code and serial number. Set creates this collection and
        /// binds it to gcItems, and BtnSave_Click assigns the same instance to invoice.Lines, so
        /// adds and removes made here are what gets saved.
        /// </summary>
        public ObservableCollection<Item> lines { get; set; }
        public ObservableCollection<Model> Wars;
        /// <summary>
        /// Shelves of the selected warehouse. It is cleared and refilled in place on each warehouse
        /// change, and its IDs are lowercased.
        /// </summary>
        public ObservableCollection<Model> Shelves;
        /// <summary>
        /// Set replaces this with a new collection before binding it, so cbWar is bound to that new
        /// instance.
        /// </summary>
        public ObservableCollection<Model> Warehouses;

        public MainWindow parentWindow;
        /// <summary>
        /// One RestRequests instance, shared by every lookup and by the save.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Value1 of the CircularPositiveInventoryDot setting, or null when that setting is missing
        /// or empty. It becomes invoice.Type, and saving is refused while it is null or empty.
        /// </summary>
        string PleonasmatikoID;
        /// <summary>
        /// The new modifier hides an inherited member of the same name. Because the class lists
        /// INotifyPropertyChanged itself, bindings that use the interface subscribe to this event,
        /// which is the one OnPropertyChanged raises.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The null test skips raising when no handler is attached, which would otherwise
            // throw.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Backing store for invoice. Assigning it directly raises no change notification.
        /// </summary>
        public WMSInvoice _invoice { get; set; }
        public WMSInvoice invoice
        {
            set
            {
                _invoice = value;
                OnPropertyChanged("invoice");
            } 
            get { return _invoice; }
        }

        /// <summary>
        /// The import uses only the first character of this value as the column separator.
        /// </summary>
        public string WMSCSVSplitChar { get; set; }

        public CreateSerialNumbers(MainWindow parentWindow)
        {
            InitializeComponent();
            this.parentWindow = parentWindow;
            Shelves = new ObservableCollection<Model>();
            Warehouses = new ObservableCollection<Model>();
            request = new RestRequests();
            // Set is async void and is not awaited. The constructor returns once Set reaches its
            // first server call, so lines and invoice stay null until the warehouse reply arrives.
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {

                    // This default is set before the first await, so a separator exists even
                    // before the settings load or when they fail.
                    WMSCSVSplitChar = ";";
                    //Combobox Warehouses
                    Warehouses.Clear();
                    // Loads the active warehouses in code order. Each entry shows "CODE NOTES"
                    // joined by a space, e.g. "W1 Main", and keeps ID as its value.
                    DataSet dsWar = await request.FillMobileCombobox("ID,CODE,NOTES", "WAR where active=1 order by code");
                    Warehouses = new ObservableCollection<Model>();
                    foreach (DataRow row in dsWar.Tables[0].Rows)
                    {
                        Warehouses.Add(new Model { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["NOTES"].ToString() });
                    }
                    cbWar.ItemsSource = Warehouses;
                    cbWar.ValueMember = "ID";
                    cbWar.DisplayMember = "Description";

                    lines = new ObservableCollection<Item>();

                    // The settings come back as Name/Value1 pairs. They are searched by Name
                    // below, so the row order does not matter.
                    DataSet dsSettings = await request.FillMobileCombobox("Name,Value1", "mbdevgensettings");
                    if (dsSettings != null)
                    {
                        if (dsSettings.Tables.Count > 0)
                        {
                            // Takes Value1 of the first row named WMSCSVSplitChar and falls back
                            // to ";" when that row is missing or its value is empty. For example,
                            // a Value1 of "," makes the import split on commas.
                            WMSCSVSplitChar = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? ";" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                            // Same lookup for CircularPositiveInventoryDot, except that a missing
                            // or empty value gives null.
                            PleonasmatikoID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularPositiveInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularPositiveInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                        }
                    }

                    // The invoice is built after the settings load because Type copies
                    // PleonasmatikoID. A new GUID identifies the document, and the creator comes
                    // from parentWindow.currentUser.
                    invoice = new WMSInvoice
                    {
                        ID = Guid.NewGuid().ToString(),
                        Device = "PCUserDevice",

                        bool0 = false,
                        bool1 = false,
                        bool2 = false,
                        bool3 = false,
                        bool4 = false,
                        bool5 = false,

                        fromMerge = false,
                        Type = PleonasmatikoID,
                        IsEpikairopoiimeno = false,
                        isCancelRules = false,
                        isInProgress = false,

                        CreatedUsername = parentWindow.currentUser.FullName,
                        Status = "0"
                    };


                    gcItems.ItemsSource = lines;


                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged and shown, and the window stays open with
                // whatever had loaded so far.
                SetError.NewError("InitializeCreateSNs", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }

        /// <summary>
        /// Reads a user-chosen CSV file into a DataTable whose first line supplies the column
        /// names, then hands every data row to AddItem.
        /// </summary>
        private void BtImportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "CSV files (*.csv)|*.csv";
                openFileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (openFileDialog.ShowDialog() == true)
                {
                    DataTable dtCsv = new DataTable();
                    String Fulltext;
                    String FilePath = openFileDialog.FileName;
                    using (StreamReader sr = new StreamReader(FilePath, System.Text.Encoding.Default))
                    {
                        // ReadToEnd consumes the whole stream, so this loop body runs once.
                        while (!sr.EndOfStream)
                        {
                            Fulltext = sr.ReadToEnd().ToString();
                            //In Full text has all line of csv file  
                            //Here to use of new line character '\n' to determine the rows  
                            string[] rows = Fulltext.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
                            // A final line break leaves an empty last element, which is skipped.
                            // For example, "CODE;SN\nA1;100\n" splits into three parts and only
                            // two are processed. Empty lines in the middle are kept and become
                            // rows with one empty value.
                            for (int i = 0; i < rows.Count() - (rows.Last() == "" ? 1 : 0); i++)
                            {
                                // The line is split on a single character with no quote handling,
                                // so a separator inside a value splits that value too.
                                string[] rowValues = rows[i].Split(WMSCSVSplitChar[0]); //split rows in to columns  
                                {
                                    // Row 0 becomes the column headers. Duplicate header names
                                    // make Columns.Add throw, which ends the import through the
                                    // catch below.
                                    if (i == 0)
                                    {
                                        //Add the header row for consideration  
                                        for (int j = 0; j < rowValues.Count(); j++)
                                        {
                                            dtCsv.Columns.Add(rowValues[j]); //add headers  
                                        }

                                    }
                                    else
                                    {
                                        // A line with fewer values than headers leaves the
                                        // remaining columns empty. A line with more values throws
                                        // when dr[k] goes past the last column.
                                        DataRow dr = dtCsv.NewRow();
                                        for (int k = 0; k < rowValues.Count(); k++)
                                        {
                                            dr[k] = rowValues[k].ToString();

                                        }
                                        dtCsv.Rows.Add(dr); //add other rows  
                                    }
                                }
                            }
                        }
                    }

                    // Wraps each DataRow in a DataRowView taken from the unsorted DefaultView,
                    // where the row's index matches its position in Rows.
                    var itemsNotfound = new ObservableCollection<DataRowView>();

                    foreach (DataRow row in dtCsv.Rows)
                    {
                        itemsNotfound.Add(dtCsv.DefaultView[dtCsv.Rows.IndexOf(row)]);
                    }

                    // AddItem reads column 0 as the item code and column 1 as the serial number,
                    // so column position matters and header names do not. AddItem is async void,
                    // so lookup errors are handled inside it, not by this catch.
                    AddItem(itemsNotfound, 3);


                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Import Csv Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// With no selection, selectedItem is null and Remove just returns false. Errors here are
        /// only written to the console.
        /// </summary>
        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selectedItem = gcItems.SelectedItem as Item;
                lines.Remove(selectedItem);
                gcItems.RefreshData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {

                   

                    //Error Messages
                    string message = "";
                    // Every missing input is added to one message, so the user sees all the
                    // problems at once before anything is saved.
                    if (string.IsNullOrEmpty(PleonasmatikoID))
                    {
                        message += "Δεν έχει δηλωθεί προκαθορισμένος τύπος Παραγωγής στις ρυθμίσεις!" + Environment.NewLine;
                    }
                    if(cbWar.EditValue==null)
                    {
                        message += "Επιλέξτε αποθήκη!" + Environment.NewLine;
                    }
                    if (cbShelf.EditValue == null)
                    {
                        message += "Επιλέξτε ράφι!" + Environment.NewLine;
                    }

                    // Running this check while lines is still null throws, and the catch below
                    // reports it.
                    if (lines.Count == 0) message += "Παρακαλώ επιλέξτε είδη!" + Environment.NewLine;


                    if (!string.IsNullOrEmpty(message))
                    {
                        DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }



                    // These values are copied only after validation passes, so a refused save
                    // leaves the invoice unchanged.
                    invoice.Notes = teNotes.Text;
                    invoice.Lines = lines;
                    invoice.WarehouseID = cbWar.EditValue.ToString();


                    // One MyShelf, holding the chosen shelf's lowercased ID, is shared by every
                    // line. It replaces the empty placeholder shelves that AddItem set.
                    MyShelf myShelf = new MyShelf();
                    myShelf.ID = cbShelf.EditValue.ToString();

                    foreach (Item item in lines)
                    {
                        item.myShelf = myShelf;   
                    }
                  

                    // A positive result counts as success and closes the window. Otherwise the
                    // window stays open, and a retry sends the same invoice ID again.
                    int result = await request.SaveSerialNumbers(invoice);
                    if (result > 0)
                    {
                        DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε,τα Serial Nubmers δημιουργήθηκαν!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else
                    {
                        DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveInvoiceClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

      

        /// <summary>
        /// For each CSV row, looks up the item by the code in column 0 and appends a new Item
        /// carrying the serial number from column 1, unless that item and serial are already
        /// listed.
        /// </summary>
        public async void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {
            try
            {


                foreach (DataRowView row in rows)
                {
                    bool found = false;

                    DataSet dsShelf = new DataSet();

                    // An empty shelf placeholder. BtnSave_Click overwrites it with the chosen
                    // shelf.
                    MyShelf myshelf = new MyShelf();


                    // Single quotes in the code are doubled before it is embedded, e.g. O'NEIL
                    // becomes O''NEIL. Only active, undeleted, serial-tracked items match, and the
                    // balance comes from dbo.GetBalanceSto.
                    DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature,UNI.ABBR as UNINAME,UNI2.ABBR as UNINAME2", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID left join UNI on UNI.id=sto.UNIID left join UNI UNI2 on UNI2.ID=sto.UNIBID where sto.code='"+row.Row[0].ToString().Replace("'", "''")+"' and sto.active=1 and sto.deleted=0 AND STO.ISSNTracking=1");

                    // An unknown or non-serial-tracked code gives one warning for that row, and
                    // the loop moves on to the next row.
                    if (dsItem == null || dsItem.Tables[0].Rows.Count == 0)
                    {
                        DXMessageBox.Show("Προσοχή"+Environment.NewLine+"Το είδος:" + row.Row[0].ToString() + " δεν βρέθηκε ή δεν παρακολουθείται σε Serial Number.", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        // A duplicate is the same item ID with the same serial, and it is skipped
                        // without a message. Because lines grows during this loop, repeats within
                        // one file are caught too. The same serial under a different item is still
                        // added.
                        Item existedItem = lines.Where(x => x.myItem != null && x.myItem.ID == dsItem.Tables[0].Rows[0]["ID"].ToString() && x.SNCode== row.Row[1].ToString()).FirstOrDefault();
                        if (existedItem != null) found = true;


                        if (!found)
                        {
                            float Price = 0;
                            // float.Parse uses the current culture, so whether a value like "12.5"
                            // parses correctly depends on the machine's decimal separator. An
                            // empty price becomes 0.
                            Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString());
                            // Each serial number is one line with Quantity 1. Date and Time record
                            // when the line was added, as "yyyy-MM-dd" and "HH:mm:ss" text. A row
                            // with no second column throws at row.Row[1], which stops the
                            // remaining rows but keeps the ones already added.
                            lines.Add(new Item
                            {
                                ID = null,

                                myItem = new MyItem
                                {
                                    ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString(),
                                },

                                Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                                UniName = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["UNINAME"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["UNINAME"].ToString(),
                                UniName2 = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["UNINAME2"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["UNINAME2"].ToString(),
                                Code = string.IsNullOrEmpty(row.Row[0].ToString()) ? "" : row.Row[0].ToString(),
                                Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                                Price = Price,
                                Discount = float.Parse(invoice.DiscountPercentage.ToString()),
                                myShelf = myshelf,
                                myShelf2 = new MyShelf(),
                                DiscountA = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                                Quantity = 1,
                                QuantityB = 0,
                                PQuantity = 0,
                                PQuantityB = 0,
                                PreviousQuantity = 0,
                                PreviousQuantityB = 0,
                                Company = "",
                                CompanyItem = "",
                                Active = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) ? false : bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()),
                                Date = DateTime.Now.ToString("yyyy-MM-dd"),
                                Time = DateTime.Now.ToString("HH:mm:ss"),
                                isLotTracking = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) ? false : bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()),
                                PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                                isSNTracking = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) ? false : bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                                ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                                SNCode= row.Row[1].ToString()

                            });

                        }
                    }
                }

                try
                {
                    // Clearing the focused row before the refresh redraws the grid with the new
                    // lines and no stale selection.
                    grvRows.FocusedRow = null;
                    gcItems.RefreshData();
                }
                catch (Exception ex)
                {
                    SetError.NewError("AddItem", ex?.ToString(), ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("AddItem", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads cbShelf with the shelves of the chosen warehouse.
        /// </summary>
        private async void cbWar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the selection is cleared, the previous shelf list is left as it was.
                if (cbWar.EditValue != null)
                {
                    Shelves.Clear();
                    // Fetches the shelves whose warid equals the selected warehouse ID, together
                    // with that warehouse's notes.
                    DataSet dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where warid=" + cbWar.EditValue.ToString());
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        // Each shelf shows as "code(notes)", e.g. "A01(Main)". Its ID is
                        // lowercased.
                        Shelves.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")" });
                    }
                    cbShelf.ItemsSource = Shelves;
                    cbShelf.ValueMember = "ID";
                    cbShelf.DisplayMember = "Description";

                    // Clears the shelf choice so a shelf of the previous warehouse does not stay
                    // selected.
                    cbShelf.SelectedIndex = -1;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("cbWar_SelectedIndexChanged", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
