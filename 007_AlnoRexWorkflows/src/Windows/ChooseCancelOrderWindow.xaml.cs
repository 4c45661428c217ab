/*
 * Creates a cancellation document for an existing order and then locks the order and the documents
 * that follow from it. The constructor takes the order's details and its ID (DOCID), works on
 * copies of its lines, and starts Set without waiting for it. Set fills the document-type combo
 * and the department list, then shows the lines with each quantity reduced by PQuantity. On save,
 * CreateShapesRecursive first collects the IDs of all documents below DOCID into IDs. The handler
 * then builds a new invoice from a copy of the original, adds the chosen type and the restored
 * quantities, and posts it if the server checks allow. After a successful post, DOCID and every
 * collected ID are locked with status 2.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm.POCO;
using System.Collections.ObjectModel;



namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for ChooseCancelOrderWindow.xaml
    /// </summary>
    public partial class ChooseCancelOrderWindow : ThemedWindow
    {
        /// <summary>
        /// Filled depth-first by CreateShapesRecursive; every ID in it is locked after a successful
        /// post.
        /// </summary>
        List<string> IDs = new List<string>();
        string DOCID;
        RestRequests request;
        DataSet dsInvoiceTypes;
        string FinalWdotID;
        DataSet dsSettings;
        InvoiceDetails invoiceDetails;
        public ObservableCollection<Model> Departments;
        MainWindow parentWindow;
        private ObservableCollection<Item> selectedItems;
        /// <summary>
        /// Set is async void, so this constructor returns before the combo and grid are filled;
        /// errors inside Set are logged and shown there, never thrown to the caller.
        /// </summary>
        public ChooseCancelOrderWindow(MainWindow parentWindow, InvoiceDetails invoiceDetails, string DOCID)
        {
            this.DOCID = DOCID;
            // The grid edits these per-line copies, and the save handler sends them as the new
            // invoice's lines.
            this.selectedItems = new ObservableCollection<Item>(invoiceDetails.lines.Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.invoiceDetails = invoiceDetails;
            request = new RestRequests();
            Departments = new ObservableCollection<Model>();
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                // Only document types linked to the current user's department, active in that link
                // and with WMS type code '11' are offered; DESCRIPTION joins CODE and NOTES for
                // display.
                dsInvoiceTypes = await request.FillMobileCombobox(string.Format("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING"), string.Format("WFLinkWDOTDeparments a inner join wdot on wdot.id=wdotid inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on wdot.WMSTYPE=WMSDotType.ID where WFDepartmentID={0} and a.ACTIVE=1 and WMSDOTTYPE.code = '11'", parentWindow.currentUser.department.ID));
                dsSettings = await request.FillMobileCombobox(string.Format("Name,Value1,Notes"), string.Format("MBDevGenSettings"));

                DataSet dsDp = await request.FillMobileCombobox(string.Format("ID,Description,ISFINALDEST,WARID"), string.Format("WFDepartment where active=1 order by Description"));

                // A department row whose ISFINALDEST text is not "True" or "False"
                // (case-insensitive) makes bool.Parse throw, and the catch below ends the whole
                // load, so the grid is never filled.
                foreach (System.Data.DataRow row in dsDp.Tables[0].Rows)
                {
                    Departments.Add(new Model()
                    {
                        ID = row["ID"].ToString(),
                        Description = row["Description"].ToString(),
                        Bool1 = bool.Parse(row["ISFINALDEST"].ToString()),
                        Number1 = row["WARID"].ToString()
                    });
                }


                cbType.ItemsSource = dsInvoiceTypes.Tables[0].AsDataView();
                cbType.DisplayMember = "DESCRIPTION";
                cbType.ValueMember = "ID";

                // Shows only the part not yet processed, e.g. Quantity 10 and PQuantity 3 give
                // Quantity 7 and PreviousQuantity 7 - 3 = 4. The save handler adds PQuantity back
                // before posting.
                foreach(var item in selectedItems)
                {
                    item.Quantity = item.Quantity - item.PQuantity;
                    item.PreviousQuantity = item.Quantity - item.PQuantity;
                }
                gcItems.ItemsSource = selectedItems;
            }
            catch (Exception ex)
            {
                SetError.NewError("InvoiceTypePicker", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs before the type check, so descendant IDs are collected even when nothing is
                // selected; its own errors are caught inside it, so the save continues with the
                // IDs found so far.
                await CreateShapesRecursive(DOCID);
                // With no selection the click does nothing and shows no message; the EditValue
                // null check below only covers a selected item with a null value.
                if (cbType.SelectedIndex != -1)
                {
                    using (var wait = new WaitCursor())
                    {

                        string message = "";
                        // The new document is a copy with its own GUID, linked back to the order
                        // through FirstInvoiceID; Date and Time are cleared.
                        WMSInvoice invoice = invoiceDetails.invoice.Copy();
                        invoice.FirstInvoiceID = DOCID;
                        invoice.ID = Guid.NewGuid().ToString();
                        invoice.Date = null;
                        invoice.Time = null;
                        invoice.Notes = teNotes.Text;

                        if (cbType.EditValue == null)
                            message += "Επιλέξτε τύπο παραστατικού" + Environment.NewLine;
                        else
                        {
                            invoice.Type = cbType.EditValue.ToString();

                        }

                        if (string.IsNullOrEmpty(message))
                        {
                            // Undoes the subtraction made in Set (7 + 3 = 10 in its example) and
                            // clears PQuantity and PreviousQuantity, so the posted lines carry
                            // full quantities.
                            foreach (var item in selectedItems)
                            {
                                item.Quantity = item.Quantity + item.PQuantity;
                                item.PQuantity = 0;
                                item.PreviousQuantity = 0;
                            }
                            invoice.Status = "0";
                            invoice.Lines = this.selectedItems;

                            string CheckWmsInvoiceMessage = string.Empty;

                            // The reply format is described at the split below. The check runs
                            // before CreatedUsername is set.
                            CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);

                            bool isChecked = false;
                            bool forbid = false;

                            // The reply is read as "code#text" pairs. "0" blocks the save, "1" is
                            // a warning the user may accept, and "2" passes with no text used. For
                            // example, "1#text#2#" warns and passes only if the user accepts.
                            // String.Split never returns an empty array, so the check below is
                            // always true.
                            var SplitMessage = CheckWmsInvoiceMessage.Split('#');

                            if (SplitMessage.Length > 0)
                            {
                                // Codes sit at even positions and their texts right after them;
                                // message is empty here, so it ends up holding only check texts.
                                for (int i = 0; i < SplitMessage.Length; i += 2)
                                {
                                    if (SplitMessage[i] == "0")
                                    {
                                        forbid = true;
                                        message += SplitMessage[i + 1] + Environment.NewLine;
                                    }
                                    else if (SplitMessage[i] == "1")
                                    {
                                        message += SplitMessage[i + 1] + Environment.NewLine;
                                    }
                                    else if (SplitMessage[i] == "2")
                                    {
                                        isChecked = true;
                                    }
                                }

                                // A blocking code wins even if a "2" was also returned.
                                if (forbid)
                                {
                                    DXMessageBox.Show(message, "Το παραστατικό δεν πέρασε τους ελέγχους!", MessageBoxButton.OK, MessageBoxImage.Error);
                                    isChecked = false;
                                }
                                else if (!string.IsNullOrEmpty(message))
                                {
                                    MessageBoxResult result = DXMessageBox.Show(message
                                                      + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού",
                                                      MessageBoxButton.YesNo, MessageBoxImage.Warning
                                                      );
                                    isChecked = result == MessageBoxResult.Yes;
                                }
                                if (isChecked)
                                {
                                    invoice.CreatedUsername = parentWindow.currentUser.FullName;

                                    // Only a positive result counts as posted; zero or a negative
                                    // value shows the failure message and leaves the window open.
                                    int result = await request.PostWMSInvoice(invoice);

                                    if (result > 0)
                                    {
                                        // The original order is locked first, then each descendant
                                        // in collection order, all with status 2 and the same
                                        // message saying the order has been cancelled.
                                        await request.LockWMSInvoice(2, "Η παραγγελία έχει ακυρωθεί!",DOCID,"");
                                        foreach(string item in IDs)
                                        {
                                            await request.LockWMSInvoice(2, "Η παραγγελία έχει ακυρωθεί!",item,"");
                                        }
                                        DXMessageBox.Show("Το παραστατικό ακυρώθηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                        // SetWDOC is called on the details passed in before the
                                        // window closes.
                                        invoiceDetails.SetWDOC();
                                        this.Close();
                                    }
                                    else
                                    {
                                        DXMessageBox.Show("Το παραστατικό δεν ακυρώθηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                }

                            }

                        }
                        else
                        {
                            DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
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
        /// Walks the document tree below parentId depth-first; each child's subtree is added to IDs
        /// before its next sibling. Rows whose ID equals DOCID are skipped, so the starting order
        /// is never added or walked again.
        /// </summary>
        private async Task CreateShapesRecursive(string parentId)
        {
            try
            {
                var ds = await request.GetRecursiveWDOC(parentId);

                // A null result, no tables or no rows ends this branch without error.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["ID"].ToString();
                        string desc = row["DESCRIPTION"].ToString();
                        if (id != DOCID)
                        {
                            IDs.Add(id);
                            await CreateShapesRecursive(id);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Each level catches its own failure, so one failing branch is logged and shown
                // while its siblings and the levels above keep going.
                SetError.NewError("CreateShapesRecursive", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void cbType_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                SetError.NewError("cbType_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
