/*
 * A dialog that builds a new WMS document from chosen lines of an existing invoice or receipt,
 * identified by DOCID, and posts it to the server. Each constructor keeps copies of the chosen
 * items, stores whichever details object it was given and calls Set. Set loads document types,
 * settings and departments through RestRequests, binds the combo boxes and shows or hides controls
 * by WMS type code. BtnSave_Click checks the input and asks the server to check the new document,
 * lets the user accept any warnings, then posts it. For one invoice case it posts a second,
 * line-less document to a final department. Set and BtnSave_Click both branch on whether
 * invoiceDetails or receiptDetails is non-null.
 */
using DevExpress.Xpf.Core;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Properties;
using AlnoRexWorkflows.Views;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for ChooseOrderWindow.xaml
    /// </summary>
    public partial class ChooseOrderWindow : ThemedWindow
    {
        /// <summary>
        /// Id of the source document. It becomes FirstInvoiceID of every posted document and is
        /// concatenated into the WDOC status queries run on save.
        /// </summary>
        private string DOCID;
        private RestRequests request;
        /// <summary>
        /// Rows bound to cbType. Besides ID and DESCRIPTION, the WMSTYPECODE column is read on save
        /// and when the selection changes.
        /// </summary>
        private DataSet dsInvoiceTypes;
        /// <summary>
        /// Document type for the second, final document, read from the "WorkflowsFinalWDot"
        /// setting; null when that setting is missing or empty.
        /// </summary>
        private string FinalWdotID;
        /// <summary>
        /// Read from the "WorkflowsEntoliMetakinisisWDot" setting in Set and used only to preselect
        /// cbType.
        /// </summary>
        private string EntoliMetakinisisID;
        private DataSet dsSettings;
        /// <summary>
        /// Each constructor sets only one of invoiceDetails and receiptDetails, so the other stays
        /// null. That null check picks the branch in Set and BtnSave_Click.
        /// </summary>
        public InvoiceDetails invoiceDetails;
        public ReceiptDetails receiptDetails;
        /// <summary>
        /// Filled in Set and shared by cbDep and cbDep2; a filtered copy feeds cbFinalDep. In each
        /// Model, Bool1 holds ISFINALDEST and Number1 holds WARID, which is later written as a
        /// warehouse id.
        /// </summary>
        public ObservableCollection<Model> Departments;
        private MainWindow parentWindow;
        /// <summary>
        /// Grid source. It is a new collection built from Copy() of each caller item, so adding or
        /// removing rows here does not touch the caller's collection.
        /// </summary>
        public ObservableCollection<Item> selectedItems;
        /// <summary>
        /// Invoice entry point. InitializeComponent runs before Set because Set assigns to named
        /// controls. Set is async void, so the constructor returns before the data has loaded.
        /// </summary>
        public ChooseOrderWindow(MainWindow parentWindow,InvoiceDetails invoiceDetails,string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            this.selectedItems = new ObservableCollection<Item>(selectedItems.Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.invoiceDetails = invoiceDetails;
            request = new RestRequests();
            Departments = new ObservableCollection<Model>();
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// Receipt entry point, the same sequence as the invoice constructor but it stores
        /// receiptDetails instead.
        /// </summary>
        public ChooseOrderWindow(MainWindow parentWindow, ReceiptDetails receiptDetails, string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            this.selectedItems = new ObservableCollection<Item>(selectedItems.Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.receiptDetails = receiptDetails;
            request = new RestRequests();
            Departments = new ObservableCollection<Model>();
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// Runs its three loads one after another and only then binds controls, so an exception in
        /// any load or parse skips all the later bindings and lands in the catch. Being async void,
        /// callers cannot await it.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Document types linked to the current user's department. The department ID is
                // concatenated into the where clause, which also drops WMSDotType code '02',
                // inactive links and wdot type '4'.
                dsInvoiceTypes = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING", "WFLinkWDOTDeparments a inner join wdot on wdot.id=wdotid inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on wdot.WMSTYPE=WMSDotType.ID where WFDepartmentID=" + parentWindow.currentUser.department.ID + " and WMSDotType.Code<>'02' and a.ACTIVE=1 and wdot.Type<>'4'");
                dsSettings = await request.FillMobileCombobox("Name,Value1,Notes","MBDevGenSettings");
                // Active departments sorted by Description. That order matters below, where
                // Departments.First() is used as a default.
                var dsDp = await request.FillMobileCombobox("ID,Description,ISFINALDEST,WARID","WFDepartment where active=1 order by Description");
                foreach (DataRow row in dsDp.Tables[0].Rows)
                {
                    // bool.Parse accepts only "True"/"False" text (case-insensitive), so any other
                    // ISFINALDEST value throws into the catch.
                    Departments.Add(new Model() { ID = row["ID"].ToString(), Description = row["Description"].ToString(),Bool1 = bool.Parse(row["ISFINALDEST"].ToString()),Number1 = row["WARID"].ToString() });
                }

                // ValueMember is ID, so cbType.EditValue is the WDOT ID that later becomes
                // invoice.Type.
                this.cbType.ItemsSource = dsInvoiceTypes.Tables[0].AsDataView();
                this.cbType.DisplayMember = "DESCRIPTION";
                this.cbType.ValueMember = "ID";
                this.cbDep.ItemsSource = Departments;
                this.cbDep.DisplayMember = "Description";
                this.cbDep.ValueMember = "ID";
                this.cbDep2.ItemsSource = Departments;
                this.cbDep2.DisplayMember = "Description";
                this.cbDep2.ValueMember = "ID";
                if (invoiceDetails != null)
                {
                    // The final-destination group appears only when the source invoice has no
                    // processed quantity (PQuantity sums to 0) and its type code is "01".
                    // BtnSave_Click repeats this exact condition to decide on the second post.
                    if(invoiceDetails.invoice.Lines.Sum(x => x.PQuantity) == 0 && invoiceDetails.WMSTypeCode == "01")
                    {
                        gbFinalDep.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        gbFinalDep.Visibility = Visibility.Collapsed;
                    }
                    if(invoiceDetails.WMSTypeCode=="01")
                    {
                        // For code "01" the From department defaults to the alphabetically first
                        // active department. An empty department list makes First() throw.
                        this.cbDep.EditValue = Departments.First().ID;
                    }
                    else
                    {
                        this.cbDep.EditValue = invoiceDetails.invoice.DeliveryDepartmentID;
                    }
                    // btnProsthikiGrammwn, which opens the merge window, is shown only for codes
                    // "05" and "08".
                    if(invoiceDetails.WMSTypeCode=="05" || invoiceDetails.WMSTypeCode == "08")
                    {
                        this.btnProsthikiGrammwn.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.btnProsthikiGrammwn.Visibility = Visibility.Collapsed;
                    }
                    this.teNotes.Text = invoiceDetails.invoice.Notes;
                }
                else if(receiptDetails != null)
                {
                    gbFinalDep.Visibility = Visibility.Collapsed;
                    // For receipt code "10", both From and To are prefilled from the source; for
                    // other codes only From is, taken from its delivery department.
                    if (receiptDetails.WMSTypeCode == "10")
                    {
                        this.cbDep.EditValue = receiptDetails.invoice.DepartmentID;
                        this.cbDep2.EditValue = receiptDetails.invoice.DeliveryDepartmentID;
                    }
                    else
                    {
                        this.cbDep.EditValue = receiptDetails.invoice.DeliveryDepartmentID;
                    }
                    
                    if (receiptDetails.WMSTypeCode == "05" || receiptDetails.WMSTypeCode == "08")
                    {
                        this.btnProsthikiGrammwn.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.btnProsthikiGrammwn.Visibility = Visibility.Collapsed;
                    }
                    this.teNotes.Text = receiptDetails.invoice.Notes;
                }
                // Only departments flagged ISFINALDEST can be picked as the final destination.
                this.cbFinalDep.ItemsSource = Departments.Where(x => x.Bool1).ToList();
                this.cbFinalDep.DisplayMember = "Description";
                this.cbFinalDep.ValueMember = "ID";
                // Restores the last final department saved after a successful final post, if any.
                if (!string.IsNullOrEmpty(Settings.Default.LastFinalDepID))
                    this.cbFinalDep.EditValue = Settings.Default.LastFinalDepID;
                // Each line is reduced to what remains: Quantity minus PQuantity. PreviousQuantity
                // keeps that value as the upper bound checked on save. Example: Quantity 10 and
                // PQuantity 4 give 6 for both; entering 7 later fails the check.
                foreach (var item in selectedItems)
                {
                    item.PreviousQuantity = item.Quantity - item.PQuantity;
                    item.Quantity = item.Quantity - item.PQuantity;
                }
                // Takes Value1 of the first settings row named "WorkflowsFinalWDot". A missing row
                // or an empty value both yield null, which the invoice save rejects when a final
                // document is needed.
                FinalWdotID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsFinalWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null :
                    dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsFinalWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                EntoliMetakinisisID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsEntoliMetakinisisWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null :
                    dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsEntoliMetakinisisWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                // long.Parse throws on a non-numeric setting, which sends control to the catch
                // before the grid is bound.
                if (!string.IsNullOrEmpty(EntoliMetakinisisID))
                    this.cbType.EditValue = long.Parse(EntoliMetakinisisID);
                // The grid is bound after the quantities were adjusted, so it opens showing
                // remaining amounts.
                this.gcItems.ItemsSource = selectedItems;
            }
            catch (Exception ex)
            {
                // Logged under the tag "InvoiceTypePicker", then shown to the user.
                SetError.NewError("InvoiceTypePicker", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// savedPreviousQuantities keeps the PreviousQuantity bounds that are zeroed before
        /// posting. The finally block puts them back, so a failed or cancelled save leaves the
        /// bounds intact for the next attempt. Only the invoice branch fills it.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            float[] savedPreviousQuantities = null;
            try
            {
                if(invoiceDetails != null)
                {
                    // With no type selected, the click does nothing and shows no message.
                    if(cbType.SelectedIndex != -1)
                    {
                        using (new WaitCursor())
                        {
                            string message = "";
                            // The new document starts as a copy of the source with a fresh Guid
                            // ID, a link back to DOCID, cleared date and time, and the notes typed
                            // in the dialog.
                            WMSInvoice invoice = invoiceDetails.invoice.Copy();
                            invoice.FirstInvoiceID = DOCID;
                            invoice.ID = Guid.NewGuid().ToString();
                            invoice.Date = null;
                            invoice.Time = null;
                            invoice.Notes = teNotes.Text;
                            if (this.cbDep.EditValue == null) message += "Επιλέξτε τμήμα Από!" + Environment.NewLine;
                            // dataRow is read only in the else branch below, that is, when a type
                            // value is set.
                            DataRowView dataRow = cbType.SelectedItem as DataRowView;


                            if (this.cbType.EditValue == null)message += "Επιλέξτε τύπο παραστατικού" + Environment.NewLine;
                            else
                            {
                                // Type code "07" requires a To department as well.
                                if (dataRow["WMSTYPECODE"].ToString() == "07")
                                {
                                    if (this.cbDep2.EditValue == null)message += "Επιλέξτε τμήμα σε!" + Environment.NewLine;
                                }

                                invoice.Type = this.cbType.EditValue.ToString();
                            }
                            // The two final-document checks use the same condition that showed
                            // gbFinalDep in Set. They require both a chosen final department and a
                            // configured FinalWdotID.
                            if(invoiceDetails.invoice.Lines.Sum(x => x.PQuantity) == 0 && invoiceDetails.WMSTypeCode == "01" && this.cbFinalDep.EditValue == null)
                            {
                                message += "Επιλέξτε τελικό προορισμό!" + Environment.NewLine;
                            }
                            if (invoiceDetails.invoice.Lines.Sum(x => x.PQuantity) == 0 && invoiceDetails.WMSTypeCode == "01" && string.IsNullOrEmpty(FinalWdotID))
                            {
                                message += "Δεν έχει δηλωθεί προκαθορισμένος τύπος Τελικού Παραστατικού στις ρυθμίσεις!" + Environment.NewLine;
                            }
                            // Rejects a document whose lines sum to zero. Negative and positive
                            // quantities can still offset each other here.
                            if (selectedItems.Sum(x => x.Quantity) == 0)
                            {
                                message += "Δεν έχετε ποσότητα σε καμία γραμμή!" + Environment.NewLine;
                            }
                            // Every line over its remaining amount adds its own message naming the
                            // item Code.
                            foreach (var item in selectedItems)
                            {
                                if (item.PreviousQuantity < item.Quantity) message += "Μεγαλύτερη ποσότητα από την ζητούμενη για το είδος " + item.Code + "!" + Environment.NewLine;
                            }
                            
                            // For codes "01" and "07", the source WDOC's isInProgress flag blocks
                            // the save when it parses as true. An empty value passes.
                            if (invoiceDetails.WMSTypeCode == "01" || invoiceDetails.WMSTypeCode == "07")
                            {
                                DataSet ds = await request.FillMobileCombobox("isInProgress", "WDOC where ID=" + DOCID);
                                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                {


                                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && bool.Parse(ds.Tables[0].Rows[0][0].ToString()))
                                        message += "Το παραστατικό είναι ανοιχτό από κάποιο PDA δεν μπορούν να γίνουν κινήσεις μέχρι να αποδεσμευτεί!" + Environment.NewLine;
                                }
                            }
                            {

                                // This query runs for every invoice type. An OPENFLAG above 1
                                // appends the server's OPENMESSAGE text as a blocking error.
                                DataSet ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE", "WDOC where ID=" + DOCID);
                                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                {
                                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                                        message += ds.Tables[0].Rows[0][1].ToString() + Environment.NewLine;
                                }
                            }
                            
                            // Only an empty message lets the save go on, so the message string
                            // later holds only server check texts.
                            if (string.IsNullOrEmpty(message))
                            {
                                // The snapshot is taken in the same order as selectedItems, and
                                // the finally block restores by that index.
                                savedPreviousQuantities = selectedItems.Select(x => x.PreviousQuantity).ToArray();
                                foreach (var item in selectedItems)
                                {
                                    item.PreviousQuantity = 0;
                                }
                                invoice.CreatedUsername = this.parentWindow.currentUser.FullName;
                                // WarehouseID comes from the WARID (Number1) of the chosen From
                                // department, not from its ID.
                                invoice.WarehouseID = (this.cbDep.SelectedItem as Model).Number1;
                                if (this.cbDep2.EditValue != null)
                                    invoice.DeliveryWarehouseID = (this.cbDep2.SelectedItem as Model).Number1;
                                invoice.DepartmentID = this.cbDep.EditValue.ToString();
                                // Null when no To department is chosen, which
                                // cbType_SelectedIndexChanged enforces by clearing cbDep2 for
                                // types that hide it.
                                invoice.DeliveryDepartmentID = this.cbDep2.EditValue?.ToString();
                                invoice.Status = "0";
                                // Only lines with a positive quantity are sent.
                                invoice.Lines = new ObservableCollection<Item>(selectedItems.Where(x=>x.Quantity >0));
                                string CheckWmsInvoiceMessage = string.Empty;
                                CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);

                                bool isChecked = false;
                                bool forbid = false;

                                // The check result is read as code#text pairs. Code 0 forbids and
                                // adds its text, 1 adds a warning text, and 2 marks the check as
                                // passed. Example: "1#Low stock#2#" appends "Low stock" and sets
                                // isChecked. Because message is then non-empty, the user still has
                                // to confirm. An empty response sets nothing, so nothing is posted
                                // and no message is shown.
                                string[] SplitMessage = CheckWmsInvoiceMessage.Split('#');
                                if (SplitMessage.Length > 0)
                                {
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

                                    // A forbidding entry wins over any code 2 in the same
                                    // response.
                                    if (forbid)
                                    {
                                        DXMessageBox.Show(message, "Το παραστατικό δεν πέρασε τους ελέγχους!", MessageBoxButton.OK, MessageBoxImage.Error);
                                        isChecked = false;
                                    }
                                    else if (!string.IsNullOrEmpty(message))
                                    {
                                        MessageBoxResult result = DXMessageBox.Show(message + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                        isChecked = result == MessageBoxResult.Yes;
                                    }
                                    if (isChecked)
                                    {

                                        // A positive result means success, and that number is also
                                        // what the print window receives.
                                        int result = await request.PostWMSInvoice(invoice);
                                        if (result > 0)
                                        {
                                            // Second document to the final department. It is a
                                            // copy of the posted one with no lines, From set to
                                            // the final department, no delivery side, type
                                            // FinalWdotID, Source 999, a fresh ID and the same
                                            // link to DOCID.
                                            if (invoiceDetails.invoice.Lines.Sum(x => x.PQuantity) == 0 && invoiceDetails.WMSTypeCode == "01")
                                            {
                                                WMSInvoice invoiceFinal = invoice.Copy();
                                                invoiceFinal.WarehouseID = (this.cbFinalDep.SelectedItem as Model).Number1;
                                                invoiceFinal.DepartmentID = this.cbFinalDep.EditValue.ToString();
                                                invoiceFinal.DeliveryWarehouseID = null;
                                                invoiceFinal.DeliveryDepartmentID = null;
                                                invoiceFinal.Lines = new ObservableCollection<Item>();
                                                invoiceFinal.Type = FinalWdotID;
                                                invoiceFinal.Status = "0";
                                                invoiceFinal.Source = 999;
                                                invoiceFinal.FirstInvoiceID = DOCID;
                                                invoiceFinal.CreatedUsername = this.parentWindow.currentUser.FullName;
                                                invoiceFinal.ID = Guid.NewGuid().ToString();
                                                int result2 = await request.PostWMSInvoice(invoiceFinal);
                                                // A failed final post is only reported: the first
                                                // document stays posted, the setting is still saved
                                                // and the window still closes.
                                                if (result2 <= 0)
                                                    DXMessageBox.Show("Το τελικό παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                                                // Saved so Set can preselect this department next
                                                // time.
                                                Settings.Default.LastFinalDepID = this.cbFinalDep.EditValue.ToString();
                                                Settings.Default.Save();
                                        }
                                            var messageresult = DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!" + Environment.NewLine + "Εκτύπωση παραστατικού;", "Άνοιγμα παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Information);
                                            if (messageresult == MessageBoxResult.Yes)
                                            {
                                                PrintWindow printWindow = new PrintWindow("Invoices", result.ToString());
                                                printWindow.Show();
                                            }
                                            // Called on the caller's details object once the post
                                            // succeeds, just before this window closes.
                                            invoiceDetails.SetWDOC();
                                            this.Close();
                                        }
                                        else
                                        {
                                            DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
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
                else if (receiptDetails != null)
                {
                    if (cbType.SelectedIndex != -1)
                    {
                        using (new WaitCursor())
                        {
                            
                            string message = "";
                            // Receipt save follows the invoice path with fewer checks. It has no
                            // final document, no per-line upper bound and no WDOC status queries.
                            WMSInvoice invoice = receiptDetails.invoice.Copy();
                            invoice.FirstInvoiceID = DOCID;
                            invoice.ID = Guid.NewGuid().ToString();
                            invoice.Date = null;
                            invoice.Time = null;
                            invoice.Notes = teNotes.Text;
                            if (this.cbDep.EditValue == null) message += "Επιλέξτε τμήμα Από!" + Environment.NewLine;
                            DataRowView dataRow = cbType.SelectedItem as DataRowView;


                            if (this.cbType.EditValue == null)  message += "Επιλέξτε τύπο παραστατικού" + Environment.NewLine;
                            else
                            {
                                if (dataRow["WMSTYPECODE"].ToString() == "07")
                                {
                                    if (this.cbDep2.EditValue == null) message += "Επιλέξτε τμήμα σε!" + Environment.NewLine;
                                }

                                invoice.Type = this.cbType.EditValue.ToString();
                            }
                           
                            if (selectedItems.Sum(x => x.Quantity) == 0)
                            {
                                message += "Δεν έχετε ποσότητα σε καμία γραμμή!" + Environment.NewLine;
                            }
                            if (string.IsNullOrEmpty(message))
                            {
                                // Bounds are zeroed without a snapshot here, so the finally block
                                // leaves them at zero.
                                foreach (var item in selectedItems)
                                {
                                    item.PreviousQuantity = 0;
                                }
                                invoice.CreatedUsername = this.parentWindow.currentUser.FullName;
                                invoice.WarehouseID = (this.cbDep.SelectedItem as Model).Number1;
                                if (this.cbDep2.EditValue != null)
                                    invoice.DeliveryWarehouseID = (this.cbDep2.SelectedItem as Model).Number1;
                                invoice.DepartmentID = this.cbDep.EditValue.ToString();
                                invoice.DeliveryDepartmentID = this.cbDep2.EditValue?.ToString();
                                invoice.Status = "0";
                                // Unlike the invoice path, the whole collection is sent, including
                                // lines with zero quantity.
                                invoice.Lines = selectedItems;
                                string CheckWmsInvoiceMessage = string.Empty;
                                CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);

                                bool isChecked = false;
                                bool forbid = false;

                                // Same code#text parsing as in the invoice branch: 0 forbids, 1
                                // warns and 2 passes.
                                string[] SplitMessage = CheckWmsInvoiceMessage.Split('#');
                                if (SplitMessage.Length > 0)
                                {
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

                                    if (forbid)
                                    {
                                        DXMessageBox.Show(message, "Το παραστατικό δεν πέρασε τους ελέγχους!", MessageBoxButton.OK, MessageBoxImage.Error);
                                        isChecked = false;
                                    }
                                    else if (!string.IsNullOrEmpty(message))
                                    {
                                        MessageBoxResult result = DXMessageBox.Show(message + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                        isChecked = result == MessageBoxResult.Yes;
                                    }
                                    if (isChecked)
                                    {

                                        // A positive result is the new document number, offered
                                        // for printing below.
                                        int result = await request.PostWMSInvoice(invoice);
                                        if (result > 0)
                                        {
                                            var messageresult = DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!" + Environment.NewLine + "Εκτύπωση παραστατικού;", "Άνοιγμα παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Information);
                                            if (messageresult == MessageBoxResult.Yes)
                                            {
                                                PrintWindow printWindow = new PrintWindow("Invoices", result.ToString());
                                                printWindow.Show();
                                            }
                                            // The details object is updated before closing, as in
                                            // the invoice branch.
                                            receiptDetails.SetWDOC();
                                            this.Close();
                                        }
                                        else
                                        {
                                            DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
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
            }
            catch (Exception ex)
            {
                // Logged under "SaveInvoiceClick". Any values zeroed before the exception are
                // still restored by the finally block.
                SetError.NewError("SaveInvoiceClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Runs after success, cancel or error alike. It pairs each saved value with the
                // item at the same index.
                if (savedPreviousQuantities != null)
                    for (int k = 0; k < selectedItems.Count; k++)
                        selectedItems[k].PreviousQuantity = savedPreviousQuantities[k];
            }
        }

        /// <summary>
        /// Shows the To department box only for type codes that use it. Clearing cbDep2 when hiding
        /// it keeps a stale choice from being sent as DeliveryDepartmentID.
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                //reset the gbdep 
                if(cbType.SelectedIndex == -1)
                {
                    // No selection: hide the box and clear its value.
                    gbDep2.Visibility = Visibility.Collapsed;
                    cbDep2.EditValue = null;
                    return;
                }
                DataRowView dataRow = cbType.SelectedItem as DataRowView;
                // Type codes "04", "05" and "07" show the To department. Of these, only "07" makes
                // it mandatory on save.
                if (dataRow != null && (dataRow["WMSTYPECODE"].ToString() == "04" || dataRow["WMSTYPECODE"].ToString() == "05" || dataRow["WMSTYPECODE"].ToString() == "07"))
                {
                    gbDep2.Visibility = Visibility.Visible;
                }
                else
                {
                    // For any other type, the box is hidden and its value cleared.
                    gbDep2.Visibility = Visibility.Collapsed;
                    cbDep2.EditValue = null;
                }

            }
            catch (Exception ex)
            {
                // Logged under the handler's name, then shown.
                SetError.NewError("cbType_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens MergeInvoiceLinesWindow modally with this window as its argument. Errors here are
        /// shown but, unlike the other handlers, not logged.
        /// </summary>
        private void RequestMergeLines_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                MergeInvoiceLinesWindow mergeInvoiceLinesWindow = new MergeInvoiceLinesWindow(this);
                mergeInvoiceLinesWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
