/*
 * Shows one replacement plan as an editable screen: header fields in editors, item lines in the
 * gcResults grid, and the documents already created from the plan in gcInvoiceResults. The
 * constructor calls Set, which loads the plan header into dsRepl and its lines into
 * dsReplacementDetails, or loads empty schemas when there is no ID. It then fills both combo
 * boxes. The handlers change those two DataSets in place: AddItems adds rows, RemoveItems_Click
 * deletes them, RunButton_Click swaps in server-calculated results, and SaveAsync packs the
 * editors and lines into one DataSet for the server. Invoices built by Invoice_Click carry the
 * text "Replacement ID:" plus the plan ID in SystemNotes, and Getinvoices and DeletePlan_Click
 * match documents on that same text.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for ReplacementDetails.xaml
    /// </summary>
    public partial class ReplacementDetails : UserControl
    {
        /// <summary>
        /// Holds the plan header. Set reads the first row of its first table into the editors, and
        /// SaveAsync clones that table's schema to build the row it saves.
        /// </summary>
        [DevExpress.Mvvm.DataAnnotations.BindableProperty]
        DataSet dsRepl { get; set; }

        /// <summary>
        /// Null or empty means a new, unsaved plan. A non-empty value is parsed with long.Parse, so
        /// it must be numeric. SaveButton_Click replaces it with the ID the server returns.
        /// </summary>
        public string ReplacementID;
        /// <summary>
        /// Table 0 is the item source of gcResults and the single source of the plan lines.
        /// AddItems, RemoveItems_Click and RunButton_Click change it, and SaveAsync copies it into
        /// the save payload.
        /// </summary>
        DataSet dsReplacementDetails;
        Functions.RestRequests request;
        MainWindow parentWindow;

        /// <summary>
        /// Set replaces this collection and PlanTypes with new ones on every load, so a refresh
        /// does not add the same combo items twice.
        /// </summary>
        ObservableCollection<Model> Wars = new ObservableCollection<Model>();
        ObservableCollection<Model> PlanTypes = new ObservableCollection<Model>();
        /// <summary>
        /// InitializeComponent must run before Set, because Set writes to the named editors it
        /// creates. Set is async void and is not awaited, so the constructor returns before any
        /// data has arrived.
        /// </summary>
        public ReplacementDetails(string replacementID, MainWindow parentWindow)
        {
            this.ReplacementID = replacementID;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            this.DataContext = this;
            Set();
            ApplyUserPrevilages();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, for
        /// example O'Brien becomes O''Brien. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Reloads everything from the server and rebinds the grid. Any unsaved line edits are
        /// dropped because dsReplacementDetails is replaced. Any exception, including a bad ID, an
        /// empty result or a failed parse, ends up in the catch below and is shown in a message
        /// box.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    // Fresh DataSets are created first, so a failed load leaves empty sets instead
                    // of the previous plan's data.
                    dsRepl = new DataSet();
                    dsReplacementDetails = new DataSet();

                    Wars = new ObservableCollection<Model>();
                    PlanTypes = new ObservableCollection<Model>();

                    if (!string.IsNullOrEmpty(ReplacementID))
                    {
                        // long.Parse throws on a non-numeric ID. If the plan does not exist,
                        // Rows[0] on the next lines throws, and both cases land in the catch.
                        dsRepl = await request.FillMobileCombobox("*", "ReplacementPlans where ID=" + long.Parse(ReplacementID));
                        // Lines are joined to sto to get the item code, description and cost
                        // price. Lines flagged deleted are left out.
                        dsReplacementDetails = await request.FillMobileCombobox("STO.CODE as ItemCode,sto.Notes as ItemDescr,sto.CostPrice,a.*", "ReplacementPlanDetails a inner join sto on sto.ID=a.STOID where a.deleted=0 and a.ReplacementPlanID=" + long.Parse(ReplacementID));

                        // WarIDs is stored as one comma-separated string. It is split into an
                        // array so the multi-select combo can match each part against the Model.ID
                        // values of Wars.
                        cbWar.EditValue = dsRepl.Tables[0].Rows[0]["WarIDs"].ToString().Split(',');
                        deStartDate.EditValue = dsRepl.Tables[0].Rows[0]["SalesStartDate"];
                        deEndDate.EditValue = dsRepl.Tables[0].Rows[0]["SalesEndDate"];
                        // bool.Parse accepts only text such as "True" or "False". A DBNull value
                        // becomes "" and throws, which goes to the catch.
                        ceMaxQty.IsChecked = bool.Parse(dsRepl.Tables[0].Rows[0]["MaxQuantitySales"].ToString());
                        teDaysDelivery.Text = dsRepl.Tables[0].Rows[0]["DaysDelivery"].ToString();
                        teDaysStock.Text = dsRepl.Tables[0].Rows[0]["DaysReplacement"].ToString();
                        // Passed as a string so it can be compared with the string IDs held in
                        // PlanTypes.
                        cbPlanType.EditValue = dsRepl.Tables[0].Rows[0]["ReplacementMethodID"].ToString();
                        // Copying and converting need a saved plan, so these two buttons are
                        // enabled only on this branch.
                        copyBtn.IsEnabled = true;
                        btnMetasximatismos.IsEnabled = true;

                        // Getinvoices is async void and is not awaited, so the document grid loads
                        // alongside the rest of this method.
                        Getinvoices();
                    }
                    else
                    {
                        copyBtn.IsEnabled = false;
                        btnMetasximatismos.IsEnabled = false;
                        // The filter 1=0 returns no rows but still returns the column schema.
                        // SaveAsync needs that schema to clone the header table for a new plan.
                        dsRepl = await request.FillMobileCombobox("*", "ReplacementPlans where 1=0");
                        // An empty derived table that declares every column the grid and
                        // GetReplacementResults use, with zero placeholders. AddItems can then set
                        // STOID, ItemCode, ItemDescr and CostPrice on new rows before any
                        // calculation has run.
                        dsReplacementDetails = await request.FillMobileCombobox("*", "(select distinct isnull(dbo.getbalancesto(sto.ID),0) TotalBalance,isnull(dbo.getbalancesto(sto.ID),0) Balance,sto.ID as STOID,isnull(sto.SafeBlnc,0) SafeBlnc,0.0 SuggestedSafeBlnc,isnull(sto.DesiredBlnc,0) DesiredBlnc,isnull(sto.RepLVL,0) RepLVL,isnull(sto.MAXQTY,0) MAXQTY,sto.AreaID,sto.CODE ItemCode,sto.Notes ItemDescr,sto.CostPrice,0.0 as TotalSales,0.0 as AvgQuantitySales,0.0 as Quantity from sto inner join wsto on sto.id=wsto.stoid inner join shelf on shelf.id=wsto.shelfid inner join war on war.id=shelf.warid where 1=0) a where 1=0 ");

                    }

                    // The grid is bound to the table itself, so rows added to or removed from
                    // table 0 show up in the grid.
                    gcResults.ItemsSource = dsReplacementDetails.Tables[0];

                    DataSet dsWar = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "War where active=1 order by code");

                    foreach (DataRow row in dsWar.Tables[0].Rows)
                    {
                        // Both combos key their items by a lowercase string ID, and their edit
                        // values are compared with these strings.
                        Wars.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }

                    cbWar.ItemsSource = Wars;
                    cbWar.DisplayMember = "Description";
                    cbWar.ValueMember = "ID";

                    DataSet dsMethod = await request.FillMobileCombobox("ID,Description", "ReplacementMethods where active=1 order by code");

                    foreach (DataRow row in dsMethod.Tables[0].Rows)
                    {
                        PlanTypes.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }

                    cbPlanType.ItemsSource = PlanTypes;
                    cbPlanType.DisplayMember = "Description";
                    cbPlanType.ValueMember = "ID";
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Lists the documents linked to this plan by their SystemNotes text. It does nothing for a
        /// plan that has not been saved.
        /// </summary>
        public async void Getinvoices()
        {
            try
            {
                using (new WaitCursor())
                {
                    if (!string.IsNullOrEmpty(ReplacementID))
                    {
                        // Matches the exact text Invoice_Click writes into SystemNotes. The plan
                        // ID is escaped because it is placed inside a quoted literal.
                        DataSet dsWDOC = await request.FillMobileCombobox("wdoc.ID as 'No',wdoc.bocode as 'Αρ.Παρ ERP',wdoc.ID,wdoc.WDOTID,wdot.CODE as 'Κωδικός Παραστατικού',wdot.NOTES as 'Παραστατικό',wdoc.CDATE AS 'Ημερομηνία Παραστατικού',MBSupplier.CODE as 'Κωδικός Προμηθευτή',MBSupplier.NAME as 'Όνομα Προμηθευτή',MBSupplierSite.ADDRESS as 'Διεύθυνση Καταστήματος Προμηθευτή',slm.CODE as 'Κωδικός Πωλητή',slm.NAME as 'Όνομα Πωλητή',MBSupplierSite.notes as 'Κατάστημα Προμηθευτή',w.Code as 'Κωδικός Αποθήκης',w.NOTES as 'Αποθήκη',pay.CODE as 'Κωδικός τρόπου Πληρωμής',pay.NOTES as 'Τρόπος Πληρωμής',wdoc.NOTES", "wdoc left join wdot on wdot.id = wdoc.wdotid left join slm on slm.id = wdoc.slmid left join war w on w.id = wdoc.warid left join pay on pay.id = wdoc.payid left join wser on wser.id = wdoc.wSERID left join wsed on wsed.wserid = wdoc.wSERID  and wsed.wdotid = wdoc.wdotid and wsed.active=1 left join MBSupplier on wdoc.MBSupplierID = MBSupplier.ID left join MBSupplierSite on wdoc.MBSupplierSiteID = MBSupplierSite.ID where  wdoc.deleted=0 and SystemNotes='Replacement ID:" + EscapeSqlLiteral(ReplacementID) + "'");

                        if (dsWDOC != null)
                        {
                            gcInvoiceResults.ItemsSource = dsWDOC.Tables[0];
                            grvInvoiceResults.BestFitColumns();

                            // Columns whose header caption contains "ID" are hidden. The document
                            // number stays visible because it is also selected under the alias
                            // "No".
                            for (var i = 0; i < gcInvoiceResults.Columns.Count; i++)
                            {
                                if (gcInvoiceResults.Columns[i].HeaderCaption.ToString().Contains("ID")) gcInvoiceResults.Columns[i].Visible = false;
                                var FieldType = gcInvoiceResults.Columns[i].FieldType.ToString();
                                if (FieldType == "System.DateTime")
                                {
                                    // DateTime columns are shown day first with time, for example
                                    // 05/03/yy followed by 14:30:00.
                                    gcInvoiceResults.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                                }
                            }
                            // Fitted again because the new date format changes how wide those
                            // columns need to be.
                            grvInvoiceResults.BestFitColumns();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void ApplyUserPrevilages()
        {
            if (parentWindow.currentUser.usertype.Description == "User")
            {

            }
        }

        /// <summary>
        /// ShowDialog is modal, so this control cannot be used until the AddReplacementItems window
        /// closes. The window receives this control as its argument.
        /// </summary>
        public void AddItemsButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AddReplacementItems addreplacementitems= new AddReplacementItems(this);
                addreplacementitems.ShowDialog();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Appends rows selected elsewhere. The source rows use the columns ID, Κωδικός, Περιγραφή
        /// and Τιμή, and they are mapped onto STOID, ItemCode, ItemDescr and CostPrice. Items
        /// already present are skipped, so their quantities and calculated values are kept. For
        /// example, adding STOID 15 twice leaves one row. All other columns of a new row stay
        /// DBNull until the next run.
        /// </summary>
        public void AddItems(ObservableCollection<DataRowView> rows)
        {
            try
            {

                foreach (var row in rows)
                {
                    // IDs are compared as strings, so the numeric types on the two sides do not
                    // matter.
                    var replacementRow = dsReplacementDetails.Tables[0].AsEnumerable().Where(x => x["STOID"].ToString() == row.Row["ID"].ToString()).FirstOrDefault();

                    if (replacementRow == null)
                    {
                        var newRow = dsReplacementDetails.Tables[0].NewRow();
                        newRow["STOID"] = row.Row["ID"];
                        newRow["ItemCode"] = row.Row["Κωδικός"];
                        newRow["ItemDescr"] = row.Row["Περιγραφή"];
                        newRow["CostPrice"] = row.Row["Τιμή"];

                        dsReplacementDetails.Tables[0].Rows.Add(newRow);
                    }
                }

                // Forces the grid to redraw after the rows were added directly to the underlying
                // table.
                gcResults.RefreshData();
            }
            catch (Exception ex)
            {
                SetError.NewError("AddItems", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloads from the server and discards unsaved line changes.
            Set();
        }
        private void RefreshButton_Click2(object sender, RoutedEventArgs e)
        {
            // Reloads only the document grid.
            Getinvoices();
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the print window in its "Labels" mode for this plan ID. The ID may be
                // empty if the plan has not been saved.
                PrintWindow printWindow = new PrintWindow("Labels", ReplacementID);
                printWindow.ShowDialog();

            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the drop-down on any left click inside the combo, not only when the arrow is
        /// clicked.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var control = sender as DevExpress.Xpf.Editors.ComboBoxEdit;

            if (control != null)
            {
                control.IsPopupOpen = true;
            }
        }

        /// <summary>
        /// Checks the inputs, then asks the server to calculate the replacement lines. The current
        /// lines are sent so the server can work from them, and its result replaces the grid
        /// contents.
        /// </summary>
        private async void RunButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    try
                    {
                        string message = "";

                        // Joins the selected IDs with commas and removes the trailing comma, so
                        // items "3" and "7" give "3,7". No selection gives "".
                        string WarIDs = "";
                        foreach (Model item in cbWar.SelectedItems)
                        {
                            WarIDs += item.ID + ",";
                        }
                        if (!string.IsNullOrEmpty(WarIDs)) WarIDs = WarIDs.Remove(WarIDs.Length - 1);
                        string PlanTypeID = cbPlanType.EditValue == null ? "" : cbPlanType.EditValue.ToString();

                        // Dates go out month first with a two-digit year, and they are parsed back
                        // with the en-us culture for the order check. An empty editor gives "".
                        string DateStart = string.IsNullOrEmpty(deStartDate.Text) ? "" : deStartDate.DateTime.ToString("MM/dd/yy");
                        string DateEnd = string.IsNullOrEmpty(deEndDate.Text) ? "" : deEndDate.DateTime.ToString("MM/dd/yy");

                        if (string.IsNullOrEmpty(PlanTypeID)) message += "Σημπληρώστε Μέγεθος Αναπλήρωσης" + Environment.NewLine;

                        // Only for the plan type whose ID is "4" are both dates required, and here
                        // their order is checked as well. Other types skip every date check in
                        // this method.
                        if (PlanTypeID == "4")
                        {
                            if (string.IsNullOrEmpty(DateStart) || string.IsNullOrEmpty(DateEnd)) message += "Συμπληρώστε Ημερομηνίες" + Environment.NewLine;
                            else
                            {
                                System.Globalization.CultureInfo CultureEngb = new CultureInfo("en-us");
                                if (DateTime.Parse(DateStart, CultureEngb) > DateTime.Parse(DateEnd, CultureEngb))
                                    message += "Η 'Ημερομηνία Πωλήσεων Από' πρέπει να είναι μικρότερη η ίση από την 'Ημερομηνία Πωλήσεων Εώς'" + Environment.NewLine;
                            }
                        }

                        // Errors are collected as lines of text, and the server is called only
                        // when none were found.
                        if (string.IsNullOrEmpty(message))
                        {
                            DataSet ds = await request.GetReplacementResults(DateStart, DateEnd, WarIDs, ceMaxQty.IsChecked.GetValueOrDefault(), teDaysDelivery.Text, teDaysStock.Text, PlanTypeID, dsReplacementDetails);
                            // A null result leaves the previous lines in place. Copy produces a
                            // separate DataSet, so later changes do not touch the returned object.
                            if (ds != null)
                                dsReplacementDetails = ds.Copy();

                            // Rebinds because dsReplacementDetails may now point to a different
                            // table object.
                            gcResults.ItemsSource = dsReplacementDetails.Tables[0];
                        }
                        else
                            DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);

                    }
                    catch (Exception ex)
                    {
                        // Errors from validation or the server call are handled here. They are
                        // written to the console and shown, but they are not passed to SetError as
                        // in the outer catch.
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RunButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Passes -1 as the ID for a new plan. On success it stores the returned ID and calls Set.
        /// That turns a new plan into a loaded one, which enables the copy and convert buttons and
        /// loads its documents.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    string result = await SaveAsync(string.IsNullOrEmpty(ReplacementID) ? -1 : long.Parse(ReplacementID));
                    if (!string.IsNullOrEmpty(result))
                    {
                        ReplacementID = result;
                        Set();
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The selected rows are first copied into a separate list. Removing a row from the table
        /// changes the grid's selection, so the selection cannot be iterated while rows are being
        /// removed.
        /// </summary>
        private async void RemoveItems_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();

                // Transfer your rows to another collection
                foreach (var row in gcResults.SelectedItems)
                {
                    rows.Add((DataRowView)row);
                }

                foreach (var row in rows)
                {
                    // Rows.Remove takes the row out of the table completely rather than marking it
                    // deleted. A later save therefore does not send it.
                    dsReplacementDetails.Tables[0].Rows.Remove(row.Row);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds an unsaved WMSInvoice from the selected lines and opens it in a dialog. Nothing
        /// happens when no line is selected.
        /// </summary>
        private async void Invoice_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();

                // Transfer your rows to another collection
                foreach (var row in gcResults.SelectedItems)
                {
                    rows.Add((DataRowView)row);
                }

                if (rows.Count > 0)
                {

                    // A new GUID identifies the invoice. SystemNotes carries the plan link that
                    // Getinvoices and DeletePlan_Click look up later.
                    var invoice = new WMSInvoice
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
                        IsEpikairopoiimeno = false,
                        isCancelRules = false,
                        isInProgress = false,
                        CreatedUsername = parentWindow.currentUser.FullName,
                        SystemNotes = "Replacement ID:" + ReplacementID,
                        Status = "0",
                        Lines = new ObservableCollection<Item>()
                    };
                    // Empty cells become 0 or "". Non-empty numbers are read with float.Parse in
                    // the current culture, and any parse error goes to the catch.
                    foreach (var row in rows)
                    {
                        invoice.Lines.Add(new Item()
                        {
                            Balance = (float)(string.IsNullOrEmpty(row["TotalBalance"].ToString()) ? 0.0 : float.Parse(row["TotalBalance"].ToString())),
                            myItem = new MyItem
                            {
                                ID = string.IsNullOrEmpty(row["STOID"].ToString()) ? "" : row["STOID"].ToString()
                            },
                            myShelf = new MyShelf(),
                            myShelf2 = new MyShelf(),
                            Code = string.IsNullOrEmpty(row["ItemCode"].ToString()) ? "" : row["ItemCode"].ToString(),
                            Description = string.IsNullOrEmpty(row["ItemDescr"].ToString()) ? "" : row["ItemDescr"].ToString(),
                            Price = string.IsNullOrEmpty(row["CostPrice"].ToString()) ? 0.0f : float.Parse(row["CostPrice"].ToString()),
                            Quantity = string.IsNullOrEmpty(row["Quantity"].ToString()) ? 0.0f : float.Parse(row["Quantity"].ToString())
                        });
                    }
                    // The dialog receives the main window, the invoice and this control.
                    CreateReplacementInvoice createReplacementInvoice = new CreateReplacementInvoice(parentWindow, invoice, this);
                    createReplacementInvoice.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("SaveButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Saves the current editors and lines as a new plan by forcing the ID to -1. It then opens
        /// that new plan in its own tab, titled "Πλάνο:" plus the new ID.
        /// </summary>
        private async void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string result = await SaveAsync(-1);
                if (!string.IsNullOrEmpty(result))
                {
                    object classObject = this;
                    var Type = "0";
                    Type TabType = typeof(ReplacementDetails);
                    // The constructor is called by reflection with the arguments (string,
                    // MainWindow). A new instance is created even if a tab with that title turns
                    // out to exist, and in that case it is discarded.
                    var instance = Activator.CreateInstance(TabType, result, parentWindow);

                    TabModel tab = new TabModel("Πλάνο:" + result, DevExpress.Utils.DefaultBoolean.False, (UserControl)instance, Type);
                    bool found = false;
                    // Tabs are matched by title. If an open tab has the same title, it is selected
                    // instead of a second one being added.
                    foreach (TabModel tabmodel in parentWindow.Tabs)
                    {
                        if (tabmodel.Title == "Πλάνο:" + result)
                        {
                            tab = tabmodel;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                    parentWindow.tbcMain.SelectedItem = tab;
                        parentWindow.CurrentTab = tab;
                    }
                    else
                    { parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                        parentWindow.CurrentTab = tab;
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CopyButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Deletes the plan only after the user confirms and only if no undeleted document carries
        /// its SystemNotes link. If the count query returns no table, nothing happens and no
        /// message is shown.
        /// </summary>
        private async void DeletePlan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να διαγράψετε το πλάνο;", "Διαγραφή πλάνου", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    DataSet dsInvoices = await request.FillMobileCombobox("count(*)", "WDOC where deleted=0 and SystemNotes='Replacement ID:" + EscapeSqlLiteral(ReplacementID) + "'");                    
                    if (dsInvoices != null && dsInvoices.Tables.Count > 0 && dsInvoices.Tables[0].Rows.Count > 0)
                    {
                        if (int.Parse(dsInvoices.Tables[0].Rows[0][0].ToString()) <= 0)
                        {

                            // The server reports success as 1. Any other value shows the failure
                            // message.
                            int result2 = await request.DeleteReplacementPlan(ReplacementID, parentWindow.currentUser.FullName);
                            if (result2 == 1)
                            {
                                DXMessageBox.Show("Το πλάνο διαγράφηκε επιτυχώς", "Επιτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                                // Closes the tab that is parentWindow.CurrentTab at this moment.
                                parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                            }
                            else
                                DXMessageBox.Show("Το πλάνο δεν διαγράφηκε", "Αποτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        }
                        else
                        {
                            DXMessageBox.Show("Το πλάνο δεν μπορεί να διαγραφεί καθώς έχει δημιουργήσει παραστατικά!", "Αποτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("DeletePlan_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds a DataSet of two tables: table "a" with one header row taken from the editors,
        /// and a copy of the current lines. It then sends them to SaveReplacementPlan. The return
        /// value is the saved ID on success. It is "" on a validation error, a server error or an
        /// exception, and in each of those cases a message is shown.
        /// </summary>
        private async Task<string> SaveAsync(long ID)
        {
            try
            {
                string message = "";

                var dt = new DataTable();

                // Clone copies the schema of dsRepl without its rows, so Set must already have
                // loaded dsRepl, even if only through the 1=0 query.
                dt = dsRepl.Tables[0].Clone();
                dt.TableName = "a";
                var row = dt.NewRow();

                string PlanTypeID = cbPlanType.EditValue == null ? "" : cbPlanType.EditValue.ToString();
                string DateStart = string.IsNullOrEmpty(deStartDate.Text) ? "" : deStartDate.DateTime.ToString("MM/dd/yy");
                string DateEnd = string.IsNullOrEmpty(deEndDate.Text) ? "" : deEndDate.DateTime.ToString("MM/dd/yy");

                System.Globalization.CultureInfo CultureEngb = new CultureInfo("en-us");

                // -1 marks a new plan. Any other value is the ID of the plan being updated.
                row["ID"] = ID;
                string WarIDs = "";
                foreach (Model item in cbWar.SelectedItems)
                {
                    WarIDs += item.ID + ",";
                }
                if (!string.IsNullOrEmpty(WarIDs)) WarIDs = WarIDs.Remove(WarIDs.Length - 1);
                row["WarIDs"] = WarIDs;
                // An empty date editor leaves the column DBNull instead of storing a value.
                if (!string.IsNullOrEmpty(DateStart))
                    row["SalesStartDate"] = DateTime.Parse(DateStart, CultureEngb);
                if (!string.IsNullOrEmpty(DateEnd))
                    row["SalesEndDate"] = DateTime.Parse(DateEnd, CultureEngb);
                row["MaxQuantitySales"] = ceMaxQty.IsChecked.GetValueOrDefault();
                // Both day fields are stored as the raw editor text, with no numeric check.
                row["DaysDelivery"] = teDaysDelivery.Text;
                row["DaysReplacement"] = teDaysStock.Text;
                row["ReplacementMethodID"] = PlanTypeID;
                row["NOTES"] = "";
                row["UpdatedUsername"] = parentWindow.currentUser.FullName;
                row["SystemNotes"] = "";

                dt.Rows.Add(row);

                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ds.Tables.Add(dsReplacementDetails.Tables[0].Copy());

                // Here only the plan type is required. The date order is checked whenever both
                // dates are filled in, for every plan type.
                if (string.IsNullOrEmpty(PlanTypeID)) message += "Σημπληρώστε Μέγεθος Αναπλήρωσης" + Environment.NewLine;

                if (!string.IsNullOrEmpty(DateStart) && !string.IsNullOrEmpty(DateEnd))
                {
                    if (DateTime.Parse(DateStart, CultureEngb) > DateTime.Parse(DateEnd, CultureEngb))
                        message += "Η 'Ημερομηνία Πωλήσεων Από' πρέπει να είναι μικρότερη η ίση από την 'Ημερομηνία Πωλήσεων Εώς'" + Environment.NewLine;
                }

                if (string.IsNullOrEmpty(message))
                {
                    var result = await request.SaveReplacementPlan(ds);
                    // The reply is expected as status#value. For example, "0#123" returns "123",
                    // and a non-zero status shows the text after the '#' as an error. A reply
                    // without '#' throws on resultsplit[1], and the catch returns "".
                    string[] resultsplit = result.Split('#');
                    if (resultsplit[0] == "0")
                    {
                        DXMessageBox.Show("Επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        return resultsplit[1];
                    }
                    else
                        DXMessageBox.Show(resultsplit[1], "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                    DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);

                return "";
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return "";
            }
        }

        /// <summary>
        /// Opens an ItemsDetails tab for the STOID of the focused line, or selects it if already
        /// open. With no focused row, item is null and the resulting exception is shown by the
        /// catch.
        /// </summary>
        private async void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcResults.GetFocusedRow() as DataRowView;
                object classObject = this;
                var Type = "0";
                Type TabType = typeof(ItemsDetails);

                var instance = Activator.CreateInstance(TabType, item.Row["STOID"].ToString(), parentWindow);

                TabModel tab = new TabModel("Είδος:" + item.Row["STOID"].ToString(), DevExpress.Utils.DefaultBoolean.False, (UserControl)instance, Type);
                bool found = false;
                foreach (TabModel tabmodel in parentWindow.Tabs)
                {
                    if (tabmodel.Title == "Είδος:" + item.Row["STOID"].ToString())
                    {
                        tab = tabmodel;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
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
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the double-clicked document in an InvoiceDetails tab titled "Παραστατικό:" plus
        /// its ID, or selects that tab if already open. Unlike the other tab openers, this one does
        /// not set parentWindow.CurrentTab.
        /// </summary>
        private void GrvInvoiceResults_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                var item = gcInvoiceResults.SelectedItem as DataRowView;
                var Number = item.Row["ID"].ToString();
                Type TabType = typeof(InvoiceDetails);
                object classObject = this;
                // The constructor arguments are passed by position: the mode text "DOD_FROM_DOC",
                // the document ID, the main window and "1".
                var instance = Activator.CreateInstance(TabType, "DOD_FROM_DOC", Number, parentWindow, "1");
                TabModel tab = new TabModel("Παραστατικό:" + Number, DevExpress.Utils.DefaultBoolean.False, (UserControl)instance, "1");
                bool found = false;
                foreach (TabModel tabmodel in parentWindow.Tabs)
                {
                    if (tabmodel.Title == "Παραστατικό:" + Number)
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
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ExportResults_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Shows a print preview of the document grid, owned by the main window. Export is
                // done from that preview.
                grvInvoiceResults.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }

}
