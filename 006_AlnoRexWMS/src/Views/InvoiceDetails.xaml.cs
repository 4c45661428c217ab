/*
 * A WPF user control that shows one warehouse invoice and binds its view to itself. It exposes the
 * invoice, its lines and lookup collections as properties, and raises PropertyChanged when the
 * invoice object is replaced. Five constructors cover the different screens that can open it. Four
 * open an existing document by Code, ID and Type with isSent true. One, taking only the windows,
 * starts a new record with an empty ID and isSent false. Every constructor creates the REST client
 * and collections, loads the XAML, sets DataContext to this and then calls Set.
 */
using AlnoRexWMS.Entities;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Functions;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Newtonsoft.Json.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Docking;
using System.Data.SqlClient;
using static System.Windows.SystemParameters;
using System.Data.SqlTypes;

namespace AlnoRexWMS.Views
{
   /// <summary>
   /// Interaction logic for InvoiceDetails.xaml
   /// </summary>
   public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
   {
      /// <summary>
      /// REST client created by every constructor; it is not supplied by the caller.
      /// </summary>
      RestRequests request;
      DataSet dsInvoiceLines;
      /// <summary>
      /// Main window reference, passed in by every constructor.
      /// </summary>
      public MainWindow parentWindow;
      /// <summary>
      /// Each constructor stores at most one of these three host references, for the screen that
      /// opened the control; the others stay null, and the four-argument constructor stores none.
      /// </summary>
      public Invoices invoicesWindow;
      DoubleGridBrowser doubleGridBrowser;
      InventoryCommand inventoryCommand;
      public DataRow dataRow;
      public ObservableCollection<Item> lines { get; set; }
      /// <summary>
      /// True when the control is opened for an existing document by Code, ID and Type, false when
      /// it is opened for a new one.
      /// </summary>
      public virtual bool isSent { get; set; }
      /// <summary>
      /// Set only by the constructor that takes just the two windows; the others leave it at its
      /// default of false.
      /// </summary>
      public virtual bool isNew { get; set; }
      public string cusid;
      public ObservableCollection<Model> Departments { get; set; }
      public ObservableCollection<Model> Pallets { get; set; }


      /// <summary>
      /// Writing _invoice directly raises no change notification, so bound controls do not refresh;
      /// assign through invoice instead.
      /// </summary>
      public WMSInvoice _invoice { get; set; }
      public WMSInvoice invoice
      {
         get { return _invoice; }
         set
         {
            _invoice = value;
            // Replacing the whole invoice object tells bindings on "invoice" to re-read all of its
            // sub-properties.
            OnPropertyChanged("invoice");
         }
      }
      public event PropertyChangedEventHandler PropertyChanged;
      protected void OnPropertyChanged(string propertyName)
      {
         // No handler is attached until a binding subscribes, so the null check avoids an
         // exception when nothing listens.
         if (PropertyChanged != null)
         {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
         }
      }

      public string supplierID { get; set; }
      string Code;
      string Type;
      string ID;
      string BOID;
      private DataSet dsWdoc { get; set; }
      private bool AllowEdit { get; set; }
      private bool showQuantityB { get; set; }
      public string WMSCSVSplitChar { get; set; }

      public InvoiceDetails(string Code, string ID, MainWindow parentWindow, string Type, Invoices invoicesWindow)
      {
         this.parentWindow = parentWindow;
         this.invoicesWindow = invoicesWindow;
         this.Code = Code;
         this.Type = Type;
         this.ID = ID;
         this.invoice = new WMSInvoice();
         this.lines = new ObservableCollection<Item>();
         // The collections are created before DataContext is assigned, so the first binding pass
         // finds non-null collections rather than nothing.
         this.Shelves = new ObservableCollection<Model>();
         this.statuses = new ObservableCollection<Model>();
         isSent = true;
         request = new RestRequests();
         InitializeComponent();
         // The view binds to this control's own properties, so XAML paths such as invoice or lines
         // resolve here.
         this.DataContext = this;
         Set();
      }


      public InvoiceDetails(string Code, string ID, MainWindow parentWindow, string Type,
      DoubleGridBrowser doubleGridBrowser)
      {
         this.parentWindow = parentWindow;
         this.doubleGridBrowser = doubleGridBrowser;
         this.Code = Code;
         this.Type = Type;
         this.ID = ID;
         this.invoice = new WMSInvoice();
         this.lines = new ObservableCollection<Item>();
         this.Shelves = new ObservableCollection<Model>();
         this.statuses = new ObservableCollection<Model>();
         isSent = true;
         request = new RestRequests();
         InitializeComponent();
         this.DataContext = this;
         Set();
      }
      public InvoiceDetails(string Code, string ID, MainWindow parentWindow, string Type,
      InventoryCommand inventoryCommand)
      {
         this.parentWindow = parentWindow;
         this.inventoryCommand = inventoryCommand;
         this.Code = Code;
         this.Type = Type;
         this.ID = ID;
         this.invoice = new WMSInvoice();
         this.lines = new ObservableCollection<Item>();
         this.Shelves = new ObservableCollection<Model>();
         this.statuses = new ObservableCollection<Model>();
         isSent = true;
         request = new RestRequests();
         InitializeComponent();
         this.DataContext = this;
         Set();
      }

      public InvoiceDetails(MainWindow parentWindow, Invoices invoicesWindow)
      {
         this.parentWindow = parentWindow;
         this.invoicesWindow = invoicesWindow;
         // New record: there is no ID yet and it starts as not sent, the reverse of the opening
         // constructors.
         isNew = true;
         ID = string.Empty;
         isSent = false;
         request = new RestRequests();
         this.lines = new ObservableCollection<Item>();
         this.Shelves = new ObservableCollection<Model>();
         this.statuses = new ObservableCollection<Model>();

         InitializeComponent();
         this.DataContext = this;
         Set();
      }
      public InvoiceDetails(string Code, string ID, MainWindow parentWindow, string Type)
      {
         this.parentWindow = parentWindow;
         this.Code = Code;
         this.Type = Type;
         this.ID = ID;
         this.invoice = new WMSInvoice();
         this.lines = new ObservableCollection<Item>();
         this.Shelves = new ObservableCollection<Model>();
         this.statuses = new ObservableCollection<Model>();
         isSent = true;
         request = new RestRequests();
         InitializeComponent();
         this.DataContext = this;
         Set();
      }
   }
}
