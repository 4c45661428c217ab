/*
 * Shows the details of one serial number in a tab: its fields, the warehouse rows it sits in, and
 * a searchable history of the documents that moved it. The constructor stores the serial number
 * key and the owning window, then starts Set, which fetches a DataSet over REST and fills the
 * editors, the WMS grid and the history-view combo. SearchWDOD uses the chosen view and a date
 * range to fill the history grid. SaveClick writes the editors back into row 0 of that same
 * DataSet and sends it back, so Set must have finished loading first. Editing stays locked until
 * AllowEdit is called.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Windows;
using AlnoRexWMS.Models;
using AlnoRexWMS.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    using Settings = AlnoRexWMS.Properties.Settings;

    /// <summary>
    /// Interaction logic for SerialNumberDetails.xaml
    /// </summary>
    public partial class SerialNumberDetails : UserControl
    {
        /// <summary>
        /// Key of the serial number shown here; it is used for loading, printing and the history
        /// search.
        /// </summary>
        public string SNID;
        /// <summary>
        /// Holds the loaded details, with the main record in row 0 of table 0 and warehouse rows in
        /// table "WST"; SaveClick edits this same row and sends the whole set back.
        /// </summary>
        private DataSet dsSNDetails;
        /// <summary>
        /// History views offered in cbViews, with columns ID and Description.
        /// </summary>
        private DataSet dsViews;
        private Functions.RestRequests request;
        private MainWindow parentWindow;
        /// <summary>
        /// Set fills this from the loaded record; openItem uses it to find or open the item tab, so
        /// it is empty until Set has finished.
        /// </summary>
        public string ItemID;

        public SerialNumberDetails(string SNID, MainWindow parentWindow)
        {
            this.SNID = SNID;
            this.parentWindow = parentWindow;
            request = new Functions.RestRequests();
            InitializeComponent();
            DataContext = this;
            // Set is async void and is not awaited, so ApplyUserPrevilages and the rest of
            // construction run before the data arrives.
            Set();
            ApplyUserPrevilages();
        }

        /// <summary>
        /// Loads everything from the server and fills the screen; any failure, including a reply
        /// with no row in table 0, ends in the single catch below and shows the message.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The wait cursor stays up across both awaits and is released when the using block
                // ends.
                using (new WaitCursor())
                {
                    dsSNDetails = new DataSet();
                    dsSNDetails = await request.GetSerialNumberDetails(SNID);
                    teCode.Text = dsSNDetails.Tables[0].Rows[0]["CODE"].ToString();
                    teAlterCode.Text = dsSNDetails.Tables[0].Rows[0]["ALTERCODE"].ToString();
                    teItemCode.Text = dsSNDetails.Tables[0].Rows[0]["ITEMCODE"].ToString();
                    teItemDescr.Text = dsSNDetails.Tables[0].Rows[0]["ITEMDESCR"].ToString();

                    // Dates are parsed only when the column is non-empty; DBNull.ToString() gives
                    // an empty string, so a null date leaves the editor as it was instead of
                    // failing in Convert.ToDateTime.
                    if (!string.IsNullOrEmpty(dsSNDetails.Tables[0].Rows[0]["PRODUCTIONDATE"].ToString()))
                    {
                        DateTime PRODUCTIONDATE = Convert.ToDateTime(dsSNDetails.Tables[0].Rows[0]["PRODUCTIONDATE"].ToString());
                        // ToShortDateString uses the current culture, so the shown format depends
                        // on the machine's settings.
                        teProductionDate.Text = PRODUCTIONDATE.ToShortDateString();
                    }
                    if (!string.IsNullOrEmpty(dsSNDetails.Tables[0].Rows[0]["EXPIRATIONDATE"].ToString()))
                        {
                        DateTime EXPIRATIONDATE = Convert.ToDateTime(dsSNDetails.Tables[0].Rows[0]["EXPIRATIONDATE"].ToString());
                        teExpireDate.Text = EXPIRATIONDATE.ToShortDateString();
                    }
                   
                    // Unlike the BOOL columns below, ACTIVE has no empty check, so a null here
                    // makes Boolean.Parse throw and stops the rest of the load.
                    ceActive.IsChecked = Boolean.Parse(dsSNDetails.Tables[0].Rows[0]["ACTIVE"].ToString());
                    teNotes.Text = dsSNDetails.Tables[0].Rows[0]["COMMENTS"].ToString();
                    teString0.Text = dsSNDetails.Tables[0].Rows[0]["STRING0"].ToString();
                    teString1.Text = dsSNDetails.Tables[0].Rows[0]["STRING1"].ToString();
                    teString2.Text = dsSNDetails.Tables[0].Rows[0]["STRING2"].ToString();
                    teString3.Text = dsSNDetails.Tables[0].Rows[0]["STRING3"].ToString();
                    teString4.Text = dsSNDetails.Tables[0].Rows[0]["STRING4"].ToString();
                    teString5.Text = dsSNDetails.Tables[0].Rows[0]["STRING5"].ToString();
                    teString6.Text = dsSNDetails.Tables[0].Rows[0]["STRING6"].ToString();
                    teNumeric0.Text = dsSNDetails.Tables[0].Rows[0]["NUMBER0"].ToString();
                    teNumeric1.Text = dsSNDetails.Tables[0].Rows[0]["NUMBER1"].ToString();
                    teNumeric2.Text = dsSNDetails.Tables[0].Rows[0]["NUMBER2"].ToString();
                    teNumeric3.Text = dsSNDetails.Tables[0].Rows[0]["NUMBER3"].ToString();
                    teNumeric4.Text = dsSNDetails.Tables[0].Rows[0]["NUMBER4"].ToString();
                    teNumeric5.Text = dsSNDetails.Tables[0].Rows[0]["NUMBER5"].ToString();
                    teNumeric6.Text = dsSNDetails.Tables[0].Rows[0]["NUMBER6"].ToString();
                    // DATE0 to DATE2 are shown as the raw ToString of the column, while SaveClick
                    // writes them back as dd/MM/yyyy strings.
                    teDate0.Text = dsSNDetails.Tables[0].Rows[0]["DATE0"].ToString();
                    teDate1.Text = dsSNDetails.Tables[0].Rows[0]["DATE1"].ToString();
                    teDate2.Text = dsSNDetails.Tables[0].Rows[0]["DATE2"].ToString();

                    // The && short-circuits, so an empty or DBNull value gives false without
                    // reaching Boolean.Parse; for example a DBNull BOOL0 becomes "" and the box is
                    // left unchecked.
                    ceBool0.IsChecked = !string.IsNullOrEmpty(dsSNDetails.Tables[0].Rows[0]["BOOL0"].ToString()) && Boolean.Parse(dsSNDetails.Tables[0].Rows[0]["BOOL0"].ToString());
                    ceBool1.IsChecked = !string.IsNullOrEmpty(dsSNDetails.Tables[0].Rows[0]["BOOL1"].ToString()) && Boolean.Parse(dsSNDetails.Tables[0].Rows[0]["BOOL1"].ToString());
                    ceBool2.IsChecked = !string.IsNullOrEmpty(dsSNDetails.Tables[0].Rows[0]["BOOL2"].ToString()) && Boolean.Parse(dsSNDetails.Tables[0].Rows[0]["BOOL2"].ToString());
                    ceBool3.IsChecked = !string.IsNullOrEmpty(dsSNDetails.Tables[0].Rows[0]["BOOL3"].ToString()) && Boolean.Parse(dsSNDetails.Tables[0].Rows[0]["BOOL3"].ToString());
                    ceBool4.IsChecked = !string.IsNullOrEmpty(dsSNDetails.Tables[0].Rows[0]["BOOL4"].ToString()) && Boolean.Parse(dsSNDetails.Tables[0].Rows[0]["BOOL4"].ToString());
                    ceBool5.IsChecked = !string.IsNullOrEmpty(dsSNDetails.Tables[0].Rows[0]["BOOL5"].ToString()) && Boolean.Parse(dsSNDetails.Tables[0].Rows[0]["BOOL5"].ToString());

                    ItemID = dsSNDetails.Tables[0].Rows[0]["ItemID"].ToString();
                    gcWMS.ItemsSource = dsSNDetails.Tables["WST"];
                    // The pallet column is shown only when the pallet module is on, and its header
                    // is picked from two labels: the first when PalletModule is exactly "Pallet",
                    // the second for any other value.
                    gcWMS.Columns["PalletCode"].Visible = Settings.Default.PalletModuleEnabled;
                    gcWMS.Columns["PalletCode"].Header = Settings.Default.PalletModule == "Pallet" ? "ΠΑΛΕΤΑ" : "ΠΕΡΙΕΚΤΗΣ";
                    gcWMS.Columns["ShelfID"].Visible = false;
                    gcWMS.Columns["WSTOID"].Visible = false;

                    // This runs after ShelfID and WSTOID are hidden, so only the columns still
                    // visible get centred headers.
                    foreach (GridColumn column in grvWMSRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                    }
                    // Two named accounts get every active SNHistory view for the WMS program; any
                    // other user gets only the views linked to their username through BRWToUser.
                    if (parentWindow.currentUser.Username == "organ"
                        ||  parentWindow.currentUser.Username == "admin")
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='SNHistory' and program='WMS'");
                    else
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='SNHistory' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "' and program='WMS'");

                    // If no view set comes back, cbViews keeps its earlier source, and SearchWDOD
                    // then passes an empty view ID.
                    if (dsViews != null)
                    {
                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";
                    }
                }

            }
            catch (Exception e)
            {
                DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        public void ApplyUserPrevilages()
        {
            if (parentWindow.currentUser.usertype.Description == "User")
            {
            }
        }
        /// <summary>
        /// Opens the DevExpress print preview for the warehouse rows grid, owned by the main
        /// window.
        /// </summary>
        private void Export_WMSClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvWMSRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {

                SetError.NewError("ExportButton_Click", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs the full load again, replacing dsSNDetails and overwriting the editors, so unsaved
        /// edits are lost.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens a modal print window for this serial number; ShowDialog blocks until it is
                // closed.
                PrintWindow PrintWindow = new PrintWindow("SerialNumbers", SNID);
                PrintWindow.ShowDialog();

            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// SearchWDOD is async void and catches its own errors; this catch only sees exceptions
        /// raised before its first await returns control here.
        /// </summary>
        private void searchWDODClick(object sender, RoutedEventArgs e)
        {

            try
            {
                SearchWDOD();

            }
            catch (Exception ex)
            {
                SetError.NewError(nameof(searchWDODClick), ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs the chosen history view for this serial number over a date range and formats the
        /// history grid from what comes back.
        /// </summary>
        public async void SearchWDOD()
        {
            try
            {
                // The server receives dates as MM-dd-yyyy strings; an empty From editor falls back
                // to a fixed start date.
                string DateFrom = string.IsNullOrEmpty(deFrom.EditText) ? "01-01-2021" : deFrom.DateTime.ToString("MM-dd-yyyy");
                // The end date gets 23:59:59.000 added so that the whole last day is included; an
                // empty To editor uses today's date.
                string DateTo = string.IsNullOrEmpty(deTo.EditText) ? DateTime.Now.ToString("MM-dd-yyyy") + " 23:59:59.000" : deTo.DateTime.ToString("MM-dd-yyyy") + " 23:59:59.000";
                DataSet ds = await request.SearchHistorySerialNumberWMS(cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username, SNID,DateFrom, DateTo);
                gcWDOD.ItemsSource = ds.Tables[0];
                // An optional second table holds a saved grid layout in row 0, column Layout; with
                // no such table or row, the grid keeps its current layout.
                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    MemoryStream stream = new MemoryStream();
                    StreamWriter writer = new StreamWriter(stream);
                    writer.Write(ds.Tables[1].Rows[0]["Layout"].ToString());
                    // Flush pushes the StreamWriter's buffer into the MemoryStream, and resetting
                    // Position to 0 lets RestoreLayoutFromStream read from the start; without
                    // either step the grid would read nothing.
                    writer.Flush();
                    stream.Position = 0;

                    gcWDOD.RestoreLayoutFromStream(stream);
                    // VisibleColumns[0] throws if the restored layout leaves no column visible;
                    // the catch below reports that.
                    DevExpress.Xpf.Grid.GridColumn firstColumn = grvWDOD.VisibleColumns[0];
                    gcWDOD.View.FocusedRowHandle = 0;
                    grvWDOD.FocusedColumn = firstColumn;
                }
                // This runs after any layout restore, so its formatting and hiding are applied on
                // top of the saved layout.
                for (int i = 0; i < gcWDOD.Columns.Count; i++)
                {
                    var FieldType = gcWDOD.Columns[i].FieldType.ToString();
                    // DateTime columns are shown with both date and time, day first.
                    if (FieldType == "System.DateTime")
                    {
                        var gridColumn = gcWDOD.Columns[i];
                        gridColumn.EditSettings = new TextEditSettings()
                        {

                            DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                        };
                    }
                    // The match is case-sensitive and on a substring, so any caption containing
                    // "ID", such as WDOCID, is hidden.
                    if (gcWDOD.Columns[i].HeaderCaption.ToString().Contains("ID")) gcWDOD.Columns[i].Visible = false;

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchDOD", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the combo's drop-down on any left mouse press, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var cb = sender as ComboBoxEdit;
            if (cb != null)
                cb.IsPopupOpen = true;
        }
        private void openItem(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new ItemsDetails tab is built before the search; if a tab with the same title
                // is found, this new one is thrown away.
                TabModel tbItems = new TabModel("Είδος:" + ItemID, DevExpress.Utils.DefaultBoolean.True, new ItemsDetails(ItemID, parentWindow), "0");
                bool found = false;
                // Tabs are matched only by title, so one tab is kept per item ID.
                foreach (TabModel tb in parentWindow.Tabs)
                {
                    if (tb.Title == "Είδος:" + ItemID)
                    {
                        tbItems = tb;
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tbItems;
                    parentWindow.CurrentTab = tbItems;
                }
                else
                {
                    parentWindow.Tabs.Add(tbItems);
                    parentWindow.tbcMain.SelectedItem = tbItems;
                    parentWindow.CurrentTab = tbItems;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the document behind the selected history row in a tab, or switches to its tab if
        /// it is already open.
        /// </summary>
        private void grvWDOD_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // With no selected row, datarowview is null and the next line throws; the catch
                // reports it.
                DataRowView datarowview = gcWDOD.SelectedItem as DataRowView;
                string WDOCID = datarowview.Row["WDOCID"].ToString();
                // The tab title includes the WDOCID, so each document gets at most one tab.
                TabModel tbInvoice = new TabModel("Παραστατικό:" + WDOCID, DevExpress.Utils.DefaultBoolean.True, new InvoiceDetails("DOD_FROM_DOC", WDOCID, parentWindow, "1"), "1");
                bool found = false;
                foreach (TabModel tb in parentWindow.Tabs)
                {
                    if (tb.Title == "Παραστατικό:" + WDOCID)
                    {

                        tbInvoice = tb;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tbInvoice;
                }
                else
                {
                    parentWindow.Tabs.Add(tbInvoice);
                    parentWindow.tbcMain.SelectedItem = tbInvoice;

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
        /// <summary>
        /// Copies every editable field from the editors into row 0 of the loaded DataSet and sends
        /// the whole set to SaveSN; if Set has not loaded the data yet, dsSNDetails is null and the
        /// catch shows the error.
        /// </summary>
        private async void SaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRow dr = dsSNDetails.Tables[0].Rows[0];
                dr["CODE"] = teCode.Text;
                dr["ALTERCODE"] = teAlterCode.Text;
                // GetValueOrDefault turns an unset (null) check state into false.
                dr["ACTIVE"] = ceActive.IsChecked.GetValueOrDefault();
                dr["COMMENTS"] = teNotes.Text;
                dr["STRING0"] = teString0.Text;
                dr["STRING1"] = teString1.Text;
                dr["STRING2"] = teString2.Text;
                dr["STRING3"] = teString3.Text;
                dr["STRING4"] = teString4.Text;
                dr["STRING5"] = teString5.Text;
                dr["STRING6"] = teString6.Text;
                // An empty numeric editor is stored as "0" rather than an empty string.
                dr["NUMBER0"] = string.IsNullOrEmpty(teNumeric0.Text) ? "0"  :  teNumeric0.Text;
                dr["NUMBER1"] = string.IsNullOrEmpty(teNumeric1.Text) ? "0" : teNumeric1.Text;
                dr["NUMBER2"] = string.IsNullOrEmpty(teNumeric2.Text) ? "0" : teNumeric2.Text;
                dr["NUMBER3"] = string.IsNullOrEmpty(teNumeric3.Text) ? "0" : teNumeric3.Text;
                dr["NUMBER4"] = string.IsNullOrEmpty(teNumeric4.Text) ? "0" : teNumeric4.Text;
                dr["NUMBER5"] = string.IsNullOrEmpty(teNumeric5.Text) ? "0" : teNumeric5.Text;
                dr["NUMBER6"] = string.IsNullOrEmpty(teNumeric6.Text) ? "0 " : teNumeric6.Text;
                // A date is stored as a dd/MM/yyyy string when the editor has text, and as DBNull
                // otherwise.
                dr["DATE0"] = !string.IsNullOrEmpty(teDate0.Text) ? (object)teDate0.DateTime.ToString("dd/MM/yyyy") : DBNull.Value;
                dr["DATE1"] = !string.IsNullOrEmpty(teDate1.Text) ? (object)teDate1.DateTime.ToString("dd/MM/yyyy") : DBNull.Value;
                dr["DATE2"] = !string.IsNullOrEmpty(teDate2.Text) ? (object)teDate2.DateTime.ToString("dd/MM/yyyy") : DBNull.Value;
                dr["BOOL0"] = ceBool0.IsChecked.GetValueOrDefault();
                dr["BOOL1"] = ceBool1.IsChecked.GetValueOrDefault();
                dr["BOOL2"] = ceBool2.IsChecked.GetValueOrDefault();
                dr["BOOL3"] = ceBool3.IsChecked.GetValueOrDefault();
                dr["BOOL4"] = ceBool4.IsChecked.GetValueOrDefault();
                dr["BOOL5"] = ceBool5.IsChecked.GetValueOrDefault();



                // Only a result of exactly 1 counts as success; any other value shows the failure
                // message.
                int result = await request.SaveSN(dsSNDetails);
                    if (result == 1)
                        DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DXMessageBox.Show("Οι αλλαγές δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError(nameof(SaveClick), ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
        /// <summary>
        /// Opens the authentication dialog modally and hands it this control, so the dialog can
        /// reach public members such as AllowEdit.
        /// </summary>
        private void btEditCode_Click(object sender, RoutedEventArgs e)
        {
           
            try
            {
                AuthenticateWindow authenticateWindow = new AuthenticateWindow(this);
                authenticateWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError(nameof(btEditCode_Click), ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Turns on the save button and makes the code, active flag and extra field editors
        /// writable; notes, item code and description, and the production and expiry dates are left
        /// as they are.
        /// </summary>
        public void AllowEdit()
        {
            try
            {
                btnSave.IsEnabled = true;
                teCode.IsReadOnly = false;
                teAlterCode.IsReadOnly = false;
                ceActive.IsReadOnly = false; 
                teString0.IsReadOnly = false;
                teString1.IsReadOnly = false;
                teString2.IsReadOnly = false;
                teString3.IsReadOnly = false;
                teString4.IsReadOnly = false;
                teString5.IsReadOnly = false;
                teString6.IsReadOnly = false;
                teNumeric0.IsReadOnly =false;
                teNumeric1.IsReadOnly = false;
                teNumeric2.IsReadOnly = false;
                teNumeric3.IsReadOnly = false;
                teNumeric4.IsReadOnly = false;
                teNumeric5.IsReadOnly = false;
                teNumeric6.IsReadOnly = false;
                ceBool0.IsReadOnly = false;
                ceBool1.IsReadOnly = false;
                ceBool2.IsReadOnly = false;
                ceBool3.IsReadOnly = false;
                ceBool4.IsReadOnly = false;
                ceBool5.IsReadOnly = false;
                teDate0.IsReadOnly = false;
                teDate1.IsReadOnly = false;
                teDate2.IsReadOnly = false;





            }
            catch (Exception)
            {

            }
        }
    }
}
