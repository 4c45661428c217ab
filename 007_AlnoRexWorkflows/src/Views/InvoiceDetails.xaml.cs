/*
 * A WPF user control that loads one warehouse document by its ID and shows its header fields, its
 * lines as a two-level tree grouped by item code, and several lookup combo boxes. SetWDOC reads
 * the header and lines, fills the shared `lines` and `invoice`, and starts the lookup loaders.
 * getInvoiceTypes then decides which action buttons are visible from the selected type's
 * WMSTypeCode. Each line action collects the checked child nodes, maps them back to `lines` by ID,
 * and opens a modal window that receives this control. Focusing a child row draws the lines linked
 * to it, either as a diagram or as a grid, and double-clicking one of those opens its document in
 * a tab of the parent window.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.Xpf.LayoutControl;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace AlnoRexWorkflows.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Client for every server call in this control: queries, lock and unlock, and recursive
        /// link lookups. Each constructor creates it before InitializeComponent, so it is ready
        /// before SetWDOC issues its first query.
        /// </summary>
        RestRequests request;
        DataSet dsInvoiceLines;
        public MainWindow parentWindow;
        public ControlOrdersBrowser controlOrderBrowser;
        public OrdersDepartmentBrowser ordersDepartmentBrowser;
        /// <summary>
        /// Holds the last result set read by GetPrices. It is replaced on every call and is read
        /// nowhere else in this control.
        /// </summary>
        DataSet dsPrices;
        /// <summary>
        /// Customer ID that SetWDOC copies from the header's CUSID column. getCustomerSites reads
        /// it and queries nothing while it is empty.
        /// </summary>
        public string cusid;
        string Code;
        string Type;
        /// <summary>
        /// Document ID that is concatenated directly into most queries here. It also names the tab
        /// title pattern used when other documents are opened. When it is empty, SetWDOC skips both
        /// data queries and builds the tree from an empty list.
        /// </summary>
        string ID;
        string BOID;

        /// <summary>
        /// Flat list of the document's lines, rebuilt by SetWDOC. Every action handler resolves a
        /// checked tree node to its Item by matching the node's ID against this list, so a node
        /// whose ID is missing here makes First throw inside that handler's catch.
        /// </summary>
        public ObservableCollection<Item> lines { get; set; }
        /// <summary>
        /// Every constructor sets this to true, while the WMSInvoice that SetWDOC builds carries
        /// its own isSent of false.
        /// </summary>
        public virtual bool isSent { get; set; }
        /// <summary>
        /// Set by getInvoiceTypes from the type currently selected in cbDot. Its value picks which
        /// group of action buttons is shown.
        /// </summary>
        public string WMSTypeCode { get; set; }
        /// <summary>
        /// Public backing field for invoice. Writing it directly skips the change notification that
        /// the invoice setter raises.
        /// </summary>
        public WMSInvoice _invoice { get; set; }
        /// <summary>
        /// Replaced whole by SetWDOC. The setter raises PropertyChanged so that bindings against
        /// this DataContext pick up the new object.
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
        /// <summary>
        /// Hides the inherited member. In this control it is raised only from the invoice setter.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        protected new void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Each lookup collection below is replaced by a new instance on every load. These
        /// properties raise no change notification, so each loader also assigns the new collection
        /// to its combo's ItemsSource directly.
        /// </summary>
        public ObservableCollection<Model> CustomerSites { get; set; }
        public ObservableCollection<InvoiceType> InvoiceTypes { get; set; }
        public ObservableCollection<Model> Warehouses { get; set; }
        public ObservableCollection<Model> Salesmen { get; set; }
        public ObservableCollection<Model> Payments { get; set; }
        public ObservableCollection<Model> ShippingMethods { get; set; }
        public ObservableCollection<Model> Departments { get; set; }
        /// <summary>
        /// ID of the line whose links are being drawn. AddShapes and AddDiagramGridLines set it,
        /// and the recursive walkers compare against it so that they do not walk back through the
        /// starting line.
        /// </summary>
        string FocusedID = "";
        /// <summary>
        /// Shape cache keyed by the shape's display text, not by line ID. Items.Clear on the
        /// diagram does not touch it, so the same text yields the same DiagramShape object across
        /// redraws.
        /// </summary>
        Dictionary<string, DiagramShape> createdShapes = new Dictionary<string, DiagramShape>();
        /// <summary>
        /// Rows behind the links grid. AddDiagramGridLines replaces it with a sorted copy, so code
        /// that holds the old instance no longer sees the rows being shown.
        /// </summary>
        ObservableCollection<Model> diagramGridLines = new ObservableCollection<Model>();
        /// <summary>
        /// One active row of WDOT together with its tts CREDIT/DEBIT flags and tracking switches.
        /// ExtraFieldsHeaders is a semicolon-separated list that RefreshLayout maps onto the
        /// extra-field labels.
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
        public class ItemGroup
        {
            public string Code { get; set; }         // Item's Code
            public string Description { get; set; }  // Item's Description
            public float TotalQuantity { get; set; } // Total Quantity for all lines
            public float TotalPQuantity { get; set; }
            public List<Item> Details { get; set; } = new List<Item>();
        }
        /// <summary>
        /// One row of the two-level tree. Parent rows have a fresh GUID as ID and a null ParentID,
        /// while child rows carry the WDOD line ID and their parent's GUID. Several handlers tell
        /// the two apart by whether ParentID is empty.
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
            public string SystemNotes { get; set; }
            public string LineNotes { get; set; }
            public bool ISREJECTED { get; set; }
            public int LOCKUSERCOUNT { get; set; }
        }
        /// <summary>
        /// Used when the control is opened from a ControlOrdersBrowser. The browser is kept so that
        /// diagrams and documents opened from here use the same constructor form. SetWDOC is async
        /// void, so the constructor returns before any data arrives.
        /// </summary>
        public InvoiceDetails(string Code, string ID, MainWindow parentWindow, string Type, ControlOrdersBrowser controlOrderBrowser)
        {
            this.parentWindow = parentWindow;
            this.controlOrderBrowser = controlOrderBrowser;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            isSent = true;
            request = new RestRequests();
            InitializeComponent();
            // DataContext is set to this control before loading starts, so XAML bindings to
            // invoice and the lookup properties resolve against this instance.
            this.DataContext = this;
            SetWDOC();
        }
        /// <summary>
        /// Same sequence as the ControlOrdersBrowser constructor, but it stores an
        /// OrdersDepartmentBrowser. The tab openers check that field second.
        /// </summary>
        public InvoiceDetails(string Code, string ID, MainWindow parentWindow, string Type, OrdersDepartmentBrowser ordersDepartmentBrowser)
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
            this.DataContext = this;
            SetWDOC();
        }
        // The linked DoubleGridBrowser (006) opens a stuck document with these; it shows it as (ID, parentWindow) does.
        public InvoiceDetails(string Code, string ID, MainWindow parentWindow, string Type, DoubleGridBrowser doubleGridBrowser) : this(ID, parentWindow) { }
        /// <summary>
        /// Leaves both browser fields null. Documents opened from here are therefore created
        /// through this same two-argument form, and BtnShowDiagramInvoice_Click passes this control
        /// with mode 1.
        /// </summary>
        public InvoiceDetails(string ID,MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.ID = ID;
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            isSent = true;
            request = new RestRequests();
            InitializeComponent();
            this.DataContext = this;
            SetWDOC();
        }
        /// <summary>
        /// Loads the header and lines, starts the lookup loaders, and rebuilds the tree grid and
        /// its formatting. It runs at construction and again on refresh and after lock conflicts.
        /// Any exception ends the load and is logged and shown, leaving whatever had already been
        /// assigned.
        /// </summary>
        public async void SetWDOC()
        {
            try
            {
                using (new WaitCursor())
                {
                    // A new collection replaces the old one, so invoice.Lines does not follow it.
                    // Action handlers therefore reassign invoice.Lines = lines before passing data
                    // on.
                    lines = new ObservableCollection<Item>();
                    // The rebuilt tree starts with nothing checked, so the check-all button is
                    // restored and the uncheck-all button hidden.
                    btnCheck.Visibility = Visibility.Visible;
                    btnUnCheck.Visibility = Visibility.Collapsed;
                    if (!string.IsNullOrEmpty(ID))
                    {
                        // Header query. The inner joins to WAR and BRA drop a document whose
                        // warehouse or branch has no match. In that case Rows[0] below throws and
                        // the catch reports it.
                        DataSet dsWdoc = await request.FillMobileCombobox("wdoc.*,c.CODE as ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ,c.NAME as ΟΝΟΜΑ_ΠΕΛΑΤΗ,c.BOID as CustBOID,s.BOID as SlmBOID,w.BOID as WarBOID, b.BOID as BraBOID,p.BOID as PayBOID,shi.BOID as ShippingBOID,s.Code + ' - ' + s.Name as SLMNAME", "wdoc left join cus c on c.ID=cusid left join adr on adr.id=adrid inner join WAR w on w.ID = wdoc.WARID inner join BRA b on w.BRAID = b.ID left Join SLM s on s.ID = wdoc.SLMID left join MBShippingMethod shi on shi.ID = wdoc.MBShippingMethodID left join PAY p on p.ID = wdoc.PAYID where wdoc.ID=" + ID);
                        // Only the first header row is used. cusid must be set here, before
                        // getCustomerSites runs.
                        DataRow dataRow = dsWdoc.Tables[0].Rows[0];
                        cusid = dataRow["CUSID"].ToString();

                        // Lines query. It excludes rows flagged DELETED and rows whose items count
                        // is not above zero, and pulls item, shelf, second-shelf and serial-number
                        // codes through left joins.
                        DataSet dsDOD = await request.FillMobileCombobox("d.*,S.CODE STOCODE,s.NOTES STONOTES,s.BOID, s.PRICE,SHELF.ID AS ID_ΡΑΦΙΟΥ,SHELF.CODE AS ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ,SHELF2.ID AS ID_ΡΑΦΙΟΥ2,SHELF2.CODE AS ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2,s.ISSNTRACKING,SN.CODE as SNCODE,d.SystemNotes", "wdod as d inner join sto as s on d.STOID = s.ID left join serialnumber SN on sn.id=d.snid left join WSTO ON WSTO.ID=d.WSTOID left join SHELF ON SHELF.ID=WSTO.SHELFID left join WSTO wsto2 ON WSTO2.ID=d.WSTOID2 left join SHELF SHELF2 ON SHELF2.ID=wsto2.SHELFID Where d.WDOCID=" + ID + " and (d.DELETED is null or d.DELETED=0) and d.items>0");
                        // A fresh WMSInvoice is built from the header through the notifying
                        // invoice property. Its Lines start empty, and an empty Status becomes
                        // "0".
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
                            DeliveryWarehouseID = dataRow["WARID2"].ToString(),
                            DepartmentID = dataRow["DPTID1"].ToString(),
                            DeliveryDepartmentID = dataRow["DPTID2"].ToString(),
                            Notes = dataRow["NOTES"].ToString(),
                            String0 = dataRow["String0"].ToString(),
                            String1 = dataRow["String1"].ToString(),
                            String2 = dataRow["String2"].ToString(),
                            String3 = dataRow["String3"].ToString(),
                            String4 = dataRow["String4"].ToString(),
                            String5 = dataRow["String5"].ToString(),
                            String6 = dataRow["String6"].ToString(),
                            Status = string.IsNullOrEmpty(dataRow["Status"].ToString()) ? "0" : dataRow["Status"].ToString(),
                            isSent = false,
                            BOCODE = dataRow["BOCODE"].ToString(),
                            TrackingNumber = dataRow["TrackingNumber"].ToString(),
                            CreatedUsername = dataRow["CreatedUsername"].ToString(),
                            UpdatedUsername = dataRow["UpdatedUsername"].ToString(),
                            Lines = new ObservableCollection<Item>(),
                        };
                        // These three loaders are async void and are not awaited, so they run
                        // concurrently with the rest of this method. getDepartments continues on
                        // to shipping methods, salesmen and payments in turn.
                        getCustomerSites();
                        getDepartments();
                        getInvoiceTypes();
                        // Shows the customer's code and name from the two aliased columns,
                        // separated by a space.
                        teCus.Text = dataRow["ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ"].ToString() + " " + dataRow["ΟΝΟΜΑ_ΠΕΛΑΤΗ"].ToString();
                        // Each line row becomes an Item, with empty columns turned into "" or 0.
                        // PickingWDODID repeats the line ID, and Company holds the line's NOTES,
                        // which the tree later shows as line notes.
                        foreach (DataRow row in dsDOD.Tables[0].Rows)
                        {
                            lines.Add(new Item
                            {
                                ID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                myItem = new MyItem { ID = string.IsNullOrEmpty(row["STOID"].ToString()) ? "" : row["STOID"].ToString() },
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
                                Discount = string.IsNullOrEmpty(row["Discount"].ToString()) ? 0 : float.Parse(row["Discount"].ToString()),
                                Description = string.IsNullOrEmpty(row["STONOTES"].ToString()) ? "" : row["STONOTES"].ToString(),
                                Price = string.IsNullOrEmpty(row["PRICE"].ToString()) ? 0 : float.Parse(row["PRICE"].ToString()),
                                Quantity = string.IsNullOrEmpty(row["ITEMS"].ToString()) ? 0 : float.Parse(row["ITEMS"].ToString()),
                                PickingWDODID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                PARENTDODID = string.IsNullOrEmpty(row["ParentDODID"].ToString()) ? "" : row["ParentDODID"].ToString(),
                                PQuantity = string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0 : float.Parse(row["PITEMS"].ToString()),
                                Company = string.IsNullOrEmpty(row["NOTES"].ToString()) ? "" : row["NOTES"].ToString(),
                                SNID = string.IsNullOrEmpty(row["SNID"].ToString()) ? "" : row["SNID"].ToString(),
                                SNCode = string.IsNullOrEmpty(row["SNCode"].ToString()) ? "" : row["SNCode"].ToString(),
                                isSNTracking = string.IsNullOrEmpty(row["isSNTracking"].ToString()) ? false : bool.Parse(row["isSNTracking"].ToString()),
                                SystemNotes = string.IsNullOrEmpty(row["SystemNotes"].ToString()) ? "" : row["SystemNotes"].ToString(),
                                ISREJECTED = string.IsNullOrEmpty(row["ISREJECTED"].ToString()) ? false : bool.Parse(row["ISREJECTED"].ToString()),
                                LOCKUSERCOUNT = string.IsNullOrEmpty(row["LOCKUSERCOUNT"].ToString()) ? 0 : int.Parse(row["LOCKUSERCOUNT"].ToString()),
                            });
                        }
                        
                    }
                    // Collapses lines that share a Code into one Item, summing Quantity and
                    // PQuantity and taking every other field from the group's first line. For
                    // example, lines of code A with quantities 2 and 3 give one Item with Quantity
                    // 5.
                    List<Item> grouped = lines
                        .GroupBy(l => l.Code)
                        .Select(g => new Item
                        {
                            Code = g.Key,
                            Description = g.First().Description,
                            Price = g.First().Price,
                            Discount = g.First().Discount,
                            Quantity = g.Sum(x => x.Quantity),
                            PQuantity = g.Sum(x => x.PQuantity),
                            myItem = g.First().myItem,
                            myShelf = g.First().myShelf,
                            myShelf2 = g.First().myShelf2,
                            Company = g.First().Company,
                            SNID = g.First().SNID,
                            SNCode = g.First().SNCode,
                            isSNTracking = g.First().isSNTracking,
                            ID = g.First().ID,
                            PickingWDODID = g.First().PickingWDODID
                        })
                        .ToList();

                    // Flat list in which parents and children are linked through ID and ParentID
                    // and then fed to the tree grid as one source.
                    List<TreeItem> tree = new List<TreeItem>();

                    // Group by item code and add parent-child relationships
                    foreach (IGrouping<string, Item> g in lines.GroupBy(l => l.Code))
                    {
                        // A new GUID is made on each load, so parent IDs change with every refresh
                        // and never match a WDOD ID. Only child IDs can be looked up in lines.
                        string parentId = Guid.NewGuid().ToString();
                        // The parent is struck through only when every child line is rejected. For
                        // example, with three lines of which two are rejected, the parent stays
                        // normal and only those two children are struck.
                        bool allChildrenRejected = g.Any() && g.All(x => x.ISREJECTED);
                        // Parent totals: quantities are summed, system and line notes are
                        // de-duplicated and comma-joined, and serial codes are joined without
                        // de-duplication. LOCKUSERCOUNT is 0, so the lock highlight never marks a
                        // parent row.
                        tree.Add(new TreeItem
                        {
                            ID = parentId,
                            ParentID = null,
                            Code = g.Key,
                            Description = g.First().Description,
                            Quantity = g.Sum(x => x.Quantity),
                            PQuantity = g.Sum(x => x.PQuantity),
                            SystemNotes = string.Join(",", g.Select(x => x.SystemNotes).Where(x => !string.IsNullOrEmpty(x)).Distinct()),
                            LineNotes = string.Join(",", g.Select(x => x.Company).Where(x => !string.IsNullOrEmpty(x)).Distinct()),
                            SNCode = string.Join(",", g.Select(x => x.SNCode).Where(x => !string.IsNullOrEmpty(x))),
                            ISREJECTED = allChildrenRejected,
                            LOCKUSERCOUNT = 0
                        });

                        // One child row per line keeps that line's own values and lock count, and
                        // these are the rows that the action handlers read through IsChecked.
                        foreach (Item item in g)
                        {
                            tree.Add(new TreeItem
                            {
                                ID = item.ID,
                                ParentID = parentId,
                                Code = item.Code,
                                Description = item.Description,
                                Quantity = item.Quantity,
                                PQuantity = item.PQuantity,
                                SystemNotes = item.SystemNotes,
                                LineNotes = item.Company,
                                SNCode = item.SNCode,
                                ISREJECTED = item.ISREJECTED,
                                LOCKUSERCOUNT = item.LOCKUSERCOUNT
                            });
                        }
                    }

                    // A new list instance is assigned on each load, replacing the whole tree and
                    // its check state.
                    gcItems.ItemsSource = tree;
                    // Column Settings
                    gcItems.Columns["ISREJECTED"].Visible = false;
                    gcItems.Columns["LOCKUSERCOUNT"].Visible = false;

                    // Column captions and widths are set by field name, so renaming a TreeItem
                    // property requires changing these strings too.
                    gcItems.Columns["Code"].Header = "Κωδικός Είδους";
                    gcItems.Columns["Description"].Header = "Περιγραφή Είδους";
                    gcItems.Columns["Code"].Width = 80;
                    gcItems.Columns["Description"].Width = 500;
                    gcItems.Columns["Quantity"].Width = 80;
                    gcItems.Columns["PQuantity"].Width = 90;
                    gcItems.Columns["Quantity"].Header = "Ποσότητα";
                    gcItems.Columns["PQuantity"].Header = "Μετασχ. Ποσότητα";
                    gcItems.Columns["SystemNotes"].Header = "Συνδ.Προϊόντα";
                    gcItems.Columns["LineNotes"].Header = "Σχόλια";
                    gcItems.Columns["SNCode"].Header = "S/N";

                    // Add conditional formatting
                    FormatCondition cond1 = new FormatCondition()
                    {
                        FieldName = "ISREJECTED",
                        Value1 = true,
                        ApplyToRow = true,
                        ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                        Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                        {
                            TextDecorations = System.Windows.TextDecorations.Strikethrough,
                        }
                    };
                    treeListView.FormatConditions.Add(cond1);
                    // Colours the PQuantity cell green when PQuantity equals Quantity. For
                    // example, Quantity 4 and PQuantity 4 give a difference of 0.
                    FormatCondition cond2 = new FormatCondition()
                    {
                        ApplyToRow = false,
                        Expression = "[Quantity] - [PQuantity] = 0",
                        FieldName = "PQuantity",
                        PredefinedFormatName = "GreenFillWithDarkGreenText"
                    };
                    treeListView.FormatConditions.Add(cond2);
                    // Light red when PQuantity is below Quantity. For example, Quantity 5 and
                    // PQuantity 3 give 5 − 3 = 2, which is above 0.
                    FormatCondition cond3 = new FormatCondition()
                    {
                        ApplyToRow = false,
                        Expression = "[Quantity] - [PQuantity] > 0",
                        FieldName = "PQuantity",
                        PredefinedFormatName = "LightRedFillWithDarkRedText"
                    };
                    treeListView.FormatConditions.Add(cond3);
                    // Khaki when PQuantity exceeds Quantity, as with Quantity 2 and PQuantity 3,
                    // which give a difference of −1.
                    FormatCondition cond4 = new FormatCondition
                    {
                        ApplyToRow = false,
                        Expression = "[Quantity] - [PQuantity] < 0",
                        FieldName = "PQuantity",
                        Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                        {
                            Background = Brushes.Khaki
                        }
                    };
                    treeListView.FormatConditions.Add(cond4);
                    // Highlights the Code cell of lines whose lock count is above zero. Parents
                    // are built with 0, so only child rows can match.
                    FormatCondition cond5 = new FormatCondition
                    {
                        ApplyToRow = false,
                        Expression = "[LOCKUSERCOUNT] > 0",
                        FieldName = "Code",
                        Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                        {
                            Background = Brushes.PaleVioletRed
                        }
                    };
                    treeListView.FormatConditions.Add(cond5);
                    // The tree starts collapsed, so only one row per item code shows until the
                    // user expands it.
                    TreeListView treeView = gcItems.View;
                    // Collapse nodes by default
                    treeView.CollapseAllNodes();
                }
            }
            catch (Exception ex)
            {
                // Logged under the key "InitializeDetailsBrowser" and also shown to the user.
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Relabels the fourteen extra-field layout items from the selected type's
        /// ExtraFieldsHeaders. Positions 0 to 6 name the string fields and 7 to 13 the numeric
        /// ones. A missing or empty position keeps the default label. Each editor's Parent is cast
        /// to LayoutItem, so moving an editor out of a LayoutItem makes this throw into the catch.
        /// </summary>
        public void RefreshLayout()
        {
            try
            {
                InvoiceType selectedDOT = cbDot.SelectedItem as InvoiceType;
                // With no type selected, every label falls back to its default text.
                if (selectedDOT == null)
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
                    // For "A;;C", String0 is labelled A, String1 keeps its default, String2 is
                    // labelled C, and the rest keep their defaults. An empty header string splits
                    // into one empty element, so every label keeps its default.
                    string[] Headers = selectedDOT.ExtraFieldsHeaders.Split(';');
                    ((LayoutItem)teString0.Parent).Label = Headers.Length>0 && !string.IsNullOrEmpty(Headers[0]) ? Headers[0] : "Πεδίο 0(String)";
                    ((LayoutItem)teString1.Parent).Label = Headers.Length>1 && !string.IsNullOrEmpty(Headers[1]) ? Headers[1] : "Πεδίο 1(String)";
                    ((LayoutItem)teString2.Parent).Label = Headers.Length > 2 && !string.IsNullOrEmpty(Headers[2]) ? Headers[2] : "Πεδίο 2(String)";
                    ((LayoutItem)teString3.Parent).Label = Headers.Length > 3 && !string.IsNullOrEmpty(Headers[3]) ? Headers[3] : "Πεδίο 3(String)";
                    ((LayoutItem)teString4.Parent).Label = Headers.Length > 4 && !string.IsNullOrEmpty(Headers[4]) ? Headers[4] : "Πεδίο 4(String)";
                    ((LayoutItem)teString5.Parent).Label = Headers.Length > 5 && !string.IsNullOrEmpty(Headers[5]) ? Headers[5] : "Πεδίο 5(String)";
                    ((LayoutItem)teString6.Parent).Label = Headers.Length > 6 && !string.IsNullOrEmpty(Headers[6]) ? Headers[6] : "Πεδίο 6(String)";
                    ((LayoutItem)teNumeric0.Parent).Label = Headers.Length > 7 && !string.IsNullOrEmpty(Headers[7]) ? Headers[7] : "Πεδίο 0(Αριθμητικό)";
                    ((LayoutItem)teNumeric1.Parent).Label = Headers.Length > 8 && !string.IsNullOrEmpty(Headers[8]) ? Headers[8] : "Πεδίο 1(Αριθμητικό)";
                    ((LayoutItem)teNumeric2.Parent).Label = Headers.Length > 9 && !string.IsNullOrEmpty(Headers[9]) ? Headers[9] : "Πεδίο 2(Αριθμητικό)";
                    ((LayoutItem)teNumeric3.Parent).Label = Headers.Length > 10 && !string.IsNullOrEmpty(Headers[10]) ? Headers[10] : "Πεδίο 3(Αριθμητικό)";
                    ((LayoutItem)teNumeric4.Parent).Label = Headers.Length > 11 && !string.IsNullOrEmpty(Headers[11]) ? Headers[11] : "Πεδίο 4(Αριθμητικό)";
                    ((LayoutItem)teNumeric5.Parent).Label = Headers.Length > 12 && !string.IsNullOrEmpty(Headers[12]) ? Headers[12] : "Πεδίο 5(Αριθμητικό)";
                    ((LayoutItem)teNumeric6.Parent).Label = Headers.Length > 13 && !string.IsNullOrEmpty(Headers[13]) ? Headers[13] : "Πεδίο 6(Αριθμητικό)";
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RefreshLayout", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Reads two totals through fn_GetMiktiTimiByWDOC for this document. The row whose WDOCID
        /// equals ID fills teApantisiTimes, and any other row fills teEntoliTimes, with the last
        /// such row winning. The two are compared with a tolerance of 1% of the teEntoliTimes
        /// value. A mismatch turns teApantisiTimes red and makes lgPrices blink, and btnFinal_click
        /// checks that red brush.
        /// </summary>
        public async Task GetPrices()
        {
            try 
	        {
                dsPrices = await request.FillMobileCombobox("*", "dbo.fn_GetMiktiTimiByWDOC(" + ID + ")");               
                // With no rows, both text fields, the colour and any running animation stay as
                // they were.
                if (dsPrices.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in dsPrices.Tables[0].Rows)
                    {
                        if (row["WDOCID"].ToString() == ID)
                            teApantisiTimes.Text = row[1].ToString();
                        else
                            teEntoliTimes.Text = row[1].ToString();
                    }
                    // An empty field counts as 0. Non-numeric text makes decimal.Parse throw,
                    // which the catch shows in full.
                    decimal TimesEntolis = string.IsNullOrEmpty(teEntoliTimes.Text) ? 0 : decimal.Parse(teEntoliTimes.Text);
                    decimal TimesApantisis = string.IsNullOrEmpty(teApantisiTimes.Text) ? 0 : decimal.Parse(teApantisiTimes.Text);
                    // For example, teEntoliTimes 200 and teApantisiTimes 203 give a margin of 2
                    // and a difference of 3, which is flagged, while 201 gives a difference of 1
                    // and is not. When teEntoliTimes is 0, any non-zero difference is flagged.
                    decimal margin = TimesEntolis * 0.01m;
                    if (Math.Abs(TimesEntolis - TimesApantisis) > margin)
                    {
                        teApantisiTimes.Foreground = Brushes.Red;

                        // Fades from full opacity to 0.2 over 600 ms and back, repeating until the
                        // animation is removed.
                        DoubleAnimation blinkAnimation = new DoubleAnimation
                        {
                            From = 1.0,
                            To = 0.2,
                            Duration = TimeSpan.FromMilliseconds(600),
                            AutoReverse = true,
                            RepeatBehavior = RepeatBehavior.Forever
                        };

                        lgPrices.BeginAnimation(OpacityProperty, blinkAnimation);
                    }
                    else
                    {
                        // Removing the animation with null must come before setting Opacity,
                        // because a running animation takes precedence over the local value and 1
                        // would not show.
                        lgPrices.BeginAnimation(OpacityProperty, null);
                        lgPrices.Opacity = 1;
                        teApantisiTimes.Foreground = Brushes.Black;
                    }
                }
	        }
	        catch (Exception ex)
	        {
                // Unlike the other handlers, this one only shows the full exception text and does
                // not log it.
                DXMessageBox.Show(ex.ToString(), "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
	        };
        }
        /// <summary>
        /// Loads the customer's addresses into cbCusSites. It keeps the site whose ID matches the
        /// combo's current EditValue, or picks the first site when there is no value. A value
        /// absent from the list makes First throw, which is logged but not shown.
        /// </summary>
        public async void getCustomerSites()
        {
            try
            {
                if (!string.IsNullOrEmpty(cusid))
                {
                    // Each site is described as its code and address joined by a space.
                    DataSet ds = await request.FillMobileCombobox("ID,code as ΚΩΔΙΚΟΣ,address as ΔΙΕΥΘΥΝΣΗ", "adr where cusid=" + cusid);
                    if (ds != null)
                    {
                        CustomerSites = new ObservableCollection<Model>();
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            CustomerSites.Add(new Model
                            {
                                ID = row["ID"].ToString(),
                                Description = row["ΚΩΔΙΚΟΣ"].ToString() + " " + row["ΔΙΕΥΘΥΝΣΗ"].ToString()
                            });
                        }
                        cbCusSites.ItemsSource = CustomerSites;
                        cbCusSites.ValueMember = "ID";
                        cbCusSites.DisplayMember = "Description";
                        // SelectedIndex 0 on an empty list selects nothing, so a customer without
                        // addresses leaves the combo blank.
                        if (cbCusSites.EditValue == null)
                            cbCusSites.SelectedIndex = 0;
                        else
                            cbCusSites.SelectedIndex = CustomerSites.IndexOf(CustomerSites.Where(x => x.ID == cbCusSites.EditValue.ToString()).First());
                    };
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Loads the active document types into cbDot, restores the selection from EditValue, and
        /// shows or hides the action buttons by the type's WMSTypeCode. It then refreshes the
        /// extra-field labels. btnPause is hidden first and becomes visible only for code "01".
        /// </summary>
        public async void getInvoiceTypes()
        {

            try
            {
                btnPause.Visibility = Visibility.Collapsed;
                // The inner joins drop types without a tts or wmsdottype match. CREDIT and DEBIT
                // are parsed without an empty check, so a null flag throws into the catch.
                DataSet ds = await request.FillMobileCombobox("wdot.ID,wdot.CODE,wdot.NOTES,wdot.TYPE,tts.CREDIT,tts.DEBIT,wmsdottype.code as WMSTypeCode,wdot.isDefaultShelfAllowed,wdot.isLotTracking,wdot.isSNTracking,wdot.ExtraFieldsHeaders","WDOT inner join tts on ttsid=tts.id inner join wmsdottype on wmsdottype.id=wdot.wmstype where WDOT.active=1 order by WDOT.code");
                if (ds != null)
                {
                    InvoiceTypes = new ObservableCollection<InvoiceType>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        InvoiceTypes.Add(new InvoiceType
                        {
                            ID = row["ID"].ToString(),
                            Description = row["CODE"].ToString() + " " + row["NOTES"].ToString(),
                            Type = row["TYPE"].ToString().Trim(),
                            Pistwsi = bool.Parse(row["CREDIT"].ToString()),
                            Xrewsi = bool.Parse(row["DEBIT"].ToString()),
                            WMSTypeCode= row["WMSTypeCode"].ToString(),
                            isDefaultShelfAllowed = string.IsNullOrEmpty(row["isDefaultShelfAllowed"].ToString())?false:bool.Parse(row["isDefaultShelfAllowed"].ToString()),
                            isLotTracking = string.IsNullOrEmpty(row["isLotTracking"].ToString()) ? false : bool.Parse(row["isLotTracking"].ToString()),
                            isSNTracking = string.IsNullOrEmpty(row["isSNTracking"].ToString()) ? false : bool.Parse(row["isSNTracking"].ToString()),
                            ExtraFieldsHeaders = row["ExtraFieldsHeaders"].ToString()
                        });
                    }
                    cbDot.ItemsSource = InvoiceTypes;
                    cbDot.ValueMember = "ID";
                    cbDot.DisplayMember = "Description";
                    // If the combo has no value when this runs, all type-specific buttons and the
                    // department controls are hidden and the user is asked to refresh.
                    if (cbDot.EditValue == null || string.IsNullOrEmpty(cbDot.EditValue.ToString()))
                    {
                        cbDot.SelectedIndex = -1;
                        btnEntoli.Visibility = Visibility.Collapsed;
                        btnParagwgi.Visibility = Visibility.Collapsed;
                        btnAnathesi.Visibility = Visibility.Collapsed;
                        btnAntikatastasiSN.Visibility = Visibility.Collapsed;
                        btnAllagiGrammis.Visibility = Visibility.Collapsed;
                        cbDep.Visibility = Visibility.Collapsed;
                        cbDep2.Visibility = Visibility.Collapsed;
                        lbDep.Visibility = Visibility.Collapsed;
                        lbDpt.Visibility = Visibility.Collapsed;
                        DXMessageBox.Show("Κάντε μία ανανέωση,δεν φόρτωσε σωστά η οθόνη!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        // The matching type is found by ID. If EditValue is not among the active
                        // types, First throws, the buttons keep their previous visibility, and
                        // RefreshLayout is skipped because it sits in the same try.
                        cbDot.SelectedIndex = InvoiceTypes.IndexOf(InvoiceTypes.Where(x => x.ID == cbDot.EditValue.ToString()).First());
                        WMSTypeCode = InvoiceTypes.Where(x => x.ID == cbDot.EditValue.ToString()).First().WMSTypeCode.ToString();
                        // Each branch sets its own subset of controls, and anything a branch does
                        // not mention keeps its previous visibility. btnFinal is made visible only
                        // for "02", and the "07", "08" and "09" branches leave cbDep and lbDep as
                        // they were.
                        if (WMSTypeCode == "01")
                        {
                            btnPause.Visibility = Visibility.Visible;
                            btnEntoli.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            btnAntikatastasiSN.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnRemoveSN.Visibility = Visibility.Collapsed;
                            cbDep.Visibility = Visibility.Collapsed;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDep.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "02")
                        {
                            btnEntoli.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Visible;
                            btnAntikatastasiSN.Visibility = Visibility.Visible;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnFinal.Visibility = Visibility.Visible;
                            btnRemoveSN.Visibility = Visibility.Visible;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                            // GetPrices is started without awaiting, so the price fields can fill
                            // after lgPrices has already become visible.
                            GetPrices();
                            lgPrices.Visibility = Visibility.Visible;
                        }
                        else if (WMSTypeCode == "07")
                        {
                            btnEntoli.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            btnAntikatastasiSN.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnRemoveSN.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "05")
                        {
                            // Code "05" is the only branch that shows btnParagwgi,
                            // btnAllagiGrammis and both department combos with their labels.
                            btnEntoli.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Visible;
                            btnAnathesi.Visibility = Visibility.Visible;
                            btnAntikatastasiSN.Visibility = Visibility.Visible;
                            btnAllagiGrammis.Visibility = Visibility.Visible;
                            btnRemoveSN.Visibility = Visibility.Visible;
                            cbDep.Visibility = Visibility.Visible;
                            cbDep2.Visibility = Visibility.Visible;
                            lbDep.Visibility = Visibility.Visible;
                            lbDpt.Visibility = Visibility.Visible;
                        }
                        else if (WMSTypeCode == "08")
                        {
                            btnEntoli.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Visible;
                            btnAntikatastasiSN.Visibility = Visibility.Visible;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnRemoveSN.Visibility = Visibility.Visible;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                        }
                        else if (WMSTypeCode == "09")
                        {
                            btnEntoli.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Visible;
                            btnAntikatastasiSN.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnRemoveSN.Visibility = Visibility.Collapsed;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            btnEntoli.Visibility = Visibility.Visible;
                            btnParagwgi.Visibility = Visibility.Collapsed;
                            btnAnathesi.Visibility = Visibility.Collapsed;
                            btnAntikatastasiSN.Visibility = Visibility.Collapsed;
                            btnAllagiGrammis.Visibility = Visibility.Collapsed;
                            btnRemoveSN.Visibility = Visibility.Collapsed;
                            cbDep.Visibility = Visibility.Collapsed;
                            cbDep2.Visibility = Visibility.Collapsed;
                            lbDep.Visibility = Visibility.Collapsed;
                            lbDpt.Visibility = Visibility.Collapsed;
                        }
                    }
                }
                else
                {
                    // A null result set is logged, and the labels are still refreshed from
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
        /// Fills both department combos from one shared collection, then continues the chain to
        /// shipping methods, which continue to salesmen and then to payments. An exception at any
        /// step is logged and stops every later step, because the next call sits at the end of the
        /// same try.
        /// </summary>
        public async void getDepartments()
        {
            try
            {
                DataSet dsDp = await request.FillMobileCombobox("ID,Description,ISFINALDEST,WARID", "WFDepartment where active=1 order by Description");
                Departments = new ObservableCollection<Model>();
                foreach (DataRow row in dsDp.Tables[0].Rows)
                {
                    // Bool1 carries ISFINALDEST and Number1 carries the department's WARID as
                    // text. An empty ISFINALDEST makes bool.Parse throw and ends the chain here.
                    Departments.Add(new Model { ID = row["ID"].ToString(), Description = row["Description"].ToString(), Bool1 = bool.Parse(row["ISFINALDEST"].ToString()), Number1 = row["WARID"].ToString() });
                }
                cbDep.ItemsSource = Departments;
                cbDep.ValueMember = "ID";
                cbDep.DisplayMember = "Description";
                cbDep2.ItemsSource = Departments;
                cbDep2.ValueMember = "ID";
                cbDep2.DisplayMember = "Description";
                // Called after the department combos are filled and not awaited. The async void
                // callee carries the chain on by itself.
                getShippingMethods();

            } catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Fills cbShip and keeps the current value's entry when the combo already has one.
        /// Otherwise it clears the selection with -1, unlike the customer sites, which default to
        /// the first entry.
        /// </summary>
        public async void getShippingMethods()
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("ID,CODE,DESCRIPTION", "MBSHIPPINGMETHOD where active=1 order by code");
                if (ds != null)
                {
                    ShippingMethods = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ShippingMethods.Add(new Model { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["DESCRIPTION"].ToString() });
                    }
                    cbShip.ItemsSource = ShippingMethods;
                    cbShip.ValueMember = "ID";
                    cbShip.DisplayMember = "Description";
                    if ((cbShip.EditValue == null) || string.IsNullOrEmpty(cbShip.EditValue.ToString()))
                        cbShip.SelectedIndex = -1;
                    else
                        cbShip.SelectedIndex = ShippingMethods.IndexOf(ShippingMethods.Where(x => x.ID == cbShip.EditValue.ToString()).First());
                }
                else
                {
                    SetError.NewError("getShippingMethods", "No data returned", "No data returned");
                }
                // The chain continues to salesmen even when the shipping query returned null.
                getSalesmen();
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Salesmen come from active users, with their SLMID as the value and their first name as
        /// the text.
        /// </summary>
        public async void getSalesmen()
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("SLMID as ID,firstname", "mbuser where active=1 order by firstname");
                if (ds != null)
                {
                    Salesmen = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Salesmen.Add(new Model { ID = row["ID"].ToString(), Description = row["firstname"].ToString() });
                    }
                    cbSlm.ItemsSource = Salesmen;
                    cbSlm.ValueMember = "ID";
                    cbSlm.DisplayMember = "Description";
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
        /// Last link of the chain. It fills cbPay with payment methods ordered by code and restores
        /// the current value the same way as the other lookups.
        /// </summary>
        public async void getPaymentMethods()
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("ID,CODE,NOTES", "PAY order by code");
                if (ds != null)
                {
                    Payments = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Payments.Add(new Model { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["NOTES"].ToString() });
                    }
                    cbPay.ItemsSource = Payments;
                    cbPay.ValueMember = "ID";
                    cbPay.DisplayMember = "Description";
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
        /// <summary>
        /// Opens the drop-down as soon as the left button goes down anywhere on the combo, not only
        /// on its arrow.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBoxEdit comboBox = sender as ComboBoxEdit;
            if (comboBox != null)
                comboBox.IsPopupOpen = true;
        }
        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {

            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Collects the checked lines and opens ChooseOrderWindow for them. Nothing is opened if
        /// none are checked.
        /// </summary>
        private async void Entoli_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // invoice.Lines is pointed at the current list, because SetWDOC replaced lines
                // with a new collection.
                invoice.Lines = lines;
                ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                TreeListView treeView = gcItems.View;
                // Only second-level nodes are inspected. A checked parent row counts for nothing
                // by itself, and only its checked children are collected.
                foreach (var child in treeView.Nodes)
                {
                    foreach (var item in child.Nodes)
                    {
                        if (item.IsChecked == true)
                        {
                            var treeItem = item.Content as TreeItem;
                            selectedItems.Add(lines.Where(x => x.ID == treeItem.ID).First());
                        }
                    }
                }
                if (selectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                ChooseOrderWindow ChooseOrderWindow = new ChooseOrderWindow(parentWindow, this,invoice.ID, selectedItems);
                ChooseOrderWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("Entoli_Click", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Opens the diagram window in mode 2 for the selected line. With no selection, or with a
        /// parent row selected, ParentID is null and nothing opens.
        /// </summary>
        private void BtnShowDiagram_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string FocusedID = "";
                string ParendID = "";
                if (gcItems.SelectedItem!=null)
                {
                    var item = gcItems.SelectedItem as TreeItem;
                    if (item != null)
                    {
                        FocusedID = item.ID;
                        ParendID = item.ParentID;
                    }
                }
                if (!string.IsNullOrEmpty(FocusedID) && !string.IsNullOrEmpty(ParendID))
                {
                    DiagramOrderWindow DiagramOrderWindow = new DiagramOrderWindow(parentWindow, this, FocusedID,2);
                    DiagramOrderWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("BtnShowDiagram_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Checks the document's OPENFLAG, collects the checked lines, and rejects the action if
        /// any of them is locked in the database. Otherwise it locks the lines with code 1 and
        /// opens ParagwgiKaiAnalwsiWindow. The lines are unlocked with code 2 when that window
        /// closes.
        /// </summary>
        private async void ParagwgiKaiAnalwsi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE", "WDOC where ID=" + ID);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // An OPENFLAG above 1 shows the document's OPENMESSAGE and stops. An empty
                    // flag, 0 or 1 lets the action continue. This pattern repeats in the other
                    // document-level actions below.
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                    {
                        DXMessageBox.Show(ds.Tables[0].Rows[0][1].ToString(), "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                invoice.Lines = lines;
                ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                TreeListView treeView = gcItems.View;
                foreach (var child in treeView.Nodes)
                {
                    foreach (var item in child.Nodes)
                    {
                        if (item.IsChecked == true)
                        {
                            var treeItem = item.Content as TreeItem;
                            Item itemTOadd = lines.Where(x => x.ID == treeItem.ID).First();
                            selectedItems.Add(itemTOadd);
                        }
                    }
                }
                string IDs = string.Join(",", selectedItems.Select(x => x.ID));

                if (selectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // Lock counts are read fresh from the database rather than from the loaded
                // LOCKUSERCOUNT values, so locks taken after this control loaded are counted too.
                DataSet dsl = await request.FillMobileCombobox("sum(isnull(LOCKUSERCOUNT,0)) as SUMLOCKS", "WDOD where ID in (" + IDs + ")");
                if (dsl != null && dsl.Tables.Count > 0 && dsl.Tables[0].Rows.Count > 0)
                {
                    if (int.Parse(dsl.Tables[0].Rows[0][0].ToString()) > 0)
                    {
                        DXMessageBox.Show("Κάποιες από τις επιλεγμένες γραμμές είναι κλειδωμένες από άλλον χρήστη!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Reloads so that the lock highlights reflect the current state. SetWDOC
                        // is async void, so the return happens before the reload finishes.
                        SetWDOC();
                        return;
                    }
                }
                // The Closed handler is attached before ShowDialog, so the unlock call runs when
                // the window closes. Neither returned value is examined.
                int isLocked = await request.LockUnlockWMSLines(IDs, 1);
                ParagwgiKaiAnalwsiWindow ParagwgiKaiAnalwsiWindow = new ParagwgiKaiAnalwsiWindow(parentWindow, this, invoice.ID, selectedItems);
                ParagwgiKaiAnalwsiWindow.Closed += async (s, args) =>
                {
                    int isUnlocked = await request.LockUnlockWMSLines(IDs, 2);
                }; 
                ParagwgiKaiAnalwsiWindow.ShowDialog();                
            }
            catch (Exception ex)
            {
                SetError.NewError("ParagwgiKaiAnalwsi_Click", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Opens the whole-document diagram. The window overload is chosen by which browser this
        /// control was opened from, and with neither, this control is passed with mode 1.
        /// </summary>
        private void BtnShowDiagramInvoice_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (controlOrderBrowser != null)
                {
                    DiagramOrderWindow DiagramOrderWindow = new DiagramOrderWindow(parentWindow, controlOrderBrowser, ID);
                    DiagramOrderWindow.ShowDialog();
                }
                else if (ordersDepartmentBrowser != null)
                {
                    DiagramOrderWindow DiagramOrderWindow = new DiagramOrderWindow(parentWindow, ordersDepartmentBrowser, ID);
                    DiagramOrderWindow.ShowDialog();
                }
                else
                {
                    DiagramOrderWindow DiagramOrderWindow = new DiagramOrderWindow(parentWindow, this, ID,1);
                    DiagramOrderWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("BtnShowDiagram_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Redraws the links panel for the focused line. With null arguments, as the two toggle
        /// buttons pass, the current selection is used instead. Child rows are drawn into whichever
        /// of the diagram or grid is visible, while a parent row, or no row, clears both.
        /// </summary>
        private void grvRows_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {
            try
            {
                string FocusedID = "";
                string ParendID = "";
                // If the new row is not a TreeItem, both IDs stay empty and the clearing branch
                // below runs.
                if (e != null)
                {
                    if (e.NewRow is TreeItem item)
                    {
                        FocusedID = item.ID;
                        ParendID = item.ParentID;
                    }
                }
                else if (gcItems.SelectedItem != null)
                {
                    var item = gcItems.SelectedItem as TreeItem;
                    if (item != null)
                    {
                        FocusedID = item.ID;
                        ParendID = item.ParentID;
                    }
                }
                else
                {
                    // Clears both views and then runs the layout and the fit so the empty canvas
                    // is reset.
                    diagramControl.Items.Clear();
                    diagramControl.ApplyTreeLayout();
                    diagramControl.FitToPage();
                    diagramGridLines.Clear();
                    return;
                }
                // When both panels are collapsed, a child row causes neither drawing nor clearing.
                if (!string.IsNullOrEmpty(ParendID))
                {
                    if (ltDiagram.Visibility == Visibility.Visible)
                        AddShapes(FocusedID);
                    else if (ltGrid.Visibility == Visibility.Visible)
                        AddDiagramGridLines(FocusedID);
                }
                else
                {
                    diagramControl.Items.Clear();
                    diagramControl.ApplyTreeLayout();
                    diagramControl.FitToPage();
                    diagramGridLines.Clear();

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("grvRows_FocusedRowChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Rebuilds the diagram around one line. The root shape shows the line's document ID, type
        /// notes and departments, and is styled as the focus. The code then walks forward to
        /// descendants and backward to source lines before laying out the tree. The walks are
        /// awaited one after the other, so every shape exists before ApplyTreeLayout.
        /// </summary>
        private async void AddShapes(string FocusedID)
        {
            try
            {
                diagramControl.Items.Clear();
                // The recursive walks read this field, so it must be set before they start.
                this.FocusedID = FocusedID;
                // The description is the document ID, a line break, the type notes, a line break,
                // and then the first department, followed by " -> " and the second department when
                // one exists. Rows[0] throws if the line is not found.
                DataSet ds = await request.FillMobileCombobox("WDOC.ID,convert(nvarchar(10),WDOC.ID) + CHAR(13) + CHAR(10) + WDOT.NOTES + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION", "WDOD inner join WDOC on WDOC.ID=WDOCID INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOD.ID = " + FocusedID);
                var rootShape = CreateOrGetShape(FocusedID, ds.Tables[0].Rows[0]["Description"].ToString());
                rootShape.StrokeThickness = 3;
                rootShape.FontWeight = FontWeights.Bold;
                rootShape.StrokeId = (DiagramThemeColorId)6;
                rootShape.BackgroundId = (DiagramThemeColorId)13;
                rootShape.ForegroundId = (DiagramThemeColorId)1;
                diagramControl.Items.Add(rootShape);
                // Descendants first: each connector runs from the current shape to the child.
                await CreateShapesRecursive(FocusedID, rootShape);
                // Sources next: each connector runs from the source shape into the current one, so
                // the root sits between both groups in the tree layout.
                await CreateShapesPickedRecursive(FocusedID, rootShape);

                diagramControl.ApplyTreeLayout();
                diagramControl.FitToPage();
                diagramControl.TreeLayoutAlignment = DevExpress.Diagram.Core.Alignment.Center;
            }
            catch (Exception ex)
            {
                SetError.NewError("AddShapes", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Depth-first walk over the rows that GetRecursiveWDOD returns for parentId. It skips the
        /// focused line so as not to return to the root. Each shape is added once, each visit adds
        /// a connector, and the walk stops where a query returns no rows. Errors are logged and
        /// shown at the level where they occur, and the walk goes on from the caller.
        /// </summary>
        private async Task CreateShapesRecursive(string parentId, DiagramShape parentShape)
        {
            try
            {
                DataSet ds = await request.GetRecursiveWDOD(parentId);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["ID"].ToString();
                        string desc = row["DESCRIPTION"].ToString();
                        if (id != FocusedID)
                        {
                            var childShape = CreateOrGetShape(id, desc);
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
            }
            
        }
        /// <summary>
        /// Walks toward source lines through GetPickedRecursiveWDOD. A row whose ID is the focused
        /// line is still drawn and connected, but its sources are not walked again, which ends the
        /// loop back to the root.
        /// </summary>
        private async Task CreateShapesPickedRecursive(string parentId, DiagramShape childShape)
        {
            try
            {
                DataSet ds = await request.GetPickedRecursiveWDOD(parentId);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["ID"].ToString();
                        string desc = row["DESCRIPTION"].ToString();
                        var parentShape = CreateOrGetShape(id, desc);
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
            }
        }
        /// <summary>
        /// Returns the cached shape for this text or creates a 160×80 rectangle tagged with the
        /// line ID. Because the cache key is the text, two lines with identical text share the
        /// first one's shape and Tag.
        /// </summary>
        private DiagramShape CreateOrGetShape(string ID, string text)
        {
            if (createdShapes.ContainsKey(text))
            {
                return createdShapes[text];
            }
            var shape = new DiagramShape
            {
                Content = text,
                FontSize = 16,
                Shape = DevExpress.Diagram.Core.BasicShapes.Rectangle,
                Width = 160,
                Height = 80,
                Tag=ID
            };
            // Handle right-click to disable default context menu
            shape.PreviewMouseRightButtonDown += (s, e) =>
            {
                e.Handled = true;
            };
            shape.MouseDoubleClick += Shape_MouseDoubleClick;
            createdShapes[text] = shape;
            return shape;
        }
        /// <summary>
        /// Opens the document behind a double-clicked shape in a main-window tab. The tagged line
        /// ID is first mapped to its WDOCID, and if no row comes back, the tag itself is used as
        /// the document ID. GetFirstWDotType then chooses ReceiptDetails for "06" or "07" and
        /// InvoiceDetails otherwise.
        /// </summary>
        private async void Shape_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DiagramShape shape = sender as DiagramShape;
            if (shape != null)
            {
                string ID = shape.Tag as string;
                try
                {
                    var TabType = this.GetType();
                    DataSet dsTemp = await request.FillMobileCombobox("WDOCID", "WDOD where ID=" + ID);
                    if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                        ID = dsTemp.Tables[0].Rows[0][0].ToString();
                    // Type stays "01" only when the result set is null. An empty table makes
                    // Rows[0] throw into the catch.
                    DataSet ds = await request.FillMobileCombobox("[dbo].[GetFirstWDotType](" + ID + ")", "WDOC where ID=" + ID);
                    string Type = "01";
                    if (ds != null)
                    {
                        Type = ds.Tables[0].Rows[0][0].ToString();
                    }
                    if (Type == "06" || Type == "07")
                        TabType = typeof(ReceiptDetails);
                    else
                        TabType = typeof(InvoiceDetails);
                    // Activator matches a public constructor by argument types, so the chosen
                    // control type needs an overload for the same browser, or the two-argument
                    // form. Without one, a MissingMethodException is caught and shown.
                    object instance;
                    if (controlOrderBrowser != null)
                    {
                        instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", controlOrderBrowser);
                    }
                    else if (ordersDepartmentBrowser != null)
                    {
                        instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", ordersDepartmentBrowser);
                    }
                    else
                    {
                        instance = Activator.CreateInstance(TabType, ID, parentWindow);
                    }
                    // The new control is built before the search, so its load queries run even
                    // when an existing tab with the same title is selected instead.
                    var tab = new TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, "1");
                    bool found = false;
                    // Tabs are matched by title alone, so each document ID gets at most one tab.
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
                    SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Straight connector whose direction from begin to end gives parent and child order to the
        /// tree layout.
        /// </summary>
        private DiagramConnector CreateConnector(DiagramShape from, DiagramShape to)
        {
            return new DiagramConnector
            {
                Type = DevExpress.Diagram.Core.ConnectorType.Straight,
                BeginItem = from,
                EndItem = to
            };
        }
        /// <summary>
        /// Grid version of the links view. The focused line becomes the "Current" row, descendants
        /// become "To" rows and sources become "From" rows, and the list is sorted by numeric ID.
        /// Number1 holds the role text, which the row colours match on. Clearing the format
        /// conditions first keeps repeated calls from stacking copies.
        /// </summary>
        private async void AddDiagramGridLines(string FocusedID)
        {
            try
            {
                diagramGridLines.Clear();
                this.FocusedID = FocusedID;
                DataSet ds = await request.FillMobileCombobox("WDOC.ID,convert(nvarchar(10),WDOC.ID) + CHAR(13) + CHAR(10) + WDOT.NOTES + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION", "WDOD inner join WDOC on WDOC.ID=WDOCID INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOD.ID = " + FocusedID);
                // The current row gets no String1, so the walkers' duplicate check matches it only
                // by ID, which blocks the focused line from being added again as "From".
                diagramGridLines.Add(new Model { ID = FocusedID, Description = ds.Tables[0].Rows[0]["Description"].ToString(), Number1 = "Current" });
                await CreateDiagramGridLinesRecursive(FocusedID);
                await CreateDiagramGridLinesPickedRecursive(FocusedID);
                // Sorting creates a new collection, so ItemsSource has to be reassigned. For IDs
                // 120, 95 and 130 the order becomes 95, 120, 130. A non-numeric ID makes int.Parse
                // throw into the catch.
                diagramGridLines = new ObservableCollection<Model>(diagramGridLines.OrderBy(x => int.Parse(x.ID)));
                gcDiagramGirdLines.ItemsSource = diagramGridLines;
                grvDiagramRows.FormatConditions.Clear();
                FormatCondition cond1 = new FormatCondition
                {
                    FieldName = "Number1",
                    Value1 = "From",
                    ApplyToRow = true,
                    ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                    Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                    {
                        Background = (SolidColorBrush)(new BrushConverter().ConvertFromString("#FF9ACCFF")),
                    }
                };
                grvDiagramRows.FormatConditions.Add(cond1);
                FormatCondition cond2 = new FormatCondition
                {
                    FieldName = "Number1",
                    Value1 = "To",
                    ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                    ApplyToRow = true,
                    Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                    {
                        Background = Brushes.LightGreen,
                    }
                };
                grvDiagramRows.FormatConditions.Add(cond2);
                FormatCondition cond3 = new FormatCondition
                {
                    FieldName = "Number1",
                    Value1 = "Current",
                    ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                    ApplyToRow = true,
                    Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                    {
                        Background = (SolidColorBrush)(new BrushConverter().ConvertFromString("#FFF8EDCC")),
                    }
                };
                grvDiagramRows.FormatConditions.Add(cond3);
                // Selection and focus are cleared after the refresh so that no link row starts out
                // highlighted over its role colour.
                gcDiagramGirdLines.RefreshData();
                grvDiagramRows.ClearSelection();
                grvDiagramRows.FocusedRowHandle = DevExpress.Xpf.Grid.DataControlBase.InvalidRowHandle;
            }
            catch (Exception ex)
            {
                SetError.NewError("AddDiagramGridLines", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        private async Task CreateDiagramGridLinesRecursive(string parentId)
        {
            try
            {
                DataSet ds = await request.GetRecursiveWDOD(parentId);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["ID"].ToString();
                        string desc = row["DESCRIPTION"].ToString();
                        string WDOCID = row["WDOCID"].ToString();
                        if (id != FocusedID)
                        {
                            if (diagramGridLines.Count(x => x.ID == id || x.String1 == WDOCID) == 0)
                                diagramGridLines.Add(new Model { ID = id, Description = desc, String1 = WDOCID, Number1 = "To" });
                            await CreateDiagramGridLinesRecursive(id);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CreateDiagramGridLinesRecursive", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Same walk toward source lines with the "From" role. A line whose ID is the focused one
        /// is checked for duplicates but not walked further, which ends the loop back through the
        /// start.
        /// </summary>
        private async Task CreateDiagramGridLinesPickedRecursive(string parentId)
        {
            try
            {
                DataSet ds = await request.GetPickedRecursiveWDOD(parentId);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["ID"].ToString();
                        string desc = row["DESCRIPTION"].ToString();
                        string WDOCID = row["WDOCID"].ToString();
                        if (diagramGridLines.Count(x => x.ID == id || x.String1 == WDOCID) == 0)
                            diagramGridLines.Add(new Model { ID = id, Description = desc, String1 = WDOCID, Number1 = "From" });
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
            }
        }
        /// <summary>
        /// Opens the document of the selected links-grid row. It uses the grid's SelectedItem
        /// rather than the event data, so a null selection throws into the catch. Type choice,
        /// constructor choice and tab reuse work as in Shape_MouseDoubleClick.
        /// </summary>
        private async void grvDiagramRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // Starts from this document's ID and keeps it if the line lookup returns no row.
                string ID = this.ID;
                var TabType = this.GetType();
                DataSet dsTemp = await request.FillMobileCombobox("WDOCID", "WDOD where ID=" + (gcDiagramGirdLines.SelectedItem as Model).ID);
                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                    ID = dsTemp.Tables[0].Rows[0][0].ToString();
                DataSet ds = await request.FillMobileCombobox("[dbo].[GetFirstWDotType](" + ID + ")", "WDOC where ID=" + ID);
                string Type = "01";
                if (ds != null)
                {
                    Type = ds.Tables[0].Rows[0][0].ToString();
                }
                if (Type == "06" || Type == "07")
                    TabType = typeof(ReceiptDetails);
                else
                    TabType = typeof(InvoiceDetails);
                object instance;
                if (controlOrderBrowser != null)
                {
                    instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", controlOrderBrowser);
                }
                else if (ordersDepartmentBrowser != null)
                {
                    instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", ordersDepartmentBrowser);
                }
                else
                {
                    instance = Activator.CreateInstance(TabType, ID, parentWindow);
                }
                var tab = new TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, "1");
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
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Toggles the diagram panel. Showing it hides the grid and redraws for the current
        /// selection by calling the focus handler with nulls. Any exception is swallowed without a
        /// message.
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
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Toggles the links grid, hiding the diagram and redrawing for the current selection when
        /// it is shown.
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
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Passes on only checked lines that track serial numbers and have no SNID yet, skipping
        /// other checked lines without a message. If none qualify, it warns and opens nothing.
        /// </summary>
        private void InsertSerialNumber_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                invoice.Lines = lines;
                ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                TreeListView treeView = gcItems.View;
                foreach (var child in treeView.Nodes)
                {
                    foreach (var item in child.Nodes)
                    {
                        if (item.IsChecked == true)
                        {
                            var treeItem = item.Content as TreeItem;
                            Item itemToadd = lines.Where(x => x.ID == treeItem.ID).First();
                            if (itemToadd.isSNTracking && string.IsNullOrEmpty(itemToadd.SNID))
                                selectedItems.Add(itemToadd);
                        }
                    }
                }
                if (selectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμές χωρίς S/N!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                InsertSerialNumberWindow InsertSerialNumberWindow = new InsertSerialNumberWindow(parentWindow, this, invoice.ID, selectedItems);
                InsertSerialNumberWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("InsertSerialNumber_Click", ex?.ToString() ?? "", ex.Message);
            }

        }
        /// <summary>
        /// Requires an OPENFLAG of 1 or less and exactly one checked line that has an SNID and is
        /// not fully processed. For example, Quantity 2 and PQuantity 2 is refused, while PQuantity
        /// 1 is accepted.
        /// </summary>
        private async void ReplaceSerialNumber_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE", "WDOC where ID=" + ID);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                    {
                        DXMessageBox.Show(ds.Tables[0].Rows[0][1].ToString(), "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                invoice.Lines = lines;
                ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                TreeListView treeView = gcItems.View;
                foreach (var child in treeView.Nodes)
                {
                    foreach (var item in child.Nodes)
                    {
                        if (item.IsChecked == true)
                        {
                            var treeItem = item.Content as TreeItem;
                            selectedItems.Add(lines.Where(x => x.ID == treeItem.ID).First());
                        }
                    }
                }
                // Counts checked lines of any kind, so checking two lines is refused before either
                // line's serial number is examined.
                if (selectedItems.Count != 1)
                {
                    DXMessageBox.Show("Επιλέξτε 1 γραμμή!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                if (string.IsNullOrEmpty(selectedItems[0].SNID))
                {
                    DXMessageBox.Show("Επιλέξτε γραμμή με S/N!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                if(selectedItems[0].PQuantity >= selectedItems[0].Quantity)
                {
                    DXMessageBox.Show("Επιλέξτε μη μετασχιματισμένη γραμμή", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                ReplaceSerialNumberWindow ReplaceSerialNumberWindow = new ReplaceSerialNumberWindow(parentWindow, this, invoice.ID, selectedItems);
                ReplaceSerialNumberWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("ReplaceSerialNumber_Click", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// After the OPENFLAG check, passes every checked line to RequestChangeLineWindow and needs
        /// at least one.
        /// </summary>
        private async void RequestChangeLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE", "WDOC where ID=" + ID);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                    {
                        DXMessageBox.Show(ds.Tables[0].Rows[0][1].ToString(), "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                invoice.Lines = lines;
                ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                TreeListView treeView = gcItems.View;
                foreach (var child in treeView.Nodes)
                {
                    foreach (var item in child.Nodes)
                    {
                        if (item.IsChecked == true)
                        {
                            var treeItem = item.Content as TreeItem;
                            Item itemTOadd = lines.Where(x => x.ID == treeItem.ID).First();
                            selectedItems.Add(itemTOadd);
                        }
                    }
                }
                if (selectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                RequestChangeLineWindow RequestChangeLineWindow = new RequestChangeLineWindow(parentWindow, this, invoice.ID, selectedItems);
                RequestChangeLineWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("RemoveSerialNumber_Click", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Public entry through which the dialogs opened here can show another document. It always
        /// creates this control's own type, without the type lookup done on double-click. It reuses
        /// the browser-based constructor choice and the tab search by title.
        /// </summary>
        public void OpenAnotherInvoice(string WDOCID)
        {
            try
            {
                Type TabType = this.GetType();
                object instance = null;
                if (controlOrderBrowser != null)
                {
                    instance = Activator.CreateInstance(TabType, "WDOC", WDOCID, parentWindow, "1", controlOrderBrowser);
                }
                else if (ordersDepartmentBrowser != null)
                {
                    instance = Activator.CreateInstance(TabType, "WDOC", WDOCID, parentWindow, "1", ordersDepartmentBrowser);
                }
                else
                {
                    instance = Activator.CreateInstance(TabType, WDOCID, parentWindow);
                }
                var tab = new TabModel("Παραστατικό:" + WDOCID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, "1");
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
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// Opens ChooseFinalInvoiceWindow for lines that still have unprocessed quantity. A price
        /// mismatch needs confirmation first, and the OPENFLAG check comes next. A line that tracks
        /// serials, has no SNCode and is not fully processed aborts the whole action.
        /// </summary>
        private async void btnFinal_click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A reference comparison with Brushes.Red, so it matches only while GetPrices has
                // left that brush on the field.
                if (teApantisiTimes.Foreground == Brushes.Red)
                {
                    MessageBoxResult messageresult = DXMessageBox.Show("ΠΡΟΣΟΧΗ!!!" + Environment.NewLine + "Υπάρχει διαφορά στις τιμές!" + Environment.NewLine + "Είστε σίγουρος ότι θέλετε να συνεχίσετε;", "ΠΡΟΣΟΧΗ ΣΤΙΣ ΤΙΜΕΣ", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (messageresult != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }
                DataSet ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE", "WDOC where ID=" + ID);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                    {
                        DXMessageBox.Show(ds.Tables[0].Rows[0][1].ToString(), "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                invoice.Lines = lines;
                ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                TreeListView treeView = gcItems.View;
                foreach (var child in treeView.Nodes)
                {
                    foreach (var item in child.Nodes)
                    {
                        if (item.IsChecked == true)
                        {
                            var treeItem = item.Content as TreeItem;
                            Item itemTOadd = lines.Where(x => x.ID == treeItem.ID).First();
                            if (itemTOadd.isSNTracking && string.IsNullOrEmpty(itemTOadd.SNCode) && itemTOadd.Quantity > itemTOadd.PQuantity)
                            {
                                DXMessageBox.Show("Δεν έχει ανατεθεί S/N στο είδος " + itemTOadd.Code + " !", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }
                            // Only lines with Quantity above PQuantity go on. For lines (5, 5) and
                            // (3, 1), only the second is taken.
                            if (itemTOadd.Quantity > itemTOadd.PQuantity)
                                selectedItems.Add(itemTOadd);
                        }
                    }
                }
                // When no checked line qualifies, including when the checked ones are all fully
                // processed, every line of the document is considered under the same rules.
                if (selectedItems.Count == 0)
                {
                    foreach (var item in lines)
                    {
                        if (item.isSNTracking && string.IsNullOrEmpty(item.SNCode) && item.Quantity > item.PQuantity)
                        {
                            DXMessageBox.Show("Δεν έχει ανατεθεί S/N στο είδος " + item.Code + " !", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        if (item.Quantity > item.PQuantity)
                            selectedItems.Add(item);
                    }
                }
                if (selectedItems.Count == 0)
                {
                    DXMessageBox.Show("Δεν υπάρχουν μη μετασχηματισμένες γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                ChooseFinalInvoiceWindow ChooseFinalInvoiceWindow = new ChooseFinalInvoiceWindow(parentWindow, this, invoice.ID, selectedItems);
                ChooseFinalInvoiceWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("Entoli_Click", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Reloads the whole control, which also drops all checks and resets the check buttons.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            SetWDOC();
        }
        /// <summary>
        /// Checks or unchecks every child row. Parent rows are left as they are, matching the
        /// handlers, which read only children.
        /// </summary>
        private void CheckAllNodes(bool isChecked)
        {
            ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
            TreeListView treeView = gcItems.View;
            foreach (var child in treeView.Nodes)
            {
                foreach (var item in child.Nodes)
                {
                    item.IsChecked = isChecked;
                }
            }
        }
        /// <summary>
        /// The two check buttons swap, so only the action that applies next is shown.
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
        /// Expand and collapse swap in the same way. SetWDOC collapses the tree but does not
        /// restore this pair.
        /// </summary>
        private void btnExpandAll_Click(object sender, RoutedEventArgs e)
        {
            btnCollapse.Visibility = Visibility.Visible;
            btnExpand.Visibility = Visibility.Collapsed;
            TreeListView treeView = gcItems.View;
            treeView.ExpandAllNodes();
        }
        private void btnCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            btnExpand.Visibility = Visibility.Visible;
            btnCollapse.Visibility = Visibility.Collapsed;
            TreeListView treeView = gcItems.View;
            treeView.CollapseAllNodes();
        }
        /// <summary>
        /// Sends the checked lines to PrintCopiesWindow under the fixed category "InvoiceDetails"
        /// and requires at least one.
        /// </summary>
        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string category = "InvoiceDetails";
                ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                TreeListView treeView = gcItems.View;
                foreach (var child in treeView.Nodes)
                {
                    foreach (var item in child.Nodes)
                    {
                        if (item.IsChecked == true)
                        {
                            var treeItem = item.Content as TreeItem;
                            Item itemTOadd = lines.Where(x => x.ID == treeItem.ID).First();
                            selectedItems.Add(itemTOadd);
                        }
                    }
                }
                if (selectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                PrintCopiesWindow PrintCopiesWindow = new PrintCopiesWindow(selectedItems, category);
                PrintCopiesWindow.ShowDialog();

            }
            catch (Exception ex)
            {
                SetError.NewError("BtnPrint_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Prints the whole document by ID through PrintWindow, independent of which lines are
        /// checked.
        /// </summary>
        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                PrintWindow PrintWindow = new PrintWindow("Invoices",ID);
                PrintWindow.ShowDialog();

            }
            catch (Exception ex)
            {
                SetError.NewError("BtnPrint_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// After the OPENFLAG check, opens MergeInvoiceLinesWindow with this control. Exceptions
        /// end the action without a message.
        /// </summary>
        private async void RequestMergeLines_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE", "WDOC where ID=" + ID);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                    {
                        DXMessageBox.Show(ds.Tables[0].Rows[0][1].ToString(), "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                MergeInvoiceLinesWindow MergeInvoiceLinesWindow = new MergeInvoiceLinesWindow(this);
                MergeInvoiceLinesWindow.ShowDialog();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// After confirmation, refuses when the document that follows this one through the
        /// finalwdocid and pdocid link is already marked sent. It then applies the OPENFLAG check
        /// and opens ChooseCancelOrderWindow.
        /// </summary>
        private async void PauseClick(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult messageresult = DXMessageBox.Show("Ακύρωση εντολής;", "Ακύρωση", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (messageresult == MessageBoxResult.Yes)
                {
                    // Takes this document's finalwdocid, then the document whose pdocid equals
                    // that ID. Only the first returned row's sent value is examined, and no row
                    // means the check passes.
                    DataSet dsWdoc = await request.FillMobileCombobox("sent", "wdoc where pdocid=(select top(1)id from wdoc where id=(select finalwdocid from wdoc where ID=" + ID + "))");
                    if (dsWdoc != null && dsWdoc.Tables.Count > 0 && dsWdoc.Tables[0].Rows.Count > 0)
                    {
                        // An empty sent value makes bool.Parse throw, and the empty catch ends the
                        // action silently.
                        if (bool.Parse(dsWdoc.Tables[0].Rows[0][0].ToString()))
                        {
                            DXMessageBox.Show("Η εντολή έχει ήδη αποσταλεί στο ERP. Δεν μπορεί να ακυρωθεί!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                    DataSet ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE", "WDOC where ID=" + ID);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                        {
                            DXMessageBox.Show(ds.Tables[0].Rows[0][1].ToString(), "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                    ChooseCancelOrderWindow ChooseCancelOrderWindow = new ChooseCancelOrderWindow(parentWindow, this,ID);
                    ChooseCancelOrderWindow.ShowDialog();
                }

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Takes checked lines that have an SNID and a PQuantity of exactly 0, and asks for
        /// confirmation. It then runs the same sent check as PauseClick and the OPENFLAG check
        /// before opening RemoveSerialNumbersWindow.
        /// </summary>
        private async void RemoveSN_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                invoice.Lines = lines;
                ObservableCollection<Item> selectedItems = new ObservableCollection<Item>();
                TreeListView treeView = gcItems.View;
                foreach (var child in treeView.Nodes)
                {
                    foreach (var item in child.Nodes)
                    {
                        if (item.IsChecked == true)
                        {
                            var treeItem = item.Content as TreeItem;
                            Item itemToadd = lines.Where(x => x.ID == treeItem.ID).First();
                            if (!string.IsNullOrEmpty(itemToadd.SNID) && itemToadd.PQuantity==0)
                                selectedItems.Add(itemToadd);
                        }
                    }
                }
                if (selectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμές με S/N που δεν εχουν μετασχηματιστεί!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                MessageBoxResult messageresult = DXMessageBox.Show("Είστε σίγουροι ότι θέλετε να αφαιρέσετε τα Serial Number από τις επιλεγμένες γραμμές;", "Αφαίρεση SN", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (messageresult == MessageBoxResult.Yes)
                {
                    DataSet dsWdoc = await request.FillMobileCombobox("sent", "wdoc where pdocid=(select top(1)id from wdoc where id=(select finalwdocid from wdoc where ID=" + ID + "))");
                    if (dsWdoc != null && dsWdoc.Tables.Count > 0 && dsWdoc.Tables[0].Rows.Count > 0)
                    {
                        if (bool.Parse(dsWdoc.Tables[0].Rows[0][0].ToString()))
                        {
                            DXMessageBox.Show("Η εντολή έχει ήδη αποσταλεί στο ERP. Δεν μπορεί να ακυρωθεί!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                    // A third column, isinprogress, is read here. When it is true, the action is
                    // blocked with a warning even if OPENFLAG allows it.
                    DataSet ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE,isinprogress", "WDOC where ID=" + ID);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                        {
                            DXMessageBox.Show(ds.Tables[0].Rows[0][1].ToString(), "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        else if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][2].ToString()) && bool.Parse(ds.Tables[0].Rows[0][2].ToString()))
                        {
                            DXMessageBox.Show("Το παραστατικό είναι ανοιχτό από κάποιο PDA δεν μπορούν να γίνουν κινήσεις μέχρι να αποδεσμευτεί!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                    RemoveSerialNumbersWindow RemoveSerialNumbersWindow = new RemoveSerialNumbersWindow(parentWindow, this, invoice.ID, selectedItems);
                    RemoveSerialNumbersWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InsertSerialNumber_Click", ex?.ToString() ?? "", ex.Message);
            }

        }
        private void treeListView_CustomSummary(object sender, TreeListCustomSummaryEventArgs e)
        {
            try
            {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
                {
                    // The total starts as a boxed decimal, so the decimal casts in the Calculate
                    // step are valid. A field other than these two keeps the total at 0.
                    e.TotalValue = (decimal)0;
                }
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
                {
                    var item = e.Node.Content as TreeItem;
                    if (item == null)
                        return;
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
            }
            catch (Exception ex)
            {
                SetError.NewError("treeListView_CustomSummary", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
