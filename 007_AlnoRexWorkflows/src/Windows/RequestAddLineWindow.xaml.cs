/*
 * Builds a new follow-on document from an existing receipt. On construction, Set loads settings,
 * the active departments, the document types linked to the current user's department, and the
 * shelves of the receipt's delivery warehouse (or its main warehouse). It then binds these to the
 * combos and an item grid. Rows passed to the public AddItem are looked up by code and added to
 * the grid's collection. Save checks the chosen type and department, copies the receipt's invoice,
 * resets its identity and status, and posts it with the grid items as lines; on success it reloads
 * the receipt details and closes.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWorkflows.Views;
using System.Windows;
using AlnoRexWMS.Models;
using System.Windows.Controls;


namespace AlnoRexWorkflows.Windows
{
    public partial class RequestAddLineWindow : ThemedWindow
    {
        #region Variables

        /// <summary>
        /// ID of the source document; Save writes it into FirstInvoiceID of the new document.
        /// </summary>
        string DOCID;
        /// <summary>
        /// Shelves of the receipt's delivery warehouse, or of its main warehouse when no delivery
        /// warehouse is set; rebuilt by Set.
        /// </summary>
        public ObservableCollection<Model> Shelves { get; set; }
        private RestRequests request;
        /// <summary>
        /// Rows bound to cbType2; the selected row's ID becomes the Type of the posted document.
        /// </summary>
        private DataSet dsInvoiceTypes;
        private DataSet dsSettings;

        /// <summary>
        /// Value1 of the WorkflowsEntoliMetakinisisWDot setting, or null when that setting is
        /// missing or its value is empty.
        /// </summary>
        private string EntoliMetakinisisID;
        /// <summary>
        /// Department list for cbDep2; Number1 carries the department's WARID, which Save uses as
        /// the new document's warehouse.
        /// </summary>
        public ObservableCollection<Model> Departments;
        ReceiptDetails receiptDetails;
        MainWindow parentWindow;
        /// <summary>
        /// Grid source and, in Save, the Lines of the posted document, so edits made in the grid go
        /// straight into what is posted.
        /// </summary>
        ObservableCollection<Item> paragwgiItems;
        #endregion

        #region Constructors
        /// <summary>
        /// Departments and request are created before Set runs because Set uses both; Set is async
        /// void, so the constructor returns before any data has loaded.
        /// </summary>
        public RequestAddLineWindow(MainWindow parentWindow, ReceiptDetails receiptDetails, string DOCID)
        {
           
            this.DOCID = DOCID;
            this.parentWindow = parentWindow;
            this.receiptDetails = receiptDetails;


            Departments = new ObservableCollection<Model>();
            request = new RestRequests();

            InitializeComponent();
            Set();
           
        }
        #endregion
        #region Click

        /// <summary>
        /// The loads run in sequence, and the first failure jumps to the catch, so every control
        /// bound after the failing step stays unbound.
        /// </summary>
        public async void Set()
        {
            try
            {
                dsSettings  = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");
                DataSet dsDepartments = await request.FillMobileCombobox("ID,Description,ISFINALDEST,WARID", "WFDepartment where active=1 order by Description");

                // Boolean.Parse throws unless ISFINALDEST reads as true or false, so a null value
                // there aborts the whole load.
                foreach (DataRow row in dsDepartments.Tables[0].Rows)
                {
                    Departments.Add(new Model()
                    {
                        ID = row["ID"].ToString(),
                        Description = row["Description"].ToString(),
                        Bool1 = Boolean.Parse(row["ISFINALDEST"].ToString()),
                        Number1 = row["WARID"].ToString()
                    });
                }

                // The setting is looked up twice; FirstOrDefault yields null when no row matches,
                // and an empty Value1 is also turned into null.
                EntoliMetakinisisID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsEntoliMetakinisisWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsEntoliMetakinisisWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                // Only active links of the user's department whose WMS type code is '07' are
                // offered; CREDIT/DEBIT columns come from two TTS joins, the second optional.
                dsInvoiceTypes = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING", "WFLinkWDOTDeparments a inner join wdot on wdot.id=wdotid inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on wdot.WMSTYPE=WMSDotType.ID where WMSDotType.Code='07' and WFDepartmentID=" + parentWindow.currentUser.department.ID + " and a.ACTIVE=1");
                // Notes start as a copy of the receipt's notes and can be edited before saving.
                teNotesOrder.Text = receiptDetails.invoice.Notes;

                Shelves = new ObservableCollection<Model>();
                Shelves.Clear();
                string whereId1 = "";
                // The delivery warehouse wins when set; otherwise shelves come from the receipt's
                // own warehouse.
                if (!string.IsNullOrEmpty(receiptDetails.invoice.DeliveryWarehouseID))
                {
                    whereId1 = receiptDetails.invoice.DeliveryWarehouseID;
                }
                else
                {

                    whereId1 = receiptDetails.invoice.WarehouseID;
                }

                var dsShelf = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where Warid='" + whereId1 + "'");
                if (dsShelf != null)
                {
                    foreach (DataRow row in dsShelf.Tables[0].Rows)
                    {
                        // Shelf IDs are lowercased and labelled code(notes), e.g. code A1 with
                        // notes Main gives "A1(Main)".
                        Shelves.Add(new Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")"
                        });
                    }
                }

                // A fresh collection is bound to the grid each time Set runs, so earlier items are
                // dropped.
                paragwgiItems = new ObservableCollection<Item>();
                gcOrder.ItemsSource = paragwgiItems;
                // With ValueMember ID, cbType2.EditValue is the WDOT ID that Save reads.
                cbType2.ItemsSource = dsInvoiceTypes.Tables[0].AsDataView();
                cbType2.DisplayMember = "DESCRIPTION";
                cbType2.ValueMember = "ID";

                // cbDep2.EditValue is the department ID and SelectedItem the whole Model, both
                // used in Save.
                cbDep2.ItemsSource = Departments;
                cbDep2.DisplayMember = "Description";
                cbDep2.ValueMember = "ID";
            }
            catch (Exception ex)
            {
                string message = ex?.ToString() ?? "";
                SetError.NewError("InvoiceTypePicker", message, ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Save catches and reports its own errors; being async void, it does not pass exceptions
        /// back to this catch.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                string message = ex?.ToString() ?? "";
                SetError.NewError("SaveInvoiceClick", message, ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        private async void Save()
        {
            try
            {
                // The wait cursor is disposed when the block ends, including on the early return
                // after failed checks.
                using (new WaitCursor())
                {
                    string message = "";

                    // Both checks append to one message so the user sees every missing choice at
                    // once.
                    if (cbType2.EditValue == null)
                    {
                        message += "Επιλέξτε τι εντολή θα γίνει για τα είδη που θα έρθουν!" + System.Environment.NewLine;
                    }
                    if (cbDep2.EditValue == null)
                    {
                        message += "Επιλέξτε από ποιο τμήμα θα έρθουν τα είδη!" + System.Environment.NewLine;
                    }

                    if (!(string.IsNullOrEmpty(message)))
                    {
                        DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Stop);
                        return;
                    }

                    // The copy keeps the receipt's other fields; new GUID, cleared date and time,
                    // and status "0" turn it into a new document.
                    var invoiceOrder = receiptDetails.invoice.Copy();
                    invoiceOrder.FirstInvoiceID = DOCID;
                    invoiceOrder.ID = Guid.NewGuid().ToString();
                    invoiceOrder.Date = null;
                    invoiceOrder.Time = null;
                    invoiceOrder.Status = "0";
                    invoiceOrder.Type = cbType2.EditValue.ToString();
                    invoiceOrder.Notes = teNotesOrder.Text;
                    // Warehouse is the selected department's WARID, not the receipt's warehouse.
                    invoiceOrder.WarehouseID = (cbDep2.SelectedItem as Model).Number1;
                    invoiceOrder.DepartmentID = cbDep2.EditValue.ToString();
                    // Lines is the grid's own collection, so the reset loop below also changes the
                    // rows shown in the grid.
                    invoiceOrder.Lines = paragwgiItems;
                    invoiceOrder.CreatedUsername = parentWindow.currentUser.FullName;

                    // message is empty here, since the earlier checks returned if it was not, so
                    // it holds only the no-items error.
                    if (paragwgiItems.Count == 0)
                        message += "Παρακαλώ επιλέξτε είδη που θα έρθουν!" + System.Environment.NewLine;

                    if (string.IsNullOrEmpty(message))
                    {
                        // Each line loses the shared ID from AddItem, its shelf picks and its
                        // picked quantity before posting.
                        foreach (var item in invoiceOrder.Lines)
                        {
                            item.ID = null;
                            item.myShelf = null;
                            item.myShelf2 = null;
                            item.PQuantity = 0;
                        }

                        // Only a positive result counts as saved; zero or less shows the failure
                        // message and leaves the window open.
                        int result = await request.PostWMSInvoice(invoiceOrder);

                        if (result > 0)
                        {
                            DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);

                            // The receipt details reload before this window closes.
                            receiptDetails.SetWDOC();

                            this.Close();
                        }
                        else
                        {
                            DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Stop);
                        }
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = ex?.ToString() ?? "";
                SetError.NewError("SaveInvoiceClick", message, ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Opens the item search modally, passing this window and mode 1, the only mode AddItem
        /// handles.
        /// </summary>
        private void newChangeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var searchItems = new SearchItems(this, "", "", 1);
                searchItems.ShowDialog();
            }
            catch (Exception ex)
            {
                string message = ex?.ToString() ?? "";
                SetError.NewError("newItemClick", message, ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }


        /// <summary>
        /// Any mode other than 1 adds nothing. Each row's Κωδικός is looked up among active,
        /// undeleted items. If none matches, Rows[0] throws, the error is shown, and items added
        /// earlier in the loop stay in the grid.
        /// </summary>
        public async void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {
            try
            {
                if (mode == 1)
                {
                    // One GUID is generated per call, so all items added in the same call share
                    // it.
                    string ID = Guid.NewGuid().ToString();

                    foreach (DataRowView row in rows)
                    {
                        // Single quotes in the code are doubled so the code stays inside its SQL
                        // literal.
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row["Κωδικός"].ToString().Replace("'", "''") + "' and sto.Active=1 and sto.deleted=0");
                        // Empty numeric columns become 0 and empty flags false. Quantity starts at
                        // 1 and the date and time are the current moment. Each line points back to
                        // the receipt's invoice through ToWDOCID.
                        paragwgiItems.Add(new Item()
                        {
                            ID = ID,
                            myItem = new MyItem() { ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString() },
                            Balance = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString())),
                            Code = (string.IsNullOrEmpty(row.Row["Κωδικός"].ToString()) ? "" : row.Row["Κωδικός"].ToString()),
                            Description = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString()),
                            Price = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString())),
                            myShelf = new MyShelf(),
                            myShelf2 = new MyShelf(),
                            DiscountA = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString())),
                            Quantity = 1,
                            QuantityB = 0,
                            PQuantity = 0,
                            PQuantityB = 0,
                            PreviousQuantity = 0,
                            PreviousQuantityB = 0,
                            Company = "",
                            CompanyItem = "",
                            Active = !(string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString())) && Boolean.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()),
                            Date = DateTime.Now.ToString("yyyy-MM-dd"),
                            Time = DateTime.Now.ToString("HH:mm:ss"),
                            isLotTracking = !(string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString())) && Boolean.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()),
                            PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                            isSNTracking = !(string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString())) && Boolean.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                            ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                            ToWDOCID = receiptDetails.invoice.ID
                    });
                    }
                }
            }
            catch (Exception ex)
            {
                string message = ex?.ToString() ?? "";
                SetError.NewError("AddItem", message, ex.Message);
                DXMessageBox.Show("Αποτυχία" + System.Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        /// <summary>
        /// With no selection, Remove gets null and the collection is left unchanged; errors here
        /// only reach the console.
        /// </summary>
        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selectedItem = (gcOrder.SelectedItem as Item);

                paragwgiItems.Remove(selectedItem);
                // The grid is refreshed by hand after the removal.
                gcOrder.RefreshData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        #endregion
    }
}
