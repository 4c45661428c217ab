/*
 * Builds a serial-number document. The user picks a warehouse and shelf, imports a CSV of item
 * codes and serial numbers, then saves the lines through RestRequests.SaveSerialNumbers. The
 * constructor starts Set, which loads active warehouses, reads the CSV separator and
 * PleonasmatikoID from the settings table, and creates a new WMSInvoice. BtImportCsv_Click parses
 * the chosen file into a DataTable and hands its rows to AddItem, which looks up each code and
 * appends an Item to lines, skipping item/serial pairs that are already present. Changing the
 * warehouse reloads the shelf list, and BtnSave_Click validates the form, puts the chosen shelf on
 * every line and sends the invoice.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for CreateSerialNumbers.xaml
    /// </summary>
    public partial class CreateSerialNumbers : ThemedWindow, INotifyPropertyChanged
    {

        public System.Collections.ObjectModel.ObservableCollection<Model> Wars;
        /// <summary>
        /// Refilled by cbWar_SelectedIndexChanged each time the warehouse changes, and bound to
        /// cbShelf.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model> Shelves;
        /// <summary>
        /// Filled by Set with one entry per active WAR row: the ID, plus "code notes" as the
        /// description. Bound to cbWar.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model> Warehouses;

        /// <summary>
        /// Supplies currentUser.FullName, which Set writes into invoice.CreatedUsername.
        /// </summary>
        public MainWindow parentWindow;
        RestRequests request;
        /// <summary>
        /// Grid source for gcItems; BtnSave_Click assigns it to invoice.Lines. It is created inside
        /// Set, after the warehouse lookup has completed.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Item> lines { get; set; }
        /// <summary>
        /// Holds the Value1 of the CircularPositiveInventoryDot setting, or null when that setting
        /// is missing or empty. It becomes invoice.Type, and BtnSave_Click refuses to save while it
        /// is empty.
        /// </summary>
        string PleonasmatikoID;
       
        /// <summary>
        /// Only the first character is used, as the column separator in BtImportCsv_Click. It
        /// defaults to ";".
        /// </summary>
        public string WMSCSVSplitChar { get; set; }
        /// <summary>
        /// Set is async void and is not awaited, so the constructor returns while the warehouse and
        /// settings lookups are still running.
        /// </summary>
        public CreateSerialNumbers(MainWindow parentWindow)
        {
            InitializeComponent();
            this.parentWindow = parentWindow;
            Shelves = new System.Collections.ObjectModel.ObservableCollection<Model>();
            Warehouses = new System.Collections.ObjectModel.ObservableCollection<Model>();
            request = new RestRequests();
            Set();

        }

        public WMSInvoice _invoice { get; set; }
        /// <summary>
        /// The setter raises PropertyChanged("invoice") so bindings refresh when Set replaces the
        /// document; writing _invoice directly skips that notification.
        /// </summary>
        public WMSInvoice invoice
        {
            get { return _invoice; }
            set
            {
                _invoice = value;
                OnPropertyChanged("invoice");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Runs the startup lookups in order: warehouses first, then settings, then the new
        /// invoice, and finally the grid binding. Any failure is logged and shown, and the window
        /// is left partly initialised.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (WaitCursor wait = new WaitCursor())
                {
                    // Sets the default before the settings query, so ";" stays in effect if that
                    // query returns nothing or has no separator row.
                    WMSCSVSplitChar = ";";
                    Warehouses.Clear();


                    DataSet dsWar = await request.FillMobileCombobox("ID,CODE,NOTES", "WAR where active=1 order by code");
                    // Replaces the collection created in the constructor, so cbWar is bound only
                    // to this newly filled instance.
                    Warehouses = new System.Collections.ObjectModel.ObservableCollection<Model>();
                    foreach (DataRow row in dsWar.Tables[0].Rows)
                    {
                        Warehouses.Add(new Model { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["NOTES"].ToString() });
                    }
                    cbWar.ItemsSource = Warehouses;
                    cbWar.ValueMember = "ID";
                    cbWar.DisplayMember = "Description";

                    lines = new System.Collections.ObjectModel.ObservableCollection<Item>();


                    // Settings come back as Name/Value1 pairs. Each setting below takes Value1
                    // from the first row whose Name matches.
                    DataSet dsSettings = await request.FillMobileCombobox("Name,Value1", "mbdevgensettings");
                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {

                        // Falls back to ";" when the row is absent or Value1 is empty. For
                        // example, a Value1 of "," makes the import split on commas.
                        WMSCSVSplitChar = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? ";" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                         
                        // Stored as null rather than an empty string, which is the condition that
                        // save validation tests for.
                        PleonasmatikoID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularPositiveInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularPositiveInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();


                    }

                    // Every window gets a fresh GUID as the document ID, Status "0" and every flag
                    // false. Type comes from the setting read above.
                    invoice = new WMSInvoice
                    {
                        ID = System.Guid.NewGuid().ToString(),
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
                        Status = "0",
                    };
                     
                    // The grid is bound only after lines and invoice both exist.
                    gcItems.ItemsSource = lines;
                }
            }
            catch (Exception ex)
            {
               SetError.NewError("InitializeCreateSNs", ex?.ToString() ?? "", ex.Message);
              DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Reads a CSV from the user's Personal folder. The first line supplies column names, each
        /// later line becomes a row, and all rows are then passed to AddItem.
        /// </summary>
        private void BtImportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog csvFileForUpload = new Microsoft.Win32.OpenFileDialog();
                csvFileForUpload.Filter = "CSV files (*.csv)|*.csv";
                csvFileForUpload.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (csvFileForUpload.ShowDialog() == true)
                {
                    DataTable dt = new DataTable();

                    string fullFilePath = csvFileForUpload.FileName;

                    // Get all the lines from a text file  
                    using (StreamReader streamReader = new StreamReader(fullFilePath, Encoding.Default))
                    {

                        while (!streamReader.EndOfStream)
                        {
                            // ReadToEnd consumes the whole file on the first pass, so EndOfStream
                            // is then true and the loop body runs only once.
                            var line = streamReader.ReadToEnd().ToString();

                            // Splitting on all three line-ending styles handles files from any
                            // platform.
                            var arrayOfLine = line.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
                            // A trailing newline leaves an empty last element, which is skipped.
                            // For example, "A;B\nX;1\n" splits into ["A;B","X;1",""] and the loop
                            // processes two lines.
                            for (int i = 0; i < arrayOfLine.Count() - (string.IsNullOrEmpty(arrayOfLine[arrayOfLine.Length - 1]) ? 1 : 0); i++)
                            {
                                // A plain split on one character, with no handling of quoted
                                // fields.
                                string[] parts2 = arrayOfLine[i].Split(WMSCSVSplitChar[0]);

                                // Header line: each field becomes a DataTable column. A repeated
                                // header name makes Columns.Add throw, which the outer catch
                                // reports.
                                if (i == 0)
                                {
                                    for (int j = 0; j < parts2.Count(); j++)
                                    {
                                        dt.Columns.Add(parts2[j]);
                                    }
                                }
                                else
                                {
                                    DataRow dr = dt.NewRow();

                                    // Values are assigned by position. A line with more fields
                                    // than headers throws, and a line with fewer leaves the
                                    // remaining columns as DBNull.
                                    for (int r = 0; r < parts2.Count(); r++)
                                    {
                                        dr[r] = parts2[r].ToString();
                                    }
                                    dt.Rows.Add(dr);
                                }
                            }
                        }
                    }

                    // Each row is wrapped in the DefaultView entry at the same index. The view has
                    // no sort or filter, so view positions match row positions.
                    System.Collections.ObjectModel.ObservableCollection<System.Data.DataRowView> DV = new System.Collections.ObjectModel.ObservableCollection<System.Data.DataRowView>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        DV.Add(dt.DefaultView[dt.Rows.IndexOf(dr)]);
                    }

                    // AddItem reads column 0 as the item code and column 1 as the serial number,
                    // whatever the headers are named.
                    AddItem(DV, 3);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Import Csv Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            
            }
        }

        
        /// <summary>
        /// If nothing is selected, item is null and Remove does nothing. Errors here are only
        /// written to the console.
        /// </summary>
        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;
                lines.Remove(item);

                gcItems.RefreshData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

         

        /// <summary>
        /// Collects every validation problem into one message so the user sees them all at once,
        /// then saves.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (WaitCursor wait = new WaitCursor())
                {
                    string message = "";
                    if (string.IsNullOrEmpty(PleonasmatikoID)) { message += "Δεν έχει δηλωθεί προκαθορισμένος τύπος Παραγωγής στις ρυθμίσεις!" + Environment.NewLine; }
                    if (cbWar.EditValue == null) { message += "Επιλέξτε αποθήκη!" + Environment.NewLine; }
                    if (cbShelf.EditValue == null) { message += "Επιλέξτε ράφι!" + Environment.NewLine; }

                    if (lines.Count == 0) message += "Παρακαλώ επιλέξτε είδη!" + Environment.NewLine;

                    if (!string.IsNullOrEmpty(message))
                    {
                        DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    invoice.Notes = teNotes.Text;
                    invoice.Lines = lines;
                    invoice.WarehouseID = cbWar.EditValue.ToString();
                    // One MyShelf holding the selected shelf ID is shared by all lines and
                    // replaces the empty placeholder each line received in AddItem.
                    MyShelf ms = new MyShelf();
                    ms.ID = cbShelf.EditValue.ToString();

                    foreach (Item i in this.lines)
                    {
                        i.myShelf = ms;
                    }
                    // A result above zero counts as success and closes the window. Otherwise the
                    // window stays open with its lines intact, so the user can retry.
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
                SetError.NewError("SaveInvoiceClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Handles rows one at a time, awaiting a stock lookup for each. Because it is async void,
        /// BtImportCsv_Click returns before the lines are added. Errors stop processing of the
        /// remaining rows and are logged and shown.
        /// </summary>
        public async void AddItem(System.Collections.ObjectModel.ObservableCollection<DataRowView> rows, int mode)
        {

            try
            {

                foreach (DataRowView row in rows)
                {
                    bool found = false;

                    MyShelf myshelf = new MyShelf();

                    // Looks up the stock item by the code in column 0, with single quotes doubled.
                    // Balance comes from dbo.GetBalanceSto, and the item nature description from a
                    // left join.
                    DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row[0].ToString().Replace("'", "''") + "'");


                    
                    // An unknown code produces a warning, and the loop continues with the next
                    // row.
                    if (dsItem == null || dsItem.Tables[0].Rows.Count == 0)
                    {
                        DXMessageBox.Show("Προσοχή"+Environment.NewLine+"Το είδος:"+row.Row[0].ToString()+" δεν βρέθηκε.", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        // A line is a duplicate only when both the item ID and the serial match.
                        // The same item can appear once per distinct serial, and a repeated pair
                        // is skipped without a message.
                        Item existedItem = lines.Where(x => x.myItem != null && x.myItem.ID == dsItem.Tables[0].Rows[0]["ID"].ToString() && x.SNCode == row.Row[1].ToString()).FirstOrDefault();
                        if (existedItem != null)
                            found = true;


                        if (!found)
                        {
                            float Price = 0;
                            // An empty Price becomes 0. Otherwise float.Parse uses the current
                            // culture's number format.
                            Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString());
                            // Each serial is one line with Quantity 1. Empty database values
                            // become "" or 0, and boolean columns become false when empty and
                            // bool.Parse otherwise. Discount comes from the invoice's
                            // DiscountPercentage, and Date and Time are stamped with the local
                            // time of import.
                            lines.Add(new Item()
                            {

                                ID = null,
                                myItem = new MyItem { ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString() },
                                Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                                Code = string.IsNullOrEmpty(row.Row[0].ToString()) ? "" : (row.Row[0].ToString()),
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
                                Active = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()),
                                Date = DateTime.Now.ToString("yyyy-MM-dd"),
                                Time = DateTime.Now.ToString("HH:mm:ss"),
                                isLotTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()),
                                PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                                isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                                ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                                SNCode = row.Row[1].ToString()

                            });


                        }
                    }
                }
                try
                {
                    // Clears the focused row before refreshing so the grid redraws with the newly
                    // added lines.
                    grvRows.FocusedRow = null;
                    gcItems.RefreshData();
                }
                catch (Exception ex)
                {
                    SetError.NewError("AddItem", ex?.ToString() ?? "", ex.Message);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("AddItem", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

       

        /// <summary>
        /// Reloads the shelves of the newly selected warehouse. Nothing happens when the selection
        /// is cleared.
        /// </summary>
        private async void cbWar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbWar.EditValue != null)
                {
                     
                    Shelves.Clear();
                    // Joins WAR so each shelf can show its warehouse notes. The warehouse ID is
                    // taken from cbWar.EditValue.
                    DataSet dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where warid=" + cbWar.EditValue.ToString());
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        // IDs are lowercased. The description has the form "code(notes)".
                        Shelves.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")" });
                    }
                    cbShelf.ItemsSource = Shelves;
                    cbShelf.ValueMember = "ID";
                    cbShelf.DisplayMember = "Description";
                    // Clears the shelf selection, so the user has to choose a shelf belonging to
                    // the new warehouse before saving.
                    cbShelf.SelectedIndex = -1;
                      
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("cbWar_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
