/*
 * Shows one financial invoice, an HDOC header with its HDOD payment lines, for viewing, printing
 * and deletion inside a tab of the main window. The constructor stores the ID and calls Set, which
 * loads the header, the lines and any linked DOC documents through RestRequests, fills the lookup
 * combos and copies header fields into the editors; an empty ID instead yields a fresh FinInvoice
 * with a new GUID. Printing picks a DevExpress or Crystal Reports layout by file extension and
 * sends it to a printer looked up for the document type. The selection handler loads item rows for
 * the document selected in gcDOC, and a double-click opens that document in its own tab, reusing
 * an open tab with the same title.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlnoRex.Entities;
using DevExpress.Xpf.Core;
using DataViewBase = DevExpress.Xpf.Grid.DataViewBase;
using System.Linq;
using DevExpress.Xpf.Grid;
using CrystalDecisions.Shared;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for FinInvoiceDetails.xaml
    /// </summary>
    public partial class FinInvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Payment lines bound to gcItems. Set fills them from the HDOD rows and TotalChanged sums
        /// their Value text.
        /// </summary>
        public ObservableCollection<FinInvoice.FinInvoiceLine> lines { get; set; }
        /// <summary>
        /// Payment type choices built in Set with the fixed IDs 0, 1 and 3; the set has no ID 2.
        /// </summary>
        public ObservableCollection<Model> Types { get; set; }
        /// <summary>
        /// Bank choices from MBBANK. getBanks replaces the whole collection and then raises a Banks
        /// change, so a binding sees the new instance only through that notification.
        /// </summary>
        public ObservableCollection<Model> Banks { get; set; }
        /// <summary>
        /// Backing value for isSent; assigning it directly raises no change notification.
        /// </summary>
        public bool _isSent { get; set; }
        public bool isSent
        {
            get => _isSent;
            set
            {
                _isSent = value;
                OnPropertyChanged("isSent");
            }
        }
        public bool _isNew { get; set; }
        /// <summary>
        /// True when the control was opened without an ID. Set uses it to choose between reading
        /// the stored header and creating a new FinInvoice.
        /// </summary>
        public bool isNew
        {
            get => _isNew;
            set
            {
                _isNew = value;
                OnPropertyChanged("isNew");
            }
        }
        public bool isDotLotTracking { get; set; }

        /// <summary>
        /// Single gateway for every query, the deletion, the printer lookup and report rendering;
        /// created once in the constructor.
        /// </summary>
        private readonly RestRequests request;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// HDOD rows for the current ID. It stays null for a new invoice, and Set treats null on an
        /// existing invoice as a load failure.
        /// </summary>
        private DataSet dsInvoiceLines;
        public MainWindow parentWindow;
        /// <summary>
        /// Header row from the HDOC join in Set, carrying CUSCODE, CUSNAME, SERCODE and
        /// MobileDevice besides the HDOC columns. PrintClick also reads it, so it is only filled
        /// once Set has loaded an existing invoice.
        /// </summary>
        public DataRow dataRow;

        /// <summary>
        /// Raises PropertyChanged for the given name only when a handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Customer ID taken from the loaded header. getCustomerSites does nothing while it is
        /// empty, so a new invoice gets no site list.
        /// </summary>
        public string cusid;
        
        /// <summary>
        /// ID is the HDOC key used in the queries, in deletion and as the report parameter.
        /// </summary>
        private string Code,Type,ID;

        /// <summary>
        /// Model of the shown invoice: built from the header row for an existing ID, or given only
        /// a new GUID and device when new.
        /// </summary>
        private FinInvoice invoice;
        private string ServerName, DatabaseName, UserID, Password;

        /// <summary>
        /// Fields are stored before InitializeComponent, and Set runs last because it writes to
        /// named XAML controls. Set is async void, so the constructor returns before the data
        /// arrives.
        /// </summary>
        public FinInvoiceDetails(string Code,string ID, DataRowView dataRow, MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.Code = Code;
            this.ID = ID;
            this.lines = new ObservableCollection<FinInvoice.FinInvoiceLine>();
            request = new RestRequests();
            InitializeComponent();
            this.DataContext=this;
            this.isNew = string.IsNullOrEmpty(ID);
            Set();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. ab'c
        /// becomes ab''c; a null value stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }
        
        /// <summary>
        /// Steps run in order: lookup lists, then header, lines and linked documents for an
        /// existing ID, then the FinInvoice model, then grid and combo sources, then editor text.
        /// An exception at any step is logged and shown, leaving the view partly filled.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The linked documents tab stays hidden unless the DOC query below returns at
                // least one row.
                tab2.Visibility = Visibility.Collapsed;
                using (new WaitCursor())
                {
                    Types = new ObservableCollection<Model>();
                    Banks = new ObservableCollection<Model>();
                    // Descriptions are Greek labels for cash, cheque and credit.
                    Types.Add(new Model { ID = "0", Description = "Μετρητά" });
                    Types.Add(new Model { ID = "1", Description = "Επιταγή" });
                    Types.Add(new Model { ID = "3", Description = "Πιστωτική" });
                    // getBanks is not awaited; Set moves on while the bank query runs and the
                    // Banks notification comes later.
                    getBanks();
                    if (!string.IsNullOrEmpty(ID))
                    {
                        // Selects every HDOD column for the header ID, skipping rows marked
                        // deleted.
                        dsInvoiceLines = await request.FillMobileCombobox("*",
                            "hdod where deleted=0 and hdocid='" + SqlText(ID) + "'");
                        // Inner joins require a matching customer and series; the device tables
                        // are left joined so a header without a mobile device still returns a row.
                        var ds = await request.FillMobileCombobox("hdoc.*,cus.code as CUSCODE,cus.name as CUSNAME,SER.CODE as SERCODE,MBDevice.Description as MobileDevice",
                            "hdoc inner join cus on cus.ID=hdoc.CUSID inner join ser on SER.ID=hdoc.SERID left join mob on mob.id=hdoc.MOBID left join MBDevice on mob.id=MBDevice.MOBID where hdoc.id='" + SqlText(ID) + "'");
                        // Takes the first row with no count check; if no header matches, the
                        // indexer throws and the catch block reports it.
                        this.dataRow = ds.Tables[0].Rows[0];
                        cusid = dataRow["CUSID"].ToString();
                        // bool.Parse accepts only True or False, ignoring case and surrounding
                        // spaces. An empty Sent value counts as not sent.
                        this.isSent = !string.IsNullOrEmpty(dataRow["Sent"]?.ToString()) && bool.Parse(dataRow["Sent"].ToString());
                        // Finds DOC documents whose FINVOICEID equals the header's TABLETID. The
                        // Greek aliases become the grid's column captions.
                        var ds2 = await request.FillMobileCombobox("DOC.ID,DOT.PNOTES AS 'Τύπος Παραστατικού',CDATE as 'Ημερομηνία',CUS.CODE As 'Κωδ.Πελάτη',CUS.NAME As 'Έπωνυμία',CUS.TAXCODE 'ΑΦΜ',ADR.ADDRESS 'Διεύθυνση',ADR.ZIP 'Τ.Κ.',ADR.CITY 'Πόλη',ADR.TEL 'Τηλέφωνο',adr.ELECTRPAYCODE 'Αρ.ΔΕΗ',DOC.TOTALVALUE 'Αξία'",
                            "DOC Inner Join DOT On DOC.DOTID=DOT.ID Left Join CUS On DOC.CUSID=CUS.ID Left Join ADR On DOC.ADRID=ADR.ID where DOC.FINVOICEID=(select TABLETID from HDOC where ID='"+ SqlText(ID) +"')");
                        if (ds2 != null && ds2.Tables.Count > 0 && ds2.Tables[0].Rows.Count > 0)
                        {
                            gcDOC.ItemsSource = ds2.Tables[0];
                            tab2.Visibility = Visibility.Visible;
                            // ID stays in the table for the selection and double-click handlers
                            // but is hidden from view.
                            gcDOC.Columns["ID"].Visible = false;
                            grvDOC.BestFitColumns();
                        }

                    }
                    // The constructor sets isNew when ID is empty. This branch reads dataRow, so
                    // it needs the header row loaded above.
                    if (isNew == false)
                    { 
                        // Date and Time come from DateTime.Today, so Time is midnight in the
                        // current culture's short format, not the stored CDATE. An empty TVALUE
                        // gives Total 0; otherwise double.Parse reads it with the current culture.
                        invoice = new FinInvoice
                        {
                            ID = ID,
                            Device = "PCUserDevice",
                            Type = dataRow["DOTID"].ToString(),
                            CustomerID = this.dataRow["CUSID"].ToString(),
                            AddressID = this.dataRow["ADRID"].ToString(),
                            Date = DateTime.Today.ToShortDateString(),
                            Time = DateTime.Today.ToShortTimeString(),
                            SerID = dataRow["SERID"].ToString(),
                            SerNumber = dataRow["SERNUMBER"].ToString(),
                            SellerID = dataRow["SLMID"].ToString(),
                            Notes = dataRow["NOTES"].ToString(),
                            isSent = !string.IsNullOrEmpty(dataRow["SENT"].ToString())&&bool.Parse(dataRow["SENT"].ToString()),
                            isNew = false,
                            Total = string.IsNullOrEmpty(dataRow["TVALUE"].ToString())?0:double.Parse(dataRow["TVALUE"].ToString()),
                            Lines = new ObservableCollection<FinInvoice.FinInvoiceLine>(),
                        };
                    }
                    // Null for a new invoice, since no line query ran, so no lines are added.
                    if (dsInvoiceLines != null)
                    {
                        foreach (DataRow row in dsInvoiceLines.Tables[0].Rows)
                        {
                            // Empty columns become empty strings. ExDate is reparsed and rewritten
                            // as dd/MM/yyyy, and Value is parsed as double and turned back into
                            // text, so a stored 12.50 becomes 12.5 with the culture's decimal
                            // separator; TotalChanged later parses that text under the same
                            // culture.
                            lines.Add(new FinInvoice.FinInvoiceLine
                            {
                                ID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                InvoiceID = string.IsNullOrEmpty(row["HDOCID"].ToString())
                                    ? ""
                                    : row["HDOCID"].ToString(),
                                BankID = string.IsNullOrEmpty(row["BankID"].ToString()) ? "" : row["BankID"].ToString(),

                                AccountID = string.IsNullOrEmpty(row["MBFinAccountID"].ToString())
                                    ? ""
                                    : row["MBFinAccountID"].ToString(),
                                ExDate = string.IsNullOrEmpty(row["ExDate"].ToString())
                                    ? ""
                                    : DateTime.Parse(row["ExDate"].ToString()).ToString("dd/MM/yyyy"),
                                Number = string.IsNullOrEmpty(row["Number"].ToString()) ? "" : row["Number"].ToString(),
                                Value = string.IsNullOrEmpty(row["Value"].ToString())
                                    ? ""
                                    : double.Parse(row["Value"].ToString()).ToString(),
                                Type = string.IsNullOrEmpty(row["Type"].ToString()) ? "" : row["Type"].ToString()
                            });
                        }
                    }

                    // The grid binds to the same collection that TotalChanged sums.
                    gcItems.ItemsSource = lines;
                    // Each loader is async void and not awaited, so its combo's ItemsSource may be
                    // set after the EditValue assignments below.
                    getCustomerSites();
                    getInvoiceTypes();
                    getBras();
                    getSalesmen();
                    if (isNew == false)
                    {
                        teCus.Text = dataRow["CUSCODE"].ToString() + " " + dataRow["CUSNAME"].ToString();
                        teNotes.Text = dataRow["NOTES"].ToString();
                        teTotal.Text = dataRow["TVALUE"].ToString();
                        cbBra.EditValue = dataRow["BRAID"].ToString();
                        // The branch cannot be changed once the invoice exists.
                        cbBra.IsReadOnly = true;
                        teDate.Text = dataRow["CDATE"].ToString();
                        teSer.Text = dataRow["SERCODE"].ToString() + "-" + dataRow["SERNUMBER"].ToString();
                        // The check box and isSent are both derived from SENT with the same
                        // empty-means-false rule.
                        chbSnt.IsChecked = !string.IsNullOrEmpty(dataRow["SENT"].ToString()) &&bool.Parse(dataRow["SENT"].ToString());
                        isSent = !string.IsNullOrEmpty(dataRow["SENT"].ToString()) &&bool.Parse(dataRow["SENT"].ToString());
                        teMobDevice.Text = dataRow["MobileDevice"].ToString();
                        cbCusSite.EditValue = dataRow["ADRID"].ToString();
                        cbDot.EditValue = dataRow["DOTID"].ToString();
                        cbSlm.EditValue = dataRow["SLMID"].ToString();
                        // Recomputes teTotal from the loaded lines, replacing the TVALUE text set
                        // above when every line parses.
                        TotalChanged();
                    }
                    else
                    {
                        // A new invoice gets only an ID and device; its other fields keep their
                        // defaults.
                        invoice = new FinInvoice()
                        {
                            ID = Guid.NewGuid().ToString(),
                            Device = "PCUserDevice",
                        };
                        
                        teTotal.Text = "0";
                    }
                    grvRows.BestFitColumns();
                }
                // Runs after the wait cursor ends. An existing invoice whose line query returned
                // null gets a load-failure box, while for a new one null is expected.
                if (dsInvoiceLines == null && !isNew)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under a fixed tag, then shows only the message.
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        public ObservableCollection<Model> InvoiceTypes { get; set; }
        public ObservableCollection<Model> CustomerSites { get; set; }
        public ObservableCollection<Model> Bras { get; set; }
        public ObservableCollection<Model> Salesmen { get; set; }
        private void searchCustomerClick(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Builds the site list for cusid. Each label joins the code and address columns with a
        /// space.
        /// </summary>
        public async void getCustomerSites()
        {
            if (!string.IsNullOrEmpty(cusid))
            {
                var ds = await request.GetCustomerSites(cusid);
                if (ds != null)
                {
                    CustomerSites = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        CustomerSites.Add(new Model
                            {ID = row["ID"].ToString(), Description = row["ΚΩΔΙΚΟΣ"].ToString() + " " + row["ΔΙΕΥΘΥΝΣΗ"]?.ToString()});
                    }

                    cbCusSite.ItemsSource = CustomerSites;
                    cbCusSite.ValueMember = "ID";
                    cbCusSite.DisplayMember = "Description";
                }
            }
        }
        /// <summary>
        /// Loads DOT rows with type 1 and active 1, labelled as code plus notes, into cbDot.
        /// </summary>
        public async void getInvoiceTypes()
        {
            var ds = await request.FillMobileCombobox("ID,CODE,NOTES", "dot where type=1 and active=1");
            if (ds != null)
            {
                InvoiceTypes = new ObservableCollection<Model>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    InvoiceTypes.Add(new Model { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["NOTES"]?.ToString() });
                }
                cbDot.ItemsSource = InvoiceTypes;
                cbDot.ValueMember = "ID";
                cbDot.DisplayMember = "Description";
            }
        }
        /// <summary>
        /// Loads active branches, labelled as code plus description, into cbBra.
        /// </summary>
        public async void getBras()
        {
            var ds = await request.FillMobileCombobox("ID,CODE,Description", "bra where active=1");
            if (ds != null)
            {
                Bras = new ObservableCollection<Model>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    Bras.Add(new Model { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["Description"]?.ToString() });
                }
                cbBra.ItemsSource = Bras;
                cbBra.ValueMember = "ID";
                cbBra.DisplayMember = "Description";
            }
        }
        /// <summary>
        /// Loads salesmen into cbSlm; labels show only firstname.
        /// </summary>
        public async void getSalesmen()
        {
            var ds = await request.GetSalesmen();
            if (ds != null)
            {
                Salesmen = new ObservableCollection<Model>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    Salesmen.Add(new Model
                        { ID = row["ID"].ToString(), Description = row["firstname"]?.ToString() });
                }
                cbSlm.ItemsSource = Salesmen;
                cbSlm.ValueMember = "ID";
                cbSlm.DisplayMember = "Description";
            }
        }
        /// <summary>
        /// Unlike the other loaders it sets no control's ItemsSource, raising a Banks change
        /// instead.
        /// </summary>
        public async void getBanks()
        {
            var ds = await request.FillMobileCombobox("ID,DESCRIPTION", "MBBANK where DELETED=0 order by Description");
            if (ds != null)
            {
                Banks = new ObservableCollection<Model>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    Banks.Add(new Model
                    {ID  = row["ID"].ToString(), Description = row["DESCRIPTION"]?.ToString() });
                }
                OnPropertyChanged("Banks");
            }
        }

        /// <summary>
        /// Sums line values as decimal using the current culture, e.g. "10" and "2,5" give 12,5 under
        /// a comma-decimal culture. A line whose Value is empty or unparsable throws, so only the
        /// error box shows and teTotal keeps its previous text.
        /// </summary>
        public void TotalChanged()
        {
            try
            {
                decimal tot = 0;
                foreach (FinInvoice.FinInvoiceLine line in lines)
                {
                    // Float allows a sign, a decimal point, an exponent and surrounding spaces,
                    // and AllowThousands adds group separators, e.g. 1.234,5 under a dot-grouping,
                    // comma-decimal culture gives 1234.5.
                    tot += decimal.Parse(line.Value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands);
                }
                // The null check lets the sum run even if teTotal does not exist yet.
                if(teTotal!=null)teTotal.Text = tot.ToString();
            }
            catch (Exception)
            {
                DXMessageBox.Show("Σφάλμα Υπολογισμού", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Deletes by ID after a Yes/No confirmation. Only a result of 1 counts as success; any
        /// other value shows a failure box and keeps the tab open.
        /// </summary>
        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult resultQ = DXMessageBox.Show("Είστε σίγουροι;", "Διαγραφή Παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);

                if (resultQ == MessageBoxResult.Yes)
                {
                    var result = await request.DeleteFinInvoice(ID);

                    if (result == 1)
                    {
                        DXMessageBox.Show("Το παραστατικό διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Removes whichever tab the main window reports as current.
                        parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                    }
                    else DXMessageBox.Show("Το παραστατικό δεν διαγράφηκε","Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("DeleteInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reads CompanySite from the first Galaxy settings row, asks the server for the printer of
        /// this document type and site, and branches on the form file's extension. Both the form
        /// name and the printer must be non-empty, otherwise a message asks the user to define
        /// them. dataRow is only filled for an existing invoice, so for a new one the exception
        /// path reports the error.
        /// </summary>
        private async void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var dtGlx = AlnoRexWMS.Settings.ReadXml.Galaxy;
                var drGlx = dtGlx.Rows[0];
                var PrintFormName = dataRow["PrintFormName"].ToString();
                string printername = await request.GetPrinterName(dataRow["DOTID"].ToString(), drGlx["CompanySite"].ToString(), "");
                if (!string.IsNullOrEmpty(PrintFormName) && !string.IsNullOrEmpty(printername))
                {
                    // Any name not ending in .rpt, case ignored, is treated as a DevExpress
                    // layout.
                    if (!PrintFormName.EndsWith(".rpt", StringComparison.OrdinalIgnoreCase))
                    {
                        PrintDevExpress(PrintFormName, printername);
                    }
                    else
                    {
                        using (new WaitCursor())
                        {
                            // Set a file name for the export.
                            CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions =
                                new CrystalDecisions.Shared.DiskFileDestinationOptions();

                            // Pick the export options.
                            CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions =
                                new CrystalDecisions.Shared.HTMLFormatOptions();

                            // Create an instance of the ExportOptions class
                            // and use it to set the options.
                            CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt =
                                new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                            // RptPath and the form name are joined without a separator, so RptPath
                            // must end with its own.
                            cryRpt.Load(Properties.Settings.Default.RptPath + PrintFormName);

                            DataTable dtConG = new DataTable();
                            // Report database credentials come from the first MobileConnection
                            // row, trimmed.
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];

                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            // The first report parameter receives the HDOC ID.
                            cryRpt.SetParameterValue(0, this.ID);
                            CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            cryRpt.PrintOptions.PrinterName = printername;
                            // Prints one collated copy; start and end page 0 request the whole
                            // report.
                            cryRpt.PrintToPrinter(1, true, 0, 0);
                            // Closes the report after printing to release its resources.
                            cryRpt.Close();
                        }
                    }
                }
                else
                {
                    DXMessageBox.Show("Δηλώστε φόρμα εκτύπωσης και ψευδώνυμο εκτυπωτή για αυτόν τον τύπο παραστατικού!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Loads the layout file, sets its first parameter to the HDOC ID, has RestRequests render
        /// it and prints to the named printer without the status dialog. Being async void, it
        /// returns to PrintClick before printing ends, and its errors are handled here.
        /// </summary>
        private async void PrintDevExpress(string PrintFormName, string printername)
        {
            try {
                using (new WaitCursor())
                {
                    string formpath = Properties.Settings.Default.RptPath + PrintFormName;
                    XtraReport report = new XtraReport();
                    report.LoadLayout(formpath);

                    report.Parameters[0].Value = this.ID;

                    var resultReport = await request.RenderReport(report);
                    resultReport.PrintingSystem.ShowPrintStatusDialog = false; // disable print status dialog
                    resultReport.Print(printername);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewDevExpress", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Supplies SQL Server authentication connection parameters built from the four connection
        /// fields when a report data source asks for them.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType.SqlServer);
        }

        /// <summary>
        /// Opens the dropdown on any left press inside the combo, so one click shows the list.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var cbType = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (cbType != null) cbType.IsPopupOpen = true;
        }

        /// <summary>
        /// The three export handlers differ only in which grid view they preview, each owned by the
        /// main window; all log under the same tag.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Previews the linked documents grid.
        /// </summary>
        private void Export_ItemClick2(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvDOC.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Previews the item rows of the selected document.
        /// </summary>
        private void Export_ItemClick3(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvDOD.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Takes the DOC ID from the first column of the row selected in gcDOC, which the DOC query
        /// lists as DOC.ID, and loads that document's items with their Greek column captions.
        /// </summary>
        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                var row = gcDOC.SelectedItem as DataRowView;
                string DOCID = row.Row.ItemArray[0].ToString();
                var dsDOD = await request.FillMobileCombobox("STO.CODE as 'Κωδικός Είδους',STO.Notes as 'Περιγραφή Είδους',DOD.ITEMS as 'Ποσότητα',DOD.PRICE as 'Τιμή'",
                    "DOD inner join sto on sto.ID=DOD.STOID where DOCID='" + SqlText(DOCID) + "'");
                if (dsDOD != null)
                {
                    gcDOD.ItemsSource = dsDOD.Tables[0];
                    grvDOD.BestFitColumns();
                }
                else
                {
                    // A null result clears the item grid instead of leaving the previous
                    // document's rows.
                    gcDOD.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RowChangeError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show( ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Opens the document selected in gcDOC in a ComInvoiceDetails tab titled with its ID. Tabs
        /// are matched by title, so a repeated double-click selects the open tab and the newly
        /// built view is discarded.
        /// </summary>
        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                var dataRow = gcDOC.SelectedItem as System.Data.DataRowView;
                var id = dataRow.Row["ID"].ToString();
                var Details = new ComInvoiceDetails("DOD_FROM_DOC", id, dataRow, parentWindow, "1");
                var Details_tab = new TabModel("Παραστατικό:"+id, DefaultBoolean.True, Details, "1");
                var isOpendb = false;
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Παραστατικό:"+id)
                    {
                        Details_tab = tab;
                        isOpendb = true;
                        break;
                    }
                }

                if (isOpendb)
                {
                    parentWindow.tbcMain.SelectedItem=Details_tab;
                }
                else
                {
                    parentWindow.Tabs.Add(Details_tab);
                    parentWindow.tbcMain.SelectedItem = Details_tab;
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
