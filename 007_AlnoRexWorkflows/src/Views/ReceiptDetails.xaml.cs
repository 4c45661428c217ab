/*
 * Shows one warehouse document as header fields plus a two-level tree of its lines, reading both
 * through RestRequests.FillMobileCombobox. SetWDOC loads the header and lines, groups the lines by
 * product code into the tree and starts three async void lookups: getSupplierSites;
 * getInvoiceTypes, which sets WMSTypeCode and button visibility and then calls RefreshLayout; and
 * getDepartments, which chains on to shipping methods, salesmen and payment methods. Focusing a
 * child line draws its related lines as a diagram or a grid through two recursive walks. Action
 * handlers map checked child nodes back to Item objects in lines by ID. DialogiWindow and
 * ParagwgiKaiAnalwsiWindow lock their lines while open and block most other actions.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Windows;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;

namespace AlnoRexWorkflows.Views
{
    /// <summary>
    /// Interaction logic for ReceiptDetails.xaml
    /// </summary>
    public partial class ReceiptDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Single RestRequests instance created in each constructor and used for every query, lock
        /// call and lineage walk in this control.
        /// </summary>
        private RestRequests request;
        DataSet dsInvoiceLines;
        /// <summary>
        /// Set by the constructors: parentWindow by all three, and at most one of the two browsers,
        /// depending on which constructor ran. parentWindow supplies currentUser for the role check
        /// and the Tabs collection used when opening other documents.
        /// </summary>
        public MainWindow parentWindow;
        public ControlReceiptsBrowser controlReceiptsBrowser;
        public OrdersDepartmentBrowser ordersDepartmentBrowser;
        /// <summary>
        /// Supplier ID whose sites getSupplierSites loads. SetWDOC first assigns it from CUSID and
        /// then overwrites it with the invoice's MBSupplierID before getSupplierSites runs.
        /// </summary>
        public string supid;
        /// <summary>
        /// ID is the document ID that every header, line, lineage and print call of this control is
        /// built from. An empty ID makes SetWDOC skip loading and show an empty tree. Code and Type
        /// are set only by the first two constructors.
        /// </summary>
        private string Code, Type, ID, BOID;

        /// <summary>
        /// Non-null while the matching modeless window is open. Each field is set when its window
        /// is shown and reset to null in that window's Closed handler. Most action handlers refuse
        /// to run while either field is set.
        /// </summary>
        public DialogiWindow dialogiWindow;
        public ParagwgiKaiAnalwsiWindow paragwgiKaiAnalwsiWindow;

        /// <summary>
        /// Items of the loaded document, rebuilt from scratch on every SetWDOC. Action handlers
        /// copy this collection into invoice.Lines and look checked tree nodes up in it by ID.
        /// </summary>
        public ObservableCollection<Item> lines { get; set; }
        /// <summary>
        /// Starts true in every constructor. The loaded invoice carries its own isSent, which
        /// SetWDOC sets to false.
        /// </summary>
        public virtual bool isSent { get; set; }
        /// <summary>
        /// Type code of the selected document type, set by getInvoiceTypes. It chooses which action
        /// buttons and department fields are visible. For "10" it also shows the shelf column
        /// instead of the linked-products column.
        /// </summary>
        public string WMSTypeCode { get; set; }

        public WMSInvoice _invoice { get; set; }
        /// <summary>
        /// Only this wrapper raises PropertyChanged, so bindings see a new document when SetWDOC
        /// replaces the whole object. Writing _invoice directly would bypass the notification.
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
        /// Raises PropertyChanged for the given name. The null check means nothing happens while no
        /// binding has subscribed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Turns an ID into a plain integer literal before it is concatenated into SQL text: the
        /// string is parsed as a long with the invariant culture and printed back.
        /// NumberStyles.Integer allows surrounding whitespace and a leading sign, so " 42 " becomes
        /// "42" and "-7" stays "-7". Text such as "42;x" throws FormatException, a value beyond the
        /// long range throws OverflowException and null throws ArgumentNullException. Each of these
        /// lands in the caller's catch block.
        /// </summary>
        private static string SqlIdLiteral(string id)
        {
            return long.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Lookup lists behind the combo boxes. Each getter method replaces its list with a new
        /// collection and assigns it to the combo's ItemsSource directly, since these properties
        /// raise no change notification.
        /// </summary>
        public ObservableCollection<Model> SupSites { get; set; }
        public ObservableCollection<InvoiceType> InvoiceTypes { get; set; }
        public ObservableCollection<Model> Warehouses { get; set; }
        public ObservableCollection<Model> Salesmen { get; set; }
        public ObservableCollection<Model> Payments { get; set; }
        public ObservableCollection<Model> ShippingMethods { get; set; }
        public ObservableCollection<Model> Departments { get; set; }


        /// <summary>
        /// One active document type row from the WDOT query in getInvoiceTypes. Pistwsi holds the
        /// CREDIT column and Xrewsi the DEBIT column. WMSTypeCode drives the button layout and
        /// ExtraFieldsHeaders feeds the custom field labels in RefreshLayout. The three tracking
        /// and shelf flags are false when their column is empty.
        /// </summary>
        public class InvoiceType
        {
            public string ID { get; set; }
            public string Description { get; set; }
            public string Type { get; set; }
            public bool Xrewsi { get; set; }
            public bool Pistwsi { get; set; }
            public string WMSTypeCode { get; set; }
            public bool isDefaultShelfAllowed { get; set; }
            public bool isLotTracking { get; set; }
            public bool isSNTracking { get; set; }
            public string ExtraFieldsHeaders { get; set; }
        }

        /// <summary>
        /// Line ID the diagram or lineage grid was last built for. AddShapes and
        /// AddDiagramGridLines set it before recursing, so the recursive walks can recognise the
        /// starting line and stop at it.
        /// </summary>
        private string FocusedID = "";
        /// <summary>
        /// Shapes cached by their display text, not by ID, for the lifetime of this control.
        /// Clearing the diagram does not clear this cache, so a later redraw gets back the same
        /// shape objects for any text seen before.
        /// </summary>
        private Dictionary<string, DevExpress.Xpf.Diagram.DiagramShape> createdShapes = new Dictionary<string, DevExpress.Xpf.Diagram.DiagramShape>();
        /// <summary>
        /// Rows of the lineage grid, each a Model. Number1 is "Current", "To" or "From" and selects
        /// the row colour; String1 holds the document ID used to drop repeats.
        /// </summary>
        private ObservableCollection<Model> diagramGridLines = new ObservableCollection<Model>();
        /// <summary>
        /// Constructor used when opening from the receipts browser. Fields are assigned before
        /// InitializeComponent. DataContext is set to this so XAML bindings resolve against invoice
        /// and the other properties. SetWDOC comes last because it touches named controls that only
        /// exist after InitializeComponent.
        /// </summary>
        public ReceiptDetails(string Code, string ID, MainWindow parentWindow, string Type, ControlReceiptsBrowser controlReceiptsBrowser)
        {
            this.parentWindow = parentWindow;
            this.controlReceiptsBrowser = controlReceiptsBrowser;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            isSent = true;
            request = new RestRequests();
            InitializeComponent();
            DataContext = this;
            SetWDOC();
        }
        /// <summary>
        /// Same sequence as the receipts-browser constructor, but keeps a reference to the orders
        /// department browser instead.
        /// </summary>
        public ReceiptDetails(string Code, string ID, MainWindow parentWindow, string Type, OrdersDepartmentBrowser ordersDepartmentBrowser)
        {
            this.parentWindow = parentWindow;
            this.ordersDepartmentBrowser = ordersDepartmentBrowser;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            isSent = true;
            request = new RestRequests();
            InitializeComponent();
            DataContext = this;
            SetWDOC();
        }

        /// <summary>
        /// Minimal constructor, matched by Activator.CreateInstance(typeof(ReceiptDetails), id,
        /// parentWindow) when a related document is opened in a new tab. Code, Type and both
        /// browser references stay unset.
        /// </summary>
        public ReceiptDetails(string ID, MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.ID = ID;
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            isSent = true;
            request = new RestRequests();
            InitializeComponent();
            DataContext = this;
            SetWDOC();
        }
        /// <summary>
        /// Loads or reloads the whole document under a wait cursor: header row, lines, tree, grid
        /// columns and format rules. It is async void, so callers such as the refresh and
        /// lock-conflict paths return before the data arrives. Any exception is logged and shown
        /// rather than passed to the caller.
        /// </summary>
        public async void SetWDOC()
        {
            try
            {
                using (new WaitCursor())
                {
                    // Non-administrators do not see the supplier, supplier site and payment
                    // fields. Nothing in this method makes them visible again, so the check only
                    // ever hides them.
                    if (parentWindow.currentUser.usertype.Description != "Administrator")
                    {
                        lbSup.Visibility = Visibility.Collapsed;
                        liTeSup.Visibility = Visibility.Collapsed;
                        lbSite.Visibility = Visibility.Collapsed;
                        licbSupSites.Visibility = Visibility.Collapsed;
                        lbPay.Visibility = Visibility.Collapsed;
                        licbPay.Visibility = Visibility.Collapsed;
                    }
                    // Starting from a new collection keeps a refresh from appending the same lines
                    // twice. The button pair is reset to show btnCheck, matching the fresh,
                    // unchecked tree.
                    lines = new ObservableCollection<Item>();
                    btnCheck.Visibility = Visibility.Visible;
                    btnUnCheck.Visibility = Visibility.Collapsed;
                    if (!string.IsNullOrEmpty(ID))
                    {
                        // Header query: the document row with supplier code and name, the BOIDs of
                        // the joined supplier, salesman, warehouse, branch, payment and shipping
                        // rows, and the salesman shown as code plus name. WAR and BRA are inner
                        // joins, so a document whose warehouse or branch row is missing returns no
                        // row.
                        var dsWdoc = await request.FillMobileCombobox("wdoc.*,c.CODE as ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ,c.NAME as ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ,c.BOID as SupBOID,s.BOID as SlmBOID,w.BOID as WarBOID, b.BOID as BraBOID,p.BOID as PayBOID,shi.BOID as ShippingBOID,s.Code + ' - ' + s.Name as SLMNAME", "wdoc left join MbSupplier c on c.ID=MbSupplierID left join MBSupplierSite d on d.id=MBsupplierSiteID inner join WAR w on w.ID = wdoc.WARID inner join BRA b on w.BRAID = b.ID left Join SLM s on s.ID = wdoc.SLMID left join MBShippingMethod shi on shi.ID = wdoc.MBShippingMethodID left join PAY p on p.ID = wdoc.PAYID where wdoc.ID=" + SqlIdLiteral(ID));
                        // Rows[0] throws IndexOutOfRangeException when the document is not found.
                        // The catch below logs it and shows the message.
                        var dataRow = dsWdoc.Tables[0].Rows[0];
                        supid = dataRow["CUSID"].ToString();
                        // Line query: loads only lines that are not flagged deleted and have items
                        // above 0. Each line is joined to its stock item, its optional serial
                        // number and the shelves of its two stock locations, WSTOID and WSTOID2.
                        var dsDOD = await request.FillMobileCombobox("d.*,S.CODE STOCODE,s.NOTES STONOTES,s.BOID, s.PRICE,SHELF.ID AS ID_ΡΑΦΙΟΥ,SHELF.CODE AS ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ,SHELF2.ID AS ID_ΡΑΦΙΟΥ2,SHELF2.CODE AS ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2,s.ISSNTRACKING,SN.CODE as SNCODE,d.SystemNotes", "wdod as d inner join sto as s on d.STOID = s.ID left join serialnumber SN on sn.id=d.snid left join WSTO ON WSTO.ID=d.WSTOID left join SHELF ON SHELF.ID=WSTO.SHELFID left join WSTO wsto2 ON WSTO2.ID=d.WSTOID2 left join SHELF SHELF2 ON SHELF2.ID=wsto2.SHELFID Where d.WDOCID=" + SqlIdLiteral(ID) + " and (d.DELETED is null or d.DELETED=0) and d.items>0");
                        // Builds the header object from the row. Status falls back to "0" when
                        // empty. Time comes from DateTime.Today and so is always the midnight
                        // time. Lines starts empty because the loaded lines go to the separate
                        // lines collection.
                        invoice = new WMSInvoice
                        {
                            ID = dataRow["ID"].ToString(),
                            Device = "PCUserDevice",
                            Type = dataRow["WDOTID"].ToString(),
                            Payment = dataRow["PAYID"].ToString(),
                            ShippingMethodID = dataRow["MBShippingMethodID"].ToString(),
                            CustomerID = dataRow["CUSID"].ToString(),
                            AddressID = dataRow["ADRID"].ToString(),
                            Date = dataRow["CDATE"].ToString(),
                            Time = DateTime.Today.ToShortTimeString(),
                            SellerID = dataRow["SLMID"].ToString(),
                            WarehouseID = dataRow["WARID"].ToString(),
                            SupplierID = dataRow["MBSupplierID"].ToString(),
                            SupAddressID = dataRow["MBSupplierSiteID"].ToString(),
                            DeliveryWarehouseID = dataRow["WARID2"].ToString(),
                            DepartmentID = dataRow["DPTID1"].ToString(),
                            DeliveryDepartmentID = dataRow["DPTID2"].ToString(),
                            Notes = dataRow["NOTES"].ToString(),
                            Status = string.IsNullOrEmpty(dataRow["Status"].ToString()) ? "0" : dataRow["Status"].ToString(),
                            isSent = false,
                            BOCODE = dataRow["BOCODE"].ToString(),
                            CreatedUsername = dataRow["CreatedUsername"].ToString(),
                            UpdatedUsername = dataRow["UpdatedUsername"].ToString(),
                            String0 = dataRow["String0"].ToString(),
                            String1 = dataRow["String1"].ToString(),
                            String2 = dataRow["String2"].ToString(),
                            String3 = dataRow["String3"].ToString(),
                            String4 = dataRow["String4"].ToString(),
                            String5 = dataRow["String5"].ToString(),
                            String6 = dataRow["String6"].ToString(),
                            TrackingNumber = dataRow["TrackingNumber"].ToString(),
                            Lines = new ObservableCollection<Item>(),
                        };
                        // The supplier ID from the header replaces the CUSID value set above, and
                        // only then are the lookups started.
                        supid = invoice.SupplierID;
                        // These three calls are async void and not awaited: each runs up to its
                        // first query and then control returns here. The tree below is therefore
                        // built while the lookups are still loading, and they finish in any order.
                        getSupplierSites();
                        getDepartments();

                        getInvoiceTypes();
                        // Shows supplier code and name separated by one space; e.g. "S01" and
                        // "North" give "S01 North".
                        teSup.Text = dataRow["ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ"].ToString() + " " + dataRow["ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ"].ToString();

                        // Maps each line row into an Item. Empty text becomes "" and empty numbers
                        // become 0; boolean flags are true only when the column is non-empty and
                        // parses as true. ID and PickingWDODID both take the line ID, Company
                        // takes the line NOTES and Description takes the stock item's NOTES.
                        // float.Parse and int.Parse still throw on non-empty text that is not a
                        // number.
                        foreach (DataRow row in dsDOD.Tables[0].Rows)
                        {
                            lines.Add(new Item
                            {
                                ID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                myItem = new MyItem
                                {
                                    ID = string.IsNullOrEmpty(row["STOID"].ToString()) ? "" : row["STOID"].ToString(),
                                },
                                myShelf = new MyShelf
                                {
                                    ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ"].ToString(),
                                    Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString()
                                },
                                myShelf2 = new MyShelf
                                {
                                    ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ2"].ToString(),
                                    Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString()
                                },
                                Code = string.IsNullOrEmpty(row["STOCODE"].ToString()) ? "" : row["STOCODE"].ToString(),
                                Description = string.IsNullOrEmpty(row["STONOTES"].ToString()) ? "" : row["STONOTES"].ToString(),
                                Price = string.IsNullOrEmpty(row["PRICE"].ToString()) ? 0 : float.Parse(row["PRICE"].ToString()),
                                Quantity = string.IsNullOrEmpty(row["ITEMS"].ToString()) ? 0 : float.Parse(row["ITEMS"].ToString()),
                                PickingWDODID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                PARENTDODID = string.IsNullOrEmpty(row["ParentDODID"].ToString()) ? "" : row["ParentDODID"].ToString(),
                                PQuantity = string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0 : float.Parse(row["PITEMS"].ToString()),
                                Company = string.IsNullOrEmpty(row["NOTES"].ToString()) ? "" : row["NOTES"].ToString(),
                                SNID = string.IsNullOrEmpty(row["SNID"].ToString()) ? "" : row["SNID"].ToString(),
                                SNCode = string.IsNullOrEmpty(row["SNCode"].ToString()) ? "" : row["SNCode"].ToString(),
                                isSNTracking = (!string.IsNullOrEmpty(row["isSNTracking"].ToString())) && bool.Parse(row["isSNTracking"].ToString()),
                                SystemNotes = string.IsNullOrEmpty(row["SystemNotes"].ToString()) ? "" : row["SystemNotes"].ToString(),
                                ISREJECTED = (!string.IsNullOrEmpty(row["ISREJECTED"].ToString())) && bool.Parse(row["ISREJECTED"].ToString()),
                                LOCKUSERCOUNT = (string.IsNullOrEmpty(row["LOCKUSERCOUNT"].ToString())) ? 0 : int.Parse(row["LOCKUSERCOUNT"].ToString()),
                            });
                        }
                    }

                    // Flat list for the tree grid. Group rows have a null ParentID and a fresh
                    // GUID as ID. Child rows keep their line ID and point at the group's GUID,
                    // which is how the tree view and the custom summary tell the two levels apart.
                    var tree = new List<TreeItem>();

                    // Step 1: Group by Product Code
                    var groupedByCode = lines.GroupBy(l => l.Code);

                    // Example: lines A with quantity 2 and A with quantity 3, plus B with 1, give
                    // group A with 5 and two children, then group B with 1 and one child. Group
                    // IDs change on every reload because they are new GUIDs.
                    foreach (var g in groupedByCode)
                    {
                        // Generate a new parent ID for the group
                        string parentId = Guid.NewGuid().ToString();

                        // A group is struck through only when every line in it is rejected; one
                        // non-rejected line keeps the group row normal. In the group row,
                        // SystemNotes, line notes and shelf codes are joined with duplicates and
                        // empties removed, while SN codes keep duplicates. For example, shelves
                        // "A1", "", "A1", "B2" give "A1,B2".
                        bool allChildrenRejected = g.Any() && g.All(x => x.ISREJECTED == true);

                        // Add Parent Node
                        tree.Add(new TreeItem
                        {
                            ID = parentId,
                            ParentID = null,
                            Code = g.Key, // Product Code
                            Description = g.First().Description, // First item description
                            Quantity = g.Sum(x => x.Quantity), // Summing Quantity
                            PQuantity = g.Sum(x => x.PQuantity), // Summing PQuantity
                            SystemNotes = string.Join(",", g.Select(x=>x.SystemNotes).Where(x=>!string.IsNullOrEmpty(x)).Distinct()),
                            LineNotes = string.Join(",", g.Select(x=>x.Company).Where(x=>!string.IsNullOrEmpty(x)).Distinct()),
                            ShelfCode = string.Join(",", g.Select(x=>x.myShelf.Code).Where(x=>!string.IsNullOrEmpty(x)).Distinct()),
                            SNCode = string.Join(",", g.Select(x=>x.SNCode).Where(x=>!string.IsNullOrEmpty(x))),
                            ISREJECTED = allChildrenRejected,
                            LOCKUSERCOUNT = 0
                        });

                        // Step 2: Add Children
                        foreach (var item in g)
                        {
                            // Children copy their Item values one to one. LOCKUSERCOUNT is carried
                            // only here, because group rows always get 0, so the lock highlight
                            // can appear on child rows alone.
                            tree.Add(new TreeItem
                            {
                                ID = item.ID,
                                ParentID = parentId, // Group Under Product Code
                                Code = item.Code,
                                Description = item.Description,
                                Quantity = item.Quantity,
                                PQuantity = item.PQuantity,
                                SystemNotes = item.SystemNotes,
                                LineNotes = item.Company,
                                SNCode = item.SNCode,
                                ShelfCode = item.myShelf.Code,
                                ISREJECTED = item.ISREJECTED,
                                LOCKUSERCOUNT = item.LOCKUSERCOUNT,
                            });
                        }
                    }
                    // The columns below are addressed by TreeItem property names, so renaming a
                    // TreeItem property also means changing these strings.
                    gcItems.ItemsSource = tree;

                    // ISREJECTED and LOCKUSERCOUNT stay in the data for the format rules but are
                    // hidden as columns.
                    gcItems.Columns["ISREJECTED"].Visible = false;
                    gcItems.Columns["LOCKUSERCOUNT"].Visible = false;
                    gcItems.Columns["Code"].Header = "Κωδικός Είδους";
                    gcItems.Columns["Description"].Header = "Περιγραφή Είδους";
                    gcItems.Columns["Quantity"].Header = "Ποσότητα";
                    gcItems.Columns["PQuantity"].Header = "Μετασχ. Ποσότητα";
                    gcItems.Columns["LineNotes"].Header = "Σχόλια";

                    gcItems.Columns["Code"].Width = 80.0;
                    gcItems.Columns["Description"].Width =500.0;
                    gcItems.Columns["Quantity"].Width = 80.0;
                    gcItems.Columns["PQuantity"].Width = 90.0;
                    // The shelf column starts hidden and is shown only for document type "10",
                    // either in the check below or in getInvoiceTypes.
                    gcItems.Columns["ShelfCode"].Visible = false;
                    gcItems.Columns["ShelfCode"].Header = "Θέση-Ράφι";
                    gcItems.Columns["SystemNotes"].Header = "Συνδ.Προϊόντα";
                    gcItems.Columns["SNCode"].Header = "S/N";
                    // Strikes through the whole row when ISREJECTED is true. On a group row that
                    // means every child was rejected.
                    FormatCondition format = new FormatCondition
                    {
                        ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                        Value1 = true // Apply when ISREJECTED is true
                    };
                    format.FieldName = "ISREJECTED";
                    format.ApplyToRow = true;
                    format.Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format
                    {
                        TextDecorations = System.Windows.TextDecorations.Strikethrough
                    };
                    treeListView.FormatConditions.Add(format);

                    // Three rules colour the PQuantity cell by Quantity minus PQuantity: 0 gives
                    // green, above 0 light red and below 0 khaki. E.g. Quantity 5 with PQuantity 3
                    // gives 2, so the cell is red; 5 and 5 give green; 5 and 6 give khaki. Group
                    // rows are tested on their summed values.
                    DevExpress.Xpf.Grid.FormatCondition mayFormatCondition = new DevExpress.Xpf.Grid.FormatCondition();
                    mayFormatCondition.Expression = "[Quantity] - [PQuantity] = 0";
                    mayFormatCondition.ApplyToRow = false;
                    mayFormatCondition.FieldName = "PQuantity";
                    mayFormatCondition.PredefinedFormatName = "GreenFillWithDarkGreenText";
                    treeListView.FormatConditions.Add(mayFormatCondition);

                    DevExpress.Xpf.Grid.FormatCondition notFormatCondition = new DevExpress.Xpf.Grid.FormatCondition();
                    notFormatCondition.Expression = "[Quantity] - [PQuantity] > 0";
                    notFormatCondition.ApplyToRow = false;
                    notFormatCondition.FieldName = "PQuantity";
                    notFormatCondition.PredefinedFormatName = "LightRedFillWithDarkRedText";
                    treeListView.FormatConditions.Add(notFormatCondition);

                    DevExpress.Xpf.Grid.FormatCondition lessFormatCondition = new DevExpress.Xpf.Grid.FormatCondition();
                    lessFormatCondition.Expression = "[Quantity] - [PQuantity] < 0";
                    lessFormatCondition.ApplyToRow = false;
                    lessFormatCondition.FieldName = "PQuantity";
                    lessFormatCondition.Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                    {
                        Background = System.Windows.Media.Brushes.Khaki,
                    };
                    treeListView.FormatConditions.Add(lessFormatCondition);

                    // Marks the Code cell when the line's lock counter is above 0. Group rows
                    // never match because their count is fixed at 0.
                    DevExpress.Xpf.Grid.FormatCondition isLock = new DevExpress.Xpf.Grid.FormatCondition();
                    isLock.Expression = "[LOCKUSERCOUNT] > 0";
                    isLock.ApplyToRow = false;
                    isLock.FieldName = "Code";
                    isLock.Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                    {
                        Background = System.Windows.Media.Brushes.PaleVioletRed,
                    };
                    treeListView.FormatConditions.Add(isLock);

                    // Every load starts with all groups collapsed, so child rows and their
                    // checkboxes stay hidden until expanded.
                    var treeView = gcItems.View;
                    treeView.CollapseAllNodes();

                    // At this point WMSTypeCode has usually not been updated for this load,
                    // because getInvoiceTypes sets it only after its own query returns.
                    // getInvoiceTypes applies the same column switch itself for type "10".
                    if (WMSTypeCode == "10")
                    {
                        gcItems.Columns["ShelfCode"].Visible = true;
                        gcItems.Columns["SystemNotes"].Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under the name InitializeDetailsBrowser and shows
                // the message. The return leaves the grid in whatever state it had reached.
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Fills the supplier site combo for supid; an empty supid leaves the combo untouched. The
        /// ID is sent as a quoted string literal with single quotes doubled, e.g. 12'3 becomes
        /// '12''3'.
        /// </summary>
        public async void getSupplierSites()
        {
            try
            {
                if (!string.IsNullOrEmpty(supid))
                {
                    var ds = await request.FillMobileCombobox("ID,code as ΚΩΔΙΚΟΣ,address as ΔΙΕΥΘΥΝΣΗ", "MbSupplierSite where MBSupplierID='" + supid.Replace("'", "''") + "'");
                    if (ds != null)
                    {
                        SupSites = new ObservableCollection<Model>();
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            SupSites.Add(new Model
                            {
                                ID = row["ID"].ToString(),
                                Description = row["ΚΩΔΙΚΟΣ"].ToString() + " " + row["ΔΙΕΥΘΥΝΣΗ"].ToString(),
                            });
                        }
                        // With no current value, the first site is selected. Otherwise the site
                        // whose ID equals the current value is selected, and First() throws when
                        // that ID is not in the list, which the catch logs.
                        cbSupSites.ItemsSource = SupSites;
                        cbSupSites.ValueMember = "ID";
                        cbSupSites.DisplayMember = "Description";
                        //Set prev selected item
                        if (cbSupSites.EditValue == null)
                            cbSupSites.SelectedIndex = 0;
                        else
                            cbSupSites.SelectedIndex = SupSites.IndexOf(SupSites.Where(x => x.ID == cbSupSites.EditValue.ToString()).First());
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Loads active document types ordered by code, with credit and debit flags from TTS and
        /// the WMS type code, and fills the type combo. It then sets WMSTypeCode from the current
        /// selection, shows or hides action buttons and department fields to match, and relabels
        /// the custom fields.
        /// </summary>
        public async void getInvoiceTypes()
        {
            try
            {
                var ds = await request.FillMobileCombobox("wdot.ID,wdot.CODE,wdot.NOTES,wdot.TYPE,tts.CREDIT,tts.DEBIT,wmsdottype.code as WMSTypeCode,wdot.isDefaultShelfAllowed,wdot.isLotTracking,wdot.isSNTracking,wdot.ExtraFieldsHeaders","WDOT inner join tts on ttsid=tts.id inner join wmsdottype on wmsdottype.id=wdot.wmstype where WDOT.active=1 order by WDOT.code");
                if (ds != null)
                {
                    InvoiceTypes = new ObservableCollection<InvoiceType>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // CREDIT and DEBIT go through bool.Parse without an empty check, so a row
                        // with an empty value throws and abandons the whole list through the
                        // catch. The other three flags fall back to false, and Type is trimmed of
                        // padding.
                        InvoiceTypes.Add(new InvoiceType
                        {
                            ID = row["ID"].ToString(),
                            Description = row["CODE"].ToString() + " " + row["NOTES"].ToString(),
                            Type = row["TYPE"].ToString().Trim(),
                            Pistwsi = bool.Parse(row["CREDIT"].ToString()),
                            Xrewsi = bool.Parse(row["DEBIT"].ToString()),
                            WMSTypeCode = row["WMSTypeCode"].ToString(),
                            isDefaultShelfAllowed = !string.IsNullOrEmpty(row["isDefaultShelfAllowed"].ToString()) && bool.Parse(row["isDefaultShelfAllowed"].ToString()),
                            isLotTracking = !string.IsNullOrEmpty(row["isLotTracking"].ToString()) && bool.Parse(row["isLotTracking"].ToString()),
                            isSNTracking = !string.IsNullOrEmpty(row["isSNTracking"].ToString()) && bool.Parse(row["isSNTracking"].ToString()),
                            ExtraFieldsHeaders = row["ExtraFieldsHeaders"].ToString()
                        });
                    }
                    cbDot.ItemsSource = InvoiceTypes;
                    cbDot.ValueMember = "ID";
                    cbDot.DisplayMember = "Description";
                    // With no type value, the combo is cleared, every optional action and
                    // department control is hidden, and the user is shown a warning asking for a
                    // refresh.
                    if (cbDot.EditValue == null || string.IsNullOrEmpty(cbDot.EditValue.ToString()))
                    {
                        cbDot.SelectedIndex = -1;
                        btnEntoli.Visibility = Visibility.Collapsed;
                        btnAnathesiSeTheseis.Visibility = Visibility.Collapsed;
                        btnDialogi.Visibility = Visibility.Collapsed;
                        btnParagwgi.Visibility = Visibility.Collapsed;
                        btnAllagiGrammis.Visibility = Visibility.Collapsed;
                        btnAnathesi.Visibility = Visibility.Collapsed;
                        cbDep.Visibility = Visibility.Collapsed;
                        cbDep2.Visibility = Visibility.Collapsed;
                        lbDep.Visibility = Visibility.Collapsed;
                        lbDpt.Visibility = Visibility.Collapsed;
                        lgTrackingNumber.Visibility = Visibility.Collapsed;
                        DXMessageBox.Show("Κάντε μία ανανέωση,δεν φόρτωσε σωστά η οθόνη!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning); 
                    }
                    else
                    {
                        // The current value is mapped back to its list entry. First() throws when
                        // the value is not an active type; the catch logs it and the buttons stay
                        // as they were.
                        cbDot.SelectedIndex = InvoiceTypes.IndexOf(InvoiceTypes.Where(x => x.ID == cbDot.EditValue.ToString()).First());
                        WMSTypeCode = InvoiceTypes.Where(x => x.ID == cbDot.EditValue.ToString()).First().WMSTypeCode.ToString();
                        // Each WMSTypeCode branch sets the action buttons and department fields
                        // for that type, but not every branch touches every control. "02", "08"
                        // and "09" leave cbDep and lbDep as they were, "07" leaves all four
                        // department controls alone, and btnFinal is only ever made visible (in
                        // "02"). Controls a branch does not touch keep whatever state they already
                        // had.
                        if (WMSTypeCode == "01")
                        {
                            btnEntoli.Visibility = Visibility.Visible;
                            btnAnathesiSeTheseis.Visibility = Visibility.Collapsed;
                            btnDialogi.Visibility = Visibility.Collapsed;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            cbDep.Visibility = Visibility.Collapsed;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDep.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                            lgTrackingNumber.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "02")
                        {
                            btnEntoli.Visibility = Visibility.Collapsed;
                            btnAnathesiSeTheseis.Visibility = Visibility.Collapsed;
                            btnDialogi.Visibility = Visibility.Collapsed;
                            btnFinal.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                            lgTrackingNumber.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "07")
                        {
                            btnEntoli.Visibility = Visibility.Visible;
                            btnAnathesiSeTheseis.Visibility = Visibility.Collapsed;
                            btnDialogi.Visibility = Visibility.Collapsed;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            lgTrackingNumber.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "05")
                        {
                            // Type "05" is the only one that shows btnDialogi, btnParagwgi,
                            // btnAllagiGrammis, btnAnathesi and both department pickers together.
                            btnEntoli.Visibility = Visibility.Visible;
                            btnAnathesiSeTheseis.Visibility = Visibility.Collapsed;
                            btnDialogi.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Visible;
                            btnAllagiGrammis.Visibility = Visibility.Visible;
                            btnAnathesi.Visibility = Visibility.Visible;
                            cbDep.Visibility = Visibility.Visible;
                            cbDep2.Visibility = Visibility.Visible;
                            lbDep.Visibility = Visibility.Visible;
                            lbDpt.Visibility = Visibility.Visible;
                            lgTrackingNumber.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "08")
                        {
                            btnEntoli.Visibility = Visibility.Visible;
                            btnAnathesiSeTheseis.Visibility = Visibility.Collapsed;
                            btnDialogi.Visibility = Visibility.Collapsed;
                            btnParagwgi.Visibility = Visibility.Visible;
                            btnAllagiGrammis.Visibility = Visibility.Visible;
                            btnAnathesi.Visibility = Visibility.Visible;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                            lgTrackingNumber.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "09")
                        {
                            btnEntoli.Visibility = Visibility.Visible;
                            btnAnathesiSeTheseis.Visibility = Visibility.Collapsed;
                            btnDialogi.Visibility = Visibility.Collapsed;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                            lgTrackingNumber.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "10")
                        {
                            // Type "10" also switches the grid to the shelf column, the same
                            // change SetWDOC makes when WMSTypeCode is already "10".
                            btnEntoli.Visibility = Visibility.Visible;
                            btnAnathesiSeTheseis.Visibility = Visibility.Collapsed;
                            btnDialogi.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            cbDep2.Visibility = Visibility.Visible;
                            lbDpt.Visibility = Visibility.Visible;
                            gcItems.Columns["ShelfCode"].Visible = true;
                            gcItems.Columns["SystemNotes"].Visible = false;
                            lgTrackingNumber.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "06")
                        {
                            // Type "06" is the only type that shows btnAnathesiSeTheseis and the
                            // tracking number group, and it hides btnEntoli.
                            btnEntoli.Visibility = Visibility.Collapsed;
                            btnAnathesiSeTheseis.Visibility = Visibility.Visible;
                            btnDialogi.Visibility = Visibility.Collapsed;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            cbDep.Visibility = Visibility.Collapsed;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDep.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                            //Track Number
                            lgTrackingNumber.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            // Any other code gets btnEntoli only, with all department fields and
                            // the tracking group hidden.
                            btnEntoli.Visibility = Visibility.Visible;
                            btnAnathesiSeTheseis.Visibility = Visibility.Collapsed;
                            btnDialogi.Visibility = Visibility.Collapsed;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            cbDep.Visibility = Visibility.Collapsed;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDep.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                            lgTrackingNumber.Visibility = Visibility.Collapsed;
                        }
                    }
                    
                }
                else
                {
                    // A null result is logged. RefreshLayout still runs and labels the fields from
                    // whatever type is selected.
                    SetError.NewError("getInvoiceTypes", "No data returned", "No data returned");
                }
                RefreshLayout();

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Labels the seven string and seven numeric custom fields for the selected type. Each
        /// editor's Parent must be a LayoutItem, or the cast throws into the catch.
        /// </summary>
        public void RefreshLayout()
        {
            try
            {
                var extra = cbDot.SelectedItem as InvoiceType;
                // No selected type restores all fourteen default labels.
                if (extra == null)
                {
                    ((LayoutItem)teString0.Parent).Label = "Πεδίο 0(String)";
                    ((LayoutItem)teString1.Parent).Label = "Πεδίο 1(String)";
                    ((LayoutItem)teString2.Parent).Label = "Πεδίο 2(String)";
                    ((LayoutItem)teString3.Parent).Label = "Πεδίο 3(String)";
                    ((LayoutItem)teString4.Parent).Label = "Πεδίο 4(String)";
                    ((LayoutItem)teString5.Parent).Label = "Πεδίο 5(String)";
                    ((LayoutItem)teString6.Parent).Label = "Πεδίο 6(String)";
                    ((LayoutItem)teNumeric0.Parent).Label = "Πεδίο 0(Αριθμητικό)";
                    ((LayoutItem)teNumeric1.Parent).Label = "Πεδίο 1(Αριθμητικό)";
                    ((LayoutItem)teNumeric2.Parent).Label = "Πεδίο 2(Αριθμητικό)";
                    ((LayoutItem)teNumeric3.Parent).Label = "Πεδίο 3(Αριθμητικό)";
                    ((LayoutItem)teNumeric4.Parent).Label = "Πεδίο 4(Αριθμητικό)";
                    ((LayoutItem)teNumeric5.Parent).Label = "Πεδίο 5(Αριθμητικό)";
                    ((LayoutItem)teNumeric6.Parent).Label = "Πεδίο 6(Αριθμητικό)";
                }
                else
                {
                    // ExtraFieldsHeaders is split on ';'. Entries 0-6 name String0-String6 and
                    // entries 7-13 name Numeric0-Numeric6; a missing or empty entry keeps the
                    // default label. E.g. "Colour;;Size" labels String0 "Colour", keeps the
                    // default for String1, labels String2 "Size" and keeps the defaults for the
                    // rest.
                    var field = extra.ExtraFieldsHeaders.Split(';');
                    ((LayoutItem)teString0.Parent).Label = field.Length >= 1 && !string.IsNullOrEmpty(field[0]) ? field[0] : "Πεδίο 0(String)";
                    ((LayoutItem)teString1.Parent).Label = field.Length >= 2 && !string.IsNullOrEmpty(field[1]) ? field[1] : "Πεδίο 1(String)";
                    ((LayoutItem)teString2.Parent).Label = field.Length >= 3 && !string.IsNullOrEmpty(field[2]) ? field[2] : "Πεδίο 2(String)";
                    ((LayoutItem)teString3.Parent).Label = field.Length >= 4 && !string.IsNullOrEmpty(field[3]) ? field[3] : "Πεδίο 3(String)";
                    ((LayoutItem)teString4.Parent).Label = field.Length >= 5 && !string.IsNullOrEmpty(field[4]) ? field[4] : "Πεδίο 4(String)";
                    ((LayoutItem)teString5.Parent).Label = field.Length >= 6 && !string.IsNullOrEmpty(field[5]) ? field[5] : "Πεδίο 5(String)";
                    ((LayoutItem)teString6.Parent).Label = field.Length >= 7 && !string.IsNullOrEmpty(field[6]) ? field[6] : "Πεδίο 6(String)";
                    ((LayoutItem)teNumeric0.Parent).Label = field.Length >= 8 && !string.IsNullOrEmpty(field[7]) ? field[7] : "Πεδίο 0(Αριθμητικό)";
                    ((LayoutItem)teNumeric1.Parent).Label = field.Length >= 9 && !string.IsNullOrEmpty(field[8]) ? field[8] : "Πεδίο 1(Αριθμητικό)";
                    ((LayoutItem)teNumeric2.Parent).Label = field.Length >= 10 && !string.IsNullOrEmpty(field[9]) ? field[9] : "Πεδίο 2(Αριθμητικό)";
                    ((LayoutItem)teNumeric3.Parent).Label = field.Length >= 11 && !string.IsNullOrEmpty(field[10]) ? field[10] : "Πεδίο 3(Αριθμητικό)";
                    ((LayoutItem)teNumeric4.Parent).Label = field.Length >= 12 && !string.IsNullOrEmpty(field[11]) ? field[11] : "Πεδίο 4(Αριθμητικό)";
                    ((LayoutItem)teNumeric5.Parent).Label = field.Length >= 13 && !string.IsNullOrEmpty(field[12]) ? field[12] : "Πεδίο 5(Αριθμητικό)";
                    ((LayoutItem)teNumeric6.Parent).Label = field.Length >= 14 && !string.IsNullOrEmpty(field[13]) ? field[13] : "Πεδίο 6(Αριθμητικό)";
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RefreshLayout", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

            /// <summary>
            /// Loads active departments into both department combos, which share one collection,
            /// then starts getShippingMethods. ISFINALDEST is parsed without an empty check and
            /// goes to Bool1, and WARID goes to Number1 as text. Any exception skips the
            /// getShippingMethods call, so shipping methods, salesmen and payment methods load only
            /// after departments succeed.
            /// </summary>
            public async void getDepartments()
            {                
                try
                {
                    var dsDp = await request.FillMobileCombobox("ID,Description,ISFINALDEST,WARID", "WFDepartment where active=1 order by Description");
                    Departments = new ObservableCollection<Model>();
                    foreach (DataRow row in dsDp.Tables[0].Rows)
                    {
                        Departments.Add(new Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString(),
                            Bool1 = bool.Parse(row["ISFINALDEST"].ToString()),
                            Number1 = row["WARID"].ToString(),
                        });
                    }
                    cbDep.ItemsSource = Departments;
                    cbDep.ValueMember = "ID";
                    cbDep.DisplayMember = "Description";

                    cbDep2.ItemsSource = Departments;
                    cbDep2.ValueMember = "ID";
                    cbDep2.DisplayMember = "Description";

                    getShippingMethods();
                }
                catch (Exception ex)
                {
                    SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                    return;
                }

            }

            /// <summary>
            /// Fills the shipping combo with code plus description and restores the current
            /// selection by ID. getSalesmen is started whether or not data came back, as long as
            /// nothing threw.
            /// </summary>
            public async void getShippingMethods()
            {
                try
                {
                    var ds = await request.FillMobileCombobox("ID,CODE,DESCRIPTION", "MBSHIPPINGMETHOD where active=1 order by code");
                    if (ds != null)
                    {
                        ShippingMethods = new ObservableCollection<Model>();
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            ShippingMethods.Add(new Model
                            {
                                ID = row["ID"].ToString(),
                                Description = row["CODE"].ToString() + " " + row["DESCRIPTION"].ToString(),
                            });
                        }
                        // An empty current value selects nothing (-1) here, unlike the supplier
                        // site combo, which picks its first entry.
                        cbShip.ItemsSource = ShippingMethods;
                        cbShip.ValueMember = "ID";
                        cbShip.DisplayMember = "Description";
                        //Set prev selected item
                        if (cbShip.EditValue == null || string.IsNullOrEmpty(cbShip.EditValue.ToString()))
                            cbShip.SelectedIndex = -1;
                        else
                            cbShip.SelectedIndex = ShippingMethods.IndexOf(ShippingMethods.Where(x => x.ID == cbShip.EditValue.ToString()).First());
                    }
                    else
                    {
                        SetError.NewError("getShippingMethods", "No data returned", "No data returned");
                    }
                    getSalesmen();
                }
                catch (Exception ex)
                {
                    SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                    return;
                }

            }
            /// <summary>
            /// The value member is the user's SLMID, so the combo's value lines up with the
            /// document's SLMID; users are listed by first name only. getPaymentMethods is then
            /// started under the same rule as the previous link.
            /// </summary>
            public async void getSalesmen()
            {
                try
                {
                    var ds = await request.FillMobileCombobox("SLMID as ID,firstname", "mbuser where active=1 order by firstname");
                    if (ds != null)
                    {
                        Salesmen = new ObservableCollection<Model>();
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            Salesmen.Add(new Model
                            {
                                ID = row["ID"].ToString(),
                                Description = row["firstname"].ToString(),
                            });
                        }
                        cbSlm.ItemsSource = Salesmen;
                        cbSlm.ValueMember = "ID";
                        cbSlm.DisplayMember = "Description";
                        //Set prev selected item
                        if (cbSlm.EditValue == null || string.IsNullOrEmpty(cbSlm.EditValue.ToString()))
                            cbSlm.SelectedIndex = -1;
                        else
                            cbSlm.SelectedIndex = Salesmen.IndexOf(Salesmen.Where(x => x.ID == cbSlm.EditValue.ToString()).First());
                    }
                    else
                    {
                        SetError.NewError("getSalesmen", "No data returned", "No data returned");
                    }
                    getPaymentMethods();
                }
                catch (Exception ex)
                {
                    SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                }

            }

            /// <summary>
            /// Last link of the lookup chain. All payment rows are listed by code with no active
            /// filter, and the current value is restored the same way as in the other combos.
            /// </summary>
            public async void getPaymentMethods()
            {
                try
                {
                    var ds = await request.FillMobileCombobox("ID,CODE,NOTES", "PAY order by code");
                    if (ds != null)
                    {
                        Payments = new ObservableCollection<Model>();
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            Payments.Add(new Model
                            {
                                ID = row["ID"].ToString(),
                                Description = row["CODE"].ToString() + " " + row["NOTES"].ToString(),
                            });
                        }
                        cbPay.ItemsSource = Payments;
                        cbPay.ValueMember = "ID";
                        cbPay.DisplayMember = "Description";
                        //Set prev selected item
                        if (cbPay.EditValue == null || string.IsNullOrEmpty(cbPay.EditValue.ToString()))
                            cbPay.SelectedIndex = -1;
                        else
                            cbPay.SelectedIndex = Payments.IndexOf(Payments.Where(x => x.ID == cbPay.EditValue.ToString()).First());
                    }
                    else
                    {
                        SetError.NewError("getPaymentMethods", "No data returned", "No data returned");
                    }
                }
                catch (Exception ex)
                {
                    SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                }

            }

            public class ItemGroup
            {
                public string Code { get; set; }
                public string Description { get; set; }
                public float TotalQuantity { get; set; }
                public float TotalPQuantity { get; set; }
                public List<Item> Details { get; set; } = new List<Item>();
            }

        /// <summary>
        /// Row of the lines tree. Group rows have a null ParentID, LOCKUSERCOUNT 0 and comma-joined
        /// text fields. Child rows copy one Item and keep its line ID, which the handlers use to
        /// find the Item in lines.
        /// </summary>
        public class TreeItem
        {
            public string ID { get; set; }
            public string ParentID { get; set; }
            public string Code { get; set; }
            public string Description { get; set; }
            public float Quantity { get; set; }
            public float PQuantity { get; set; }
            public string SNCode { get; set; }
            public string ShelfCode { get; set; }
            public string SystemNotes { get; set; }
            public string LineNotes { get; set; }
            public bool ISREJECTED { get; set; }
            public int LOCKUSERCOUNT { get; set; }          

        }

            /// <summary>
            /// Opens the drop-down on any left press on the combo.
            /// </summary>
            private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                if (sender is ComboBoxEdit comboBox)
                    comboBox.IsPopupOpen = true;
            }

            private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
            {
                try
                {
                }
                catch (Exception ex)
                {
                    SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            /// <summary>
            /// Collects the checked child lines and passes them, with the document ID, to
            /// ChooseOrderWindow as a modal dialog. Only the second tree level is scanned, so a
            /// checked group row on its own selects nothing. Each child is matched back to its Item
            /// by line ID.
            /// </summary>
            private async void Entoli_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    if (dialogiWindow!=null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    if (paragwgiKaiAnalwsiWindow!=null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    // Keeps invoice.Lines pointing at the current collection before another window
                    // receives this control.
                    invoice.Lines = lines;
                    ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                    var treeView = gcItems.View;
                    foreach (var child in treeView.Nodes)
                    {
                        foreach (var item in child.Nodes)
                        {
                            if (item.IsChecked == true)
                            {
                                TreeItem content = item.Content as TreeItem;
                                selectedItems.Add(lines.Where(x => x.ID == content.ID).First());
                            }
                        }
                    }
                    // With no checked child lines, the handler warns and stops without opening
                    // anything.
                    if (selectedItems.Count == 0)
                    {
                        DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    ChooseOrderWindow chooseOrderWindow = new ChooseOrderWindow(parentWindow, this, invoice.ID, selectedItems);
                    chooseOrderWindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    SetError.NewError("Entoli_Click", ex?.ToString() ?? "", ex.Message);
                }
            }

            /// <summary>
            /// Opens DiagramOrderWindow for the selected child line, passing its line ID with 2 as
            /// the last argument. A group row has a null ParentID and opens nothing, as does no
            /// selection. FocusedID here is a local and does not change the field used by the
            /// diagram walks.
            /// </summary>
            private void BtnShowDiagram_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    string FocusedID = "";
                    var ParentID = "";
                    if (gcItems.SelectedItem != null)
                    {
                        var selectedRow = gcItems.SelectedItem as TreeItem;
                        if (selectedRow != null)
                        {
                            FocusedID = selectedRow.ID;
                            ParentID = selectedRow.ParentID;
                        }
                            
                    }
                    if (!string.IsNullOrEmpty(FocusedID) && !string.IsNullOrEmpty(ParentID))
                    {
                        DiagramOrderWindow diagramOrderWindow = new DiagramOrderWindow(parentWindow, this, FocusedID, 2);
                        diagramOrderWindow.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    SetError.NewError("BtnShowDiagram_Click", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            /// <summary>
            /// Opens DiagramOrderWindow for the whole document: the document ID with 1 as the last
            /// argument.
            /// </summary>
            private void BtnShowDiagramInvoice_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    DiagramOrderWindow diagramOrderWindow = new DiagramOrderWindow(parentWindow, this, ID, 1);
                    diagramOrderWindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    SetError.NewError("BtnShowDiagram_Click", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

        

            /// <summary>
            /// Redraws the lineage for the focused line in whichever panel is visible, diagram or
            /// grid. The toggle buttons call it with null args, and then the grid's selected item
            /// is used. No selection, or a group row with a null ParentID, clears both the diagram
            /// and the grid list. If neither panel is visible, nothing is drawn.
            /// </summary>
            private void grvRows_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
            {
                try
                {
                    string FocusedID = "";
                    var ParentID = "";
                    if (e != null)
                    {
                        var selectedRow = e.NewRow as TreeItem;
                        if (selectedRow != null)
                        {
                            FocusedID = selectedRow.ID;
                            ParentID = selectedRow.ParentID;
                        }
                            
                    }
                    else if (gcItems.SelectedItem != null)
                    {
                        var selectedRow = gcItems.SelectedItem as TreeItem;
                        if (selectedRow != null)
                        {
                            FocusedID = selectedRow.ID;
                            ParentID = selectedRow.ParentID;
                        }
                            
                    }
                    else
                    {
                        // Για να καθαρίζει
                        diagramControl.Items.Clear();
                        diagramControl.ApplyTreeLayout();
                        diagramControl.FitToPage();
                        diagramGridLines.Clear();
                        return;
                    }
                    if (String.IsNullOrEmpty(ParentID))
                    {
                        // Για να καθαρίζει
                        diagramControl.Items.Clear();
                        diagramControl.ApplyTreeLayout();
                        diagramControl.FitToPage();
                        diagramGridLines.Clear();
                        return;
                    }
                    else
                    {
                        // Only one panel is drawn. AddShapes and AddDiagramGridLines are async
                        // void, so this handler returns before their queries finish.
                        if (ltDiagram.Visibility == Visibility.Visible)
                            AddShapes(FocusedID);
                        else if (ltGrid.Visibility == Visibility.Visible)
                            AddDiagramGridLines(FocusedID);
                    }

                }
                catch (Exception ex)
                {
                    SetError.NewError("grvRows_FocusedRowChanged", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            /// <summary>
            /// Draws the focused line and its related lines. First it creates the root shape from a
            /// description query. CreateShapesRecursive then adds the lines reached from the root,
            /// with connectors from each shape to the next, and CreateShapesPickedRecursive adds
            /// the lines leading into the root, with connectors toward it. Finally it applies tree
            /// layout and fits the page. The two walks are awaited one after the other because they
            /// share the diagram items and the shape cache.
            /// </summary>
            private async void AddShapes(string FocusedID)
            {

                try
                {
                    diagramControl.Items.Clear(); // Clears all previous shapes and links before creating new factory line   

                    // Sets the field the recursive walks compare against, so they stop when a row
                    // returns to the starting line.
                    this.FocusedID = FocusedID;

                    // The description is the document ID, the document type notes, and the first
                    // department followed by " -> " and the second department when present,
                    // separated by CR LF. SqlIdLiteral keeps the line ID numeric, and Rows[0]
                    // throws when the line is not found.
                    var ds = await request.FillMobileCombobox("WDOC.ID,convert(nvarchar(10),WDOC.ID) + CHAR(13) + CHAR(10) + WDOT.NOTES + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION", "WDOD inner join WDOC on WDOC.ID=WDOCID INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOD.ID = " + SqlIdLiteral(FocusedID));

                    // Create the root shape (highlighted)
                    var rootShape = CreateOrGetShape(FocusedID, ds.Tables[0].Rows[0]["Description"].ToString());
                    // Root shape emphasis: thicker stroke, bold text and fixed theme colour IDs.
                    // Because shapes come from the cache, a shape styled here keeps this styling
                    // if the same text appears again in a later diagram.
                    rootShape.StrokeThickness = 3;
                    rootShape.FontWeight = System.Windows.FontWeights.Bold;
                    rootShape.StrokeId = (DevExpress.Diagram.Core.DiagramThemeColorId)6;
                    rootShape.BackgroundId = (DevExpress.Diagram.Core.DiagramThemeColorId)13;
                    rootShape.ForegroundId = (DevExpress.Diagram.Core.DiagramThemeColorId)1;
                    diagramControl.Items.Add(rootShape);

                    // Start recursive creation
                    await CreateShapesRecursive(FocusedID, rootShape);
                    await CreateShapesPickedRecursive(FocusedID, rootShape);

                    // Apply layout
                    diagramControl.ApplyTreeLayout();

                    // Zoom to fit
                    diagramControl.FitToPage();

                    diagramControl.TreeLayoutAlignment = DevExpress.Diagram.Core.Alignment.Center;
                }
                catch (Exception ex)
                {
                    SetError.NewError("AddShapes", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            /// <summary>
            /// Depth-first walk over GetRecursiveWDOD results. For each returned line except the
            /// starting one, it gets or creates a shape, adds it to the diagram once, adds a
            /// connector from the parent shape and recurses with that line. Each level makes its
            /// own awaited request, so a chain of n lines costs n requests. A connector is added on
            /// every visit, so a line reached twice gets two connectors.
            /// </summary>
            private async Task CreateShapesRecursive(string parentId, DevExpress.Xpf.Diagram.DiagramShape parentShape)
            {
                try
                {
                    var ds = await request.GetRecursiveWDOD(parentId);

                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string id = row["ID"].ToString(); // ID must be in the data
                            string desc = row["DESCRIPTION"].ToString();
                            if(id!=FocusedID)
                            {
                                var childShape = CreateOrGetShape(id, desc);

                                // Add shape only if it's not already in diagram
                                if (!diagramControl.Items.Contains(childShape))
                                    diagramControl.Items.Add(childShape);

                                diagramControl.Items.Add(CreateConnector(parentShape, childShape));

                                await CreateShapesRecursive(id, childShape);
                            }                            
                        }
                    }
                }
                catch (Exception ex)
                {
                    SetError.NewError("CreateShapesRecursive", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            /// <summary>
            /// Walk in the other direction over GetPickedRecursiveWDOD. Each returned line becomes
            /// the begin item of a connector whose end is the shape passed in, so connectors run
            /// toward the focused line. Unlike the first walk, the starting line is still drawn and
            /// connected when returned, but the walk does not recurse from it.
            /// </summary>
            private async Task CreateShapesPickedRecursive(string parentId, DevExpress.Xpf.Diagram.DiagramShape childShape)
            {
                try
                {
                    var ds = await request.GetPickedRecursiveWDOD(parentId);

                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string id = row["ID"].ToString(); // ID must be in the data
                            string desc = row["DESCRIPTION"].ToString();

                            var parentShape = CreateOrGetShape(id, desc);
                            
                            // Add shape only if it's not already in diagram
                            if (!diagramControl.Items.Contains(parentShape))
                                diagramControl.Items.Add(parentShape);

                            diagramControl.Items.Add(CreateConnector(parentShape, childShape));
                            if (id != FocusedID)
                            {
                                await CreateShapesPickedRecursive(id, parentShape);
                            }
                            
                        }
                    }
                }
                catch (Exception ex)
                {
                    SetError.NewError("CreateShapesRecursive", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            /// <summary>
            /// Returns the cached shape for this text, or creates and stores a 160x80 rectangle
            /// with font size 16. Because the key is the text, two lines with equal description
            /// text share one shape. The Tag keeps the ID of the line that first created it, and
            /// that is the line a double click later opens.
            /// </summary>
            private DevExpress.Xpf.Diagram.DiagramShape CreateOrGetShape(string ID, string text)
            {
                // If a shape with this text already exists, return it
                if (createdShapes.ContainsKey(text))
                {
                    return createdShapes[text];
                }

                var shape = new DevExpress.Xpf.Diagram.DiagramShape
                {
                    Content = text,
                    FontSize = 16,
                    Shape = DevExpress.Diagram.Core.BasicShapes.Rectangle,
                    Width = 160,
                    Height = 80,
                    Tag = ID
                };

                // Right presses on the shape are marked handled so they go no further; double
                // clicks open the related document.
                shape.PreviewMouseRightButtonDown += (s, e) => e.Handled = true;
                shape.MouseDoubleClick += Shape_MouseDoubleClick;

                // Save to dictionary so we can reuse if same text appears again
                createdShapes[text] = shape;

                return shape;
            }

            /// <summary>
            /// Opens the document that holds the double-clicked shape's line in a tab of the main
            /// window. The Tag holds a line ID, which is swapped for its WDOCID when the lookup
            /// returns a row; otherwise the line ID itself is used as the document ID. Tabs are
            /// matched by the title "Παραστατικό:" plus the ID, so an existing tab is selected
            /// instead of adding a second one.
            /// </summary>
            private async void Shape_MouseDoubleClick(object sender, MouseButtonEventArgs e)
            {
                if (sender is DevExpress.Xpf.Diagram.DiagramShape shape)
                {
                    var ID = shape.Tag as string;
                    try
                    {
                        var TabType = typeof(ReceiptDetails);
                        var dsTemp = await request.FillMobileCombobox("WDOCID", "WDOD where ID=" + SqlIdLiteral(ID) + "");
                        if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0) ID = dsTemp.Tables[0].Rows[0][0].ToString();
                        // The new ReceiptDetails is created before the tab search, so its
                        // constructor has already started loading even when an existing tab is
                        // selected and the new instance is dropped.
                        var instance = Activator.CreateInstance(TabType, ID, parentWindow);
                        TabModel tab = new TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, "1");
                        bool found = false;
                        foreach (TabModel tabmodel in parentWindow.Tabs)
                        {
                            if (tabmodel.Title == "Παραστατικό:" + ID)
                            {
                                tab = tabmodel;
                                found = true;
                                break;
                            }
                        }
                        if (found == true)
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
            }

            /// <summary>
            /// from becomes the connector's begin item and to its end item; the callers rely on
            /// this order for direction.
            /// </summary>
            private DevExpress.Xpf.Diagram.DiagramConnector CreateConnector(DevExpress.Xpf.Diagram.DiagramShape from, DevExpress.Xpf.Diagram.DiagramShape to)
            {
                return new DevExpress.Xpf.Diagram.DiagramConnector
                {
                    Type = DevExpress.Diagram.Core.ConnectorType.Straight,
                    BeginItem = from,
                    EndItem = to
                };
            }

            /// <summary>
            /// Grid version of AddShapes. The focused line becomes a "Current" row, lines reached
            /// by GetRecursiveWDOD become "To" rows and lines from GetPickedRecursiveWDOD become
            /// "From" rows. The list is then sorted by line ID and bound, with one colour per kind.
            /// The Current row carries no String1, so its own document does not block other lines
            /// of that document.
            /// </summary>
            private async void AddDiagramGridLines(string FocusedID)
            {
                try
                {
                    diagramGridLines.Clear(); // Clears all previous lines before creating new
                    this.FocusedID = FocusedID;

                    var ds = await request.FillMobileCombobox("WDOC.ID,convert(nvarchar(10),WDOC.ID) + CHAR(13) + CHAR(10) + WDOT.NOTES + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION", "WDOD inner join WDOC on WDOC.ID=WDOCID INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOD.ID = " + SqlIdLiteral(FocusedID));


                    // Create the root line (highlighted)
                    diagramGridLines.Add(new Model
                    {
                        ID = FocusedID,
                        Description = ds.Tables[0].Rows[0]["Description"].ToString(),
                        Number1 = "Current"
                    });

                    // Start recursive creation
                    await CreateDiagramGridLinesRecursive(FocusedID);
                    await CreateDiagramGridLinesPickedRecursive(FocusedID);

                    // Sorts ascending by numeric line ID: e.g. IDs 120, 95, 101 come out as 95,
                    // 101, 120, so the Current row sits wherever its ID falls. int.Parse throws
                    // for any ID that is not an int. The sorted list is a new collection, which is
                    // why ItemsSource is assigned after it.
                    diagramGridLines = new ObservableCollection<Model>(diagramGridLines.OrderBy(x => int.Parse(x.ID)));

                    gcDiagramGirdLines.ItemsSource = diagramGridLines;

                    // Clearing first keeps repeated calls from stacking the same three rules.
                    grvDiagramRows.FormatConditions.Clear();

                    // Each kind colours the whole row: From rows get one hex-coded background, To
                    // rows LightGreen, and the Current row another hex-coded background.
                    FormatCondition fromFormatCondition = new FormatCondition
                    {
                        FieldName = "Number1",
                        Value1 = "From",
                        ApplyToRow = true,
                        ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                        Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                        {
                            Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF9ACCFF"),
                        }
                    };


                    grvDiagramRows.FormatConditions.Add(fromFormatCondition);

                    FormatCondition toFormatCondition = new FormatCondition
                    {
                        FieldName = "Number1",
                        Value1 = "To",
                        ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                        ApplyToRow = true,
                        Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                        {
                            Background = System.Windows.Media.Brushes.LightGreen,
                        }
                    };


                    grvDiagramRows.FormatConditions.Add(toFormatCondition);

                    FormatCondition currentFormatCondition = new FormatCondition
                    {
                        FieldName = "Number1",
                        Value1 = "Current",
                        ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                        ApplyToRow = true,
                        Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                        {
                            Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#FFF8EDCC"),
                        }
                    };


                    grvDiagramRows.FormatConditions.Add(currentFormatCondition);


                    // After rebinding, the selection is cleared and the focused handle is set to
                    // int.MinValue, the grid's invalid row handle, so no row starts focused.
                    gcDiagramGirdLines.RefreshData();
                    grvDiagramRows.ClearSelection();
                    grvDiagramRows.FocusedRowHandle = int.MinValue;
                }
                catch (Exception ex)
                {
                    SetError.NewError("AddDiagramGridLines", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            private async Task CreateDiagramGridLinesRecursive(string parentId)
            {
                try
                {
                    var ds = await request.GetRecursiveWDOD(parentId);

                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string id = row["ID"].ToString(); // ID must be in the data
                            string desc = row["DESCRIPTION"].ToString();
                            string WDOCID = row["WDOCID"].ToString();

                            if (id != FocusedID)
                            {
                                if(diagramGridLines.Where(x=> x.ID == id || x.String1 == WDOCID).Count()==0)
                                    diagramGridLines.Add(new Model
                                    {
                                        ID = id,
                                        Description = desc,
                                        String1 = WDOCID,
                                        Number1 = "To"
                                    });

                                await CreateDiagramGridLinesRecursive(id);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    SetError.NewError("CreateDiagramGridLinesRecursive", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            /// <summary>
            /// Adds "From" rows under the same line-or-document rule. The focused line is tested
            /// too, but it always matches the Current row's ID and so is never added twice, and the
            /// walk does not recurse from it. Because the "To" walk runs first, a document reached
            /// by both walks is labelled "To".
            /// </summary>
            private async Task CreateDiagramGridLinesPickedRecursive(string parentId)
            {
                try
                {
                    var ds = await request.GetPickedRecursiveWDOD(parentId);

                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string id = row["ID"].ToString(); // ID must be in the data
                            string desc = row["DESCRIPTION"].ToString();
                            string WDOCID = row["WDOCID"].ToString();

                            if (diagramGridLines.Where(x => x.ID == id || x.String1 == WDOCID).Count() == 0)
                                diagramGridLines.Add(new Model
                                {
                                    ID = id,
                                    Description = desc,
                                    String1 = WDOCID,
                                    Number1 = "From"
                                });

                            if (id != FocusedID)
                            {
                                await CreateDiagramGridLinesPickedRecursive(id);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    SetError.NewError("CreateDiagramGridLinesPickedRecursive", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            /// <summary>
            /// Opens the document of the double-clicked lineage row as a tab. The row's line ID is
            /// looked up for its WDOCID, falling back to this control's own document ID when the
            /// lookup returns nothing. If SelectedItem is not a Model, the cast gives null and the
            /// ID access throws into the catch.
            /// </summary>
            private async void grvDiagramRows_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
            {
                try
                {
                    var TabType = typeof(ReceiptDetails);
                    var docID = ID;
                    var dsTemp = await request.FillMobileCombobox("WDOCID", "WDOD where ID=" + SqlIdLiteral((gcDiagramGirdLines.SelectedItem as Model).ID) + "");
                    if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0) docID = dsTemp.Tables[0].Rows[0][0].ToString();
                    var instance = Activator.CreateInstance(TabType, docID, parentWindow);
                    TabModel tab = new TabModel("Παραστατικό:" + docID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, "1");
                    bool found = false;
                    foreach (TabModel tabmodel in parentWindow.Tabs)
                    {
                        if (tabmodel.Title == "Παραστατικό:" + docID)
                        {
                            tab = tabmodel;
                            found = true;
                            break;
                        }
                    }
                    if (found == true)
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

            /// <summary>
            /// Toggles the diagram panel. Showing it hides the grid panel and redraws for the
            /// current selection through the focus handler with null args. Hiding it leaves both
            /// panels collapsed and clears nothing.
            /// </summary>
            private void BtnShowDiagramLine_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    if (ltDiagram.Visibility == Visibility.Collapsed)
                    {
                        ltDiagram.Visibility = Visibility.Visible;
                        ltGrid.Visibility = Visibility.Collapsed;
                        grvRows_FocusedRowChanged(null, null);
                    }
                    else
                    {
                        ltDiagram.Visibility = Visibility.Collapsed;
                    }
                }
                catch (Exception ex)
                {

                }
            }

            /// <summary>
            /// Mirror of the diagram toggle, for the lineage grid.
            /// </summary>
            private void BtnShowGridLine_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    if (ltGrid.Visibility == Visibility.Collapsed)
                    {
                        ltGrid.Visibility = Visibility.Visible;
                        ltDiagram.Visibility = Visibility.Collapsed;
                        grvRows_FocusedRowChanged(null, null);
                    }
                    else
                    {
                        ltGrid.Visibility = Visibility.Collapsed;
                    }
                }
                catch (Exception ex)
                {

                }
            }

        

            /// <summary>
            /// Passes to InsertSerialNumberWindow only the checked lines that are serial-tracked
            /// and have no SNID yet. Other checked lines are left out without notice, and if none
            /// qualify a warning is shown.
            /// </summary>
            private void InsertSerialNumber_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    if (dialogiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    if (paragwgiKaiAnalwsiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    invoice.Lines = lines;
                    ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                    var treeView = gcItems.View;
                    foreach (var child in treeView.Nodes)
                    {
                        foreach (var item in child.Nodes)
                        {
                            if (item.IsChecked == true)
                            {
                                TreeItem content = item.Content as TreeItem;
                                Item itemTOadd = lines.Where(x => x.ID == content.ID).First();
                                if (itemTOadd.isSNTracking && string.IsNullOrEmpty(itemTOadd.SNID))
                                    selectedItems.Add(itemTOadd);
                            }
                        }
                    }

                    if (selectedItems.Count == 0)
                    {
                        DXMessageBox.Show("Επιλέξτε Γραμμές χωρίς S/N!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    InsertSerialNumberWindow insertSerialNumberWindow = new InsertSerialNumberWindow(parentWindow, this, invoice.ID, selectedItems);
                    insertSerialNumberWindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    SetError.NewError("InsertSerialNumber_Click", ex?.ToString() ?? "", ex.Message);
                }
            }

            /// <summary>
            /// Accepts exactly one checked line that already has an SNID and whose PQuantity is
            /// below its Quantity; e.g. Quantity 1 with PQuantity 1 is rejected. Unlike the other
            /// line actions, it does not check for an open DialogiWindow or
            /// ParagwgiKaiAnalwsiWindow.
            /// </summary>
            private void ReplaceSerialNumber_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    invoice.Lines = lines;
                    ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                    var treeView = gcItems.View;
                    foreach (var child in treeView.Nodes)
                    {
                        foreach (var item in child.Nodes)
                        {
                            if (item.IsChecked == true)
                            {
                                TreeItem content = item.Content as TreeItem;
                                selectedItems.Add(lines.Where(x => x.ID == content.ID).First());
                            }
                        }
                    }
                    if (selectedItems.Count != 1)
                    {
                        DXMessageBox.Show("Επιλέξτε 1 γραμμή!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    if (String.IsNullOrEmpty(selectedItems[0].SNID))
                    {
                        DXMessageBox.Show("Επιλέξτε γραμμή με S/N!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    if (selectedItems[0].PQuantity >= selectedItems[0].Quantity)
                    {
                        DXMessageBox.Show("Επιλέξτε μη μετασχιματισμένη γραμμή", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    SetError.NewError("ReplaceSerialNumber_Click", ex?.ToString() ?? "", ex.Message);
                }
            }

            /// <summary>
            /// Opens another document by WDOCID in a main-window tab, using the same title-matching
            /// rule as the double-click handlers. An existing tab titled "Παραστατικό:" plus the ID
            /// is selected; otherwise the new one is added and selected.
            /// </summary>
            public void OpenAnotherInvoice(string WDOCID)
            {
                try
                {
                    var TabType = typeof(ReceiptDetails);
                    var instance =  null as object;
                    instance = Activator.CreateInstance(TabType, WDOCID, parentWindow);
                    TabModel tab = new TabModel("Παραστατικό:" + WDOCID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, "1");
                    bool found = false;
                    foreach (TabModel tabmodel in parentWindow.Tabs)
                    {
                        if (tabmodel.Title == "Παραστατικό:" + WDOCID)
                        {
                            tab = tabmodel;
                            found = true;
                            break;
                        }
                    }
                    if (found == true)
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

            /// <summary>
            /// Checks all loaded lines, not just the checked ones. Any serial-tracked line with an
            /// empty SNCode stops with a warning naming its code, and lines with Quantity above
            /// PQuantity are collected. When none are collected, a warning is shown. The serial
            /// test here uses SNCode, while InsertSerialNumber_Click tests SNID.
            /// </summary>
            private void btnFinal_click(object sender, RoutedEventArgs e)
            {
                try
                {
                    if (dialogiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    if (paragwgiKaiAnalwsiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    invoice.Lines = lines;
                    ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                    foreach (var item in lines)
                    {
                        if (item.isSNTracking && string.IsNullOrEmpty(item.SNCode))
                        {
                            DXMessageBox.Show("Δεν έχει ανατεθεί S/N στο είδος " + item.Code + " !", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        if (item.Quantity > item.PQuantity) selectedItems.Add(item);
                    }

                    if (selectedItems.Count == 0)
                    {
                        DXMessageBox.Show("Δεν υπάρχουν μη μετασχηματισμένες γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    SetError.NewError("Entoli_Click", ex?.ToString() ?? "", ex.Message);
                }
            }

            /// <summary>
            /// Reloads everything through SetWDOC, which rebuilds the tree and collapses all groups
            /// again.
            /// </summary>
            private void RefreshButton_Click(object sender, RoutedEventArgs e)
            {
                SetWDOC();
            }

            /// <summary>
            /// Sets the checkbox of every child node; group nodes are not set, and every handler
            /// here reads child checkboxes only.
            /// </summary>
            private void CheckAllNodes(bool isChecked)
            {
                var treeView = gcItems.View;
                foreach (var child in treeView.Nodes)
                {
                    foreach (var item in child.Nodes)
                    {
                        item.IsChecked = isChecked;
                        
                    }
                }
            }

            /// <summary>
            /// Swaps the button pair so only the opposite action is offered. SetWDOC puts the pair
            /// back to showing btnCheck.
            /// </summary>
            private void btnCheckAll_Click(object sender, RoutedEventArgs e)
            {
                btnUnCheck.Visibility = Visibility.Visible;
                btnCheck.Visibility = Visibility.Collapsed;
                CheckAllNodes(true);
            }

            private void btnUncheckAll_Click(object sender, RoutedEventArgs e)
            {
                btnUnCheck.Visibility = Visibility.Collapsed;
                btnCheck.Visibility = Visibility.Visible;
                CheckAllNodes(false);
            }

            /// <summary>
            /// The expand and collapse pair works like the check pair, swapping which button is
            /// shown.
            /// </summary>
            private void btnExpandAll_Click(object sender, RoutedEventArgs e)
            {
                btnCollapse.Visibility = Visibility.Visible;
                btnExpand.Visibility = Visibility.Collapsed;
                var treeView = gcItems.View;
                treeView.ExpandAllNodes();
            }

            private void btnCollapseAll_Click(object sender, RoutedEventArgs e)
            {
                btnExpand.Visibility = Visibility.Visible;
                btnCollapse.Visibility = Visibility.Collapsed;
                var treeView = gcItems.View;
                treeView.CollapseAllNodes();
            }

            /// <summary>
            /// Same selection rule as Entoli_Click, opening AnathesiSeTheseisWindow modally with
            /// the checked lines.
            /// </summary>
            private void AnathesiSeTheseis_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    if (dialogiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    if (paragwgiKaiAnalwsiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    invoice.Lines = lines;
                    ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                    var treeView = gcItems.View;
                    foreach (var child in treeView.Nodes)
                    {
                        foreach (var item in child.Nodes)
                        {
                            if (item.IsChecked == true)
                            {
                                TreeItem content = item.Content as TreeItem;
                                selectedItems.Add(lines.Where(x => x.ID == content.ID).First());
                            }
                        }
                    }
                    if (selectedItems.Count == 0)
                    {
                        DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    AnathesiSeTheseisWindow anathesiSeTheseisWindow = new AnathesiSeTheseisWindow(parentWindow, this, invoice.ID, selectedItems);
                    anathesiSeTheseisWindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    SetError.NewError("Entoli_Click", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            /// <summary>
            /// Opens DialogiWindow modelessly for the checked lines while they are locked. Before
            /// locking, it asks the server for the sum of LOCKUSERCOUNT over the selected IDs; any
            /// value above 0 shows a warning and reloads the document. Otherwise it calls
            /// LockUnlockWMSLines with 1 and stores the window in dialogiWindow. The window's
            /// Closed handler clears that field and calls LockUnlockWMSLines with 2 for the same
            /// IDs.
            /// </summary>
            private async void Dialogi_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    if (dialogiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    if (paragwgiKaiAnalwsiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                invoice.Lines = lines;
                ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                var treeView = gcItems.View;
                foreach (var child in treeView.Nodes)
                    {
                        foreach (var item in child.Nodes)
                        {
                            if (item.IsChecked == true)
                            {
                                TreeItem content = item.Content as TreeItem;
                                var itemTOadd = lines.Where(x => x.ID == content.ID).First();
                                selectedItems.Add(itemTOadd);
                            }
                        }
                }
                var IDs = string.Join(",", selectedItems.Select(x => x.ID));
                if (selectedItems.Count == 0)
                    {
                        DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    // The lock count is read fresh from the server rather than from the loaded
                    // lines, so locks taken after the last load are seen.
                    var ds = await request.FillMobileCombobox("sum(isnull(LOCKUSERCOUNT,0)) as SUMLOCKS", "WDOD where ID in (" + string.Join(",", selectedItems.Select(x => SqlIdLiteral(x.ID))) + ")");
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 0)
                    {
                        DXMessageBox.Show("Κάποιες από τις επιλεγμένες γραμμές είναι κλειδωμένες από άλλον χρήστη!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        SetWDOC();
                        return;
                    }
                    // The lock call is awaited before the window is created, so the window opens
                    // only after it returns. Show rather than ShowDialog keeps this screen usable
                    // while the window is open.
                    await request.LockUnlockWMSLines(IDs, 1);
                    dialogiWindow = new DialogiWindow(parentWindow, this, invoice.ID, selectedItems);
                    // The handler captures IDs, so the unlock covers exactly the lines locked here
                    // even if the tree is reloaded in the meantime.
                    dialogiWindow.Closed += async (s, args) =>
                    {
                        dialogiWindow = null;
                        await request.LockUnlockWMSLines(IDs, 2);
                    };
                    dialogiWindow.Show();
                }
                catch (Exception ex)
                {
                    SetError.NewError("Dialogi_Click", ex?.ToString() ?? "", ex.Message);
                }
            }

            /// <summary>
            /// Opens RequestAddLineWindow modally for the document after the usual open-window
            /// checks; no selected lines are passed.
            /// </summary>
            private void RequestAddLine_Click(object sender, RoutedEventArgs e)
            {
                try
                {                    
                    if (dialogiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    if (paragwgiKaiAnalwsiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    invoice.Lines = lines;
                    RequestAddLineWindow requestAddLineWindow = new RequestAddLineWindow(parentWindow, this, invoice.ID);
                    requestAddLineWindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    SetError.NewError("RemoveSerialNumber_Click", ex?.ToString() ?? "", ex.Message);
                }
            }

        /// <summary>
        /// Same lock-check, lock, open and unlock-on-close sequence as Dialogi_Click, but with
        /// ParagwgiKaiAnalwsiWindow and its own field. Because each of the two handlers checks both
        /// fields, only one of the two windows can be open at a time from this control.
        /// </summary>
        private async void ParagwgiKaiAnalwsi_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    if (dialogiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    if (paragwgiKaiAnalwsiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    invoice.Lines = lines;
                    ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                    var treeView = gcItems.View;
                    foreach (var child in treeView.Nodes)
                    {
                        foreach (var item in child.Nodes)
                        {
                            if (item.IsChecked == true)
                            {
                                TreeItem content = item.Content as TreeItem;
                                var itemTOadd = lines.Where(x => x.ID == content.ID).First();                                                                                        
                                selectedItems.Add(itemTOadd);
                            }
                        }
                    }
                    var IDs = string.Join(",", selectedItems.Select(x => x.ID));

                    if (selectedItems.Count == 0)
                    {
                        DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    var ds = await request.FillMobileCombobox("sum(isnull(LOCKUSERCOUNT,0)) as SUMLOCKS", "WDOD where ID in (" + string.Join(",", selectedItems.Select(x => SqlIdLiteral(x.ID))) + ")");
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 0)
                    {
                        DXMessageBox.Show("Κάποιες από τις επιλεγμένες γραμμές είναι κλειδωμένες από άλλον χρήστη!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        SetWDOC();
                        return;
                    }
                    await request.LockUnlockWMSLines(IDs, 1);
                    paragwgiKaiAnalwsiWindow = new ParagwgiKaiAnalwsiWindow(parentWindow, this, invoice.ID, selectedItems);
                    paragwgiKaiAnalwsiWindow.Closed += async (s, args) =>
                    {
                        paragwgiKaiAnalwsiWindow = null;
                        await request.LockUnlockWMSLines(IDs, 2);
                    };
                    paragwgiKaiAnalwsiWindow.Show();
                }
                catch (Exception ex)
                {
                    SetError.NewError("ParagwgiKaiAnalwsi_Click", ex?.ToString() ?? "", ex.Message);
                }
            }

            /// <summary>
            /// Prints the checked lines through PrintCopiesWindow with the fixed key
            /// "InvoiceDetails". It makes no open-window check, so it also runs while DialogiWindow
            /// or ParagwgiKaiAnalwsiWindow is open.
            /// </summary>
            private void BtnPrint_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    var PrintID = "InvoiceDetails";
                    ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                    var treeView = gcItems.View;
                    foreach (var child in treeView.Nodes)
                    {
                        foreach (var item in child.Nodes)
                        {
                            if (item.IsChecked == true)
                            {
                                TreeItem content = item.Content as TreeItem;
                                selectedItems.Add(lines.Where(x => x.ID == content.ID).First());
                            }
                        }
                    }

                    if (selectedItems.Count == 0)
                    {
                        DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    PrintCopiesWindow printCopiesWindow = new PrintCopiesWindow(selectedItems, PrintID);
                    printCopiesWindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    SetError.NewError("BtnPrint_Click", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            /// <summary>
            /// Opens PrintWindow for the whole document, identified by "Invoices" and this
            /// control's ID.
            /// </summary>
            private void PrintClick(object sender, RoutedEventArgs e)
            {
                try
                {
                    PrintWindow printWindow = new PrintWindow("Invoices",ID);
                    printWindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    SetError.NewError("BtnPrint_Click", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            /// <summary>
            /// Opens MergeInvoiceLinesWindow modally, passing this control itself, after the usual
            /// open-window checks.
            /// </summary>
            private void RequestMergeLines_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    if (dialogiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    if (paragwgiKaiAnalwsiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    MergeInvoiceLinesWindow mergeInvoiceLinesWindow = new MergeInvoiceLinesWindow(this);
                    mergeInvoiceLinesWindow.ShowDialog();
                }
                catch (Exception ex)
                {

                }

            }

            /// <summary>
            /// Custom total for the Quantity and PQuantity summaries that counts child rows only.
            /// Start seeds a decimal 0, and Calculate adds each node whose ParentID is not null.
            /// Group rows already hold their children's sums, so counting them as well would double
            /// the total. E.g. group A 5 with children 2 and 3, plus group B 1 with child 1, totals
            /// 6, not 12.
            /// </summary>
            private void treeListView_CustomSummary(object sender, DevExpress.Xpf.Grid.TreeList.TreeListCustomSummaryEventArgs e)
            {
                try
                {
                    if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
                    {
                        e.TotalValue = (decimal)0;
                    }
                    if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
                    {
                        var item = e.Node.Content as TreeItem;
                        if (item == null) return;
                        if (item.ParentID != null)
                        {
                            if (e.SummaryItem.FieldName == "Quantity")
                            {
                                e.TotalValue = (decimal)e.TotalValue + (decimal)item.Quantity;
                            }
                            if (e.SummaryItem.FieldName == "PQuantity")
                            {
                                e.TotalValue = (decimal)e.TotalValue + (decimal)item.PQuantity;
                            }

                        }                        
                    }

                    if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                    {
                    }
                }
                catch (Exception ex)
                {
                    SetError.NewError("treeListView_CustomSummary", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            /// <summary>
            /// Edits the document's tracking number in a modal EditTrackingNumberWindow. ShowDialog
            /// blocks until that window closes, so the SetWDOC reload afterwards shows the change.
            /// </summary>
            private void TrackingNumberButton_Click(object sender, RoutedEventArgs e)
            {
                try
                {
                    EditTrackingNumberWindow editTrackingNumberWindow = new EditTrackingNumberWindow(ID);
                    editTrackingNumberWindow.ShowDialog();
                    SetWDOC();
                }
                catch (Exception ex)
                {

                }
            }
        }
    }
