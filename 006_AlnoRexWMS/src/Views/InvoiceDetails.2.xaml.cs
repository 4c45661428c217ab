/*
 * Holds the state of the invoice detail view and starts its loading. Five constructors differ in
 * which caller reference they keep and in whether a document ID is given. Each one creates the
 * REST client and the empty collections, runs InitializeComponent, makes the control its own
 * DataContext and then calls Set, which does the loading. Replacing invoice raises PropertyChanged
 * so bindings follow the new object.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using DevExpress.Xpf.Grid.Native;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Views.Browsers;
using Newtonsoft.Json;
using AlnoRexWMS.Functions.ExceptionExtentions;
using DalreTix.Sand.RemoteExt.Services;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions.WMS;
using AlnoRexWMS.Functions.Printing;
using static AlnoRexWMS.Functions.WMS.FunctionPopupWindows;
using DevExpress.Office.History;
using Oracle.ManagedDataAccess.Client;
using RestSharp;
using System.Net.Http;

namespace AlnoRexWMS.Views
{
    public partial class InvoiceDetails : UserControl,
                                          INotifyPropertyChanged
    {
        #region variables

        /// <summary>
        /// Every data call in Set goes through this client, and each constructor creates it before
        /// calling Set.
        /// </summary>
        private Functions.RestRequests request = null;
        /// <summary>
        /// Set fills this only when an ID is present, so it stays null for a new invoice and no
        /// lines are built.
        /// </summary>
        private DataSet dsInvoiceLines;
        public MainWindow parentWindow;
        /// <summary>
        /// At most one of these three caller references is set, by the matching constructor; the
        /// others stay null.
        /// </summary>
        Invoices invoicesWindow;
        DoubleGridBrowser doubleGridBrowser;
        InventoryCommand inventoryCommand;
        /// <summary>
        /// First row of dsWdoc; Set builds the whole invoice header from it.
        /// </summary>
        public DataRow dataRow;
        public string cusid;
        private String Code;
        private String Type;
        /// <summary>
        /// An empty ID is what makes Set treat the form as a new invoice.
        /// </summary>
        private string ID;
        /// <summary>
        /// A non-empty BOID with AllowEdit false makes Set unlock several line columns and disable
        /// adding items.
        /// </summary>
        private string BOID;

        public ObservableCollection<Model> Shelves { get; set; }
        public ObservableCollection<Model> statuses { get; set; }

        /// <summary>
        /// Set replaces this collection and inserts each loaded line at index 0, so lines show in
        /// reverse of the fetched order.
        /// </summary>
        public ObservableCollection<Item> lines { get; set; }

        public virtual bool isSent { get; set; }

        /// <summary>
        /// Only the new-invoice constructor sets this to true; Set sets it to false once an ID is
        /// present.
        /// </summary>
        public virtual bool isNew { get; set; }
        public string supplierID { get; set; }

        public ObservableCollection<Model> Departments { get; set; }

        private DataSet dsWdoc { get; set; }
        /// <summary>
        /// Comes from the AllowWMSInvoiceEdit setting and is false when that value is missing; when
        /// it is false, Set locks saving and editing of existing documents.
        /// </summary>
        private bool AllowEdit { get; set; }
        private bool showQuantityB { get; set; }

        /// <summary>
        /// Assigning this backing property directly raises no notification, so bound controls keep
        /// showing the old invoice.
        /// </summary>
        public WMSInvoice _invoice { get; set; }
        public WMSInvoice invoice
        {
            get { return _invoice; }
            set {
                _invoice = value;
                OnPropertyChanged("invoice");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Set resets this to ";" and replaces it with the WMSCSVSplitChar setting when that value
        /// is non-empty.
        /// </summary>
        public string WMSCSVSplitChar { get; set; }

        #endregion



        #region InvoiceDetails

        #region constructor

        public InvoiceDetails(string Code, string ID, MainWindow parentWindow, String Type, Invoices invoicesWindow)
        {
            this.parentWindow = parentWindow;
            this.invoicesWindow = invoicesWindow;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            this.Shelves = new ObservableCollection<Model>();
            statuses = new ObservableCollection<Model>();
            this.isSent = true;
            request = new RestRequests();

            // Load Invoice's information into the Window
            InitializeComponent();
            this.DataContext = this;
            // Set is async void, so the constructor returns at Set's first await that does not
            // finish at once; loading continues later and Set handles its own errors.
            Set();
        }        
        public InvoiceDetails(string Code, string ID, MainWindow parentWindow, String Type, DoubleGridBrowser doubleGridBrowser)
        {
            this.parentWindow = parentWindow;
            this.doubleGridBrowser = doubleGridBrowser;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            this.Shelves = new ObservableCollection<Model>();
            statuses = new ObservableCollection<Model>();
            this.isSent = true;
            request = new RestRequests();

            // Load Invoice's information into the Window
            InitializeComponent();
            this.DataContext = this;
            Set();
        }
        public InvoiceDetails(string Code, string ID, MainWindow parentWindow, String Type, InventoryCommand inventoryCommand)
        {
            this.parentWindow = parentWindow;
            this.inventoryCommand = inventoryCommand;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
           
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            this.Shelves = new ObservableCollection<Model>();
            statuses = new ObservableCollection<Model>();
            this.isSent = true;
            request = new RestRequests();

            // Load Invoice's information into the Window
            InitializeComponent();
            this.DataContext = this;
            Set();
        }
        
        /// <summary>
        /// New-invoice form: no WMSInvoice is created here because Set builds one with a fresh Guid
        /// when isNew is true.
        /// </summary>
        public InvoiceDetails(MainWindow parentWindow, Invoices invoicesWindow)
        {
            this.parentWindow = parentWindow;
            this.invoicesWindow = invoicesWindow;
            this.isNew = true;
            ID = string.Empty;
            this.isSent = false;
            request = new RestRequests();
            lines = new ObservableCollection<Item>();
            this.Shelves = new ObservableCollection<Model>();
            statuses = new ObservableCollection<Model>();
            InitializeComponent();
            this.DataContext = this;


            Set();
        }
        public InvoiceDetails(String Code, string ID, MainWindow parentWindow, String Type)
        {
            this.parentWindow = parentWindow;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            invoice = new WMSInvoice();
            lines = new ObservableCollection<Item>();
            this.Shelves = new ObservableCollection<Model>();
            statuses = new ObservableCollection<Model>();
            this.isSent = true;
            request = new RestRequests();

            // Load Invoice's information into the Window
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        #endregion

        #endregion

    }
}
