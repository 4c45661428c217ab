/*
 * Drives a packing screen for one package document. It loads the document's lines and saved
 * container tree from the server, lets the user build a tree of pallets, boxes and bags holding
 * product nodes, and sends both back through Save. Each line's PQuantity is the amount still to be
 * packed, and every tree action moves quantity between it and the product nodes' Quantity. The
 * tree is a flat List<Node> linked by ParentID, edited in place and rebound after each change.
 * Every print or preview button saves first and reloads through Set after success; label printing
 * reads the Outline codes Save writes.
 */
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using DevExpress.Xpf.Docking;
using System.IO;
using System.Drawing.Printing;
using AlnoRexWMS.Properties;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.Parameters;
using AlnoRexWMS.Settings;
using DevExpress.DataAccess.ConnectionParameters;
using System.Net.NetworkInformation;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.TreeList;
using System.Windows.Interop;

namespace AlnoRexWMS.Views
{
    public partial class Packaging : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Owner of this view. Its Tabs and CurrentTab close the screen after completion, pause or
        /// deletion. It owns the print preview windows, and currentUser.FullName is sent with saves
        /// and delete requests.
        /// </summary>
        public MainWindow parentWindow;
        int maxId;
        PackageBrowser packageBrowser;
        /// <summary>
        /// Lines of the package document bound to gcItems. For each Item, Quantity is the line
        /// total and PQuantity is the part not yet placed in the tree, so Quantity minus PQuantity
        /// is what Save reports as packed.
        /// </summary>
        public ObservableCollection<Item> lines { get; set; }
        /// <summary>
        /// Package document id as text. Queries run it through long.Parse, so a non-numeric value
        /// throws there. Reports receive it as their first parameter.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Text shown in teTrader, built in Set from the code and name of the customer or, when the
        /// customer code is empty, the supplier.
        /// </summary>
        public string trader { get; set; }
        Functions.RestRequests request;
        string Code;
        string Type;
        string BOID;
        /// <summary>
        /// Header row of the package document joined with its customer and supplier, filled by Set;
        /// dataRow points at its first row.
        /// </summary>
        DataSet dsPkgdoc { get; set; }
        /// <summary>
        /// Single-cell results holding comma-joined WDOCID and PWBOCODE values of the linked
        /// documents, shown in teWDOCIDs and tepkgDOC.
        /// </summary>
        DataSet dsLinkPkgdoc { get; set; }
        DataSet dsLinkPkgdocPWBOCODE { get; set; }
        /// <summary>
        /// Server result for the package. Set reads its WMSPackageLines and PkgTree tables, and the
        /// scanner handler reads WMSPackageLinesBarcodes, so it has to stay loaded while the screen
        /// is in use.
        /// </summary>
        DataSet dsInvoiceLines;
        public DataRow dataRow;
        DataSet dsPrinters;
        /// <summary>
        /// File names found under RptPath\Packaging\ and RptPath\PackagingLabel\, used as the
        /// choices of cbReports and cbReportsObject.
        /// </summary>
        List<string> forms;
        List<string> formsObject;
        /// <summary>
        /// Set by Save to the same List&lt;Node&gt; the tree shows, after Outline codes are
        /// written. The label print and preview handlers look nodes up here by ID, so they depend
        /// on a save having run first, which each of them does.
        /// </summary>
        List<Node> completedNodelist { get; set; }

        /// <summary>
        /// SQL Server login parts read by Form1_ConfigureDataConnection.
        /// </summary>
        private string ServerName;
        private string DatabaseName;
        private string UserID;
        private string Password;

        public WMSInvoice _invoice { get; set; }
        /// <summary>
        /// Raises PropertyChanged on assignment, so bindings against this control, which is its own
        /// DataContext, pick up a replaced invoice.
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
        /// <summary>
        /// Notifies WPF bindings that the named property changed; with no subscribers nothing
        /// happens.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public string CopiedID { get; set; }
        /// <summary>
        /// Stores the arguments, then loads the XAML and sets DataContext before calling Set. Set
        /// writes to named controls that exist only after InitializeComponent. Set is async void
        /// and not awaited, so the constructor returns while the data is still loading.
        /// </summary>
        public Packaging(string Code, string ID, MainWindow parentWindow, string Type, PackageBrowser packageBrowser)
        {

            this.parentWindow = parentWindow;
            this.packageBrowser = packageBrowser;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            request = new Functions.RestRequests();
            InitializeComponent();
            // The control is its own binding source, so XAML bindings resolve to properties such
            // as lines, trader and invoice.
            DataContext = this;
            Set();
        }

