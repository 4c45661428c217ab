/*
 * Code-behind for a view that shows one lot, including its header fields, custom fields, warehouse
 * stock rows and a filtered document history, and that opens related item and document tabs in the
 * main window. The constructor stores the lot id and owning window, then starts Set, which loads
 * the lot through RestRequests, fills the editors and grid, and loads the saved history views into
 * cbViews. SearchDOD later uses the chosen view, the date range and lotID to fill the history
 * grid. Double-clicking a history row, or opening the item, adds a tab to parentWindow.Tabs or
 * selects the one already open.
 */
using AlnoRexWMS.Windows;
using AlnoRexWMS.Views;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexUser;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.VGrid;
using AlnoRexUser.Views;
using AlnoRexUser.Windows;
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for LotDetails.xaml
    /// </summary>
    public partial class LotDetails : UserControl
    {
        /// <summary>
        /// Key of the lot, passed to every lot request and to the print window.
        /// </summary>
        public string lotID;
        /// <summary>
        /// Result of GetLotDetails; table 0 holds the lot header row, and a table named "WST" feeds
        /// the warehouse grid.
        /// </summary>
        DataSet dsLotDetails;
        DataSet dsViews;
        AlnoRexUser.Functions.RestRequests request;
        /// <summary>
        /// Owning window; supplies the current user, the tab collection and the tab control.
        /// </summary>
        MainWindow parentWindow;
        /// <summary>
        /// Item key read from the lot row by Set; openItem uses it for the item tab's constructor
        /// and title.
        /// </summary>
        public string ItemID;

        public LotDetails(string lotID, MainWindow parentWindow)
        {
            this.lotID = lotID;
            this.parentWindow = parentWindow;
            request = new AlnoRexUser.Functions.RestRequests();
            InitializeComponent();
            DataContext = this;
            // Set is async void, so the constructor returns before the data arrives and the
            // editors stay empty until the first await completes.
            Set();
            ApplyUserPrevilages();
        }

        public async void Set()
        {
            try
            {
                // The WaitCursor is held across both awaits and disposed when the block ends,
                // including when an exception leaves it.
                using (new WaitCursor())
                {
                    dsLotDetails = new DataSet();
                    dsLotDetails = await request.GetLotDetails(lotID);
                    // Every field below reads row 0 of table 0; if the lot returns no rows this
                    // indexer throws and the catch shows the message.
                    teCode.Text = dsLotDetails.Tables[0].Rows[0]["CODE"].ToString();
                    teAlterCode.Text = dsLotDetails.Tables[0].Rows[0]["ALTERCODE"].ToString();
                    teItemCode.Text = dsLotDetails.Tables[0].Rows[0]["ITEMCODE"].ToString();
                    teItemDescr.Text = dsLotDetails.Tables[0].Rows[0]["ITEMDESCR"].ToString();
                    
                    // A DBNull value converts to an empty string, so a missing date is skipped and
                    // the editor keeps whatever text it had, including text from an earlier load
                    // when Refresh is used.
                    if (!string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["PRODUCTIONDATE"].ToString()))
                    { 
                        System.DateTime PRODUCTIONDATE = Convert.ToDateTime(dsLotDetails.Tables[0].Rows[0]["PRODUCTIONDATE"].ToString());
                        teProductionDate.Text = PRODUCTIONDATE.ToShortDateString(); 
                    }

                    if (!string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["EXPIRATIONDATE"].ToString()))
                    {
                        System.DateTime EXPIRATIONDATE = Convert.ToDateTime(dsLotDetails.Tables[0].Rows[0]["EXPIRATIONDATE"].ToString());
                        teExpireDate.Text = EXPIRATIONDATE.ToShortDateString(); 
                    }
                    teDaysBeforeExpire.Text = dsLotDetails.Tables[0].Rows[0]["DAYSBEFOREEXPIRE"].ToString();
                    teDayesAfterExpire.Text = dsLotDetails.Tables[0].Rows[0]["DAYSAFTEREXPIRED"].ToString();
                    // bool.Parse accepts "True" or "False" in any letter case; any other text
                    // throws into the catch below.
                    ceActive.IsChecked = bool.Parse(dsLotDetails.Tables[0].Rows[0]["ACTIVE"].ToString());
                    // An empty or null BLOCKSALES leaves the box unchecked; the && stops
                    // bool.Parse from seeing the empty string.
                    ceBlockSales.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BLOCKSALES"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BLOCKSALES"].ToString());
                    teNotes.Text = dsLotDetails.Tables[0].Rows[0]["COMMENTS"].ToString();

                    teString0.Text = dsLotDetails.Tables[0].Rows[0]["STRING0"].ToString();
                    teString1.Text = dsLotDetails.Tables[0].Rows[0]["STRING1"].ToString();
                    teString2.Text = dsLotDetails.Tables[0].Rows[0]["STRING2"].ToString();
                    teString3.Text = dsLotDetails.Tables[0].Rows[0]["STRING3"].ToString();
                    teString4.Text = dsLotDetails.Tables[0].Rows[0]["STRING4"].ToString();
                    teString5.Text = dsLotDetails.Tables[0].Rows[0]["STRING5"].ToString();
                    teString6.Text = dsLotDetails.Tables[0].Rows[0]["STRING6"].ToString();

                    teNumeric0.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER0"].ToString();
                    teNumeric1.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER1"].ToString();
                    teNumeric2.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER2"].ToString();
                    teNumeric3.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER3"].ToString();
                    teNumeric4.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER4"].ToString();
                    teNumeric5.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER5"].ToString();
                    teNumeric6.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER6"].ToString();

                    teDate0.Text = dsLotDetails.Tables[0].Rows[0]["DATE0"].ToString();
                    teDate1.Text = dsLotDetails.Tables[0].Rows[0]["DATE1"].ToString();
                    teDate2.Text = dsLotDetails.Tables[0].Rows[0]["DATE2"].ToString();

                    // The six BOOLn flags use the same empty-means-false rule as BLOCKSALES.
                    ceBool0.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL0"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL0"].ToString());
                    ceBool1.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL1"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL1"].ToString());
                    ceBool2.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL2"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL2"].ToString());
                    ceBool3.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL3"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL3"].ToString());
                    ceBool4.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL4"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL4"].ToString());
                    ceBool5.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL5"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL5"].ToString());
                    
                    ItemID = dsLotDetails.Tables[0].Rows[0]["ItemID"].ToString();
                    // The stock grid binds to the "WST" table, and its two key columns are hidden
                    // after binding, so both columns must exist in that table.
                    gcWMS.ItemsSource = dsLotDetails.Tables["WST"];
                    gcWMS.Columns["ShelfID"].Visible = false;
                    gcWMS.Columns["WSTOID"].Visible = false;
                    // Only columns that are visible at this point get centred headers, so the two
                    // hidden key columns are skipped.
                    foreach (var column in grvWMSRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                    }

                    // The users "organ" and "admin" get every active LotHistory view of the
                    // MobileStore program; all other users get only views linked to their username
                    // through an active BRWToUser row.
                    if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='LotHistory' and program='MobileStore'");
                    else
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='LotHistory' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "' and program='MobileStore'");

                    // If no view set comes back, cbViews keeps its previous source, and SearchDOD
                    // then sends an empty view id.
                    if (dsViews != null)
                    {
                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        public void ApplyUserPrevilages()
        {
            if (parentWindow.currentUser.usertype.Description == "User")
            {
            }
        }
        /// <summary>
        /// Opens the DevExpress print preview of the stock grid, owned by the main window; the
        /// preview offers printing and export.
        /// </summary>
        private void Export_WMSClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvWMSRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                // Logs the handler name, the full exception text and its message before showing
                // the message to the user.
                SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads everything by calling Set again, which also rebuilds the view list.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                 // The print window receives the "Lots" context and this lot's id, and ShowDialog
                 // blocks until it is closed.
                 PrintWindow pw = new PrintWindow("Lots", lotID);
                 pw.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void searchDODClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // SearchDOD is async void, so this catch only sees failures raised before its
                // first await; later failures are handled inside SearchDOD.
                SearchDOD();
            }
            catch (Exception ex)
            {
                SetError.NewError("searchWDODClick", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public async void SearchDOD()
        {
            try
            {
                // Dates are sent as MM-dd-yyyy text; an empty From editor falls back to the fixed
                // start value in the code.
                string DateFrom = string.IsNullOrEmpty(deFrom.EditText) ? "01-01-2021" : deFrom.DateTime.ToString("MM-dd-yyyy");
                // The end date gets 23:59:59.000 appended so history rows from the whole last day
                // are included; an empty To editor uses today.
                string DateTo = string.IsNullOrEmpty(deTo.EditText) ? DateTime.Now.ToString("MM-dd-yyyy") + " 23:59:59.000" : deTo.DateTime.ToString("MM-dd-yyyy") + " 23:59:59.000";

                // The request uses the selected view id, or an empty string when none is chosen,
                // plus the user, the lot and the range.
                DataSet ds = await  request.SearchHistoryLotStore(cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username,lotID, DateFrom, DateTo);

                // Table 0 holds the history rows; an optional table 1 holds a saved grid layout in
                // its Layout column.
                gcDOD.ItemsSource = ds.Tables[0];
                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    // The layout text is written into a memory stream and the position is reset to
                    // 0, because RestoreLayoutFromStream reads from the current position and would
                    // otherwise find nothing.
                    MemoryStream stream = new MemoryStream();
                    StreamWriter writer = new StreamWriter(stream);
                    writer.Write(ds.Tables[1].Rows[0]["Layout"].ToString());
                    writer.Flush();
                    stream.Position = 0;
                    gcDOD.RestoreLayoutFromStream(stream);
                    // After the layout is restored, the first visible column and row 0 are
                    // focused; this line throws if the layout leaves no column visible.
                    GridColumn focusedColumn = grvDOD.VisibleColumns[0];
                    gcDOD.View.FocusedRowHandle = 0;
                    grvDOD.FocusedColumn = focusedColumn;
                }
                // Runs after the layout restore, so these settings win over the saved layout:
                // DateTime columns show day/month/year with a 24-hour time, and any header
                // containing the capital letters "ID" is hidden, so "DOCID" is hidden but "Id" is
                // not.
                for (int i = 0; i < gcDOD.Columns.Count; i++)
                {
                    string FieldType = gcDOD.Columns[i].FieldType.ToString();
                    if (FieldType == "System.DateTime")
                    {
                        GridColumn test = gcDOD.Columns[i];

                        test.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings()
                        {
                            DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                        };
                    }
                    if (gcDOD.Columns[i].HeaderCaption.ToString().Contains("ID"))
                        gcDOD.Columns[i].Visible = false;

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchDOD", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the document behind a history row in its own tab, choosing the details view from
        /// the document type.
        /// </summary>
        private async void GrvDodRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                Type TabType = null;

                System.Data.DataRowView row = gcDOD.SelectedItem as System.Data.DataRowView;
                // DOCID must be present in the selected row; with no selection, row is null and
                // the exception goes to the catch.
                string ID = row.Row["DOCID"].ToString();

                long docID;
                // The document type is looked up only when DOCID parses as a long; otherwise ds is
                // null and DotType stays "-1".
                DataSet ds = long.TryParse(ID, out docID) ? await request.FillMobileCombobox("type", "dot where id=(select dotid from doc where id=" + docID + ")") : null;

                string DotType = "-1";

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DotType = ds.Tables[0].Rows[0][0].ToString().Trim();
                }

                // Types 0, 1 and 3 open ComInvoiceDetails, 2 opens ItemInvoiceDetails, and 4 opens
                // ComInvoicePurchasesDetails; any other value leaves TabType null, and
                // CreateInstance then throws into the catch.
                if (DotType == "0" || DotType == "1" || DotType == "3")
                {
                    TabType = typeof(ComInvoiceDetails);
                }
                else
                if (DotType == "2")
                {
                    TabType = typeof(ItemInvoiceDetails);
                }
                else
                if (DotType == "4")
                {
                    TabType = typeof(ComInvoicePurchasesDetails);
                }


                // The chosen view needs a constructor taking these five arguments in this order:
                // source tag, document id, the row, the main window and "1".
                object instance = Activator.CreateInstance(TabType, new object[] { "DOD_FROM_DOC", ID, row, parentWindow, "1" });

                TabModel tab = new TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.False, (UserControl)instance, "1");

                bool found = false;

                // Tabs are matched by title, so a document already open is reselected and not
                // opened twice.
                foreach (TabModel tabmodel in parentWindow.Tabs)
                {
                    if (tabmodel.Title == "Παραστατικό:" + ID)
                    {
                        tab = tabmodel;
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                }
                else
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the combo's drop-down on any left click in the editor, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBoxEdit cbe = sender as ComboBoxEdit;
            if (cbe != null) cbe.IsPopupOpen = true;
        }
        /// <summary>
        /// Opens the lot's item in an ItemsDetails tab, or reselects the open one, using the same
        /// title-matching rule as the document tab.
        /// </summary>
        private void openItem(object sender, RoutedEventArgs e)
        {
            try
            {
                Type TabType;
                TabType = typeof(ItemsDetails);

                    // ItemsDetails is built with the item id and the main window.
                    object instance = Activator.CreateInstance(TabType, new object[] { ItemID, parentWindow });

                TabModel tab = new TabModel("Είδος:" + ItemID, DevExpress.Utils.DefaultBoolean.False, (UserControl)instance,"0");

                bool found = false;
                foreach (TabModel tabmodel in parentWindow.Tabs)
                {
                    if (tabmodel.Title == "Είδος:" + ItemID)
                    {
                        tab = tabmodel;
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                    // Unlike the document tab, this path also sets CurrentTab on the main window.
                    parentWindow.CurrentTab = tab;
                }
                else
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return;
        }
    }
}
