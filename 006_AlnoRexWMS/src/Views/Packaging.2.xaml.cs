/*
 * Lets a user pack the lines of one package document into a tree of pallets, boxes, bags and
 * product nodes, and then save, print or preview it. Set loads the header row, the lines, the
 * saved tree and the report and printer choices from the server. The handlers then move quantity
 * between each line's PQuantity (the part not yet placed) and product nodes in the List<Node>
 * behind treeList. Save wraps the tree under a temporary package root, gives each node an outline
 * code and posts both tables. Print and preview handlers call Save first and reload through Set
 * after a reply with code "2".
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Bars;
using System.Windows.Input;
using System.IO;
using AlnoRexWMS.Functions;
using RestSharp;
using CrystalDecisions.Windows.Forms;
using System.Collections.ObjectModel;
using DevExpress.Data;
using AlnoRexWMS.Settings;
using DevExpress.Xpf.Grid.TreeList;
using System.Threading.Tasks;

namespace AlnoRexWMS.Views
{
    public partial class Packaging : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Rows bound to the gcItems grid, one per package line. Each item's PQuantity is the part
        /// of Quantity not yet placed in the tree, and the handlers adjust it as quantity moves in
        /// and out of product nodes.
        /// </summary>
        public ObservableCollection<Entities.Item> lines { get; set; }

        /// <summary>
        /// Package document ID. It is concatenated into the server queries and passed as report
        /// parameter 0, and Set only calls the server for header and lines when it is non-empty.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Text shown in teTrader: the customer code and name when the header has a customer,
        /// otherwise the supplier code and name.
        /// </summary>
        public string trader { get; set; }
        /// <summary>
        /// Supplies the Tabs collection this control closes itself from, and the current user's
        /// FullName sent with saves and deletes.
        /// </summary>
        public MainWindow parentWindow;

        private int maxId;

        private PackageBrowser packageBrowser;

        /// <summary>
        /// The one client object used for every server call made by this control.
        /// </summary>
        private AlnoRexWMS.Functions.RestRequests request;

        private string Code, Type, BOID;

        /// <summary>
        /// Result of GetWMSPackageLines. Its WMSPackageLines, PkgTree and WMSPackageLinesBarcodes
        /// tables feed the grid, the tree and barcode scanning.
        /// </summary>
        private DataSet dsInvoiceLines;

        /// <summary>
        /// First row of the package header query; Set reads it to build invoice.
        /// </summary>
        public DataRow dataRow;

        /// <summary>
        /// Printer list used as the source of both cbPrinters and cbPrintersObject, so both combos
        /// offer the same site's printers.
        /// </summary>
        private DataSet dsPrinters;
        private DataSet dsPkgdoc { get; set; }
        private DataSet dsLinkPkgdoc { get; set; }
        private DataSet dsLinkPkgdocPWBOCODE { get; set; }

        /// <summary>
        /// Same list object as the tree's ItemsSource, captured by Save. Label printing looks up
        /// Outline values here, and RestoreTree removes the temporary root from it.
        /// </summary>
        private List<Node> completedNodelist { get; set; }

        /// <summary>
        /// File names found in the Packaging and PackagingLabel report folders, used as the items
        /// of cbReports and cbReportsObject.
        /// </summary>
        private List<string> forms, formsObject;
        public Entities.WMSInvoice _invoice { get; set; }
        /// <summary>
        /// Header of the package document, rebuilt by Set. The setter raises PropertyChanged so
        /// bindings against the DataContext pick up the new object.
        /// </summary>
        public Entities.WMSInvoice invoice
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
        /// Raises PropertyChanged only when at least one handler is attached.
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
        /// Stores the arguments and creates invoice, lines and the request client before
        /// InitializeComponent and before DataContext is set to this, so XAML bindings find
        /// non-null objects. Set then starts loading; it is async void, so the constructor returns
        /// before the data arrives and load errors are handled inside Set.
        /// </summary>
        public Packaging(string Code, string ID, MainWindow parentWindow, string Type, PackageBrowser packageBrowser)
        {
            this.parentWindow = parentWindow;
            this.packageBrowser = packageBrowser;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            invoice = new Entities.WMSInvoice();
            lines = new ObservableCollection<Entities.Item>();
            request = new RestRequests();
            InitializeComponent();
            // Bindings in the XAML resolve against this control, so lines, trader and invoice are
            // reachable as binding paths.
            this.DataContext = this;
            Set();
        }

        /// <summary>
        /// Loads or reloads everything the screen shows for ID and resets the grid and the tree;
        /// handlers call it again after a successful save to pull the server's view of the package.
        /// It is async void, so callers do not wait for it, and failures end in its catch, which
        /// logs through SetError.NewError and shows the message.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Holds the wait cursor for the whole load, including the awaited server calls.
                using (new WaitCursor())
                {
                    // Cleared first so a reload never shows lines from an earlier load.
                    dsInvoiceLines = new DataSet();  
                    lines.Clear();
                    // With an empty ID the server calls are skipped, and the code below works from
                    // whatever dsPkgdoc and dataRow already hold.
                    if (!String.IsNullOrEmpty(ID))
                    {
                        // FillMobileCombobox takes a column list and a FROM clause. The header is
                        // left-joined to cus and MBSupplier, so the row still comes back when
                        // either party is missing, with empty trader columns.
                        dsPkgdoc = await request.FillMobileCombobox("Pkgdoc.*,cus.CODE as ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ,cus.NAME as ΟΝΟΜΑ_ΠΕΛΑΤΗ,MBSupplier.CODE as ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ,MBSupplier.NAME as ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ", "Pkgdoc left join cus on cus.id = Pkgdoc.cusid left join MBSupplier on Pkgdoc.MBSupplierID = MBSupplier.ID where Pkgdoc.id=" + ID + "");
                        // Takes the first header row; an ID with no matching document leaves Rows
                        // empty, this throws, and the load ends in the catch.
                        dataRow = dsPkgdoc.Tables[0].Rows[0];
                        // BOID is read from the header row and kept on the control.
                        BOID = dataRow["BOID"].ToString();
                        dsInvoiceLines = await request.GetWMSPackageLines(ID);
                        // Uses the SQL Server FOR XML PATH idiom: each linked WDOCID becomes
                        // ",id", the pieces are joined, and STUFF removes the first character. For
                        // linked IDs 12 and 15 the text ",12,15" becomes "12,15".
                        dsLinkPkgdoc = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  ',' + cast(LinkPkgWDOC.WDOCID as varchar(16)) as [text()]", "LinkPkgWDOC where PkgDOCID=" + ID + " for xml path('')) as Sub(list)");
                        // The text box is only set when a row came back; otherwise it keeps what
                        // it showed before.
                        if (dsLinkPkgdoc != null && dsLinkPkgdoc.Tables.Count > 0 && dsLinkPkgdoc.Tables[0].Rows.Count > 0)
                            teWDOCIDs.Text = string.IsNullOrEmpty(dsLinkPkgdoc.Tables[0].Rows[0][0].ToString()) ? "" : dsLinkPkgdoc.Tables[0].Rows[0][0].ToString();
                        // Same joining for PWBOCODE values, with DISTINCT so a code shared by
                        // several linked rows appears once.
                        dsLinkPkgdocPWBOCODE = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  distinct(',' + cast(LinkPkgWDOC.PWBOCODE as varchar(16))) as [text()]", "LinkPkgWDOC where PkgDOCID=" + ID + " for xml path('')) as Sub(list)");
                        if (dsLinkPkgdocPWBOCODE != null && dsLinkPkgdocPWBOCODE.Tables.Count > 0 && dsLinkPkgdocPWBOCODE.Tables[0].Rows.Count > 0)
                            tepkgDOC.Text = string.IsNullOrEmpty(dsLinkPkgdocPWBOCODE.Tables[0].Rows[0][0].ToString()) ? "" : dsLinkPkgdocPWBOCODE.Tables[0].Rows[0][0].ToString();
                    }

                    // Customer takes precedence: the supplier columns are read only when the
                    // customer code is empty, and when both are empty trader keeps its previous
                    // value.
                    if (!string.IsNullOrEmpty(dsPkgdoc.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ"].ToString()))
                        trader = dsPkgdoc.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ"].ToString() + " - " + dsPkgdoc.Tables[0].Rows[0]["ΟΝΟΜΑ_ΠΕΛΑΤΗ"].ToString();
                    else if (!string.IsNullOrEmpty(dsPkgdoc.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ"].ToString()))
                        trader = dsPkgdoc.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ"].ToString() + " - " + dsPkgdoc.Tables[0].Rows[0]["ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ"].ToString();
                    teTrader.Text = trader;

                    // New lists on each call, so a reload reflects the current folder contents.
                    forms = new List<string>();
                    formsObject = new List<string>();
                    // Report files are discovered at run time; adding or removing a file in
                    // RptPath\Packaging or RptPath\PackagingLabel changes the choices without code
                    // changes. A missing folder throws and stops the rest of the load.
                    string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + "Packaging\\");
                    string[] filePathsObject = Directory.GetFiles(Properties.Settings.Default.RptPath + "PackagingLabel\\");
                    foreach (string file in filePaths)
                        forms.Add(Path.GetFileName(file));
                    foreach (string file in filePathsObject)
                        formsObject.Add(Path.GetFileName(file));

                    // Index 0 gives a default choice; the saved settings below replace it when
                    // present.
                    cbReports.ItemsSource = forms;
                    cbReports.SelectedIndex = 0;
                    cbReportsObject.ItemsSource = formsObject;
                    cbReportsObject.SelectedIndex = 0;

                    // Reads the site settings table; the CompanySite of its first row filters the
                    // printer list.
                    System.Data.DataTable dtGlx = ReadXml.Galaxy;
                    DataRow drGlx = dtGlx.Rows[0];

                    // Single quotes in CompanySite are doubled so the value stays one SQL string
                    // literal.
                    dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='" + drGlx["CompanySite"].ToString().Replace("'", "''") + "'");
                    // Both printer combos display Description and store the ID as their value.
                    cbPrinters.ItemsSource = dsPrinters.Tables[0];
                    cbPrinters.DisplayMember = "Description";
                    cbPrinters.ValueMember = "ID";

                    cbPrintersObject.ItemsSource = dsPrinters.Tables[0];
                    cbPrintersObject.DisplayMember = "Description";
                    cbPrintersObject.ValueMember = "ID";

                    //Settings defaults
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingForm))
                        cbReports.EditValue = Properties.Settings.Default.LastPackagingForm;
                    // The printer ID is kept as a string in settings and turned back into a number
                    // with long.Parse before it is assigned; a non-numeric stored value throws
                    // into the catch.
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingPrinter))
                        cbPrinters.EditValue = long.Parse(Properties.Settings.Default.LastPackagingPrinter);
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingLabelForm))
                        cbReportsObject.EditValue = Properties.Settings.Default.LastPackagingLabelForm;
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingLabelPrinter))
                        cbPrintersObject.EditValue = long.Parse(Properties.Settings.Default.LastPackagingLabelPrinter);

                    // Rebuilds the header object from dataRow. Boolean columns count as true only
                    // when non-empty and parsed by bool.Parse, so a null SENT gives isSent false,
                    // and an empty Status becomes "0". Time comes from DateTime.Today, which is
                    // the current date at midnight.
                    invoice = new Entities.WMSInvoice()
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
                        Status = (String.IsNullOrEmpty(dataRow["Status"].ToString())) ? "0" : dataRow["Status"].ToString(),
                        isSent = (!String.IsNullOrEmpty(dataRow["SENT"].ToString()) && bool.Parse(dataRow["SENT"].ToString())),
                        isNew = false,
                        isInProgress = (!String.IsNullOrEmpty(dataRow["isInProgress"].ToString()) && bool.Parse(dataRow["isInProgress"].ToString())),
                        isSystem = (!String.IsNullOrEmpty(dataRow["isSystem"].ToString()) && bool.Parse(dataRow["isSystem"].ToString())),
                        LastDevice = dataRow["LastUsername"].ToString(),
                        BOCODE = dataRow["BOCODE"].ToString(),
                        CreatedUsername = dataRow["CreatedUsername"].ToString(),
                        UpdatedUsername = dataRow["UpdatedUsername"].ToString(),
                        Lines = new ObservableCollection<Entities.Item>()
                    };


                    // Each WMSPackageLines row becomes an Item; empty numeric columns read as 0
                    // and empty text columns as "".
                    if (dsInvoiceLines != null)
                    {

                        // The table is read by name, so GetWMSPackageLines must return one called
                        // WMSPackageLines.
                        foreach (DataRow row in dsInvoiceLines.Tables["WMSPackageLines"].Rows)
                        {
                            // PQuantity is ΠΟΣΟΤΗΤΑ minus PITEMS, the amount still open for
                            // packing: ΠΟΣΟΤΗΤΑ 10 and PITEMS 4 give PQuantity 6. PreviousQuantity
                            // keeps the line quantity as loaded. float.Parse and DateTime.Parse
                            // use the current culture, and any unparsable value stops the load in
                            // the catch.
                            lines.Add(new Entities.Item()
                            {
                                ID = String.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                Balance = String.IsNullOrEmpty(row["Balance"].ToString()) ? 0 : float.Parse(row["Balance"].ToString()),
                                myItem = new Entities.MyItem() { ID = String.IsNullOrEmpty(row["ID_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ID_ΕΙΔΟΥΣ"].ToString() },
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
                                Date = (String.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToShortDateString()),
                                Time = (String.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToLongTimeString()),
                                Active = (!String.IsNullOrEmpty(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString()) && bool.Parse(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString()))
                            });
                        }
                    }
                    // Binds the grid to the same collection the handlers edit, so a RefreshData
                    // call shows their changes.
                    gcItems.ItemsSource = lines;

                    // Tree.GetNodes turns the saved PkgTree table into the node source. The
                    // handlers read it back with "as List<Node>", so the source must stay a
                    // List<Node> or those casts give null.
                    treeList.ItemsSource = Tree.GetNodes(dsInvoiceLines.Tables["PkgTree"]);
                    // Expanding every node makes all saved levels visible at once.
                    treeListView1.ExpandAllNodes();
                    TreeListNodeCollection treenodes = treeListView1.Nodes;
                }
                // Runs after the wait cursor is released; a null line set shows the load-failure
                // message.
                if (dsInvoiceLines == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                // Logs the full exception text under the InitializePackaging key before showing
                // the short message.
                Functions.SetError.NewError("InitializePackaging", ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Opens the DevExpress print preview of the lines grid view, owned by the main window.
        /// </summary>
        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Adds a "Pallet" container numbered one more than the pallets already in the source: with
        /// two present the new one is named "Παλέτα νο3". A selection at ActualLevel 5 or deeper
        /// stops it. No selection puts the pallet at the root, a selected container becomes its
        /// parent, and a selected product makes it the product's sibling, since products hold no
        /// children. The other New…_Click handlers repeat this flow with their own type and label.
        /// </summary>
        private void NewPalette_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // SelectedItem is null when nothing is selected, which sends the new node to the
                // root.
                Node parent = treeList.SelectedItem as Node;
                // Reads the live list behind the tree; nodes are added to it directly and the tree
                // is refreshed afterwards.
                var source = treeList.ItemsSource as List<Node>;
                // Counts by Type across the whole tree, not per parent.
                int count = source.Where(x => x.Type == "Pallet").Count() + 1;
                // The level comes from the tree-list node rather than the Node data item, so the
                // selection is read again as tree nodes.
                int selectedNodes = treeList.GetSelectedNodes().Count();
                if (selectedNodes > 0)
                {
                    // ActualLevel is 0-based: a selection at level 4 still accepts a child at
                    // level 5, while a selection at level 5 or deeper is refused with the level
                    // message.
                    int selectedNodelevel = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (selectedNodelevel > 4)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                if (parent == null)
                {
                    // A new GUID string keeps each node's ID distinct; ParentID null makes this a
                    // root node.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = null,
                        Code = "Παλέτα νο" + count.ToString(),
                        Type = "Pallet",
                        Image = Tree.GetImageFile("Pallet"),
                        isItem = false
                    });

                }
                else if (parent.Type != "Product")
                {
                    // A selected container becomes the parent of the new pallet.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ID,
                        Code = "Παλέτα νο" + count.ToString(),
                        Type = "Pallet",
                        Image = Tree.GetImageFile("Pallet"),
                        isItem = false
                    });
                }
                else if (parent.Type == "Product")
                {
                    // Placed under the product's own parent; for a root product that parent is
                    // null, so the pallet becomes a root node as well.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ParentID,
                        Code = "Παλέτα νο" + count.ToString(),
                        Type = "Pallet",
                        Image = Tree.GetImageFile("Pallet"),
                        isItem = false
                    });
                }
                // Re-assigning the same list and calling RefreshData makes the tree rebuild its
                // hierarchy from the ParentID values.
                treeList.ItemsSource = source;
                treeList.RefreshData();
                // After the refresh the selected node is expanded so the new child shows; with no
                // selection there is nothing to expand.
                if (parent != null)
                {
                    var nodes = treeList.GetSelectedNodes();
                    if (nodes.Count() != 0)
                    {
                        // ExpandNode takes the visible row index, so the selected tree node is
                        // converted first.
                        int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                        treeListView1.ExpandNode(index);
                    }
                }



            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same flow as NewPalette_Click for "EuroPallet" nodes, numbered among the existing euro
        /// pallets only.
        /// </summary>
        private void NewEuropeanPalette_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Node parent = treeList.SelectedItem as Node;
                var source = treeList.ItemsSource as List<Node>;
                // Euro pallets have their own counter, so the first euro pallet is numbered 1 even
                // when plain pallets exist.
                int count = source.Where(x => x.Type == "EuroPallet").Count() + 1;
                int selectedNodes = treeList.GetSelectedNodes().Count();
                if (selectedNodes > 0)
                {
                    int selectedNodelevel = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (selectedNodelevel > 4)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                // No selection: the euro pallet is added at the root.
                if (parent == null)
                {
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = null,
                        Code = "Ευρωπαλέτα νο" + count.ToString(),
                        Type = "EuroPallet",
                        Image = Tree.GetImageFile("EuroPallet"),
                        isItem = false
                    });

                }
                else if (parent.Type != "Product")
                {
                    // A selected container becomes the parent.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ID,
                        Code = "Ευρωπαλέτα νο" + count.ToString(),
                        Type = "EuroPallet",
                        Image = Tree.GetImageFile("EuroPallet"),
                        isItem = false
                    });
                }
                else if (parent.Type == "Product")
                {
                    // A selected product places the new node beside it, under the product's
                    // parent.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ParentID,
                        Code = "Ευρωπαλέτα νο" + count.ToString(),
                        Type = "EuroPallet",
                        Image = Tree.GetImageFile("EuroPallet"),
                        isItem = false
                    });
                }
                // Refresh rebuilds the hierarchy from the changed list.
                treeList.ItemsSource = source;
                treeList.RefreshData();
                if (parent != null)
                {
                    var nodes = treeList.GetSelectedNodes();
                    if (nodes.Count() != 0)
                    {
                        int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                        treeListView1.ExpandNode(index);
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same flow as NewPalette_Click for "BluePallet" nodes, with their own counter and label.
        /// </summary>
        private void NewBluePalette_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Node parent = treeList.SelectedItem as Node;
                var source = treeList.ItemsSource as List<Node>;
                // Counts only existing blue pallets when choosing the number.
                int count = source.Where(x => x.Type == "BluePallet").Count() + 1;
                int selectedNodes = treeList.GetSelectedNodes().Count();
                if (selectedNodes > 0)
                {
                    int selectedNodelevel = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (selectedNodelevel > 4)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                if (parent == null)
                {
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = null,
                        Code = "Μπλε Παλέτα νο" + count.ToString(),
                        Type = "BluePallet",
                        Image = Tree.GetImageFile("BluePallet"),
                        isItem = false
                    });

                }
                else if (parent.Type != "Product")
                {
                    // A selected container becomes the parent of the blue pallet.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ID,
                        Code = "Μπλε Παλέτα νο" + count.ToString(),
                        Type = "BluePallet",
                        Image = Tree.GetImageFile("BluePallet"),
                        isItem = false
                    });
                }
                else if (parent.Type == "Product")
                {
                    // A selected product makes the blue pallet its sibling.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ParentID,
                        Code = "Μπλε Παλέτα νο" + count.ToString(),
                        Type = "BluePallet",
                        Image = Tree.GetImageFile("BluePallet"),
                        isItem = false
                    });
                }
                treeList.ItemsSource = source;
                treeList.RefreshData();
                if (parent != null)
                {
                    var nodes = treeList.GetSelectedNodes();
                    if (nodes.Count() != 0)
                    {
                        int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                        treeListView1.ExpandNode(index);
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same flow as NewPalette_Click for "Box" nodes, numbered among boxes only.
        /// </summary>
        private void NewBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Node parent = treeList.SelectedItem as Node;
                var source = treeList.ItemsSource as List<Node>;
                // Two boxes already in the tree make this one number 3.
                int count = source.Where(x => x.Type == "Box").Count() + 1;
                int selectedNodes = treeList.GetSelectedNodes().Count();
                if (selectedNodes > 0)
                {
                    int selectedNodelevel = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (selectedNodelevel > 4)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                if (parent == null)
                {
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = null,
                        Code = "Κιβώτιο νο" + count.ToString(),
                        Type = "Box",
                        Image = Tree.GetImageFile("Box"),
                        isItem = false
                    });

                }
                else if (parent.Type != "Product")
                {
                    // Boxes can go inside any container, including another box.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ID,
                        Code = "Κιβώτιο νο" + count.ToString(),
                        Type = "Box",
                        Image = Tree.GetImageFile("Box"),
                        isItem = false
                    });
                }
                else if (parent.Type == "Product")
                {
                    // A selected product puts the box under that product's parent.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ParentID,
                        Code = "Κιβώτιο νο" + count.ToString(),
                        Type = "Box",
                        Image = Tree.GetImageFile("Box"),
                        isItem = false
                    });
                }
                treeList.ItemsSource = source;
                treeList.RefreshData();
                if (parent != null)
                {
                    var nodes = treeList.GetSelectedNodes();
                    if (nodes.Count() != 0)
                    {
                        int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                        treeListView1.ExpandNode(index);
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same flow as NewPalette_Click for "Bag" nodes, numbered among bags only.
        /// </summary>
        private void NewBag_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Node parent = treeList.SelectedItem as Node;
                var source = treeList.ItemsSource as List<Node>;
                // Bag numbering ignores pallets and boxes.
                int count = source.Where(x => x.Type == "Bag").Count() + 1;
                int selectedNodes = treeList.GetSelectedNodes().Count();
                if (selectedNodes > 0)
                {
                    int selectedNodelevel = treeList.GetSelectedNodes()[0].ActualLevel;
                    if (selectedNodelevel > 4)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                if (parent == null)
                {
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = null,
                        Code = "Σακούλα νο" + count.ToString(),
                        Type = "Bag",
                        Image = Tree.GetImageFile("Bag"),
                        isItem = false
                    });

                }
                else if (parent.Type != "Product")
                {
                    // A selected container becomes the bag's parent.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ID,
                        Code = "Σακούλα νο" + count.ToString(),
                        Type = "Bag",
                        Image = Tree.GetImageFile("Bag"),
                        isItem = false
                    });
                }
                else if (parent.Type == "Product")
                {
                    // A selected product puts the bag next to it.
                    source.Add(new Node()
                    {
                        ID = Guid.NewGuid().ToString(),
                        ParentID = parent.ParentID,
                        Code = "Σακούλα νο" + count.ToString(),
                        Type = "Bag",
                        Image = Tree.GetImageFile("Bag"),
                        isItem = false
                    });
                }
                treeList.ItemsSource = source;
                treeList.RefreshData();
                if (parent != null)
                {
                    var nodes = treeList.GetSelectedNodes();
                    if (nodes.Count() != 0)
                    {
                        int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                        treeListView1.ExpandNode(index);
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Removes the selected node only when it is a container with no children. Products go back
        /// through ReturnRow_Click and containers must be emptied first, so no quantity leaves the
        /// tree without being credited back to its line.
        /// </summary>
        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Node selectedNode = treeList.SelectedItem as Node;
                var nodelist = treeList.ItemsSource as List<Node>;
                // Counts direct children by ParentID; any child blocks the removal.
                int count = nodelist.Where(x => x.ParentID == selectedNode.ID).Count();
                if (count == 0 && selectedNode != null && selectedNode.Type != "Product")
                {
                    // Removing from the list and refreshing is enough, because the tree is built
                    // from this list.
                    nodelist.Remove(selectedNode);
                    treeList.ItemsSource = nodelist;
                    treeList.RefreshData();
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Moves the whole remaining quantity of each line with PQuantity above 0 into the tree,
        /// following the same root, child or sibling placement as the container handlers. Within
        /// one parent a line merges into an existing product node with the same StoID instead of
        /// adding a second node. After each move the line's PQuantity is 0.
        /// </summary>
        private void InsertToTree_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Selection and level are read again for each line, but nothing in the loop
                // changes them; a refused level ends the whole loop at the first eligible line.
                foreach (Entities.Item item in lines)
                {
                    if (item.PQuantity > 0)
                    {
                        Node selectedNode = treeList.SelectedItem as Node;
                        var nodelist = treeList.ItemsSource as List<Node>;
                        int selectedNodes = treeList.GetSelectedNodes().Count();
                        if (selectedNodes > 0)
                        {
                            int selectedNodelevel = treeList.GetSelectedNodes()[0].ActualLevel;
                            if (selectedNodelevel > 4)
                            {
                                DevExpress.Xpf.Core.DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                        if (selectedNode == null)
                        {
                            // Looks for a root-level product node for the same item; a match
                            // receives the quantity instead of a new node.
                            Node drn = nodelist.Where(x => x.ParentID == null && x.StoID == item.myItem.ID).FirstOrDefault();
                            if (drn == null)
                            {
                                // The new product node takes Code, Description and StoID from the
                                // line and its Quantity from the line's remaining amount.
                                nodelist.Add(new Node()
                                {
                                    ID = Guid.NewGuid().ToString(),
                                    ParentID = null,
                                    Code = item.Code,
                                    Description = item.Description,
                                    Quantity = item.PQuantity,
                                    Type = "Product",
                                    Image = Tree.GetImageFile("Product"),
                                    StoID = item.myItem.ID,
                                    isItem = true
                                });
                            }
                            else
                            {
                                // Merge example: a root node holding 3 and a line with PQuantity 5
                                // leave the node at 8.
                                drn.Quantity += item.PQuantity;
                            }
                            // Subtracting PQuantity from itself sets it to 0, marking the line as
                            // fully placed.
                            item.PQuantity -= item.PQuantity;
                            // Both views are refreshed per line so the grid and tree show each
                            // move.
                            gcItems.RefreshData();
                            treeList.ItemsSource = nodelist;
                            treeList.RefreshData();
                        }
                        else if (selectedNode.Type != "Product")
                        {
                            // The merge key is parent plus StoID, so the same item can have
                            // separate nodes in different containers.
                            Node drn = nodelist.Where(x => x.ParentID == selectedNode.ID && x.StoID == item.myItem.ID).FirstOrDefault();
                            if (drn == null)
                            {
                                nodelist.Add(new Node()
                                {
                                    ID = Guid.NewGuid().ToString(),
                                    ParentID = selectedNode.ID,
                                    Code = item.Code,
                                    Description = item.Description,
                                    Quantity = item.PQuantity,
                                    Type = "Product",
                                    Image = Tree.GetImageFile("Product"),
                                    StoID = item.myItem.ID,
                                    isItem = true
                                });
                            }
                            else
                            {
                                // Adds to the existing node for this item inside the selected
                                // container.
                                drn.Quantity += item.PQuantity;
                            }
                            item.PQuantity -= item.PQuantity;
                            gcItems.RefreshData();
                            treeList.ItemsSource = nodelist;
                            treeList.RefreshData();
                            // Expands the selected container so the inserted products are visible.
                            var nodes = treeList.GetSelectedNodes();
                            if (nodes.Count() != 0)
                            {
                                int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                                treeListView1.ExpandNode(index);
                            }
                        }
                        else if (selectedNode.Type == "Product")
                        {
                            // With a product selected the target is its parent, so merging happens
                            // among its siblings, which include the selected product itself.
                            Node dr = nodelist.Where(x => x.ParentID == selectedNode.ParentID && x.StoID == item.myItem.ID).FirstOrDefault();
                            if (dr == null)
                            {
                                nodelist.Add(new Node()
                                {
                                    ID = Guid.NewGuid().ToString(),
                                    ParentID = selectedNode.ParentID,
                                    Code = item.Code,
                                    Description = item.Description,
                                    Quantity = item.PQuantity,
                                    Type = "Product",
                                    Image = Tree.GetImageFile("Product"),
                                    StoID = item.myItem.ID,
                                    isItem = true
                                });
                            }
                            else
                            {
                                dr.Quantity += item.PQuantity;
                            }
                            item.PQuantity -= item.PQuantity;
                            gcItems.RefreshData();
                            treeList.ItemsSource = nodelist;
                            treeList.RefreshData();
                            var nodes = treeList.GetSelectedNodes();
                            if (nodes.Count() != 0)
                            {
                                int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                                treeListView1.ExpandNode(index);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// After a Yes on the warning, returns all quantity to the lines: each line's PQuantity is
        /// reset to its full Quantity and every product node is removed, while containers stay in
        /// place.
        /// </summary>
        private void RemoveFromTree_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Θα γίνει επιστροφή όλων των ειδών πίσω." + Environment.NewLine + "Συνέχεια;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    foreach (Entities.Item item in lines)
                    {
                        // Resets from Quantity rather than adding back node quantities, so the
                        // result does not depend on what the tree held.
                        item.PQuantity = item.Quantity;
                    }
                    var nodelist = treeList.ItemsSource as List<Node>;
                    // Removes products at every level in one pass; empty containers remain for
                    // reuse.
                    nodelist.RemoveAll(x => x.Type == "Product");
                    gcItems.RefreshData();
                    treeList.ItemsSource = nodelist;
                    treeList.RefreshData();
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// A click on the empty data area of the tree clears the focused row and the selection, so
        /// the next add or move targets the root.
        /// </summary>
        private void TreeList_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // CalcHitInfo works out which part of the tree view was under the mouse.
                TreeListViewHitInfo cellInfo = treeList.View.CalcHitInfo(e.OriginalSource as DependencyObject);
                string HitTest = cellInfo.HitTest.ToString();
                if (!string.IsNullOrEmpty(HitTest))
                {
                    if (HitTest == "DataArea")
                    {
                        treeListView1.FocusedRow = null;
                        treeList.SelectedItem = null; //Set DataControlBase. for disable selection
                                                      //Set DataViewBase. for disable focusing
                    }
                }
            } 
            catch( Exception ex )
            {
                // Hit-test errors are only written to the console; the mouse-down continues.
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Places the grid's selected line into the tree as a product node with Quantity 0 and
        /// leaves PQuantity unchanged; when a matching node already exists under the target parent
        /// nothing is added. The user then types the amount in the tree, where
        /// TreeListView1_ValidateCell checks it and TreeListView1_CellValueChanged recomputes the
        /// line's PQuantity. Placement follows the same root, child or sibling rule as the other
        /// handlers.
        /// </summary>
        private void MoveRow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Entities.Item selecteditem = gcItems.SelectedItem as Entities.Item;
                // Lines with PQuantity 0 or less, already fully placed, are ignored.
                if (selecteditem != null && selecteditem.PQuantity > 0)
                {
                    Node selectedNode = treeList.SelectedItem as Node;
                    var nodelist = treeList.ItemsSource as List<Node>;

                    int selectedNodes = treeList.GetSelectedNodes().Count();
                    if (selectedNodes > 0)
                    {
                        int selectedNodelevel = treeList.GetSelectedNodes()[0].ActualLevel;
                        if (selectedNodelevel > 4)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    if (selectedNode == null)
                    {
                        // A root-level node for the same item is reused as it is, ready for
                        // editing.
                        Node drn = nodelist.Where(x => x.ParentID == null && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (drn == null)
                        {
                            // Starts at 0, so the move takes no quantity until the cell is edited.
                            nodelist.Add(new Node()
                            {
                                ID = Guid.NewGuid().ToString(),
                                ParentID = null,
                                Code = selecteditem.Code,
                                Description = selecteditem.Description,
                                Quantity = 0,
                                Type = "Product",
                                Image = Tree.GetImageFile("Product"),
                                StoID = selecteditem.myItem.ID,
                                isItem = true
                            });
                        }

                        // PQuantity is untouched here; the grid refresh only keeps both views in
                        // step.
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();
                    }
                    else if (selectedNode.Type != "Product")
                    {
                        // An existing node for the item in the selected container is left as it
                        // is.
                        Node drn = nodelist.Where(x => x.ParentID == selectedNode.ID && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (drn == null)
                        {
                            nodelist.Add(new Node()
                            {
                                ID = Guid.NewGuid().ToString(),
                                ParentID = selectedNode.ID,
                                Code = selecteditem.Code,
                                Description = selecteditem.Description,
                                Quantity = 0,
                                Type = "Product",
                                Image = Tree.GetImageFile("Product"),
                                StoID = selecteditem.myItem.ID,
                                isItem = true
                            });
                        }

                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();
                        var nodes = treeList.GetSelectedNodes();
                        if (nodes.Count() != 0)
                        {
                            int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                            treeListView1.ExpandNode(index);
                        }
                    }
                    else if (selectedNode.Type == "Product")
                    {
                        // A selected product points the search at its siblings under the same
                        // parent.
                        Node drn = nodelist.Where(x => x.ParentID == selectedNode.ParentID && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (drn == null)
                        {
                            nodelist.Add(new Node()
                            {
                                ID = Guid.NewGuid().ToString(),
                                ParentID = selectedNode.ParentID,
                                Code = selecteditem.Code,
                                Description = selecteditem.Description,
                                Quantity = 0,
                                Type = "Product",
                                Image = Tree.GetImageFile("Product"),
                                StoID = selecteditem.myItem.ID,
                                isItem = true
                            });
                        }

                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();
                        var nodes = treeList.GetSelectedNodes();
                        if (nodes.Count() != 0)
                        {
                            int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                            treeListView1.ExpandNode(index);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Like MoveRow_Click, but moves the whole remaining quantity of the selected grid line. A
        /// new node gets that PQuantity, an existing node with the same parent and StoID is
        /// increased by it, and the line's PQuantity drops to 0. Example: a line with PQuantity 4
        /// and an existing node of 6 end as a node of 10 and a line at 0.
        /// </summary>
        private void MoveRowQty_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Entities.Item selecteditem = gcItems.SelectedItem as Entities.Item;
                // Nothing happens when no line is selected or the line has nothing left to place.
                if (selecteditem != null && selecteditem.PQuantity > 0)
                {
                    Node selectedNode = treeList.SelectedItem as Node;
                    var nodelist = treeList.ItemsSource as List<Node>;

                    int selectedNodes = treeList.GetSelectedNodes().Count();
                    if (selectedNodes > 0)
                    {
                        int selectedNodelevel = treeList.GetSelectedNodes()[0].ActualLevel;
                        if (selectedNodelevel > 4)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    if (selectedNode == null)
                    {
                        Node drn = nodelist.Where(x => x.ParentID == null && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (drn == null)
                        {
                            nodelist.Add(new Node()
                            {
                                ID = Guid.NewGuid().ToString(),
                                ParentID = null,
                                Code = selecteditem.Code,
                                Quantity = selecteditem.PQuantity,
                                Description = selecteditem.Description,
                                Type = "Product",
                                Image = Tree.GetImageFile("Product"),
                                StoID = selecteditem.myItem.ID,
                                isItem = true
                            });
                        }
                        else
                        {
                            // Merge: the existing root node for the item takes the remaining
                            // quantity.
                            drn.Quantity += selecteditem.PQuantity;
                        }
                        // The selected line is now fully placed.
                        selecteditem.PQuantity -= selecteditem.PQuantity;
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();
                    }
                    else if (selectedNode.Type != "Product")
                    {
                        Node drn = nodelist.Where(x => x.ParentID == selectedNode.ID && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (drn == null)
                        {
                            nodelist.Add(new Node()
                            {
                                ID = Guid.NewGuid().ToString(),
                                ParentID = selectedNode.ID,
                                Code = selecteditem.Code,
                                Quantity = selecteditem.PQuantity,
                                Description = selecteditem.Description,
                                Type = "Product",
                                Image = Tree.GetImageFile("Product"),
                                StoID = selecteditem.myItem.ID,
                                isItem = true
                            });
                        }
                        else
                        {
                            // Merge inside the selected container.
                            drn.Quantity += selecteditem.PQuantity;
                        }
                        selecteditem.PQuantity -= selecteditem.PQuantity;
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();
                        var nodes = treeList.GetSelectedNodes();
                        if (nodes.Count() != 0)
                        {
                            int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                            treeListView1.ExpandNode(index);
                        }
                    }
                    else if (selectedNode.Type == "Product")
                    {
                        Node drn = nodelist.Where(x => x.ParentID == selectedNode.ParentID && x.StoID == selecteditem.myItem.ID).FirstOrDefault();
                        if (drn == null)
                        {
                            nodelist.Add(new Node()
                            {
                                ID = Guid.NewGuid().ToString(),
                                ParentID = selectedNode.ParentID,
                                Code = selecteditem.Code,
                                Quantity = selecteditem.PQuantity,
                                Description = selecteditem.Description,
                                Type = "Product",
                                Image = Tree.GetImageFile("Product"),
                                StoID = selecteditem.myItem.ID,
                                isItem = true
                            });
                        }
                        else
                        {
                            // Merge among the selected product's siblings.
                            drn.Quantity += selecteditem.PQuantity;
                        }
                        selecteditem.PQuantity -= selecteditem.PQuantity;
                        gcItems.RefreshData();
                        treeList.ItemsSource = nodelist;
                        treeList.RefreshData();
                        var nodes = treeList.GetSelectedNodes();
                        if (nodes.Count() != 0)
                        {
                            int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                            treeListView1.ExpandNode(index);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Returns a selected product node to its line: the node's Quantity is added back to the
        /// PQuantity of the line with the same item ID and the node is removed. Container
        /// selections are ignored.
        /// </summary>
        private void ReturnRow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Node selectedNode = treeList.SelectedItem as Node;
                var nodelist = treeList.ItemsSource as List<Node>;
                if (selectedNode != null && selectedNode.Type == "Product")
                {
                    // Lines are matched by myItem.ID against the node's StoID; the first matching
                    // line receives the whole quantity.
                    Entities.Item lineNode = lines.Where(x => x.myItem.ID == selectedNode.StoID).FirstOrDefault();
                    // Example: a node of 5 returned to a line with PQuantity 2 leaves the line at
                    // 7.
                    lineNode.PQuantity += selectedNode.Quantity;
                    nodelist.Remove(selectedNode);

                    // Both views are refreshed so the grid shows the restored amount and the tree
                    // loses the node.
                    gcItems.RefreshData();
                    treeList.ItemsSource = nodelist;
                    treeList.RefreshData();
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Rejects a Quantity edit that would push the total placed for one item above the line's
        /// Quantity. The total sums the nodes with the same StoID across the whole tree, swaps the
        /// edited node's old value for the new one and compares. Example: line Quantity 10 and
        /// nodes of 4 and 3; changing the 3 to 5 gives 7 - 3 + 5 = 9 and is accepted, while 8 gives
        /// 12 and is refused with a message naming 10.
        /// </summary>
        private void TreeListView1_ValidateCell(object sender, TreeListCellValidationEventArgs e)
        {
            try
            {
                // Only the Quantity column is checked; edits to other columns pass.
                if (e.Column.FieldName == "Quantity")
                {
                    Node selectedNode = e.Row as Node;

                    // The cast expects the edited value to arrive as a float; any other type
                    // throws into the catch.
                    float newvalue = (float)e.Value;

                    // The node still holds its old value at this point, so it is taken out of the
                    // sum and replaced by the new one.
                    float prev = selectedNode.Quantity;

                    var nodelist = treeList.ItemsSource as List<Node>;
                    var totalQty = nodelist.Where(x => x.StoID == selectedNode.StoID).Sum(x => x.Quantity) - prev + newvalue;
                    Entities.Item lineNode = lines.Where(x => x.myItem.ID == selectedNode.StoID).FirstOrDefault();
                    if (totalQty > lineNode.Quantity)
                    {
                        // IsValid false keeps the editor open and shows ErrorContent next to the
                        // cell.
                        e.IsValid = false;
                        e.ErrorContent = "Η ποσότητα για συσκευασία δεν μπορεί να ξεπερνάει το υπόλοιπο της αρχικής ποσότητας! (" + lineNode.Quantity.ToString() + ")";
                    }
                }

            } 
            catch( Exception ex )
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// After an accepted edit, recomputes the line's PQuantity as its Quantity minus every node
        /// quantity for the item: Quantity 10 with nodes of 4 and 5 gives 1. Nodes with an empty
        /// StoID, such as the containers created here, are skipped.
        /// </summary>
        private void TreeListView1_CellValueChanged(object sender, DevExpress.Xpf.Grid.TreeList.TreeListCellValueChangedEventArgs e)
        {
            try
            {
                Node selectedNode = e.Row as Node;
                var nodelist = treeList.ItemsSource as List<Node>;
                if (!string.IsNullOrEmpty(selectedNode.StoID))
                {
                    Entities.Item lineNode = lines.Where(x => x.myItem.ID == selectedNode.StoID).FirstOrDefault();
                    // Recomputed from the whole tree rather than adjusted by the difference, so
                    // the line always matches the node totals after an edit.
                    lineNode.PQuantity = lineNode.Quantity - nodelist.Where(x => x.StoID == selectedNode.StoID).Sum(x => x.Quantity);
                    gcItems.RefreshData();
                }
            } 
            catch( Exception ex )
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Enlarges the grid and tree by one font point, rows and cell editors by ten units, the
        /// node image and most buttons by two units, and the print panel labels by one point.
        /// Current heights come from the Height setters in the existing styles, and new styles are
        /// built because a Style that is in use is sealed in WPF and cannot be changed.
        /// DecreaseFont_Click applies the same steps in reverse.
        /// </summary>
        private void IncreaseFont_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                grvRows.FontSize += 1;
                treeListView1.FontSize += 1;
                Style stylerows = grvRows.RowStyle;
                Style styleedit = grvRows.CellStyle;
                Style styletreeedit = treeListView1.CellStyle;
                // A style without a Height setter gives null here, and that part of the resize is
                // skipped.
                var heightrows = stylerows.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == HeightProperty);
                var heightedit = styleedit.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == HeightProperty);
                var heightedittree = styletreeedit.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == HeightProperty);
                // Row height example: a setter of 30 becomes a new RowControl style of 40.
                if (heightrows != null)
                {
                    var style = new Style(typeof(DevExpress.Xpf.Grid.RowControl));
                    style.Setters.Add(new Setter(HeightProperty,
                         Convert.ToDouble(heightrows.Value) + 10));
                    grvRows.RowStyle = style;
                    gcItems.UpdateLayout();
                }
                // The grid's cell editor style is built from the row height setter too, so rows
                // and cells of the grid grow together.
                if (heightrows != null)
                {
                    var style2 = new Style(typeof(DevExpress.Xpf.Grid.CellEditor));
                    style2.Setters.Add(new Setter(HeightProperty,
                         Convert.ToDouble(heightrows.Value) + 10));
                    grvRows.CellStyle = style2;
                    gcItems.UpdateLayout();
                }
                // The tree's cell editors grow from the tree's own cell style setter.
                if (heightedittree != null)
                {
                    var style3 = new Style(typeof(DevExpress.Xpf.Grid.CellEditor));
                    style3.Setters.Add(new Setter(HeightProperty,
                         Convert.ToDouble(heightedittree.Value) + 10));
                    treeListView1.CellStyle = style3;
                    treeListView1.UpdateLayout();
                }
                gcItems.FontSize += 1;

                // The first part of NodeImageSize's text, up to any ';', is read as a whole number
                // and used for both width and height plus 2, so the image becomes square; text
                // that does not parse throws into the catch after the font and style changes above
                // are already applied.
                string[] images = treeListView1.NodeImageSize.ToString().Split(';');
                Size size = new Size();
                size.Height = int.Parse(images[0]) + 2;
                size.Width = int.Parse(images[0]) + 2;
                treeListView1.NodeImageSize = size;

                // Buttons grow by 2 units each; the print and preview buttons also widen by 2.
                this.btnInsertPalette.Height = this.btnInsertPalette.Height + 2;
                this.btnInsertBox.Height = this.btnInsertBox.Height + 2;
                this.btnInsertBag.Height = this.btnInsertBag.Height + 2;
                this.btnDelete.Height = this.btnDelete.Height + 2;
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

                // Header and layout item fonts keep the print panel in step with the grids.
                this.headerPrint.FontSize += 1;
                this.headerPrintObject.FontSize += 1;

                this.liForm.FontSize += 1;
                this.liFormobject.FontSize += 1;
                this.liPrinter.FontSize += 1;
                this.liPrinterobject.FontSize += 1;
                this.lipkgDOC.FontSize += 1;
                this.liTrader.FontSize += 1;
                this.liWDOCIDs.FontSize += 1;
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reverse of IncreaseFont_Click: one point smaller, rows and cell editors ten units lower,
        /// node image and buttons two units smaller.
        /// </summary>
        private void DecreaseFont_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                grvRows.FontSize -= 1;
                treeListView1.FontSize -= 1;
                Style stylerows = grvRows.RowStyle;
                Style styleedit = grvRows.CellStyle;
                Style styletreeedit = treeListView1.CellStyle;
                var heightrows = stylerows.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == HeightProperty);
                var heightedit = styleedit.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == HeightProperty);
                var heightedittree = styletreeedit.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == HeightProperty);
                if (heightrows != null)
                {
                    // Example: a row height setter of 40 becomes a new style of 30.
                    var style = new Style(typeof(DevExpress.Xpf.Grid.RowControl));
                    style.Setters.Add(new Setter(HeightProperty,
                         Convert.ToDouble(heightrows.Value) - 10));
                    grvRows.RowStyle = style;
                    gcItems.UpdateLayout();
                }
                if (heightrows != null)
                {
                    var style2 = new Style(typeof(DevExpress.Xpf.Grid.CellEditor));
                    style2.Setters.Add(new Setter(HeightProperty,
                         Convert.ToDouble(heightrows.Value) - 10));
                    grvRows.CellStyle = style2;
                    gcItems.UpdateLayout();
                }
                if (heightedittree != null)
                {
                    var style3 = new Style(typeof(DevExpress.Xpf.Grid.CellEditor));
                    style3.Setters.Add(new Setter(HeightProperty,
                         Convert.ToDouble(heightedittree.Value) - 10));
                    treeListView1.CellStyle = style3;
                    treeListView1.UpdateLayout();
                }
                gcItems.FontSize -= 1;

                // Same square-image reading as in IncreaseFont_Click, shrinking by 2.
                string[] images = treeListView1.NodeImageSize.ToString().Split(';');
                Size size = new Size();
                size.Height = int.Parse(images[0]) - 2;
                size.Width = int.Parse(images[0]) - 2;
                treeListView1.NodeImageSize = size;

                this.btnInsertPalette.Height = this.btnInsertPalette.Height - 2;
                this.btnInsertBox.Height = this.btnInsertBox.Height - 2;
                this.btnInsertBag.Height = this.btnInsertBag.Height - 2;
                this.btnDelete.Height = this.btnDelete.Height - 2;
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

                this.headerPrint.FontSize -= 1;
                this.headerPrintObject.FontSize -= 1;

                this.liForm.FontSize -= 1;
                this.liFormobject.FontSize -= 1;
                this.liPrinter.FontSize -= 1;
                this.liPrinterobject.FontSize -= 1;
                this.liTrader.FontSize -= 1;
                this.lipkgDOC.FontSize -= 1;
                this.liWDOCIDs.FontSize -= 1;
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Saves the tree without changing the package status. It first asks the server whether the
        /// package is paused; if so it saves, clears the in-progress mark through
        /// InNotInProgressPackageInvoice and closes the current tab after a successful save.
        /// Otherwise it saves and reports the outcome. Replies have the form "code#text", and only
        /// code "2" counts as success.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Declared outside the try so the finally block can read the last reply.
            string message = string.Empty;
            try
            {
                using (new WaitCursor())
                {
                    try
                    {
                        // The pause flag is read before saving, so a package paused on the server
                        // is closed after this save.
                        bool isPause = await isPaused();
                        if (isPause)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία πρέπει να σταματήσει γιατί έχει παγώσει λόγω αλλαγών! Θα αποθηκευτεί η μέχρι τώρα δουλειά σας και θα κλείσει το Tab.", "ΠΡΟΣΟΧΗ!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            message = await Save("");
                            string[] messagesplit = message.Split(new char[] { '#' });
                            // On failure messagesplit[1] holds the server or exception text shown
                            // to the user.
                            if (messagesplit[0] == "2")
                            {
                                DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                int res = await request.InNotInProgressPackageInvoice(ID);
                                // Closes whichever tab is current in the main window.
                                parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                            }
                            else
                                DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            message = await Save("");
                            string[] messagesplit = message.Split(new char[] { '#' });
                            if (messagesplit[0] == "2")
                            {
                                DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            else
                                DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία  δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            finally
            {
                // A reply with code "2" reloads the screen through Set, whatever happened after
                // the save; an empty message splits into one empty part, so no reload happens.
                string[] messagesplit = message.Split(new char[] { '#' });
                if (messagesplit[0] == "2")
                    Set();
            }
        }

        /// <summary>
        /// Finishes the package. When any line still has PQuantity above 0 the user must confirm
        /// twice first. A paused package is saved with status "1", marked not in progress and its
        /// tab closed; otherwise it is saved with status "2" and the tab closes in the finally
        /// block after a reply with code "2".
        /// </summary>
        private async void btnComplete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sums the unplaced quantity of all lines; 0 means everything is in the tree.
                float remaining = lines.Select(x => x.PQuantity).Sum();
                bool continueToComplete = false;
                if (remaining > 0)
                {
                    // First of two confirmations; a No to either leaves continueToComplete false
                    // and nothing is saved.
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Υπάρχουν εναπομείναντες ποσότητες,είστε σίγουρος ότι έχετε ολοκληρώσει την συσκευασία;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.Yes)
                    {
                        MessageBoxResult result2 = DevExpress.Xpf.Core.DXMessageBox.Show("Είστε σίγουρος;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result2 == MessageBoxResult.Yes)
                            continueToComplete = true;
                    }
                }
                else
                    continueToComplete = true;

                if (continueToComplete)
                {
                    string message = string.Empty;
                    using (new WaitCursor())
                    {
                        try
                        {
                            bool isPause = await isPaused();
                            if (isPause)
                            {
                                DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία πρέπει να σταματήσει γιατί έχει παγώσει λόγω αλλαγών! Θα αποθηκευτεί η μέχρι τώρα δουλειά σας και θα κλείσει το Tab.", "ΠΡΟΣΟΧΗ!", MessageBoxButton.OK, MessageBoxImage.Warning);
                                // Status "1" goes to SavePackaging for a paused package, "2" on
                                // the normal completion path, and "" from plain saves and prints.
                                message = await Save("1");
                                string[] messagesplit = message.Split(new char[] { '#' });
                                if (messagesplit[0] == "2")
                                {
                                    DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                    int res = await request.InNotInProgressPackageInvoice(ID);
                                    parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                                    // Cleared after the tab is removed so the finally block does
                                    // not remove CurrentTab a second time.
                                    message = string.Empty;
                                }
                                else
                                    DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                // The normal completion save; the finally block below closes the
                                // tab when it succeeds.
                                message = await Save("2");
                                string[] messagesplit = message.Split(new char[] { '#' });
                                if (messagesplit[0] == "2")
                                {
                                    DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία αποθηκεύτηκε/ολοκληρώθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else
                                    DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        finally
                        {
                            // The normal completion path relies on this block to close the tab
                            // after a reply with code "2".
                            string[] messagesplit = message.Split(new char[] { '#' });
                            if (messagesplit[0] == "2")
                                parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Refuses a drop when the target node is at ActualLevel 5 or deeper or is a product,
        /// keeping drag and drop within the same limits as the add buttons.
        /// </summary>
        private void TreeListView1_DragRecordOver(object sender, DevExpress.Xpf.Core.DragRecordOverEventArgs e)
        {
            try
            {
                TreeListView targetTreeList = (TreeListView)sender;
                // GetNodeByRowHandle turns the target row handle into a tree node so its level can
                // be read.
                TreeListNode selectedNode = targetTreeList.GetNodeByRowHandle(e.TargetRowHandle);
                int nodelevel = selectedNode.ActualLevel;
                if (nodelevel > 4)
                {
                    // Effects None makes the drop show as not allowed.
                    e.Effects = DragDropEffects.None;
                }
                // TargetRecord is the row under the pointer; product rows take no drops.
                Node incomingnode = e.TargetRecord as Node;
                if (incomingnode.Type == "Product")
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Saves first, then prints the selected package report for ID on the chosen printer,
        /// stores form and printer as the new defaults and reloads through Set. Nothing is printed
        /// when no report is chosen, and a failed save shows the server text instead.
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
                        // Saving first lets the report read the state that was just stored.
                        message = await Save("");
                        string[] messagesplit = message.Split(new char[] { '#' });
                        if (messagesplit[0] == "2")
                        {
                            if (cbReports.EditValue != null)
                            {

                                // The combo holds a printer nickname ID; the Windows printer name
                                // comes from PrintersNickNames.
                                var printer = await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrinters.EditValue + "");
                                string printername = printer.Tables[0].Rows[0][0].ToString();
                                System.Data.DataTable dtGlx = ReadXml.Galaxy;
                                DataRow drGlx = dtGlx.Rows[0];
                                DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                                ReportDocument CrReportDocument = new ReportDocument();

                                // The report path is RptPath + "Packaging\\" + the file picked in
                                // cbReports, the folder Set listed.
                                CrReportDocument.Load(Properties.Settings.Default.RptPath + "Packaging\\" + cbReports.EditValue.ToString());
                                System.Data.DataTable dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                // Logs the report into its database with the UserID and Password
                                // from the MobileConnection table.
                                CrReportDocument.SetDatabaseLogon(dtConG.Rows[0]["UserID"].ToString().Trim(), dtConG.Rows[0]["Password"].ToString().Trim());
                                // Parameter 0 of the package reports here receives the package
                                // document ID.
                                CrReportDocument.SetParameterValue(0, ID);

                                CrystalDecisions.Shared.ExportOptions CrExportOptions = CrReportDocument.ExportOptions;
                                {
                                    CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                    CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                    CrExportOptions.FormatOptions = CrFormatTypeOptions;
                                }
                                CrReportDocument.PrintOptions.PrinterName = printername;
                                // Crystal Reports prints one collated copy; start and end page 0
                                // mean all pages.
                                CrReportDocument.PrintToPrinter(1, true, 0, 0);
                                CrReportDocument.Close();
                                // Stored only after a successful print, so Set offers them as
                                // defaults next time.
                                Properties.Settings.Default.LastPackagingPrinter = cbPrinters.EditValue.ToString();
                                Properties.Settings.Default.LastPackagingForm = cbReports.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                Set();
                            }
                        }
                        else
                            DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Saves, then shows the selected package report for ID in a maximised WinForms
        /// CrystalReportViewer dialog and remembers the form; the printer default is not touched.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = string.Empty;
                // A report must be chosen before anything is saved.
                if (cbReports.EditValue != null)
                {

                    using (new WaitCursor())
                    {
                        message = await Save("");
                        string[] messagesplit = message.Split(new char[] { '#' });
                        if (messagesplit[0] == "2")
                        {
                            System.Data.DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument CrReportDocument = new ReportDocument();

                            CrReportDocument.Load(Properties.Settings.Default.RptPath + "Packaging\\" + cbReports.EditValue.ToString());
                            System.Data.DataTable dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            CrReportDocument.SetDatabaseLogon(dtConG.Rows[0]["UserID"].ToString().Trim(), dtConG.Rows[0]["Password"].ToString().Trim());
                            CrReportDocument.SetParameterValue(0, ID);

                            CrystalDecisions.Shared.ExportOptions CrExportOptions = CrReportDocument.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            }
                            Stream ms = CrReportDocument.ExportToStream(ExportFormatType.PortableDocFormat);
                            // ShowDialog blocks until the preview window closes; the using block
                            // then disposes the form and the report is closed after it.
                            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
                            {
                                var tempViewer = new CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                // The viewer renders the loaded ReportDocument directly.
                                tempViewer.ReportSource = CrReportDocument;
                                tempViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }
                            CrReportDocument.Close();
                            Properties.Settings.Default.LastPackagingForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                            Set();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PreviewClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Prints a label for the node selected in the tree. It needs both a label report and a
        /// selected node, saves first, then passes ID as parameter 0 and the node's Outline as
        /// parameter 1.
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
                        if (cbReportsObject.EditValue != null && selectedNode != null)
                        {
                            message = await Save("");
                            string[] messagesplit = message.Split(new char[] { '#' });
                            if (messagesplit[0] == "2")
                            {
                                // Save has just set Outline on the nodes of completedNodelist; the
                                // selected node is found there by ID, and First throws when it is
                                // missing.
                                Node actualnode = completedNodelist.Where(x => x.ID == selectedNode.ID).First();

                                var printer = await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrintersObject.EditValue + "");
                                string printername = printer.Tables[0].Rows[0][0].ToString();
                                System.Data.DataTable dtGlx = ReadXml.Galaxy;
                                DataRow drGlx = dtGlx.Rows[0];
                                DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                                ReportDocument CrReportDocument = new ReportDocument();

                                // Label reports come from the PackagingLabel folder listed in Set.
                                CrReportDocument.Load(Properties.Settings.Default.RptPath + "PackagingLabel\\" + cbReportsObject.EditValue.ToString());
                                System.Data.DataTable dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                CrReportDocument.SetDatabaseLogon(dtConG.Rows[0]["UserID"].ToString().Trim(), dtConG.Rows[0]["Password"].ToString().Trim());
                                CrReportDocument.SetParameterValue(0, ID);
                                // The Outline code tells the label report which node of the
                                // package to print.
                                CrReportDocument.SetParameterValue(1, actualnode.Outline);

                                CrystalDecisions.Shared.ExportOptions CrExportOptions = CrReportDocument.ExportOptions;
                                {
                                    CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                    CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                    CrExportOptions.FormatOptions = CrFormatTypeOptions;
                                }
                                CrReportDocument.PrintOptions.PrinterName = printername;
                                CrReportDocument.PrintToPrinter(1, true, 0, 0);
                                CrReportDocument.Close();
                                // Label printer and form defaults are kept apart from the package
                                // report defaults.
                                Properties.Settings.Default.LastPackagingLabelPrinter = cbPrintersObject.EditValue.ToString();
                                Properties.Settings.Default.LastPackagingLabelForm = cbReportsObject.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                Set();
                            }
                            else
                                DevExpress.Xpf.Core.DXMessageBox.Show("Η συσκευασία δεν αποθηκέυτηκε" + Environment.NewLine + messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Deletes the whole package after two confirmations. The server first checks whether
        /// deletion is allowed and replies "OK" or a reason, which is shown; an empty reply ends
        /// without any message. DeletePackageInvoice must return 1 for the deletion to count as
        /// done, after which the tab closes.
        /// </summary>
        private async void DeletePackage_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                MessageBoxResult result2 = DevExpress.Xpf.Core.DXMessageBox.Show("Θέλετε να διαγράψετε την συσκευασία;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result2 == MessageBoxResult.Yes)
                {
                    MessageBoxResult result3 = DevExpress.Xpf.Core.DXMessageBox.Show("Είστε σίγουρος;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result3 == MessageBoxResult.Yes)
                    {
                        // The check and the delete both carry the current user's FullName.
                        string message = await request.CheckForDeletePackageInvoice(ID,parentWindow.currentUser.FullName);
                        if (!string.IsNullOrEmpty(message))
                        {
                            if (message == "OK")
                            {
                                int result = await request.DeletePackageInvoice(ID,parentWindow.currentUser.FullName);
                                if (result == 1)
                                {
                                    DevExpress.Xpf.Core.DXMessageBox.Show("H συσκευασία διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                    parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                                }
                                else
                                    DevExpress.Xpf.Core.DXMessageBox.Show("H συσκευασία δεν διαγράφηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                                DevExpress.Xpf.Core.DXMessageBox.Show(message, "Αδύνατη η διαγραφή!", MessageBoxButton.OK, MessageBoxImage.Error);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("DeletePackage", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Label preview: same checks and Save as PrintButtonObject_Click, then the report with ID
        /// and the node's Outline opens in a viewer dialog.
        /// </summary>
        private async void BtnPreviewObject_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = string.Empty;
                Node selectedNode = treeList.SelectedItem as Node;
                if (cbReportsObject.EditValue != null && (selectedNode != null))
                {
                    using (new WaitCursor())
                    {
                        message = await Save("");
                        string[] messagesplit = message.Split(new char[] { '#' });
                        if (messagesplit[0] == "2")
                        {
                            // Outline values exist on these nodes only after the Save just above.
                            Node actualnode = completedNodelist.Where(x => x.ID == selectedNode.ID).First();
                            System.Data.DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument CrReportDocument = new ReportDocument();

                            CrReportDocument.Load(Properties.Settings.Default.RptPath + "PackagingLabel\\" + cbReportsObject.EditValue.ToString());
                            System.Data.DataTable dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            CrReportDocument.SetDatabaseLogon(dtConG.Rows[0]["UserID"].ToString().Trim(), dtConG.Rows[0]["Password"].ToString().Trim());
                            CrReportDocument.SetParameterValue(0, ID);
                            CrReportDocument.SetParameterValue(1, actualnode.Outline);

                            CrystalDecisions.Shared.ExportOptions CrExportOptions = CrReportDocument.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            }
                            Stream ms = CrReportDocument.ExportToStream(ExportFormatType.PortableDocFormat);
                            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
                            {
                                var tempViewer = new CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                tempViewer.ReportSource = CrReportDocument;
                                tempViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }
                            CrReportDocument.Close();
                            Properties.Settings.Default.LastPackagingLabelForm = cbReportsObject.EditValue.ToString();
                            Properties.Settings.Default.Save();
                            Set();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PreviewClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Sends the current state through SavePackaging and returns its "code#text" reply; errors
        /// come back as "0#" plus a message instead of being thrown. It builds two tables: the
        /// lines with their packed quantity, and every tree node after wrapping the root nodes
        /// under a new "Package" node and assigning outline codes. When the reply code is not "2",
        /// RestoreTree takes the wrapper out again so editing can continue.
        /// </summary>
        public async Task<string> Save(string status)
        {
            string message = string.Empty;
            // Stays null until the wrapper ID is made, so RestoreTree does nothing for an error
            // raised before that point.
            string ParntID = null;
            try
            {
                using (new WaitCursor())
                {
                    try
                    {
                        DataSet ds = new DataSet();

                        DataTable dt = new DataTable();
                        dt.Columns.Add("ID");
                        dt.Columns.Add("PkgDOCID");
                        dt.Columns.Add("PQUANTITY");
                        // One row per line; PQUANTITY is the packed part, Quantity minus
                        // PQuantity: 10 and 4 give 6.
                        foreach (Entities.Item item in lines)
                        {
                            DataRow dtr = dt.NewRow();
                            dtr["ID"] = item.ID;
                            dtr["PkgDOCID"] = invoice.ID;
                            dtr["PQUANTITY"] = item.Quantity - item.PQuantity;
                            // A negative PQuantity means more was placed than the line holds; the
                            // save stops with "0#" and a message before the tree is touched, so
                            // nothing needs restoring.
                            if (item.PQuantity < 0)
                                return "0#Υπάρχουν είδη που πρέπει να αφαιρεθούν από την συσκευασία. Δες τις κόκκινες γραμμές στο αριστερό μέρος της οθόνης.";
                            dt.Rows.Add(dtr);
                        }
                        ds.Tables.Add(dt);

                        // Columns mirror the Node properties that are sent to the server.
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
                        // Not a copy: this is the tree's own list, so the wrapper and outline
                        // values below change what the tree shows.
                        completedNodelist = treeList.ItemsSource as List<Node>;
                        // A fresh GUID per save for the wrapper node.
                        ParntID = Guid.NewGuid().ToString();
                        TreeListNodeCollection tyest = treeListView1.Nodes;
                        // Every node at the root gets the wrapper as its parent.
                        foreach (TreeListNode one in tyest)
                        {
                            Node node = ((TreeListNode)one).Content as Node;
                            node.ParentID = ParntID;
                        }
                        // The wrapper has Type "Package", no item and quantity 0.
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
                        // Refresh and expand so the tree reflects the new parent links and every
                        // node has a visible index for the outline walk.
                        treeList.RefreshData();
                        treeListView1.ExpandAllNodes();
                        // Walks the tree level by level. Each node's Outline is its parent's
                        // outline plus its own visible index as four digits: index 3 gives "0003",
                        // and a child at index 7 of that node gets "00030007". Indexes of 10000 or
                        // more keep only their last four digits, so 12345 gives "2345".
                        foreach (TreeListNode one in tyest)
                        {
                            // Nodes are found in the list by ID so the values land on the list
                            // items that are sent.
                            Node node2 = completedNodelist.Where(x => x.ID == (((TreeListNode)one).Content as Node).ID).FirstOrDefault();
                            string itemindex = "000" + ((TreeListNode)one).VisibleIndex.ToString();
                            itemindex = itemindex.Substring(itemindex.Length - 4);
                            node2.Outline = itemindex;
                            // ParentIndex holds the visible index of the node's visible parent as
                            // text.
                            node2.ParentIndex = ((TreeListNode)one).VisibleParent.VisibleIndex.ToString();

                            foreach (TreeListNode two in ((TreeListNode)one).Nodes)
                            {
                                Node node3 = completedNodelist.Where(x => x.ID == (((TreeListNode)two).Content as Node).ID).FirstOrDefault();
                                string itemindex2 = "000" + ((TreeListNode)two).VisibleIndex.ToString();
                                itemindex2 = itemindex2.Substring(itemindex2.Length - 4);
                                // Child outlines extend the parent's code, so sorting outlines as
                                // text keeps children after their parent.
                                node3.Outline = itemindex + itemindex2;
                                node3.ParentIndex = ((TreeListNode)two).VisibleParent.VisibleIndex.ToString();

                                foreach (TreeListNode three in ((TreeListNode)two).Nodes)
                                {
                                    Node node4 = completedNodelist.Where(x => x.ID == (((TreeListNode)three).Content as Node).ID).FirstOrDefault();
                                    string itemindex3 = "000" + ((TreeListNode)three).VisibleIndex.ToString();
                                    itemindex3 = itemindex3.Substring(itemindex3.Length - 4);
                                    node4.Outline = itemindex + itemindex2 + itemindex3;
                                    node4.ParentIndex = ((TreeListNode)three).VisibleParent.VisibleIndex.ToString();

                                    foreach (TreeListNode four in ((TreeListNode)three).Nodes)
                                    {
                                        Node node5 = completedNodelist.Where(x => x.ID == (((TreeListNode)four).Content as Node).ID).FirstOrDefault();
                                        string itemindex4 = "000" + ((TreeListNode)four).VisibleIndex.ToString();
                                        itemindex4 = itemindex4.Substring(itemindex4.Length - 4);
                                        node5.Outline = itemindex + itemindex2 + itemindex3 + itemindex4;
                                        node5.ParentIndex = ((TreeListNode)four).VisibleParent.VisibleIndex.ToString();

                                        foreach (TreeListNode five in ((TreeListNode)four).Nodes)
                                        {
                                            Node node6 = completedNodelist.Where(x => x.ID == (((TreeListNode)five).Content as Node).ID).FirstOrDefault();
                                            string itemindex5 = "000" + ((TreeListNode)five).VisibleIndex.ToString();
                                            itemindex5 = itemindex5.Substring(itemindex5.Length - 4);
                                            node6.Outline = itemindex + itemindex2 + itemindex3 + itemindex4 + itemindex5;
                                            node6.ParentIndex = ((TreeListNode)five).VisibleParent.VisibleIndex.ToString();

                                            // The nesting reaches seven levels, one more than the
                                            // six (0 to 5) the add and drag handlers allow, which
                                            // leaves room for the wrapper.
                                            foreach (TreeListNode six in ((TreeListNode)five).Nodes)
                                            {
                                                Node node7 = completedNodelist.Where(x => x.ID == (((TreeListNode)six).Content as Node).ID).FirstOrDefault();
                                                string itemindex6 = "000" + ((TreeListNode)six).VisibleIndex.ToString();
                                                itemindex6 = itemindex6.Substring(itemindex6.Length - 4);
                                                node7.Outline = itemindex + itemindex2 + itemindex3 + itemindex4 + itemindex5 + itemindex6;
                                                node7.ParentIndex = ((TreeListNode)six).VisibleParent.VisibleIndex.ToString();

                                                foreach (TreeListNode seven in ((TreeListNode)six).Nodes)
                                                {
                                                    Node node8 = completedNodelist.Where(x => x.ID == (((TreeListNode)seven).Content as Node).ID).FirstOrDefault();
                                                    string itemindex7 = "000" + ((TreeListNode)seven).VisibleIndex.ToString();
                                                    itemindex7 = itemindex7.Substring(itemindex7.Length - 4);
                                                    node8.Outline = itemindex + itemindex2 + itemindex3 + itemindex4 + itemindex5 + itemindex6 + itemindex7;
                                                    node8.ParentIndex = ((TreeListNode)seven).VisibleParent.VisibleIndex.ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Every node in the list, including the wrapper, becomes a row; the
                        // columns were added without a type, which makes them string columns, so
                        // Quantity is sent as text.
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
                        ds.Tables.Add(dt2);

                        // The user's FullName and the status argument go with the dataset.
                        message = await request.SavePackaging(ds,parentWindow.currentUser.FullName,status);
                        string[] messagesplit = message.Split(new char[] { '#' });
                        // Any reply code other than "2" undoes the wrapper; on success it stays
                        // until the caller reloads through Set.
                        if (messagesplit[0] != "2")
                            RestoreTree(ParntID);
                        return message;

                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        // Exceptions also undo the wrapper and come back as a "0#" reply.
                        RestoreTree(ParntID);
                        return "0#" + ex.Message;
                    }

                }
            }
            catch (Exception ex)
            {
                return "0#" + ex.Message;
            }
        }

        /// <summary>
        /// Undoes the wrapper added by Save: removes the node with packageID and moves its children
        /// back to the root. Does nothing when no save has captured the list or no wrapper ID was
        /// made.
        /// </summary>
        private void RestoreTree(string packageID)
        {
            if (completedNodelist == null || string.IsNullOrEmpty(packageID))
                return;
            completedNodelist.RemoveAll(x => x.ID == packageID);
            foreach (Node node in completedNodelist.Where(x => x.ParentID == packageID))
                node.ParentID = null;
            // Refresh so the tree shows the restored root nodes.
            treeList.RefreshData();
        }

        /// <summary>
        /// Opens the drop-down on any left click in the combo, not only on its button; other
        /// senders are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit cb = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (cb != null)
                cb.IsPopupOpen = true;
        }



        /// <summary>
        /// On Enter, looks up the scanned text in the WMSPackageLinesBarcodes table ignoring case,
        /// gathers each line whose item matches a found row and still has quantity left, and moves
        /// its whole PQuantity into the tree with the same placement and merge rules as
        /// InsertToTree_Click. An unknown barcode shows a message and keeps the text; a finished
        /// scan clears the box for the next one.
        /// </summary>
        private void TxeScan_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    // ToUpper on both sides makes the comparison case-insensitive.
                    var found = dsInvoiceLines.Tables["WMSPackageLinesBarcodes"].AsEnumerable().Where(x => x["Barcode"].ToString().ToUpper() == txeScan.Text.ToUpper());
                    if (!found.Any())
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Το Barcode δεν βρέθηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // CopyToDataTable needs at least one row, which the check above guarantees.
                    DataTable newdt = found.CopyToDataTable();
                    ObservableCollection<Entities.Item> templines = new ObservableCollection<Entities.Item>();
                    foreach (DataRow row in newdt.Rows)
                    {
                        // Several barcode rows can point to the same line; the Contains check
                        // keeps each line once.
                        var todelete = lines.Where(x => x.myItem.ID == row["STOID"].ToString() && x.PQuantity > 0).ToList();
                        foreach (Entities.Item tod in todelete)
                        {
                            if (!templines.Contains(tod))
                            {
                                templines.Add(tod);
                            }
                        }
                    }
                    foreach (Entities.Item item in templines)
                    {
                        // Checked again because an earlier pass could have changed PQuantity.
                        if (item.PQuantity > 0)
                        {
                            Node selectedNode = treeList.SelectedItem as Node;
                            var nodelist = treeList.ItemsSource as List<Node>;
                            int selectedNodes = treeList.GetSelectedNodes().Count();
                            if (selectedNodes > 0)
                            {
                                int selectedNodelevel = treeList.GetSelectedNodes()[0].ActualLevel;
                                if (selectedNodelevel > 4)
                                {
                                    DevExpress.Xpf.Core.DXMessageBox.Show("Μέγιστο Επιτρεπτό Επίπεδο:5", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                                    // A refused level returns before the text is cleared, so the
                                    // scanned code stays in the box.
                                    return;
                                }
                            }
                            if (selectedNode == null)
                            {
                                Node drn = nodelist.Where(x => x.ParentID == null && x.StoID == item.myItem.ID).FirstOrDefault();
                                if (drn == null)
                                {
                                    nodelist.Add(new Node()
                                    {
                                        ID = Guid.NewGuid().ToString(),
                                        ParentID = null,
                                        Code = item.Code,
                                        Description = item.Description,
                                        Quantity = item.PQuantity,
                                        Type = "Product",
                                        Image = Tree.GetImageFile("Product"),
                                        StoID = item.myItem.ID,
                                        isItem = true
                                    });
                                }
                                else
                                {
                                    // Merge with the existing root node for the item.
                                    drn.Quantity += item.PQuantity;
                                }
                                item.PQuantity -= item.PQuantity;
                                gcItems.RefreshData();
                                treeList.ItemsSource = nodelist;
                                treeList.RefreshData();
                            }
                            else if (selectedNode.Type != "Product")
                            {
                                Node drn = nodelist.Where(x => x.ParentID == selectedNode.ID && x.StoID == item.myItem.ID).FirstOrDefault();
                                if (drn == null)
                                {
                                    nodelist.Add(new Node()
                                    {
                                        ID = Guid.NewGuid().ToString(),
                                        ParentID = selectedNode.ID,
                                        Code = item.Code,
                                        Description = item.Description,
                                        Quantity = item.PQuantity,
                                        Type = "Product",
                                        Image = Tree.GetImageFile("Product"),
                                        StoID = item.myItem.ID,
                                        isItem = true
                                    });
                                }
                                else
                                {
                                    drn.Quantity += item.PQuantity;
                                }
                                item.PQuantity -= item.PQuantity;
                                gcItems.RefreshData();
                                treeList.ItemsSource = nodelist;
                                treeList.RefreshData();
                                var nodes = treeList.GetSelectedNodes();
                                if (nodes.Count() != 0)
                                {
                                    int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                                    treeListView1.ExpandNode(index);
                                }
                            }
                            else if (selectedNode.Type == "Product")
                            {
                                Node dr = nodelist.Where(x => x.ParentID == selectedNode.ParentID && x.StoID == item.myItem.ID).FirstOrDefault();
                                if (dr == null)
                                {
                                    nodelist.Add(new Node()
                                    {
                                        ID = Guid.NewGuid().ToString(),
                                        ParentID = selectedNode.ParentID,
                                        Code = item.Code,
                                        Description = item.Description,
                                        Quantity = item.PQuantity,
                                        Type = "Product",
                                        Image = Tree.GetImageFile("Product"),
                                        StoID = item.myItem.ID,
                                        isItem = true
                                    });
                                }
                                else
                                {
                                    dr.Quantity += item.PQuantity;
                                }
                                item.PQuantity -= item.PQuantity;
                                gcItems.RefreshData();
                                treeList.ItemsSource = nodelist;
                                treeList.RefreshData();
                                var nodes = treeList.GetSelectedNodes();
                                if (nodes.Count() != 0)
                                {
                                    int index = treeListView1.GetNodeVisibleIndex(nodes.ElementAt(0));
                                    treeListView1.ExpandNode(index);
                                }
                            }
                        }
                    }
                    txeScan.Text = "";
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Asks the server whether the package document has isSystemPaused set; null counts as not
        /// paused. Any error shows a message and returns false, so callers carry on as for an
        /// unpaused package.
        /// </summary>
        async System.Threading.Tasks.Task<bool> isPaused()
        {
            try
            {
                bool isPaused = false;
                DataSet ds = await request.FillMobileCombobox("isnull(isSystemPaused,0)", "PKGDOC where ID=" + ID);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // bool.Parse needs text such as "True" or "False"; other text throws into the
                    // catch and gives false.
                    isPaused = bool.Parse(ds.Tables[0].Rows[0][0].ToString());
                }
                return isPaused;
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }
    }
}