        /// <summary>
        /// Loads or reloads the whole screen: header, lines, tree, linked document lists, and
        /// report and printer choices. The save, print and preview flows call it after a successful
        /// save so the display matches the stored state. Any exception is logged through SetError
        /// and shown to the user. Nothing is rethrown, since the method is async void.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The wait cursor stays for the whole load, including the awaited server calls,
                // because the using block spans them.
                using (new WaitCursor())
                {
                    dsInvoiceLines = new DataSet();

                    // Cleared first so a reload does not append the lines a second time to the
                    // same collection.
                    lines.Clear();
                    if (!String.IsNullOrEmpty(ID))
                    {
                        // The two strings hold a column list and a FROM/WHERE part; the Greek
                        // aliases are the column names read below. Rows[0] throws when no document
                        // has this id, and that exception lands in the catch.
                        dsPkgdoc = await request.FillMobileCombobox("Pkgdoc.*,cus.CODE as ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ,cus.NAME as ΟΝΟΜΑ_ΠΕΛΑΤΗ,MBSupplier.CODE as ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ,MBSupplier.NAME as ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ", "Pkgdoc left join cus on cus.id = Pkgdoc.cusid left join MBSupplier on Pkgdoc.MBSupplierID = MBSupplier.ID where Pkgdoc.id=" + long.Parse(ID));
                        dataRow = dsPkgdoc.Tables[0].Rows[0];
                        // BOID is taken from the header row together with the other header values.
                        BOID = dataRow["BOID"].ToString();
                        dsInvoiceLines = await request.GetWMSPackageLines(ID);
                        // SQL Server list idiom. Each WDOCID is prefixed with a comma, FOR XML
                        // PATH('') concatenates them into one value, and STUFF drops the first
                        // comma. For linked ids 12 and 15 the cell reads ",12,15" before STUFF and
                        // "12,15" after.
                        dsLinkPkgdoc = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  ',' + cast(LinkPkgWDOC.WDOCID as varchar(16)) as [text()]", "LinkPkgWDOC where PkgDOCID=" + long.Parse(ID) + " for xml path('')) as Sub(list)");
                        // With no result, table or row, teWDOCIDs keeps its earlier text.
                        if (dsLinkPkgdoc != null)
                            if (dsLinkPkgdoc.Tables.Count > 0)
                                if (dsLinkPkgdoc.Tables[0].Rows.Count > 0)
                                    teWDOCIDs.Text = String.IsNullOrEmpty(dsLinkPkgdoc.Tables[0].Rows[0][0].ToString()) ? "" : dsLinkPkgdoc.Tables[0].Rows[0][0].ToString();
                        // Same idiom over PWBOCODE with DISTINCT, so a code shared by several
                        // links appears once in tepkgDOC.
                        dsLinkPkgdocPWBOCODE = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  distinct(',' + cast(LinkPkgWDOC.PWBOCODE as varchar(16))) as [text()]", "LinkPkgWDOC where PkgDOCID=" + long.Parse(ID) + " for xml path('')) as Sub(list)");
                        if (dsLinkPkgdocPWBOCODE != null)
                            if (dsLinkPkgdocPWBOCODE.Tables.Count > 0)
                                if (dsLinkPkgdocPWBOCODE.Tables[0].Rows.Count > 0)
                                    tepkgDOC.Text = String.IsNullOrEmpty(dsLinkPkgdocPWBOCODE.Tables[0].Rows[0][0].ToString()) ? "" : dsLinkPkgdocPWBOCODE.Tables[0].Rows[0][0].ToString();
                    }

                    // Customer code and name win; supplier code and name are used only when the
                    // customer code is empty. When both are empty, trader keeps whatever it held
                    // before.
                    if (!string.IsNullOrEmpty(dsPkgdoc.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ"].ToString()))
                    {
                        trader = dsPkgdoc.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ"].ToString() + " - " + dsPkgdoc.Tables[0].Rows[0]["ΟΝΟΜΑ_ΠΕΛΑΤΗ"].ToString();
                    }
                    else if (!string.IsNullOrEmpty(dsPkgdoc.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ"].ToString()))
                    {
                        trader = dsPkgdoc.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ"].ToString() + " - " + dsPkgdoc.Tables[0].Rows[0]["ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ"].ToString();
                    }

                    
                    teTrader.Text = trader;
                    forms = new List<string>();
                    formsObject = new List<string>();
                    // Directory.GetFiles throws when a folder is missing, which ends loading
                    // through the catch. Only file names are kept; the print handlers rebuild the
                    // full path from RptPath.
                    string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + @"Packaging\");
                    string[] filePathsObject = Directory.GetFiles(Properties.Settings.Default.RptPath + @"PackagingLabel\");
                    foreach (string file in filePaths)
                        forms.Add(Path.GetFileName(file));

                    foreach (string file in filePathsObject)
                        formsObject.Add(Path.GetFileName(file));



                    // Index 0 is only a default; the remembered form from settings, when set,
                    // replaces it below.
                    cbReports.ItemsSource = forms;
                    cbReports.SelectedIndex = 0;
                    cbReportsObject.ItemsSource = formsObject;
                    cbReportsObject.SelectedIndex = 0;
                    DataTable dtGlx = ReadXml.Galaxy;
                    DataRow drGlx = dtGlx.Rows[0];
                    // Both printer combos list the names of the printers installed on this
                    // machine.
                    cbPrinters.ItemsSource = PrinterSettings.InstalledPrinters;
                    cbPrintersObject.ItemsSource = PrinterSettings.InstalledPrinters;

                    // Restores the printer and form choices that the print and preview handlers
                    // write into settings, so the last used ones are preselected.
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingPrinter))
                        cbPrinters.EditValue = Properties.Settings.Default.LastPackagingPrinter;

                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingLabelPrinter))
                        cbPrintersObject.EditValue = Properties.Settings.Default.LastPackagingLabelPrinter;


                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingForm))
                        cbReports.EditValue = Properties.Settings.Default.LastPackagingForm;

                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingLabelForm))
                        cbReportsObject.EditValue = Properties.Settings.Default.LastPackagingLabelForm;

                    // A new WMSInvoice replaces the old one and raises PropertyChanged. Empty flag
                    // columns become false, and non-empty ones go through bool.Parse, which
                    // accepts only true/false text. An empty Status becomes "0". Save later sends
                    // invoice.ID as PkgDOCID.
                    invoice = new WMSInvoice
                    {
                        ID = dataRow["ID"].ToString(),
                        Device = "PCUserDevice",
                        Payment = dataRow["PAYID"].ToString(),
                        ShippingMethodID = dataRow["MBShippingMethodID"].ToString(),
                        CustomerID = dataRow["CUSID"].ToString(),
                        AddressID = dataRow["ADRID"].ToString(),
                        Date = dataRow["CDATE"].ToString(),
                        Time = DateTime.Today.ToShortTimeString(),
                        SellerID = dataRow["SLMID"].ToString(),
                        WarehouseID = dataRow["WARID"].ToString(),
                        DeliveryWarehouseID = dataRow["WARID2"].ToString(),
                        Notes = dataRow["NOTES"].ToString(),
                        Status = string.IsNullOrEmpty(dataRow["Status"].ToString()) ? "0" : dataRow["Status"].ToString(),
                        isSent = String.IsNullOrEmpty(dataRow["SENT"].ToString()) ? false : bool.Parse(dataRow["SENT"].ToString()),
                        isNew = false,
                        isInProgress = String.IsNullOrEmpty(dataRow["isInProgress"].ToString()) ? false : bool.Parse(dataRow["isInProgress"].ToString()),
                        isSystem = String.IsNullOrEmpty(dataRow["isSystem"].ToString()) ? false : bool.Parse(dataRow["isSystem"].ToString()),
                        LastDevice = dataRow["LastUsername"].ToString(),
                        BOCODE = dataRow["BOCODE"].ToString(),
                        CreatedUsername = dataRow["CreatedUsername"].ToString(),
                        UpdatedUsername = dataRow["UpdatedUsername"].ToString(),
                        Lines = new ObservableCollection<Item>()
                    };

                    // Lines are only built when the server returned a line set.
                    if (dsInvoiceLines != null)
                    {
                        foreach (DataRow row in dsInvoiceLines.Tables["WMSPackageLines"].Rows)
                        {

                            
                            // Each WMSPackageLines row becomes one Item, with empty cells turned
                            // into 0 or "". PQuantity is the line quantity minus the already
                            // packed PITEMS, so a line of 10 with PITEMS 4 starts with 6 left to
                            // place. PreviousQuantity keeps the loaded quantity. Date and Time are
                            // both cut from CDATE.
                            lines.Add(new Item
                            {
                                ID = String.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                Balance = String.IsNullOrEmpty(row["Balance"].ToString()) ? 0 : float.Parse(row["Balance"].ToString()),
                                myItem = new MyItem()
                                {
                                    ID = String.IsNullOrEmpty(row["ID_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ID_ΕΙΔΟΥΣ"].ToString(),
                                },
                                Code = String.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString(),
                                Description = String.IsNullOrEmpty(row["ΕΙΔΟΣ"].ToString()) ? "" : row["ΕΙΔΟΣ"].ToString(),
                                Quantity = String.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString()),
                                QuantityB = String.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString()),
                                PQuantity = (String.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString())) - (String.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0 : float.Parse(row["PITEMS"].ToString())),
                                PQuantityB = String.IsNullOrEmpty(row["PITEMSB"].ToString()) ? 0 : float.Parse(row["PITEMSB"].ToString()),
                                PreviousQuantity = String.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString()),
                                PreviousQuantityB = String.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString()),
                                Company = String.IsNullOrEmpty(row["NOTES"].ToString()) ? "" : row["NOTES"].ToString(),
                                CompanyItem = String.IsNullOrEmpty(row["NOTES2"].ToString()) ? "" : row["NOTES2"].ToString(),
                                Date = String.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToShortDateString(),
                                Time = String.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToLongTimeString(),
                                Active = String.IsNullOrEmpty(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString()) ? false : bool.Parse(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString())
                            });
                        }
                    }

                    // gcItems shows the same lines collection the handlers change; after each
                    // PQuantity change they call gcItems.RefreshData to redraw it.
                    gcItems.ItemsSource = lines;
                    // Tree.GetNodes turns the saved PkgTree table into the node list. Every tree
                    // handler casts ItemsSource back to List<Node>, so it has to be one. All nodes
                    // start expanded.
                    treeList.ItemsSource = Tree.GetNodes(dsInvoiceLines.Tables["PkgTree"]);
                    treeListView1.ExpandAllNodes();
                    TreeListNodeCollection treenodes = treeListView1.Nodes;

                }
                
                // A null line set is reported to the user after the wait cursor is released.
                if (dsInvoiceLines == null)
                {

                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                // Logs the full exception text under the InitializePackaging tag before showing
                // the message.
                SetError.NewError("InitializePackaging", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the print preview of the lines grid view, owned by parentWindow.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Adds a "Pallet" container. Its label ends in one more than the number of pallets already
        /// in the list, so with two pallets present the new one is numbered 3; numbers are not
        /// renumbered after deletions. The parent depends on the selection: with none the node is a
        /// root, a selected container becomes its parent, and a selected product makes it a
        /// sibling, since the handlers never place children under a product.
        /// </summary>
        private void NewPalette_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                Node selectedNode = treeList.SelectedItem as Node;
                // Every tree handler edits this list in place; it is the object Tree.GetNodes
                // returned or the one Save extended.
                List<Node> nodelist = treeList.ItemsSource as List<Node>;
                // Counted before the insert and over the whole list, so pallets under any parent
                // count, not only those under the chosen one.
                int count = nodelist.Where(x => x.Type == "Pallet").Count() + 1;

                // A selected node with ActualLevel above 4 blocks the insert and shows the maximum
                // level message.
                if (treeList.GetSelectedNodes().Count() > 0)
                {
                    int level = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (level > 4)
                    {
                        DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                if (selectedNode == null)
                {

                    // A new GUID string is the node ID; ParentID null makes it a root of the tree.
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = null, Code = "Παλέτα νο" + count.ToString(), Type = "Pallet", Image = Tree.GetImageFile("Pallet"), isItem = false });
                }
                else if (selectedNode.Type != "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ID, Code = "Παλέτα νο" + count.ToString(), Type = "Pallet", Image = Tree.GetImageFile("Pallet"), isItem = false });
                }
                else if (selectedNode.Type == "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ParentID, Code = "Παλέτα νο" + count.ToString(), Type = "Pallet", Image = Tree.GetImageFile("Pallet"), isItem = false });
                }

                // List<Node> raises no change notifications, so the same list is assigned again
                // and RefreshData makes the tree read the added node.
                treeList.ItemsSource = nodelist;
                treeList.RefreshData();

                // Expands the selected node so a newly added child is visible. With no selection
                // the new node is a root, and nothing needs expanding.
                if (selectedNode != null)
                {
                    TreeListNode[] nodes = treeList.GetSelectedNodes();
                    // When the tree reports no selected nodes, there is nothing to expand.
                    if (nodes.Length == 0) return;
                    int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                    treeListView1.ExpandNode(visibleIndex);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same steps as NewPalette_Click for an "EuroPallet" container.
        /// </summary>
        private void NewEuropeanPalette_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Node selectedNode = treeList.SelectedItem as Node;
                List<Node> nodelist = treeList.ItemsSource as List<Node>;
                // Numbering is per type: this count ignores Pallet and BluePallet nodes, so labels
                // of different types can share a number.
                int count = nodelist.Where(x => x.Type == "EuroPallet").Count() + 1;

                if (treeList.GetSelectedNodes().Count() > 0)
                {
                    int level = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (level > 4)
                    {
                        DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                if (selectedNode == null)
                {

                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = null, Code = "Ευρωπαλέτα νο" + count.ToString(), Type = "EuroPallet", Image = Tree.GetImageFile("EuroPallet"), isItem = false });
                }
                else if (selectedNode.Type != "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ID, Code = "Ευρωπαλέτα νο" + count.ToString(), Type =  "EuroPallet", Image = Tree.GetImageFile("EuroPallet"), isItem = false });
                }
                else if (selectedNode.Type == "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ParentID, Code = "Ευρωπαλέτα νο" + count.ToString(), Type = "EuroPallet", Image = Tree.GetImageFile("EuroPallet"), isItem = false });
                }

                treeList.ItemsSource = nodelist;
                treeList.RefreshData();

                if (selectedNode != null)
                {
                    TreeListNode[] nodes = treeList.GetSelectedNodes();
                    if (nodes.Length == 0) return;
                    int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                    treeListView1.ExpandNode(visibleIndex);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same steps as NewPalette_Click for a "BluePallet" container, numbered over BluePallet
        /// nodes only.
        /// </summary>
        private void NewBluePalette_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                Node selectedNode = treeList.SelectedItem as Node;
                List<Node> nodelist = treeList.ItemsSource as List<Node>;
                int count = nodelist.Where(x => x.Type == "BluePallet").Count() + 1;

                if (treeList.GetSelectedNodes().Count() > 0)
                {
                    int level = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (level > 4)
                    {
                        DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                if (selectedNode == null)
                {

                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = null, Code = "Μπλε Παλέτα νο" + count.ToString(), Type = "BluePallet", Image = Tree.GetImageFile("BluePallet"), isItem = false });
                }
                else if (selectedNode.Type != "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ID, Code = "Μπλε Παλέτα νο" + count.ToString(), Type = "BluePallet", Image = Tree.GetImageFile("BluePallet"), isItem = false });
                }
                else if (selectedNode.Type == "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ParentID, Code = "Μπλε Παλέτα νο" + count.ToString(), Type = "BluePallet", Image = Tree.GetImageFile("BluePallet"), isItem = false });
                }

                treeList.ItemsSource = nodelist;
                treeList.RefreshData();

                if (selectedNode != null)
                {
                    TreeListNode[] nodes = treeList.GetSelectedNodes();
                    if (nodes.Length == 0) return;
                    int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                    treeListView1.ExpandNode(visibleIndex);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same steps as NewPalette_Click for a "Box" container, numbered over Box nodes only.
        /// </summary>
        private void NewBox_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                Node selectedNode = treeList.SelectedItem as Node;
                List<Node> nodelist = treeList.ItemsSource as List<Node>;
                int count = nodelist.Where(x => x.Type == "Box").Count() + 1;

                if (treeList.GetSelectedNodes().Count() > 0)
                {
                    int level = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (level > 4)
                    {
                        DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                if (selectedNode == null)
                {

                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = null, Code = "Κιβώτιο νο" + count.ToString(), Type = "Box", Image = Tree.GetImageFile("Box"), isItem = false });
                }
                else if (selectedNode.Type != "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ID, Code = "Κιβώτιο νο" + count.ToString(), Type = "Box", Image = Tree.GetImageFile("Box"), isItem = false });
                }
                else if (selectedNode.Type == "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ParentID, Code = "Κιβώτιο νο" + count.ToString(), Type = "Box", Image = Tree.GetImageFile("Box"), isItem = false });
                }

                treeList.ItemsSource = nodelist;
                treeList.RefreshData();

                if (selectedNode != null)
                {
                    TreeListNode[] nodes = treeList.GetSelectedNodes();
                    if (nodes.Length == 0) return;
                    int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                    treeListView1.ExpandNode(visibleIndex);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same steps as NewPalette_Click for a "Bag" container, numbered over Bag nodes only.
        /// </summary>
        private void NewBag_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                Node selectedNode = treeList.SelectedItem as Node;
                List<Node> nodelist = treeList.ItemsSource as List<Node>;
                int count = nodelist.Where(x => x.Type == "Bag").Count() + 1;

                if (treeList.GetSelectedNodes().Count() > 0)
                {
                    int level = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (level > 4)
                    {
                        DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                if (selectedNode == null)
                {

                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = null, Code = "Σακούλα νο" + count.ToString(), Type = "Bag", Image = Tree.GetImageFile("Bag"), isItem = false });
                }
                else if (selectedNode.Type != "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ID, Code = "Σακούλα νο" + count.ToString(), Type = "Bag", Image = Tree.GetImageFile("Bag"), isItem = false });
                }
                else if (selectedNode.Type == "Product")
                {
                    
                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ParentID, Code = "Σακούλα νο" + count.ToString(), Type = "Bag", Image = Tree.GetImageFile("Bag"), isItem = false });
                }

                treeList.ItemsSource = nodelist;
                treeList.RefreshData();

                if(selectedNode != null)
                {
                    TreeListNode[] nodes = treeList.GetSelectedNodes();
                    if (nodes.Length == 0) return;
                    int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                    treeListView1.ExpandNode(visibleIndex);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Removes the selected node only when it is a container with no children. Products go back
        /// through ReturnRow_Click, which also restores their quantity. When the node has children,
        /// when it is a product, or when nothing is selected, nothing happens and no message is
        /// shown.
        /// </summary>
        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Node selectedNode = treeList.SelectedItem as Node;
                List<Node> nodelist = treeList.ItemsSource as List<Node>;
                // Only direct children are counted, which is enough, because any deeper node
                // implies a direct child.
                int count = selectedNode == null ? 0 : nodelist.Where(x => x.ParentID == selectedNode.ID).Count();
                if (count == 0 && selectedNode != null && selectedNode.Type != "Product")
                {
                    nodelist.Remove(selectedNode);
                    treeList.ItemsSource = nodelist;
                    treeList.RefreshData();

                } 
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Moves the whole remaining PQuantity of every line into the tree in one pass, at the
        /// place chosen by the current selection. A line whose product already sits under the same
        /// parent is merged by adding to that node's Quantity instead of creating a second node.
        /// Lines with nothing left are skipped.
        /// </summary>
        private void InsertToTree_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                foreach (Item item in lines)
                {
                    if (item.PQuantity > 0)
                    {
                        // Selection and list are read again for each line; the selection does not
                        // change during the loop, so all lines land under the same parent.
                        Node selectedNode = treeList.SelectedItem as Node;
                        List<Node> nodelist = treeList.ItemsSource as List<Node>;

                        // Because the selection stays the same between lines, this check fails on
                        // the first line with quantity, before anything has been moved.
                        if (treeList.GetSelectedNodes().Count() > 0)
                        {
                            int level = treeList.GetSelectedNodes()[0].ActualLevel;
                            if (level > 4)
                            {
                                DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                        if (selectedNode == null)
                        {
                            // The merge key is parent plus StoID: a root-level product with the
                            // same item id absorbs the quantity. For example, a root node of 4 and
                            // a line with 6 left become one node of 10.
                            Node node = nodelist.Where(x => x.ParentID == null && x.StoID == item.myItem.ID).FirstOrDefault();
                            if (node == null)
                            {
                                
                                nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = null, Code = item.Code, Description = item.Description, Quantity = item.PQuantity, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = item.myItem.ID, isItem = true });
                            }
                            else
                            {
                                node.Quantity = node.Quantity + item.PQuantity;
                            }
                            // Subtracting the value from itself sets PQuantity to 0, which marks
                            // the line as fully placed.
                            item.PQuantity = item.PQuantity - item.PQuantity;
                            gcItems.RefreshData();
                            treeList.ItemsSource = nodelist;
                            treeList.RefreshData();
                        }
                        else if (selectedNode.Type != "Product")
                        {
                            // With a container selected, the product goes directly under it,
                            // merging with a product node of the same StoID already there.
                            Node node = nodelist.Where(x => x.ParentID == selectedNode.ID && x.StoID == item.myItem.ID).FirstOrDefault();
                            if (node == null)
                            {
                                nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ID, Code = item.Code, Description = item.Description, Quantity = item.PQuantity, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = item.myItem.ID, isItem = true });
                            }
                            else
                            {
                                node.Quantity = node.Quantity + item.PQuantity;
                            }

                            item.PQuantity = item.PQuantity - item.PQuantity;

                            gcItems.RefreshData();
                            treeList.ItemsSource = nodelist;
                            treeList.RefreshData();

                            TreeListNode[] nodes = treeList.GetSelectedNodes();
                            if (nodes.Length == 0) return;
                            int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                            treeListView1.ExpandNode(visibleIndex);
                        }
                        else if (selectedNode.Type == "Product")
                        {
                            // With a product selected, the new or merged node takes the selected
                            // product's parent and becomes its sibling.
                            Node node = nodelist.Where(x => x.ParentID == selectedNode.ParentID && x.StoID == item.myItem.ID).FirstOrDefault();
                            if (node == null)
                            {
                                nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ParentID, Code = item.Code, Description = item.Description, Quantity = item.PQuantity, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = item.myItem.ID, isItem = true });
                            }
                            else
                            {
                                node.Quantity = node.Quantity + item.PQuantity;
                            }
                            item.PQuantity = item.PQuantity - item.PQuantity;
                            gcItems.RefreshData();
                            treeList.ItemsSource = nodelist;
                            treeList.RefreshData();

                            TreeListNode[] nodes = treeList.GetSelectedNodes();

                            if(nodes.Length > 0)
                            {
                                int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                                treeListView1.ExpandNode(visibleIndex);
                            }                      
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// After a Yes answer, empties every container by removing all Product nodes and resets
        /// each line's PQuantity to its full Quantity. Containers stay in place.
        /// </summary>
        private void RemoveFromTree_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DXMessageBox.Show("Θα γίνει επιστροφή όλων των ειδών πίσω." + Environment.NewLine + "Συνέχεια;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    foreach (Item item in lines)
                    {
                        // Resetting to Quantity treats nothing as packed, which matches the
                        // removal of every product node below.
                        item.PQuantity = item.Quantity;
                    }

                    List<Node> nodelist = treeList.ItemsSource as List<Node>;
                    // RemoveAll works on the bound list itself, so the following rebind and
                    // refresh show the tree without products.
                    nodelist.RemoveAll(x => x.Type == "Product");
                    gcItems.RefreshData();
                    treeList.ItemsSource = nodelist;
                    treeList.RefreshData();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// A click on the empty data area of the tree clears the focused row and the selection, so
        /// later inserts go to the root level. Errors here are only written to the console.
        /// </summary>
        private void TreeList_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TreeListViewHitInfo info = treeList.View.CalcHitInfo(e.OriginalSource as DependencyObject);
                string infoToString = info.HitTest.ToString();
                if (!String.IsNullOrEmpty(infoToString))
                    if (infoToString == "DataArea")
                    {
                        treeListView1.FocusedRow = null;
                        treeList.SelectedItem = null;

                    }
                
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);

            }
        }

        /// <summary>
        /// Places an empty product node (Quantity 0) for the selected line at the chosen position,
        /// without moving any quantity. The user then types the amount into the node's Quantity
        /// cell, which TreeListView1_ValidateCell checks and TreeListView1_CellValueChanged turns
        /// into a new PQuantity. If a node for the same item already exists under that parent,
        /// nothing is added.
        /// </summary>
        private void MoveRow_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                Item selecteditem = gcItems.SelectedItem as Item;

                // Needs a selected line that still has quantity left to pack.
                if (selecteditem != null && selecteditem.PQuantity > 0)
                {
                    Node selectedNode = treeList.SelectedItem as Node;
                    List<Node> nodelist = treeList.ItemsSource as List<Node>;

                    if (treeList.GetSelectedNodes().Count() > 0)
                    {
                        int level = treeList.GetSelectedNodes()[0].ActualLevel;
                        if (level > 4)
                        {
                            DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    if (selectedNode == null)
                    {
                        Node node = nodelist.Where(x => x.ParentID == null && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (node == null)
                        {
                            
                            nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = null, Code = selecteditem.Code, Description = selecteditem.Description, Quantity = 0, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = selecteditem.myItem.ID, isItem = true });
                        }
                        
                        // Both controls are redrawn, though PQuantity stays as it was; only the
                        // tree gained a node.
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();
                    }
                    else if (selectedNode.Type != "Product")
                    {
                        // With a container selected, the empty node goes under it unless that
                        // container already holds the item.
                        Node node = nodelist.Where(x => x.ParentID == selectedNode.ID && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (node == null)
                        {
                            nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ID, Code = selecteditem.Code, Description = selecteditem.Description, Quantity = 0, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = selecteditem.myItem.ID, isItem = true });
                        }
                        
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();

                        TreeListNode[] nodes = treeList.GetSelectedNodes();
                        if (nodes.Length == 0) return;
                        int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                        treeListView1.ExpandNode(visibleIndex);
                    }
                    else if (selectedNode.Type == "Product")
                    {
                        // With a product selected, the empty node becomes its sibling unless the
                        // shared parent already holds the item.
                        Node node = nodelist.Where(x => x.ParentID == selectedNode.ParentID && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (node == null)
                        {
                            nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ParentID, Code = selecteditem.Code, Description = selecteditem.Description, Quantity = 0, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = selecteditem.myItem.ID, isItem = true });
                        }
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();

                        TreeListNode[] nodes = treeList.GetSelectedNodes();
                        if (nodes.Length == 0) return;
                        int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                        treeListView1.ExpandNode(visibleIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Like MoveRow_Click, but moves the selected line's whole remaining PQuantity. It merges
        /// with an existing product node of the same item under the chosen parent and sets the
        /// line's PQuantity to 0.
        /// </summary>
        private void MoveRowQty_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                Item selecteditem = gcItems.SelectedItem as Item;

                if (selecteditem != null && selecteditem.PQuantity > 0)
                {
                    Node selectedNode = treeList.SelectedItem as Node;
                    List<Node> nodelist = treeList.ItemsSource as List<Node>;

                    if (treeList.GetSelectedNodes().Count() > 0)
                    {
                        int level = treeList.GetSelectedNodes()[0].ActualLevel;
                        if (level > 4)
                        {
                            DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    if (selectedNode == null)
                    {
                        Node node = nodelist.Where(x => x.ParentID == null && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (node == null)
                        {
                            
                            nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = null, Code = selecteditem.Code, Quantity = selecteditem.PQuantity, Description = selecteditem.Description, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = selecteditem.myItem.ID, isItem = true });
                        }
                        else
                        {
                            // Merge example: an existing node of 3 plus a remaining 5 becomes 8,
                            // and the line drops to 0.
                            node.Quantity = node.Quantity + selecteditem.PQuantity;
                        }
                        selecteditem.PQuantity = selecteditem.PQuantity - selecteditem.PQuantity;
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();
                    }
                    else if (selectedNode.Type != "Product")
                    {
                        Node node = nodelist.Where(x => x.ParentID == selectedNode.ID && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (node == null)
                        {
                            nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ID, Code = selecteditem.Code, Quantity = selecteditem.PQuantity, Description = selecteditem.Description, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = selecteditem.myItem.ID, isItem = true });
                        }
                        else
                        {
                            node.Quantity = node.Quantity + selecteditem.PQuantity;
                        }
                        selecteditem.PQuantity = selecteditem.PQuantity - selecteditem.PQuantity;
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();

                        TreeListNode[] nodes = treeList.GetSelectedNodes();
                        if (nodes.Length == 0) return;
                        int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                        treeListView1.ExpandNode(visibleIndex);
                    }
                    else if (selectedNode.Type == "Product")
                    {
                        Node node = nodelist.Where(x => x.ParentID == selectedNode.ParentID && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (node == null)
                        {
                            nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ParentID, Code = selecteditem.Code, Quantity = selecteditem.PQuantity, Description = selecteditem.Description, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = selecteditem.myItem.ID, isItem = true });
                        }
                        else
                        {
                            node.Quantity = node.Quantity + selecteditem.PQuantity;
                        }
                        selecteditem.PQuantity = selecteditem.PQuantity - selecteditem.PQuantity;
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();

                        TreeListNode[] nodes = treeList.GetSelectedNodes();
                        if (nodes.Length == 0) return;
                        int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                        treeListView1.ExpandNode(visibleIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Returns the selected product node to its line: the node's Quantity is added back to
        /// PQuantity, and the node is removed. For example, a line with 2 left and a node of 5 ends
        /// at 7. Containers and an empty selection are ignored.
        /// </summary>
        private void ReturnRow_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                Node selectedNode = treeList.SelectedItem as Node;
                List<Node> nodelist = treeList.ItemsSource as List<Node>;

                if (selectedNode != null && selectedNode.Type == "Product")
                {
                    // The line is found by the product's StoID. With no matching line, item is
                    // null and the exception goes to the catch before anything changes.
                    Item item = lines.Where(x => x.myItem.ID == selectedNode.StoID).FirstOrDefault();
                    item.PQuantity = item.PQuantity + selectedNode.Quantity;
                    nodelist.Remove(selectedNode);
                    gcItems.RefreshData();
                    treeList.ItemsSource = nodelist;
                    treeList.RefreshData();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Rejects a Quantity edit when the sum over all product nodes of that item, anywhere in
        /// the tree, would exceed the line's total. The new total is the current sum minus the
        /// cell's old value plus the new one. With a line of 10 and nodes 4 and 3, changing 3 to 7
        /// gives 7 - 3 + 7 = 11, so the edit is refused and the line quantity is shown in the
        /// message.
        /// </summary>
        private void TreeListView1_ValidateCell(object sender, TreeListCellValidationEventArgs e)
        {
            try
            {
                if (e.Column.FieldName == "Quantity")
                {
                    Node selectedNode = e.Row as Node;
                    // Unboxing with (float) needs the editor to supply a float; any other boxed
                    // type throws and is shown by the catch.
                    float val = (float)e.Value;
                    float oldvalue = selectedNode.Quantity;
                    List<Node> nodelist = treeList.ItemsSource as List<Node>;
                    float cStoBalance = nodelist.Where(x => x.StoID == selectedNode.StoID).Sum(x => x.Quantity) - oldvalue + val;

                    // Only the first line with this item id serves as the limit.
                    Item item = lines.Where(x => x.myItem.ID == selectedNode.StoID).FirstOrDefault();
                    if (cStoBalance > item.Quantity)
                    {
                        e.IsValid = false;
                        e.ErrorContent = "Η ποσότητα για συσκευασία δεν μπορεί να ξεπερνάει το υπόλοιπο της αρχικής ποσότητας! (" + item.Quantity.ToString() + ")";
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// After an accepted edit, recomputes the line's PQuantity as its Quantity minus all
        /// product nodes of that item across the tree, e.g. 10 - (4 + 6) = 0. Nodes without a
        /// StoID, such as containers, are skipped.
        /// </summary>
        private void TreeListView1_CellValueChanged(object sender, TreeListCellValueChangedEventArgs e)
        {

            try
            {
                Node selectedNode = e.Row as Node;
                List<Node> nodelist = treeList.ItemsSource as List<Node>;
                if (!String.IsNullOrEmpty(selectedNode.StoID))
                {
                    Item item = lines.Where(x => x.myItem.ID == selectedNode.StoID).FirstOrDefault();
                    // The result is recomputed from the whole tree instead of adjusted by the
                    // difference, so it also covers edits that merged nodes or changed other
                    // cells.
                    item.PQuantity = item.Quantity - nodelist.Where(x => x.StoID == selectedNode.StoID).Sum(x => x.Quantity);
                    gcItems.RefreshData();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Makes the whole screen one step larger. Fonts grow by 1; grid row and cell heights and
        /// the tree cell height grow by 10; the node image and the listed buttons grow by 2.
        /// DecreaseFont_Click reverses each step by the same amounts.
        /// </summary>
        private void IncreaseFont_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                grvRows.FontSize++;
                treeListView1.FontSize++;
                Style s1 = grvRows.RowStyle;
                Style s2 = grvRows.CellStyle;
                Style s4 = treeListView1.CellStyle;

                // Height setters are read from the current styles. A style without a Height setter
                // leaves that height unchanged, and a missing style throws and is shown by the
                // catch.
                Setter setter1 = s1.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == FrameworkElement.HeightProperty);
                Setter setter2 = s2.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == FrameworkElement.HeightProperty);
                Setter setter4 = s4.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == FrameworkElement.HeightProperty);
                if (setter1 != null)
                {
                    // New styles are built instead of editing the old ones, because a WPF style in
                    // use is sealed and its setters cannot change. Example: a row 30 high becomes
                    // 40.
                    grvRows.RowStyle = new Style(typeof(RowControl))
                    {
                        Setters = { new Setter(FrameworkElement.HeightProperty, (double)setter1.Value + 10.0d) }
                    };
                    gcItems.UpdateLayout();
                }
                if (setter1 != null)
                {
                    // The grid cell height is derived from the row style's height setter, so row
                    // and cell end up with the same new height.
                    grvRows.CellStyle = new Style(typeof(CellEditor))
                    {
                        Setters = { new Setter(FrameworkElement.HeightProperty, (double)setter1.Value + 10.0d) }
                    };
                    gcItems.UpdateLayout();
                    
                }
                if (setter4 != null)
                {
                    treeListView1.CellStyle = new Style(typeof(CellEditor))
                    { 
                        Setters = { new Setter(FrameworkElement.HeightProperty, (double)setter4.Value + 10.0d) }
                    };
                    treeListView1.UpdateLayout();
                }

                gcItems.FontSize++;
                // The image size is read back from its text form. The part before ';' is taken as
                // the side, and the new size stays square, e.g. 16 becomes 18 by 18.
                string[] imageStyle = treeListView1.NodeImageSize.ToString().Split(';');
                treeListView1.NodeImageSize = new Size { Height = int.Parse(imageStyle[0]) + 2, Width = int.Parse(imageStyle[0]) + 2 };
                btnInsertPalette.Height = btnInsertPalette.Height + 2;
                btnInsertBox.Height = btnInsertBox.Height + 2;
                btnInsertBag.Height = btnInsertBag.Height + 2;
                btnDelete.Height = btnDelete.Height + 2;
                btnDeletePackage.Height = btnDeletePackage.Height + 2;
                btnSave.Height = btnSave.Height + 2;
                btnComplete.Height = btnComplete.Height + 2;

                btnPreview.Height = btnPreview.Height + 2;
                btnPreviewObject.Height = btnPreviewObject.Height + 2;
                btnPrint.Height = btnPrint.Height + 2;
                btnPrintObject.Height = btnPrintObject.Height + 2;
                btnPreview.Width = btnPreview.Width + 2;
                btnPreviewObject.Width = btnPreviewObject.Width + 2;
                btnPrint.Width = btnPrint.Width + 2;
                btnPrintObject.Width = btnPrintObject.Width + 2;

                headerPrint.FontSize++;
                headerPrintObject.FontSize++;
                liForm.FontSize++;
                liFormobject.FontSize++;
                liPrinter.FontSize++;
                liPrinterobject.FontSize++;
                lipkgDOC.FontSize++;
                liTrader.FontSize++;
                liWDOCIDs.FontSize++;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Mirror of IncreaseFont_Click, subtracting the same amounts. No lower limit is checked,
        /// so repeated clicks keep shrinking sizes.
        /// </summary>
        private void DecreaseFont_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                grvRows.FontSize--;
                treeListView1.FontSize--;

                Style s1 = grvRows.RowStyle;
                Style s2 = grvRows.CellStyle;
                Style s4 = treeListView1.CellStyle;

                Setter setter1 = s1.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == FrameworkElement.HeightProperty);
                Setter setter2 = s2.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == FrameworkElement.HeightProperty);
                Setter setter4 = s4.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == FrameworkElement.HeightProperty);
                if (setter1 != null)
                {
                    grvRows.RowStyle = new Style(typeof(RowControl))
                    {
                        Setters = { new Setter(FrameworkElement.HeightProperty, (double)setter1.Value - 10.0d) }
                    };
                    gcItems.UpdateLayout();
                }
                if (setter1 != null)
                {
                    grvRows.CellStyle = new Style(typeof(CellEditor))
                    {
                        Setters = { new Setter(FrameworkElement.HeightProperty, (double)setter1.Value - 10.0d) }
                    };
                    gcItems.UpdateLayout();

                }
                if (setter4 != null)
                {
                    treeListView1.CellStyle = new Style(typeof(CellEditor))
                    { 
                        Setters = { new Setter(FrameworkElement.HeightProperty, (double)setter4.Value - 10.0d) }
                    };
                    treeListView1.UpdateLayout();
                }

                gcItems.FontSize--;
                string[] imageStyle = treeListView1.NodeImageSize.ToString().Split(';');
                treeListView1.NodeImageSize = new Size { Height = int.Parse(imageStyle[0]) - 2, Width = int.Parse(imageStyle[0]) - 2 };
                btnInsertPalette.Height = btnInsertPalette.Height - 2;
                btnInsertBox.Height = btnInsertBox.Height - 2;
                btnInsertBag.Height = btnInsertBag.Height - 2;
                btnDelete.Height = btnDelete.Height - 2;
                btnDeletePackage.Height = btnDeletePackage.Height - 2;
                btnSave.Height = btnSave.Height - 2;
                btnComplete.Height = btnComplete.Height - 2;
                btnPreview.Height = btnPreview.Height - 2;
                btnPreviewObject.Height = btnPreviewObject.Height - 2;
                btnPrint.Height = btnPrint.Height - 2;
                btnPrintObject.Height = btnPrintObject.Height - 2;
                btnPreview.Width = btnPreview.Width - 2;
                btnPreviewObject.Width = btnPreviewObject.Width - 2;
                btnPrint.Width = btnPrint.Width - 2;
                btnPrintObject.Width = btnPrintObject.Width - 2;

                headerPrint.FontSize--;
                headerPrintObject.FontSize--;
                liForm.FontSize--;
                liFormobject.FontSize--;
                liPrinter.FontSize--;
                liPrinterobject.FontSize--;
                liTrader.FontSize--;
                lipkgDOC.FontSize--;
                liWDOCIDs.FontSize--;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Saves the tree and packed quantities without completing. It first asks the server
        /// whether the package is paused; a paused package is saved, released from in-progress, and
        /// its tab closed. A result starting with "2" counts as success; otherwise the text after
        /// '#' is shown.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {


            // Starts empty so that, when Save was never reached, the split in the finally block
            // yields "" and the reload is skipped.
            string message = string.Empty;
            using (new WaitCursor())
            {
                try
                {
                    // Checked before saving, so a package paused on the server is saved one last
                    // time and then closed.
                    bool isPause = await isPaused();
                    if (isPause)
                    {
                        DXMessageBox.Show("Η συσκευασία πρέπει να σταματήσει γιατί έχει παγώσει λόγω αλλαγών! Θα αποθηκευτεί η μέχρι τώρα δουλειά σας και θα κλείσει το Tab.", "ΠΡΟΣΟΧΗ!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        message = await Save("");
                        string[] messagesplit = message.Split('#');
                        if (messagesplit[0] == "2")
                        {
                            DXMessageBox.Show("Η συσκευασία αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            // Marks the package as no longer in progress before the tab is
                            // removed.
                            int res = await request.InNotInProgressPackageInvoice(ID);
                            parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                        }
                        else
                            DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        message = await Save("");
                        string[] messagesplit = message.Split('#');
                        if (messagesplit[0] == "2")
                        {
                            DXMessageBox.Show("Η συσκευασία αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                            DXMessageBox.Show("Η συσκευασία  δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // After any successful save, the screen reloads through Set, so lines and tree
                    // come back as stored.
                    string[] messagesplit = message.Split('#');
                    if (messagesplit[0] == "2")
                        Set();
                }

            }
        }

        /// <summary>
        /// Completes the package. When any line still has quantity left, the user must confirm
        /// twice. A paused package is saved with status "1", released and closed as in
        /// btnSave_Click. Otherwise it is saved with status "2".
        /// </summary>
        private async void btnComplete_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // Sum of all remaining quantities; 0 means everything is already in the tree and
                // no confirmation is asked.
                float remaining = lines.Select(x => x.PQuantity).Sum();
                bool continueToComplete = false;
                if (remaining > 0)
                {

                    MessageBoxResult result = DXMessageBox.Show("Υπάρχουν εναπομείναντες ποσότητες,είστε σίγουρος ότι έχετε ολοκληρώσει την συσκευασία;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.Yes)
                    {
                        MessageBoxResult result2 = DXMessageBox.Show("Είστε σίγουρος;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result2 == MessageBoxResult.Yes)
                            continueToComplete = true;
                    }
                }
                else
                {
                    continueToComplete = true;
                }

                if (continueToComplete)
                {
                    string message = string.Empty;
                    bool isPause = false;
                    using (new WaitCursor())
                    {
                        try
                        {
                            isPause = await isPaused();
                            if (isPause)
                            {
                                DXMessageBox.Show("Η συσκευασία πρέπει να σταματήσει γιατί έχει παγώσει λόγω αλλαγών! Θα αποθηκευτεί η μέχρι τώρα δουλειά σας και θα κλείσει το Tab.", "ΠΡΟΣΟΧΗ!", MessageBoxButton.OK, MessageBoxImage.Warning);
                                // Status "1" is passed when the package turns out to be paused,
                                // instead of the "2" used for a normal completion below.
                                message = await Save("1");
                                string[] messagesplit = message.Split('#');
                                if (messagesplit[0] == "2")
                                {
                                    DXMessageBox.Show("Η συσκευασία αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                    int res = await request.InNotInProgressPackageInvoice(ID);
                                    parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                                }
                                else
                                    DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                message = await Save("2");
                                string[] messagesplit = message.Split('#');
                                if (messagesplit[0] == "2")
                                {
                                    DXMessageBox.Show("Η συσκευασία αποθηκεύτηκε/ολοκληρώθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else
                                    DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        finally
                        {
                            // On success the tab closes here, after the message, unless the paused
                            // branch already closed it.
                            string[] messagesplit = message.Split('#');
                            if (messagesplit[0] == "2" && !isPause)
                                parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                        }
                    }
                }


                
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// During a drag inside the tree, refuses drops onto targets with ActualLevel above 4 and
        /// onto product nodes, the same limits the insert buttons keep. With no node under the
        /// pointer, the level counts as 0 and the drop is allowed.
        /// </summary>
        private void TreeListView1_DragRecordOver(object sender, DragRecordOverEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.TreeListView treeListView = sender as TreeListView;
                DevExpress.Xpf.Grid.TreeListNode position = treeListView.GetNodeByRowHandle(e.TargetRowHandle);
                int level = position == null ? 0 : position.ActualLevel;
                if (level > 4)
                {
                    e.Effects = DragDropEffects.None;
                }
                Node node = e.TargetRecord as Node;
                // Checked on its own, so a product target is refused even at a shallow level.
                if (node != null && node.Type == "Product")
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Saves, then prints the selected packaging form to the selected printer. A form not
        /// ending in ".rpt" is handed to PrintDevExpress. Otherwise it runs as a Crystal Reports
        /// file from RptPath\Packaging\ with the package ID as parameter 0. The chosen printer and
        /// form are remembered in settings, and the screen reloads. With no form selected, nothing
        /// is printed after the save.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                string message = string.Empty;
                using (new WaitCursor())
                {
                    try
                    {
                        message = await Save("");
                        string[] messagesplit = message.Split('#');
                        if (messagesplit[0] == "2")
                        {
                            if (cbReports.EditValue != null)
                            {
                                if (!cbReports.EditValue.ToString().EndsWith(".rpt"))
                                {
                                    // Not awaited: PrintDevExpress is async void, so this handler
                                    // returns and its wait cursor ends while printing goes on
                                    // under its own wait cursor.
                                    PrintDevExpress();
                                    return;
                                }
                                string printername = cbPrinters.EditValue.ToString();
                                DataTable dtGlx = ReadXml.Galaxy;
                                DataRow drGlx = dtGlx.Rows[0];
                                DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                                ReportDocument cryRpt = new ReportDocument();
                                cryRpt.Load(Properties.Settings.Default.RptPath + @"Packaging\" + cbReports.EditValue.ToString());
                                DataTable dtConG = new DataTable();
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];
                                // The report logs on with the user and password of the
                                // MobileConnection entry read through ReadXml, trimmed of spaces.
                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                                // Fills the report's first parameter with the package ID as text.
                                cryRpt.SetParameterValue(0, ID);
                                ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                                cryRpt.PrintOptions.PrinterName = printername;
                                // Prints one copy, collated, with 0 and 0 as start and end page,
                                // which stands for all pages.
                                cryRpt.PrintToPrinter(1, true, 0, 0);
                                cryRpt.Close();
                                // Written only after PrintToPrinter returns, so a failed print
                                // does not change the remembered choices.
                                Properties.Settings.Default.LastPackagingPrinter = cbPrinters.EditValue.ToString();
                                Properties.Settings.Default.LastPackagingForm = cbReports.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                Set();
                            }
                        }
                        else
                            DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }



        /// <summary>
        /// Saves, then previews the selected packaging form. Non-".rpt" forms go to
        /// PreviewDevExpress. Crystal forms are shown in a WinForms Form holding a
        /// CrystalReportViewer, maximized and modal.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                string message = string.Empty;
                // Here the form is checked before saving, so with no form selected nothing is
                // saved at all, unlike PrintButton_Click.
                if (cbReports.EditValue != null)
                {
                    using (new WaitCursor())
                    {
                        message = await Save("");
                        string[] messagesplit = message.Split('#');
                        if (messagesplit[0] == "2")
                        {
                            if (!cbReports.EditValue.ToString().EndsWith(".rpt"))
                            {
                                PreviewDevExpress();
                                return;
                            }
                            DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + @"Packaging\" + cbReports.EditValue.ToString());
                            DataTable dtConG = new DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            cryRpt.SetParameterValue(0, ID);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            System.IO.Stream ms = cryRpt.ExportToStream(ExportFormatType.PortableDocFormat);

                            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
                            {
                                

                                CrystalDecisions.Windows.Forms.CrystalReportViewer tempViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                tempViewer.Dock = System.Windows.Forms.DockStyle.Fill; ;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                // The viewer reads the report document directly; the report is
                                // closed only after the preview window is closed.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();

                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;

                                // ShowDialog blocks until the preview window is closed; the using
                                // block then disposes the form and the viewer.
                                form.ShowDialog();
                                

                            }
                            cryRpt.Close();
                            // Only the form is remembered here, since a preview uses no printer.
                            Properties.Settings.Default.LastPackagingForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                            Set();
                        }

                    }
                
            }
            }


            catch (Exception ex)
            {
                SetError.NewError("PreviewClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Loads the DevExpress report layout from the form file and sets its first parameter to
        /// the package ID. request.RenderReport produces the result, which opens in a print preview
        /// owned by parentWindow. The form choice is saved, and the screen reloads.
        /// </summary>
        private async void PreviewDevExpress()
        {
            try
            {
                using (new WaitCursor())
                {
                    string formpath = Properties.Settings.Default.RptPath + @"Packaging\" + cbReports.EditValue.ToString();
             
                    DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();
                    report.LoadLayout(formpath);
                    // Assumes the layout declares at least one parameter; otherwise the indexer
                    // throws and the catch logs it.
                    report.Parameters[0].Value = ID;
                    DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);


                    PrintHelper.ShowPrintPreview(parentWindow, resultReport);
                    Properties.Settings.Default.LastPackagingForm = cbReports.EditValue.ToString();
                    Properties.Settings.Default.Save();
                    Set();

                    return;

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewDevExpress", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same as PreviewDevExpress, but prints the rendered report straight to the printer in
        /// cbPrinters without the status dialog, and remembers both printer and form.
        /// </summary>
        private async void PrintDevExpress()
        {
            try
            {
                using (new WaitCursor())
                {

                    string printername = cbPrinters.EditValue.ToString();
                    string formpath = Properties.Settings.Default.RptPath + @"Packaging\" + cbReports.EditValue.ToString();

                    DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();
                    report.LoadLayout(formpath);
                    report.Parameters[0].Value = ID;
                    DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);


                    resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                    resultReport.Print(printername);
                    Properties.Settings.Default.LastPackagingPrinter = cbPrinters.EditValue.ToString();
                    Properties.Settings.Default.LastPackagingForm = cbReports.EditValue.ToString();
                    Properties.Settings.Default.Save();
                    Set();


                    return;

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewDevExpress", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Gives a report data source a SQL Server connection with SQL Server authentication, built
        /// from ServerName, DatabaseName, UserID and Password.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e) { e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer); }

        /// <summary>
        /// Prints a label for the selected tree node. A node and a label form must both be
        /// selected, otherwise nothing happens, not even the save. After a successful save, the
        /// label report receives the package ID and the node's Outline as parameters 0 and 1.
        /// </summary>
        private async void PrintButtonObject_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                string message = string.Empty;
                using (new WaitCursor())
                {
                    try
                    {
                        Node selectedNode = treeList.SelectedItem as Node;

                        if(cbReportsObject.EditValue != null && selectedNode != null)
                        {
                            message = await Save("");
                            string[] messagesplit = message.Split('#');
                            if (messagesplit[0] == "2")
                            {
                                if (!cbReportsObject.EditValue.ToString().EndsWith(".rpt"))
                                {
                                    PrintObjectDevExpress();
                                    return;
                                }

                                // The node is looked up by ID in the list Save just filled, so its
                                // Outline is current. First throws when the node is missing, and
                                // the catch reports it.
                                Node actualnode = completedNodelist.Where(x => x.ID == selectedNode.ID).First();

                                string printername = cbPrintersObject.EditValue.ToString();
                                DataTable dtGlx = ReadXml.Galaxy;
                                DataRow drGlx = dtGlx.Rows[0];
                                DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                                ReportDocument cryRpt = new ReportDocument();
                                // Label forms come from the PackagingLabel folder, separate from
                                // the document forms.
                                cryRpt.Load(Properties.Settings.Default.RptPath + @"PackagingLabel\" + cbReportsObject.EditValue.ToString());
                                DataTable dtConG = new DataTable();
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];
                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                                cryRpt.SetParameterValue(0, ID);
                                cryRpt.SetParameterValue(1, actualnode.Outline);
                                ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                                cryRpt.PrintOptions.PrinterName = printername;
                                cryRpt.PrintToPrinter(1, true, 0, 0);
                                cryRpt.Close();
                                // Label printer and label form are stored apart from the document
                                // printer and form, so each side restores its own choices.
                                Properties.Settings.Default.LastPackagingLabelPrinter = cbPrintersObject.EditValue.ToString();
                                Properties.Settings.Default.LastPackagingLabelForm = cbReportsObject.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                Set();
                            }
                            else
                                DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Deletes the whole package after two confirmations. The server first checks whether
        /// deletion is allowed: "OK" continues, any other text is shown as the reason, and an empty
        /// answer ends silently. A delete result of 1 closes the tab; any other result shows a
        /// failure message.
        /// </summary>
        private async void DeletePackage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DXMessageBox.Show("Θέλετε να διαγράψετε την συσκευασία;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    MessageBoxResult result2 = DXMessageBox.Show("Είστε σίγουρος;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result2 == MessageBoxResult.Yes)
                    {
                        // The current user's full name goes with both the check and the delete
                        // call.
                        string message = await request.CheckForDeletePackageInvoice(ID, parentWindow.currentUser.FullName);
                        if (!string.IsNullOrEmpty(message))
                        {
                            if (message == "OK")
                            {
                                int result1 = await request.DeletePackageInvoice(ID, parentWindow.currentUser.FullName);
                                if (result1 == 1)
                                {
                                    DXMessageBox.Show("H συσκευασία διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                    parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                                }
                                else
                                    DXMessageBox.Show("H συσκευασία δεν διαγράφηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                DXMessageBox.Show(message, "Αδύνατη η διαγραφή!", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("DeletePackage", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Label preview: works like BtnPreview_Click, but for the selected tree node. It reads the
        /// node's Outline from completedNodelist and passes it as the second report parameter of a
        /// form from RptPath\PackagingLabel\.
        /// </summary>
        private async void BtnPreviewObject_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                string message = string.Empty;
                Node selectedNode = treeList.SelectedItem as Node;

                if (cbReportsObject.EditValue != null && selectedNode != null)
                {
                    using (new WaitCursor())
                    {
                        message = await Save("");
                        string[] messagesplit = message.Split('#');
                        if (messagesplit[0] == "2")
                        {
                            
                            if (!cbReportsObject.EditValue.ToString().EndsWith(".rpt"))
                            {
                                PreviewObjectDevExpress();
                                return;
                            }

                            Node actualnode = completedNodelist.Where(x => x.ID == selectedNode.ID).First();

                            DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + @"PackagingLabel\" + cbReportsObject.EditValue.ToString());
                            DataTable dtConG = new DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            cryRpt.SetParameterValue(0, ID);
                            cryRpt.SetParameterValue(1, actualnode.Outline);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            System.IO.Stream ms = cryRpt.ExportToStream(ExportFormatType.PortableDocFormat);

                            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
                            {

                                CrystalDecisions.Windows.Forms.CrystalReportViewer tempViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                tempViewer.Dock = System.Windows.Forms.DockStyle.Fill; ;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();

                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;



                                form.ShowDialog();


                            }
                            cryRpt.Close();
                            Properties.Settings.Default.LastPackagingLabelForm = cbReportsObject.EditValue.ToString();
                            Properties.Settings.Default.Save();
                            Set();
                        }

                    }
                }
            }

            catch (Exception ex)
            {
                SetError.NewError("PreviewClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// DevExpress label preview. It reads the Outline of the selected node from
        /// completedNodelist and sets it as the second report parameter, after the package ID. It
        /// relies on the caller having saved just before and on the selection still being the same.
        /// </summary>
        private async void PreviewObjectDevExpress()
        {
            try
            {
                using (new WaitCursor())
                {
                    Node selectedNode = treeList.SelectedItem as Node;
                    Node actualnode = completedNodelist.Where(x => x.ID == selectedNode.ID).First();
                    string formpath = Properties.Settings.Default.RptPath + @"PackagingLabel\" + cbReportsObject.EditValue.ToString();

                    DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();
                    report.LoadLayout(formpath);
                    report.Parameters[0].Value = ID;
                    report.Parameters[1].Value = actualnode.Outline;
                    DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);


                    PrintHelper.ShowPrintPreview(parentWindow, resultReport);
                    Properties.Settings.Default.LastPackagingLabelForm = cbReportsObject.EditValue.ToString();
                    Properties.Settings.Default.Save();
                    Set();


                    return;

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewDevExpress", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Prints the DevExpress label for the selected node to the printer in cbPrintersObject,
        /// with the same parameters as PreviewObjectDevExpress, and remembers printer and label
        /// form.
        /// </summary>
        private async void PrintObjectDevExpress()
        {
            try
            {
                using (new WaitCursor())
                {
                    string printername = cbPrintersObject.EditValue.ToString();
                    Node selectedNode = treeList.SelectedItem as Node;
                    Node actualnode = completedNodelist.Where(x => x.ID == selectedNode.ID).First();
                    string formpath = Properties.Settings.Default.RptPath + @"PackagingLabel\" + cbReportsObject.EditValue.ToString();

                    DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();
                    report.LoadLayout(formpath);
                    report.Parameters[0].Value = ID;
                    report.Parameters[1].Value = actualnode.Outline;
                    DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);


                    resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                    resultReport.Print(printername);
                    Properties.Settings.Default.LastPackagingLabelPrinter = cbPrintersObject.EditValue.ToString();
                    Properties.Settings.Default.LastPackagingLabelForm = cbReportsObject.EditValue.ToString();
                    Properties.Settings.Default.Save();
                    Set();


                    return;

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewDevExpress", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Sends the lines and the whole tree to the server and returns its answer, which callers
        /// treat as success when the part before '#' is "2". Local failures come back as "0#" plus
        /// a message instead of an exception. Status is forwarded unchanged: callers pass "" for a
        /// plain save, and "1" or "2" from btnComplete_Click. The method also reshapes the tree
        /// under a single Package root and writes Outline and ParentIndex on nodes.
        /// </summary>
        public async Task<string> Save(string status)
        {
            string message = String.Empty;
            try
            {
                using (new WaitCursor())
                {
                    try
                    {
                        // The first table has one row per line with its packed amount, Quantity
                        // minus PQuantity. A line of 10 with 3 left sends 7.
                        DataSet dataSet = new DataSet();
                        DataTable dt = new DataTable();
                        dt.Columns.Add("ID");
                        dt.Columns.Add("PkgDOCID");
                        dt.Columns.Add("PQUANTITY");

                        foreach (Item item in lines)
                        {
                            DataRow dtr = dt.NewRow();
                            dtr["ID"] = item.ID;
                            dtr["PkgDOCID"] = invoice.ID;
                            dtr["PQUANTITY"] = item.Quantity - item.PQuantity;
                            // A negative remaining quantity means more was packed than the line
                            // holds. The save stops here, before the tree is touched or anything
                            // is sent, and the rows already built are discarded.
                            if (item.PQuantity < 0)
                                return "0" + "#" + "Υπάρχουν είδη που πρέπει να αφαιρεθούν από την συσκευασία. Δες τις κόκκινες γραμμές στο αριστερό μέρος της οθόνης." ;

                            dt.Rows.Add(dtr);
                        }
                        dataSet.Tables.Add(dt);

                        DataTable dt2 = new DataTable();
                        dt2.Columns.Add("ID");
                        dt2.Columns.Add("ParentID");
                        dt2.Columns.Add("Code");
                        dt2.Columns.Add("Description");
                        dt2.Columns.Add("Type");
                        dt2.Columns.Add("Quantity");
                        dt2.Columns.Add("StoID");
                        dt2.Columns.Add("Notes");
                        dt2.Columns.Add("Outline");
                        dt2.Columns.Add("ParentIndex");


                        // This is the same list object the tree is bound to, so the ParentID,
                        // Outline and ParentIndex changes below also change the nodes on screen.
                        completedNodelist = treeList.ItemsSource as List<Node>;
                        // One node of Type "Package" becomes the only root, reused when an earlier
                        // save left one in the tree. Every other top-level node gets its ID as
                        // ParentID, so what is sent always has a single root whatever the user built.
                        string ParntID = Guid.NewGuid().ToString();
                        Node packageRoot = completedNodelist.Where(x => x.Type == "Package" && x.ParentID == null).FirstOrDefault();
                        if (packageRoot != null)
                            ParntID = packageRoot.ID;
                         TreeListNodeCollection tyest = treeListView1.Nodes;
                            foreach (TreeListNode item in tyest)
                            {
                                Node node = item.Content as Node;
                                if (node != packageRoot)
                                    node.ParentID = ParntID;
                            }


                                // A new Package root is added only when none was found. Its ID is
                                // the GUID already given to the other top-level nodes as their
                                // ParentID.
                                if (packageRoot == null)
                                completedNodelist.Add(new Node()
                                {
                                    ID = ParntID,
                                    ParentID = null,
                                    Code = "",
                                    Quantity = 0,
                                    Type = "Package",
                                    StoID = "",
                                    isItem = false,
                                    Notes = "",
                                    Description = ""
                                });
                        
                            // The tree is refreshed and fully expanded before the Outline pass, so
                            // each node's VisibleIndex counts over the whole tree.
                            treeList.RefreshData();
                            treeListView1.ExpandAllNodes();
                             foreach (TreeListNode item in tyest)
                            {
                                Node node = completedNodelist.Where(x => x.ID == (item.Content as Node).ID).FirstOrDefault();
                                // Outline code: each level appends its visible index padded to
                                // four digits by prefixing "000" and keeping the last four
                                // characters. A root at index 0 gives "0000", its child at index 3
                                // gives "00000003", and a grandchild at 12 gives "000000030012".
                                // Indexes above 9999 keep only their last four digits. The seven
                                // nested loops cover seven levels.
                                string itemindex = "000" + item.VisibleIndex.ToString();
                                itemindex = itemindex.Substring(itemindex.Length - 4);
                                node.Outline = itemindex;
                                // ParentIndex stores the visible index of the node's visible
                                // parent, as text.
                                node.ParentIndex = item.VisibleParent.VisibleIndex.ToString();

                                foreach (TreeListNode item2 in item.Nodes)
                                {
                                    Node node2 = completedNodelist.Where(x => x.ID == (item2.Content as Node).ID).FirstOrDefault();
                                    string itemindex2 = "000" + item2.VisibleIndex.ToString();
                                    itemindex2 = itemindex2.Substring(itemindex2.Length - 4);
                                    node2.Outline = itemindex + itemindex2;
                                    node2.ParentIndex = item2.VisibleParent.VisibleIndex.ToString();

                                    foreach (TreeListNode item3 in item2.Nodes)
                                    {
                                        Node node3 = completedNodelist.Where(x => x.ID == (item3.Content as Node).ID).FirstOrDefault();
                                        string itemindex3 = "000" + item3.VisibleIndex.ToString();
                                        itemindex3 = itemindex3.Substring(itemindex3.Length - 4);
                                        node3.Outline = itemindex + itemindex2 + itemindex3;
                                        node3.ParentIndex = item3.VisibleParent.VisibleIndex.ToString();
                                        foreach (TreeListNode item4 in item3.Nodes)
                                        {

                                            Node node4 = completedNodelist.Where(x => x.ID == (item4.Content as Node).ID).FirstOrDefault();
                                            string itemindex4 = "000" + item4.VisibleIndex.ToString();
                                            itemindex4 = itemindex4.Substring(itemindex4.Length - 4);
                                            node4.Outline = itemindex + itemindex2 + itemindex3 + itemindex4;
                                            node4.ParentIndex = item4.VisibleParent.VisibleIndex.ToString();

                                            foreach (TreeListNode item5 in item4.Nodes)
                                            {

                                                Node node5 = completedNodelist.Where(x => x.ID == (item5.Content as Node).ID).FirstOrDefault();
                                                string itemindex5 = "000" + item5.VisibleIndex.ToString();
                                                itemindex5 = itemindex5.Substring(itemindex5.Length - 4);
                                                node5.Outline = itemindex + itemindex2 + itemindex3 + itemindex4 + itemindex5;
                                                node5.ParentIndex = item5.VisibleParent.VisibleIndex.ToString();

                                                foreach (TreeListNode item6 in item5.Nodes)
                                                {

                                                    Node node6 = completedNodelist.Where(x => x.ID == (item6.Content as Node).ID).FirstOrDefault();
                                                    string itemindex6 = "000" + item6.VisibleIndex.ToString();
                                                    itemindex6 = itemindex6.Substring(itemindex6.Length - 4);
                                                    node6.Outline = itemindex + itemindex2 + itemindex3 + itemindex4 + itemindex5 + itemindex6;
                                                    node6.ParentIndex = item6.VisibleParent.VisibleIndex.ToString();

                                                    foreach (TreeListNode item7 in item6.Nodes)
                                                    {

                                                        Node node7 = completedNodelist.Where(x => x.ID == (item7.Content as Node).ID).FirstOrDefault();
                                                        string itemindex7 = "000" + item7.VisibleIndex.ToString();
                                                        itemindex7 = itemindex7.Substring(itemindex7.Length - 4);
                                                        node7.Outline = itemindex + itemindex2 + itemindex3 + itemindex4 + itemindex5 + itemindex6 + itemindex7;
                                                        node7.ParentIndex = item7.VisibleParent.VisibleIndex.ToString();
                                                    }
                                                }
                                            }
                                        }
                                    }

                            }
                        }
                        


                        // The second table holds every node of the list, including the package
                        // root, with its links, quantity, codes and notes.
                        foreach (Node item in completedNodelist)
                        {
                            DataRow dtr = dt2.NewRow();
                            dtr["ID"] = item.ID;
                            dtr["ParentID"] = item.ParentID;
                            dtr["Code"] = item.Code;
                            dtr["Description"] = item.Description;
                            dtr["Type"] = item.Type;
                            dtr["Quantity"] = item.Quantity;
                            dtr["StoID"] = item.StoID;
                            dtr["Notes"] = item.Notes;
                            dtr["Outline"] = item.Outline;
                            dtr["ParentIndex"] = item.ParentIndex;

                            dt2.Rows.Add(dtr);
                        }
                        dataSet.Tables.Add(dt2);
                        // Sends both tables with the current user's full name and the status; the
                        // returned text is passed back unchanged.
                        message = await request.SavePackaging(dataSet, parentWindow.currentUser.FullName, status);
                        string[] messagesplit = message.Split('#');
                         return message;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        return "0" + "#" + ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                return "0" + "#" + ex.Message; ;
            }
        }

        /// <summary>
        /// Opens the combo's drop-down on any left click, not only on the arrow.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBoxEdit cb = sender as ComboBoxEdit;
            if (cb != null)
                cb.IsPopupOpen = true;
        }

        /// <summary>
        /// Barcode scanning. On Enter, it finds the lines whose item matches the scanned barcode
        /// and moves their whole remaining quantity into the tree, the same way InsertToTree_Click
        /// does for all lines, then clears the box.
        /// </summary>
        private void TxeScan_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    // The scan must equal a barcode, ignoring case. With no match a message is
                    // shown and the scanned text stays in the box.
                    var found = dsInvoiceLines.Tables["WMSPackageLinesBarcodes"].AsEnumerable().Where(x => x["Barcode"].ToString().ToUpper() == txeScan.Text.ToUpper());
                    // No match shows an error and keeps the scanned text for correction.
                    if (!found.Any())
                    {
                        DXMessageBox.Show("Το Barcode δεν βρέθηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // Several barcode rows can point to the same item, so matching lines are
                    // gathered into lins with a Contains check, and each line is moved once. Only
                    // lines with quantity left are taken.
                    DataTable dtsearch = found.CopyToDataTable();
                    ObservableCollection<Item> lins = new ObservableCollection<Item>();
                    foreach (DataRow row in dtsearch.Rows)
                    {
                        List<Item> items = lines.Where(x => x.myItem.ID == row["STOID"].ToString() && x.PQuantity > 0).ToList();
                        foreach (Item item in items)
                        {
                            if (!lins.Contains(item))
                            {
                                lins.Add(item);
                            }
                        }
                    }


                    foreach (Item item in lins)
                    {
                        if (item.PQuantity > 0)
                        {
                            Node selectedNode = treeList.SelectedItem as Node;
                            List<Node> nodelist = treeList.ItemsSource as List<Node>;

                            // Same depth limit as the insert buttons; with a fixed selection this
                            // fails before the first line is moved.
                            if (treeList.GetSelectedNodes().Count() > 0)
                            {
                                int level = treeList.GetSelectedNodes()[0].ActualLevel;
                                if (level > 4)
                                {
                                    DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }
                            if (selectedNode == null)
                            {
                                Node node = nodelist.Where(x => x.ParentID == null && x.StoID == item.myItem.ID).FirstOrDefault();
                                if (node == null)
                                {
                                    
                                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = null, Code = item.Code, Description = item.Description, Quantity = item.PQuantity, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = item.myItem.ID, isItem = true });
                                }
                                else
                                {
                                    node.Quantity = node.Quantity + item.PQuantity;
                                }
                                // The scanned line is fully placed: its PQuantity becomes 0.
                                item.PQuantity = item.PQuantity - item.PQuantity;
                                gcItems.RefreshData();
                                treeList.ItemsSource = nodelist;
                                treeList.RefreshData();
                            }
                            else if (selectedNode.Type != "Product")
                            {
                                Node node = nodelist.Where(x => x.ParentID == selectedNode.ID && x.StoID == item.myItem.ID).FirstOrDefault();
                                if (node == null)
                                {
                                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ID, Code = item.Code, Description = item.Description, Quantity = item.PQuantity, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = item.myItem.ID, isItem = true });
                                }
                                else
                                {
                                    node.Quantity = node.Quantity + item.PQuantity;
                                }

                                item.PQuantity = item.PQuantity - item.PQuantity;

                                gcItems.RefreshData();
                                treeList.ItemsSource = nodelist;
                                treeList.RefreshData();

                                TreeListNode[] nodes = treeList.GetSelectedNodes();
                                if (nodes.Length == 0) return;
                                int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                                treeListView1.ExpandNode(visibleIndex);
                            }
                            else if (selectedNode.Type == "Product")
                            {
                                Node node = nodelist.Where(x => x.ParentID == selectedNode.ParentID && x.StoID == item.myItem.ID).FirstOrDefault();
                                if (node == null)
                                {
                                    nodelist.Add(new Node() { ID = Guid.NewGuid().ToString(), ParentID = selectedNode.ParentID, Code = item.Code, Description = item.Description, Quantity = item.PQuantity, Type = "Product", Image = Tree.GetImageFile("Product"), StoID = item.myItem.ID, isItem = true });
                                }
                                else
                                {
                                    node.Quantity = node.Quantity + item.PQuantity;
                                }
                                item.PQuantity = item.PQuantity - item.PQuantity;
                                gcItems.RefreshData();
                                treeList.ItemsSource = nodelist;
                                treeList.RefreshData();

                                TreeListNode[] nodes = treeList.GetSelectedNodes();

                                if (nodes.Length > 0)
                                {
                                    int visibleIndex = treeListView1.GetNodeVisibleIndex(nodes[0]);
                                    treeListView1.ExpandNode(visibleIndex);
                                }
                            }
                        }
                    }
                    // Cleared only after the moves finish; the early returns above keep the
                    // scanned text.
                    txeScan.Text = "";
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Asks the server for the package's isSystemPaused flag, with null read as 0. No row means
        /// false. Any error is shown and also returns false, so callers then go on as if the
        /// package were not paused.
        /// </summary>
        private async Task<bool> isPaused()
        {

            try
            {
                bool isPaused = false;
                DataSet ds = await request.FillMobileCombobox("isnull(isSystemPaused,0)", "PKGDOC where ID=" + long.Parse(ID));
                if (ds != null)
                    if (ds.Tables.Count > 0)
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // bool.Parse needs "True" or "False" text; any other value throws into
                            // the catch below.
                            isPaused = bool.Parse(ds.Tables[0].Rows[0][0].ToString());
                        }

                return isPaused;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }
    }
}
