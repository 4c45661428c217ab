/*
 * Loads, edits and drives an inventory-count command through its life cycle, using server queries
 * issued through RestRequests. Set is the hub: it fills the warehouse list and, when ID is set,
 * reads the command row and checks whether the per-warehouse EA_ snapshot table exists. From those
 * results and the two commit flags it enables buttons and fills up to three grids (counting
 * documents, provisional results, final result documents). Saving and each action button (start,
 * commit and undo of counts, commit and undo of the command, delete) send a request and, on
 * success, call Set again or close the tab, and row double-clicks open or reuse tabs in the main
 * window.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media.TextFormatting;

namespace AlnoRexWMS.Views
{
    using Settings = AlnoRexWMS.Properties.Settings;

    /// <summary>
    /// Interaction logic for InventoryCommand.xaml
    /// </summary>
    public partial class InventoryCommand : UserControl
    {

        /// <summary>
        /// One RestRequests instance, created in each constructor and shared by Set and all
        /// handlers for their server calls.
        /// </summary>
        private RestRequests request;
        private MainWindow parentWindow;
        private InventoryCommandsBrowser inventoryCommandsBrowser;
        /// <summary>
        /// ID holds the command's key as text; empty means a new, unsaved command, and
        /// SaveButton_Click replaces it with the key the server returns. Type is only forwarded to
        /// item tabs opened from the provisional results grid.
        /// </summary>
        private string Code, Type, ID;
        /// <summary>
        /// Warehouse choices bound to cbWars, rebuilt from scratch on every Set call.
        /// </summary>
        private ObservableCollection<Model> Wars;
        /// <summary>
        /// Life-cycle flags recomputed by Set: hasNotBeenStarted becomes true only when the
        /// snapshot table for the command's warehouse and start date is reported missing; the two
        /// commit flags mirror the COMMIT_INVENTORIES and COMMIT_COMMAND columns of the command
        /// row.
        /// </summary>
        private bool hasNotBeenStarted = false,CommitedInventories=false, CommitedCommand=false;
        /// <summary>
        /// Opens an existing command: the fields are stored before InitializeComponent and Set runs
        /// after it, because Set both reads ID and writes to the named controls.
        /// </summary>
        public InventoryCommand(string Code,string ID,MainWindow parentWindow,string Type, InventoryCommandsBrowser inventoryCommandsBrowser)
        {
            this.parentWindow = parentWindow;
            this.inventoryCommandsBrowser = inventoryCommandsBrowser;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            request = new RestRequests();
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        /// <summary>
        /// Opens a blank form for a new command; with ID empty, Set only loads warehouses, disables
        /// delete and pre-checks the difference check box.
        /// </summary>
        public InventoryCommand(MainWindow parentWindow, InventoryCommandsBrowser inventoryCommandsBrowser)
        {
            this.parentWindow = parentWindow;
            this.inventoryCommandsBrowser = inventoryCommandsBrowser;
            ID = string.Empty;
            request = new RestRequests();
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        /// <summary>
        /// Rebuilds the whole form from the server. It is async void, so callers (constructors and
        /// handlers) do not wait for it, and any exception is logged through SetError and shown,
        /// leaving the form partly filled. The steps run in this order because later queries reuse
        /// WARID, STARTDATE and ENDDATE from the command row loaded first.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The wait cursor stays until every awaited query in the block has finished, since
                // it is disposed only when the using block exits.
                using (new WaitCursor())
                {
                    // Reset so that a refresh after the command was started does not keep the
                    // Start button enabled from an earlier load.
                    hasNotBeenStarted = false;

                    Wars = new ObservableCollection<Model>();
                  
                    // The first argument is the select list and the second the source with its
                    // filter; Description joins warehouse code and notes with " - ", and only
                    // active warehouses are listed, ordered by code.
                    var dsWar = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "War where active=1 order by code");
                    foreach (DataRow row in dsWar.Tables[0].Rows)
                    {
                        // IDs are stored lower-cased; the WARID later written to EditValue is
                        // matched against these values.
                        Wars.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }
                    cbWars.ItemsSource = Wars;
                    cbWars.DisplayMember = "Description";
                    cbWars.ValueMember = "ID";

                    
                    // Everything below applies only to a saved command; a new one goes to the else
                    // branch at the end.
                    if (!string.IsNullOrEmpty(ID))
                    {
                        var dsInvCom = await request.FillMobileCombobox("*", "InvCom where ID=" + ID);
                        // Dates are shown as short dates, and the check boxes are read with
                        // bool.Parse, so these columns must hold text that parses as True or
                        // False, matching the IsChecked.ToString() values SaveButton_Click sends.
                        if (dsInvCom != null && dsInvCom.Tables[0].Rows.Count > 0)
                        {
                            teCode.Text = dsInvCom.Tables[0].Rows[0]["CODE"].ToString();
                            teDescription.Text = dsInvCom.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                            teNotes.Text = dsInvCom.Tables[0].Rows[0]["NOTES"].ToString();
                            teStartDate.Text = DateTime.Parse(dsInvCom.Tables[0].Rows[0]["STARTDATE"].ToString()).ToShortDateString();
                            teEndDate.Text = DateTime.Parse(dsInvCom.Tables[0].Rows[0]["ENDDATE"].ToString()).ToShortDateString();
                            cbWars.EditValue = dsInvCom.Tables[0].Rows[0]["WARID"].ToString();
                            ceNullBal.IsChecked = bool.Parse(dsInvCom.Tables[0].Rows[0]["NULL_BAL"].ToString());
                            ceNullShelfBal.IsChecked = bool.Parse(dsInvCom.Tables[0].Rows[0]["NULL_SHELF_BAL"].ToString());
                            ceCheckDiff.IsChecked = bool.Parse(dsInvCom.Tables[0].Rows[0]["CHECK_DIF"].ToString());
                            // The commit flags come from the same row and drive every button rule
                            // below.
                            CommitedInventories = bool.Parse(dsInvCom.Tables[0].Rows[0]["COMMIT_INVENTORIES"].ToString());
                            CommitedCommand = bool.Parse(dsInvCom.Tables[0].Rows[0]["COMMIT_COMMAND"].ToString());

                        }

                        // Asks the scalar function GetIfTableExists whether the snapshot table
                        // dbo.EA_<WARID>_<start date as MMddyy> exists; with WARID 7 the name is
                        // dbo.EA_7_ followed by the six date digits left after the slashes are
                        // removed. The whole call is passed as the select list and ends in "--",
                        // so any SQL text placed after it in the statement becomes a comment.
                        var tableExists = await request.FillMobileCombobox("[dbo].[GetIfTableExists] ('dbo.EA_" + dsInvCom.Tables[0].Rows[0]["WARID"].ToString()
                            + "_" + DateTime.Parse(dsInvCom.Tables[0].Rows[0]["STARTDATE"].ToString()).ToString("MM/dd/yy").Replace("/", "") + "') --", "");

                        // When the check returned a table, the identifying fields are locked
                        // whatever its answer; notes and the shelf balance box stay editable, and
                        // the difference box follows its own rule below.
                        if (tableExists != null && tableExists.Tables.Count>0)
                        {
                            // A result of 0 means the snapshot is missing, so the command has not
                            // been started; any other number leaves hasNotBeenStarted false.
                            if (int.Parse(tableExists.Tables[0].Rows[0][0].ToString()) == 0)
                                hasNotBeenStarted = true;

                            teCode.IsReadOnly = true;
                            teDescription.IsReadOnly = true;
                            teStartDate.IsReadOnly = true;
                            teEndDate.IsReadOnly = true;
                            cbWars.IsReadOnly = true;
                            ceNullBal.IsReadOnly = true;

                        }

                        // Start is offered only while the snapshot does not exist yet.
                        btnStartCommand.IsEnabled = hasNotBeenStarted;

                        // Counts can be committed only after the start and before either commit;
                        // the difference check box is editable in exactly the same state.
                        if (!CommitedInventories && !CommitedCommand && !hasNotBeenStarted)
                        {
                            btnCommitInventories.IsEnabled = true;
                            ceCheckDiff.IsReadOnly = false;
                        }
                        else
                        {
                            btnCommitInventories.IsEnabled = false;
                            ceCheckDiff.IsReadOnly = true;
                        }
                       

                        // These rules give the order Start, Commit counts, then Undo counts or
                        // Commit command, then Undo command: undoing counts and committing the
                        // command share one condition, counts committed and command not.
                        if (CommitedInventories && !CommitedCommand)
                        {
                            btnUndoInventories.IsEnabled = true;
                        }
                        else
                            btnUndoInventories.IsEnabled = false;

                        if (!CommitedCommand && CommitedInventories)
                            btnCommitCommand.IsEnabled = true;
                        else
                            btnCommitCommand.IsEnabled = false;


                        // Undoing the command is offered whenever the command is committed,
                        // whatever the other flags say.
                        if (CommitedCommand)
                            btnUndoCommand.IsEnabled = true;
                        else
                            btnUndoCommand.IsEnabled = false;


                        // Lists the counting documents of the command. Columns with "ID" in their
                        // alias are hidden later, which is why the key is selected twice, once as
                        // the visible 'No' column and once as ID.
                        var columns = "wdoc.ID as 'No',wdoc.ID,wdoc.WDOTID,wdot.CODE as 'Κωδικός Παραστατικού',wdot.NOTES as 'Παραστατικό',wdoc.CDATE AS 'Ημερομηνία Παραστατικού',wdoc.CreatedUsername as 'Καταμετρητής',wdoc.WARID,w.Code as 'Κωδικός Αποθήκης',w.NOTES as 'Αποθήκη',wdoc.IsEpikairopoiimeno as 'Επικαιροποιημένο',wdoc.NOTES,wdoc.DELETED,wdoc.SENT";
                        // Keeps documents of the command's warehouse whose CDATE lies between the
                        // stored start and end, not deleted, and whose type equals the
                        // CircularInventoryDot value in MBDevGenSettings; the stored end carries
                        // 23:59:59.000 from SaveButton_Click, so the whole last day is included.
                        var table = "wdoc left join wdot on wdot.id = wdoc.wdotid left join slm on slm.id = wdoc.slmid left join war w on w.id = wdoc.warid where wdoc.warid=" + dsInvCom.Tables[0].Rows[0]["WARID"].ToString()
                            + " and wdoc.cdate>='" + DateTime.Parse(dsInvCom.Tables[0].Rows[0]["STARTDATE"].ToString()).ToString("MM/dd/yy HH:mm:ss")
                            + "' and wdoc.cdate<='" + DateTime.Parse(dsInvCom.Tables[0].Rows[0]["ENDDATE"].ToString()).ToString("MM/dd/yy HH:mm:ss")
                            + "' and wdoc.deleted=0 and wdoc.wdotid=(Select top(1)Value1 from MBDevGenSettings where Name = 'CircularInventoryDot')";

                        var inventories = await request.FillMobileCombobox(columns, table);
                        gcWDoc.ItemsSource = inventories.Tables[0];

                        // The same column pass is repeated for all three grids: hide any column
                        // whose header caption contains "ID" (ID, WDOTID and WARID here, STOID in
                        // the provisional grid), center headers, and show DateTime columns as
                        // day/month/year with seconds.
                        for (int i = 0; i < gcWDoc.Columns.Count; i++)
                        {
                            if (gcWDoc.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcWDoc.Columns[i].Visible = false;

                            gcWDoc.Columns[i].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;



                            // The type name is compared as text, so only columns whose type is
                            // exactly System.DateTime get the format.
                            var FieldType = gcWDoc.Columns[i].FieldType.ToString();

                            if (FieldType == "System.DateTime")
                            {
                                gcWDoc.Columns[i].EditSettings = new TextEditSettings()
                                {
                                    DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                                };
                            }
                        }
                      
                        // Provisional results read the snapshot table, so they are loaded only
                        // once the command has been started; otherwise gcTempResults is left
                        // untouched.
                        if (!hasNotBeenStarted)
                        {
                            // Each snapshot row gives the initial balance IDEBIT minus ICREDIT and
                            // the movements DEBIT_BF and CREDIT_BF up to the first count. The last
                            // column is 0 when nothing was counted; otherwise it is the counted
                            // amount minus the combined balance when that balance is non-zero, and
                            // the counted amount itself when it is zero. Example: IDEBIT 10,
                            // ICREDIT 2, DEBIT_BF 3, CREDIT_BF 1 give a balance of 10, so a count
                            // of 12 yields 2 and a count of 7 yields -3; with a zero balance a
                            // count of 5 yields 5.
                            var selectTempResults = "sto.ID as STOID,sto.code 'Κωδικός Είδους',sto.notes As 'Περιγραφή Είδους',lot.CODE as 'Παρτίδα',sn.CODE as 'Serial Number',shelf.code as 'Ράφι',pallet.code as 'Container',a.IDEBIT as 'Χρέωση κατά την αρχικοποίηση',a.ICREDIT as 'Πίστωση κατά την αρχικοποίηση',cast(a.IDEBIT-a.ICREDIT as decimal(15,5)) as 'Υπόλοιπο κατά την αρχικοποίηση',"
                                +"cast(b.QuantityApografis as Decimal(15,5)) as 'Μετρημένη Ποσότητα',cast(a.DEBIT_BF as decimal(15,5)) as 'Χρέωση μεταξύ Αρχικοποίησης και Πρώτης Καταμέτρησης',cast(a.CREDIT_BF as decimal(15,5)) as 'Πίστωση μεταξύ Αρχικοποίησης και Πρώτης Καταμέτρησης',case WHEN b.QuantityApografis is null THEN cast(0 as decimal(15,5)) when ((a.IDEBIT - a.ICREDIT)+(isnull(a.DEBIT_BF, 0) - isnull(a.CREDIT_BF, 0))<>0) then cast(isnull(b.QuantityApografis,0) - ((a.IDEBIT - a.ICREDIT)+(isnull(a.DEBIT_BF, 0) - isnull(a.CREDIT_BF, 0))) as decimal(15,5)) else cast(b.QuantityApografis as decimal(15,5)) end as 'Αποτέλεσμα'";
                            // Joins the snapshot (alias a) to the counted items summed per WSTOID,
                            // lot and serial (alias b) over the same documents as the first grid;
                            // coalesce to '' lets rows without a lot or serial match each other,
                            // and the left join keeps snapshot rows that were never counted.
                            var whereTempResults = "EA_"+dsInvCom.Tables[0].Rows[0]["WARID"].ToString()
                                      + "_" + DateTime.Parse(dsInvCom.Tables[0].Rows[0]["STARTDATE"].ToString()).ToString("MM/dd/yy").Replace("/", "") + " a left join (select wstoid,lotid,snid,sum(items) QuantityApografis from wdod inner join wdoc on wdoc.id=wdod.wdocid where wdoc.DELETED = 0 and wdod.DELETED = 0 and wdoc.wdotid = (Select top(1)Value1 from MBDevGenSettings where Name = 'CircularInventoryDot') and wdoc.warid =" + dsInvCom.Tables[0].Rows[0]["WARID"].ToString() + " and wdoc.CDATE >='" + DateTime.Parse(dsInvCom.Tables[0].Rows[0]["STARTDATE"].ToString()).ToString("MM/dd/yy HH:mm:ss") + "' and wdoc.cdate<='" + DateTime.Parse(dsInvCom.Tables[0].Rows[0]["ENDDATE"].ToString()).ToString("MM/dd/yy HH:mm:ss") + "' group by wstoid,lotid,snid) b on b.WSTOID = a.WSTOID and (coalesce(a.LOTID, '') = coalesce(b.LOTID, '')) and (coalesce(a.SNID, '') = coalesce(b.SNID, '')) inner join wsto on wsto.id = a.wstoid inner join sto on sto.id = wsto.stoid inner join shelf on shelf.id = wsto.SHELFID inner join wst on wst.wstoid=a.wstoid left join lot on lot.id=a.lotid left join serialnumber sn on sn.id=a.snid left join pallet on pallet.id=wsto.palletid group by sto.iD,sto.code,sto.notes,lot.code,sn.code,shelf.code,a.IDEBIT,a.ICREDIT,a.CREDIT_BF,a.DEBIT_BF,b.QuantityApografis,pallet.CODE";

                            var tempResults = await request.FillMobileCombobox(selectTempResults, whereTempResults);

                            gcTempResults.ItemsSource = tempResults.Tables[0];
                            gcTempResults.Columns["Χρέωση κατά την αρχικοποίηση"].Visible = false;
                            gcTempResults.Columns["Πίστωση κατά την αρχικοποίηση"].Visible = false;
                            // The container column's header follows the PalletModule setting: the
                            // value "Pallet" selects one label, anything else the other.
                            gcTempResults.Columns["Container"].Header = Settings.Default.PalletModule == "Pallet" ? "Παλέτα" : "Περιέκτης";

                            try
                            {

                                // Arrow icons on the result column: this condition marks values
                                // above 0 and the next one values below 0, so a value of exactly 0
                                // gets no icon.
                                FormatCondition profitFormatCondition = new FormatCondition()
                                {
                                    ValueRule = ConditionRule.Greater,
                                    ApplyToRow = false,
                                    Value1 = 0,
                                    FieldName = "Αποτέλεσμα",
                                    Format = new Format()
                                    {
                                        Icon = new BitmapImage(new Uri("pack://application:,,,/DevExpress.Xpf.Core.v21.2;component/Core/ConditionalFormatting/Images/IconSets/Arrows3_1.png", UriKind.Absolute))

                                    },

                                };

                                FormatCondition profitFormatCondition2 = new FormatCondition()
                                {
                                    ValueRule = ConditionRule.Less,
                                    ApplyToRow = false,
                                    Value1 = 0,
                                    FieldName = "Αποτέλεσμα",
                                    Format = new Format()
                                    {
                                        Icon = new BitmapImage(new Uri("pack://application:,,,/DevExpress.Xpf.Core.v21.2;component/Core/ConditionalFormatting/Images/IconSets/Arrows3_3.png", UriKind.Absolute))
                                    },

                                };
                                // Any exception while building the images or adding the conditions
                                // is swallowed, so the grid still shows its data, only without
                                // icons.
                                grvTempResults.FormatConditions.Add(profitFormatCondition);
                                grvTempResults.FormatConditions.Add(profitFormatCondition2);

                            }
                            catch (Exception ex)
                            { }
                            for (int i = 0; i < gcTempResults.Columns.Count; i++)
                            {
                                if (gcTempResults.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                    gcTempResults.Columns[i].Visible = false;

                                gcTempResults.Columns[i].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;



                                var FieldType = gcTempResults.Columns[i].FieldType.ToString();

                                if (FieldType == "System.DateTime")
                                {
                                    gcTempResults.Columns[i].EditSettings = new TextEditSettings()
                                    {
                                        DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                                    };
                                }
                            }
                        }

                        // Final result documents exist only after the command is committed; they
                        // are found by SystemNotes equal to 'WDOCID:' followed by this command's
                        // ID.
                        if (CommitedCommand)
                        {
                            var columnsResults = "wdoc.ID as 'No',wdoc.ID,wdoc.WDOTID,wdot.CODE as 'Κωδικός Παραστατικού',wdot.NOTES as 'Παραστατικό',wdoc.CDATE AS 'Ημερομηνία Παραστατικού',slm.CODE as 'Κωδικός Πωλητή',slm.NAME as 'Όνομα Πωλητή',wdoc.WARID,w.Code as 'Κωδικός Αποθήκης',w.NOTES as 'Αποθήκη',wdoc.IsEpikairopoiimeno as 'Επικαιροποιημένο',wdoc.NOTES,wdoc.DELETED,wdoc.SENT";
                            // The SystemNotes comparison is exact text, so only documents tagged
                            // with this ID in exactly that form are listed.
                            var tableResults = "wdoc left join wdot on wdot.id = wdoc.wdotid left join slm on slm.id = wdoc.slmid left join war w on w.id = wdoc.warid where wdoc.SystemNotes='WDOCID:"+ID+"' AND wdoc.DELETED=0";
                            var results = await request.FillMobileCombobox(columnsResults, tableResults);
                            gcResults.ItemsSource = results.Tables[0];
                            for (int i = 0; i < gcResults.Columns.Count; i++)
                            {
                                if (gcResults.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                    gcResults.Columns[i].Visible = false;

                                gcResults.Columns[i].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;



                                var FieldType = gcResults.Columns[i].FieldType.ToString();

                                if (FieldType == "System.DateTime")
                                {
                                    gcResults.Columns[i].EditSettings = new TextEditSettings()
                                    {
                                        DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                                    };
                                }
                            }
                        }
                        else
                        {
                            // Clearing the source removes result documents left from an earlier
                            // load, for example after the command commit was undone.
                            gcResults.ItemsSource = null;
                        }

                        // Deleting is offered for any saved command, in any state.
                        btnDeleteInvetoryCommand.IsEnabled = true;
                    }
                    else
                    {
                        // New command: nothing to delete yet, and the difference check starts
                        // ticked.
                        btnDeleteInvetoryCommand.IsEnabled = false;
                        ceCheckDiff.IsChecked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception under the InitializeInventoryCommand key, then shows
                // only its message to the user.
                SetError.NewError("InitializeInventoryCommand", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens a print preview of the counting documents grid, owned by the main window; failures
        /// are logged under ExportButton_Click, as in the two preview handlers below.
        /// </summary>
        private void ExportInventories_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvWDoc.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ExportTempResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvTempResults.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ExportResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvResults.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Validates the form, sends a one-row DataSet to SaveInventoryCommand and, on a non-zero
        /// result, adopts it as ID and reloads. Messages accumulate, so the user sees every missing
        /// field at once and nothing is sent while any remain.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            var message = string.Empty;
            var result = 0;
            using (new WaitCursor())
            {


                try
                {

                    if (string.IsNullOrEmpty(teCode.Text)) message += "Δηλώστε Κωδικό για την Εντολή!" + Environment.NewLine;
                    if (string.IsNullOrEmpty(teDescription.Text)) message += "Δηλώστε Περιγραφή για την Εντολή!" + Environment.NewLine;
                    if (string.IsNullOrEmpty(teStartDate.Text)) message += "Δηλώστε Ημερομηνία Έναρξης για την Εντολή!" + Environment.NewLine;
                    if (string.IsNullOrEmpty(teEndDate.Text)) message += "Δηλώστε Ημερομηνία Λήξης για την Εντολή!" + Environment.NewLine;
                    if (cbWars.SelectedIndex == -1) message += "Δηλώστε Αποθήκη για την Εντολή!" + Environment.NewLine;
                    // Dates are compared only when both are filled; an end before the start is
                    // refused, while equal dates pass.
                    if (!string.IsNullOrEmpty(teStartDate.Text) && !string.IsNullOrEmpty(teEndDate.Text))
                    {
                        if (teStartDate.DateTime > teEndDate.DateTime)
                            message += "Δηλώστε Ημερομηνία λήξης μικρότερη ή ίση με την ημερομηνία Έναρξης!" + Environment.NewLine;
                    }

                    // All values go as strings, with null for empty fields; the column names are
                    // the keys SaveInventoryCommand receives.
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("DESCRIPTION");
                    dt.Columns.Add("NOTES");
                    dt.Columns.Add("NULL_BAL");
                    dt.Columns.Add("NULL_SHELF_BAL");
                    dt.Columns.Add("WARID");
                    dt.Columns.Add("STARTDATE");
                    dt.Columns.Add("ENDDATE");
                    dt.Columns.Add("CHECK_DIF");

                    var Date = teStartDate.DateTime.ToString("MM/dd/yy");
                    if (string.IsNullOrEmpty(message))
                    {
                        var dtr = dt.NewRow();
                        // A null ID is sent for a new command, the existing key otherwise.
                        dtr["ID"] = string.IsNullOrEmpty(ID) ? null : ID;
                        dtr["CODE"] = string.IsNullOrEmpty(teCode.Text) ? null : teCode.Text;
                        dtr["DESCRIPTION"] = string.IsNullOrEmpty(teDescription.Text) ? null : teDescription.Text;
                        dtr["NOTES"] = string.IsNullOrEmpty(teNotes.Text) ? null : teNotes.Text;
                        // Check box states travel as the strings True or False, which Set reads
                        // back with bool.Parse.
                        dtr["NULL_BAL"] = ceNullBal.IsChecked.ToString();
                        dtr["NULL_SHELF_BAL"] = ceNullShelfBal.IsChecked.ToString();
                        dtr["WARID"] = cbWars.EditValue == null ? null : cbWars.EditValue.ToString();
                        dtr["STARTDATE"] = string.IsNullOrEmpty(teStartDate.Text) ? null : teStartDate.DateTime.ToString("MM/dd/yy");
                        // The start goes as MM/dd/yy (midnight) and the end gets 23:59:59.000
                        // appended so the end day is fully covered; the action handlers send the
                        // same pair.
                        dtr["ENDDATE"] = string.IsNullOrEmpty(teEndDate.Text) ? null : teEndDate.DateTime.ToString("MM/dd/yy") + " 23:59:59.000";
                        dtr["CHECK_DIF"] = ceCheckDiff.IsChecked.ToString();

                        dt.Rows.Add(dtr);
                        ds.Tables.Add(dt);

                        // A returned 0 is treated as failure; any other value is the command's
                        // key.
                        result = await request.SaveInventoryCommand(ds);

                        if (result != 0)
                        {

                            DXMessageBox.Show("Η εντόλή αποθηκεύτηκε επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                            DXMessageBox.Show("Η εντόλή δεν αποθηκεύτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // Runs even after an exception, but result is still 0 then. On success a new
                    // command gets its key here, and Set turns the form into edit mode with the
                    // locking and button rules applied.
                    if (result != 0)
                    {
                        ID = result.ToString();
                        Set();
                    }
                }
            }
        }

        /// <summary>
        /// Reloads everything from the server; Set is not awaited.
        /// </summary>
        private async void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Action 0 starts the command. Every action call sends the action code, warehouse, start,
        /// end with 23:59:59.000, ID and the user's full name, and treats only "#OK" as success;
        /// any other text is shown as the error.
        /// </summary>
        private async void StartInventoryCommand_Click(object sender, RoutedEventArgs e)
        {
            var message = string.Empty;
            var result = 0;
            using (new WaitCursor())
            {

                try
                {
                    // A null cbWars.EditValue throws here and is reported by the catch below.
                    message = await request.ActionInventoryCommand(0,cbWars.EditValue.ToString(), teStartDate.DateTime.ToString("MM/dd/yy"), teEndDate.DateTime.ToString("MM/dd/yy") + " 23:59:59.000",ID, parentWindow.currentUser.FullName);

                    if (message == "#OK")
                    {
                        DXMessageBox.Show("Η Εντολή αρχικοποιήθηκε επιτυχώς!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                        Set();
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                        // The return only leaves the try; the using block still disposes the wait
                        // cursor.
                        return;
                    }


                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                   
                }
            }
        }

        /// <summary>
        /// Action 1 commits the counts. The success text asks the user to refresh again once
        /// notified, so the immediate Set call can still show the earlier state.
        /// </summary>
        private async void CommitInventories_Click(object sender, RoutedEventArgs e)
        {
            var message = string.Empty;
            var result = 0;
            using (new WaitCursor())
            {
                try
                {
                    message = await request.ActionInventoryCommand(1, cbWars.EditValue.ToString(), teStartDate.DateTime.ToString("MM/dd/yy"), teEndDate.DateTime.ToString("MM/dd/yy") + " 23:59:59.000", ID, parentWindow.currentUser.FullName);

                    if (message == "#OK")
                    {
                        DXMessageBox.Show("Οι Καταγραφές ξεκίνησαν να οριστικοποιούνται,ελέγξτε τις ειδοποιήσεις και κάντε ανανέωση μόλις οριστικοποιηθούν!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                        Set();
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }


                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
        }

        /// <summary>
        /// Action 2 undoes the commit of counts, which by the rules in Set re-enables committing
        /// the counts.
        /// </summary>
        private async void UndoInventories_Click(object sender, RoutedEventArgs e)
        {
            var message = string.Empty;
            var result = 0;
            using (new WaitCursor())
            {
                
                try
                {
                    message = await request.ActionInventoryCommand(2, cbWars.EditValue.ToString(), teStartDate.DateTime.ToString("MM/dd/yy"), teEndDate.DateTime.ToString("MM/dd/yy") +" 23:59:59.000", ID, parentWindow.currentUser.FullName);

                    if (message == "#OK")
                    {
                        DXMessageBox.Show("Αναιρέθηκε η οριστικοποίηση των καταγραφών επιτυχώς!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                        Set();
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }


                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
        }

        /// <summary>
        /// Action 3 commits the whole command, after which result documents tagged with this ID
        /// appear in gcResults.
        /// </summary>
        private async void CommitCommand_Click(object sender, RoutedEventArgs e)
        {
            var message = string.Empty;
            var result = 0;

            using (new WaitCursor())
            {
                try
                {
                    // Both buttons are disabled before the await so a second click cannot send
                    // action 3 again while it runs; they are recomputed the next time Set runs.
                    btnCommitCommand.IsEnabled = false;
                    btnUndoInventories.IsEnabled = false;
                    message = await request.ActionInventoryCommand(3, cbWars.EditValue.ToString(), teStartDate.DateTime.ToString("MM/dd/yy"), teEndDate.DateTime.ToString("MM/dd/yy") + " 23:59:59.000", ID, parentWindow.currentUser.FullName);

                    if (message == "#OK")
                    {
                        DXMessageBox.Show("Η Εντολή οριστικοποιήθηκε επιτυχώς!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                        Set();
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
        }

        /// <summary>
        /// Action 4 undoes the command commit; the following Set clears gcResults and reapplies the
        /// button rules.
        /// </summary>
        private async void UndoCommitCommand_Click(object sender, RoutedEventArgs e)
        {
            var message = string.Empty;
            var result = 0;
            using (new WaitCursor())
            {
                
                try
                {
                    message = await request.ActionInventoryCommand(4, cbWars.EditValue.ToString(), teStartDate.DateTime.ToString("MM/dd/yy"), teEndDate.DateTime.ToString("MM/dd/yy") + " 23:59:59.000", ID, parentWindow.currentUser.FullName);

                    if (message == "#OK")
                    {
                        DXMessageBox.Show("Αναιρέθηκε η οριστικοποίηση της εντολής επιτυχώς!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                        Set();
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }


                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
        }

        /// <summary>
        /// Opens the drop-down on a plain left click anywhere in the combo box; senders that are
        /// not a ComboBoxEdit are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var combobox = sender as ComboBoxEdit;
            if (combobox != null)
                combobox.IsPopupOpen = true;
        }

        /// <summary>
        /// Opens the double-clicked counting document in an InvoiceDetails tab, or selects it when
        /// a tab with the same title is already open; the title "Παραστατικό:" plus the document ID
        /// is the lookup key.
        /// </summary>
        private void GrvWDoc_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // SelectedItem is a DataRowView because the grid is bound to a DataTable; with no
                // selection the row is null and the exception is reported by the catch.
                var row = gcWDoc.SelectedItem as DataRowView;

                string id = row.Row["ID"].ToString();
                // A new InvoiceDetails view is built before the lookup and discarded if a matching
                // tab exists.
                var tab = new TabModel("Παραστατικό:" + id, DevExpress.Utils.DefaultBoolean.False, new InvoiceDetails("DOD_FROM_DOC", id, parentWindow, "1", this), "1");

                bool hasBeenFound = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Παραστατικό:" + id)
                    {
                        tab = item;
                        hasBeenFound = true;
                        break;
                    }
                }

                if (hasBeenFound)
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
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            var message = string.Empty;
            using (new WaitCursor())
            {
                
                try
                {
                    // Action 5 deletes the command on the server.
                    message = await request.ActionInventoryCommand(5, cbWars.EditValue.ToString(), teStartDate.DateTime.ToString("MM/dd/yy"), teEndDate.DateTime.ToString("MM/dd/yy") + " 23:59:59.000",ID, parentWindow.currentUser.FullName);

                    if (message == "#OK")
                    {

                        DXMessageBox.Show("Η Εντολή διαγράφηκε επιτυχώς!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Closes whichever tab the main window reports as current.
                        parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                    }
                    else
                        DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
        }

        /// <summary>
        /// Same lookup pattern for the final result documents; errors here are only written to the
        /// console and shown, not sent to SetError.
        /// </summary>
        private void GrvResults_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                var row = gcResults.SelectedItem as DataRowView;

                string id = row.Row["ID"].ToString();
                var tab = new TabModel("Παραστατικό:" + id, DevExpress.Utils.DefaultBoolean.False, new InvoiceDetails("DOD_FROM_DOC", id, parentWindow, "1", this), "1");

                bool hasBeenFound = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Παραστατικό:" + id)
                    {
                        tab = item;
                        hasBeenFound = true;
                        break;
                    }
                }

                if (hasBeenFound)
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
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the item behind a provisional result row; the key comes from the hidden STOID
        /// column, and the title "Είδος:" plus that ID identifies an open tab.
        /// </summary>
        private void GrvTempResults_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                var row = gcTempResults.SelectedItem as DataRowView;

                string id = row.Row["STOID"].ToString();
                // Type from the constructor is passed as the tab's last argument; it is null for a
                // form opened through the new-command constructor.
                var tab = new TabModel("Είδος:" + id, DevExpress.Utils.DefaultBoolean.False, new ItemsDetails(id, parentWindow), Type);

                bool hasBeenFound = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Είδος:" + id)
                    {
                        tab = item;
                        hasBeenFound = true;
                        break;
                    }
                }

                if (hasBeenFound)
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
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Prints only rows whose counted quantity is above 0; rows with no count fail the
        /// comparison and are left out too.
        /// </summary>
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string filter = "[Μετρημένη Ποσότητα] > 0 ";
                gcTempResults.FilterString = filter;
                grvTempResults.ShowPrintPreviewDialog(parentWindow);
                // The filter is cleared after the preview call so the grid shows all rows again.
                gcTempResults.FilterString = "";
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
