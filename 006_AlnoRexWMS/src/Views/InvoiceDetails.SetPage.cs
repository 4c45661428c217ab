/*
 * Loads an invoice detail view and decides what the user may change in it. Set runs under a wait
 * cursor. It fills the shelf, pallet and status lookups and reads the device settings. When an ID
 * is present, it also fetches the document header, its lines with quality-check values, and the
 * linked parent and child documents. It then builds the WMSInvoice bound to the form and turns
 * each line row into an Item. Column editability, visibility and numeric masks come last, in an
 * order where later blocks override earlier ones. Any exception is logged and shown in a message
 * box.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Properties;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    using Settings = AlnoRexWMS.Properties.Settings;

    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {

        #region Set Page For User

        /// <summary>
        /// Set is public and async void, so callers cannot await it. Every failure inside ends in
        /// the catch at the bottom, which leaves the form filled only up to the failing step.
        /// Lookup collections are cleared and lines are replaced at the start, so running Set again
        /// rebuilds the form instead of adding duplicate entries.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The cursor is restored when this block ends, before the load-failure message
                // further down can appear, and also when an exception leaves the block.
                using (new WaitCursor())
                {
                    // These defaults stay in force when the settings query returns nothing: a
                    // semicolon separator and no editing of existing documents.
                    WMSCSVSplitChar = ";";
                    AllowEdit = false;

                    // Pallets gets a new collection and an explicit notification so bound editors
                    // switch to it; the Clear calls that follow empty the collections that survive
                    // a previous run of Set.
                    Pallets = new ObservableCollection<Model>();
                    OnPropertyChanged("Pallets");
                    Pallets.Clear();
                    Shelves.Clear();
                    statuses.Clear();

                    // Each lookup passes a select list and a from clause. Shelves are joined to
                    // their warehouse so each entry can show the warehouse notes, and only pallets
                    // with active=1 are listed. A null result fails later at Tables[0] and ends in
                    // the catch.
                    DataSet dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes"," shelf inner join war on war.id=warid");
                    DataSet dsPallets = await request.FillMobileCombobox("pallet.id,pallet.code"," pallet where active=1");

                    // This new collection raises no change notification; the grid sees it only
                    // because gcItems.ItemsSource is assigned to it explicitly after the lines are
                    // built.
                    this.lines = new ObservableCollection<Item>();

                    // The status IDs are the strings "0", "1" and "2"; a header with an empty
                    // Status maps to "0" further down, matching the first entry.
                    statuses.Add(new Entities.Model() { ID = "0", Description = "Αρχικό Στάδιο" });
                    statuses.Add(new AlnoRexWMS.Entities.Model() { ID = "1", Description = "Επεξεργασμένο" });
                    statuses.Add(new AlnoRexWMS.Entities.Model() { ID = "2", Description = "Οριστικό" });

                    // The combo stores the ID of the chosen status and shows its Description.
                    cbStatus.ItemsSource = statuses;
                    cbStatus.ValueMember = "ID";
                    cbStatus.DisplayMember = "Description";

                    // Settings arrive as Name/Value1 rows; each lookup below takes the first row
                    // with a given Name.
                    DataSet dsSettings = await request.FillMobileCombobox("Name,Value1", "mbdevgensettings");

                    getDepartments();

                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {
                        // A boolean setting is true only when its value is non-empty and
                        // bool.Parse accepts it, ignoring case. For example, Value1 "True" gives
                        // true, and a missing row or empty value gives false. A value of "1"
                        // throws FormatException, which stops Set and shows the error dialog.
                        AllowEdit = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                                           .Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit")
                                           .Select(r => r.Field<string>("Value1")).FirstOrDefault()) && bool.Parse(dsSettings.Tables[0].AsEnumerable()
                                           .Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit")
                                           .Select(r => r.Field<string>("Value1")).FirstOrDefault());

                        // Read with the same rule as AllowEdit; here the value only sets the
                        // field.
                        showQuantityB = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                                           .Where(r => r.Field<string>("Name") == "QuantityB")
                                           .Select(r => r.Field<string>("Value1")).FirstOrDefault()) && bool.Parse(dsSettings.Tables[0].AsEnumerable()
                                           .Where(r => r.Field<string>("Name") == "QuantityB")
                                           .Select(r => r.Field<string>("Value1")).FirstOrDefault());

                        // An empty or missing value keeps ";". Any other value is used as it is,
                        // so "," makes the separator a comma.
                        WMSCSVSplitChar = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                           .Where(r => r.Field<string>("Name") == "WMSCSVSplitChar")
                           .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? ";" : dsSettings.Tables[0].AsEnumerable()
                           .Where(r => r.Field<string>("Name") == "WMSCSVSplitChar")
                           .Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    }

                    // Each shelf gets a lowercased ID and a label made of its code plus the
                    // warehouse notes in brackets; code A1 with notes Main gives "A1(Main)".
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        this.Shelves.Add(new Entities.Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")"
                        });
                    }

                    // Pallets use a lowercased ID and the plain code as the label.
                    foreach (DataRow row in dsPallets.Tables[0].Rows)
                    {
                        this.Pallets.Add(new Entities.Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Code"].ToString()
                        });
                    }

                    // A non-empty ID marks an existing document. dataRow and dsInvoiceLines are
                    // filled only here, and the header and line code below depends on them.
                    if (!string.IsNullOrEmpty(ID))
                    {
                        isNew = false;

                        // Fetches the header row together with joined data. This includes a device
                        // label built from the device code, the device description and the last
                        // device, the document type as WDOTTYPEID, and the customer and supplier
                        // code and name under the aliases that teCus and teSup read later.
                        this.dsWdoc = await request.FillMobileCombobox("wdoc.*,mob.code + '-' + mbdevice.Description + ' ' + wdoc.lastdevice as device,wdot.type as WDOTTYPEID,cus.CODE as ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ,cus.NAME as ΟΝΟΜΑ_ΠΕΛΑΤΗ,MBSupplier.CODE as ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ,MBSupplier.NAME as ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ", "wdoc left join wdot on wdot.id=wdoc.wdotid left join cus on cus.id = wdoc.cusid left join MBSupplier on wdoc.MBSupplierID = MBSupplier.ID left join mob on mob.DEVICEID=wdoc.LastDevice left join MBDEVICE on MBDEVICE.MOBID=MOB.ID where wdoc.id=" + ID + "");
                        // With no matching row, Rows[0] throws and the catch shows the error, so
                        // none of the header, lines or grids below get filled.
                        this.dataRow = this.dsWdoc.Tables[0].Rows[0];

                        // The customer and supplier IDs are kept as text; DBNull columns give
                        // empty strings.
                        this.cusid = this.dataRow["CUSID"].ToString();
                        this.supplierID = this.dataRow["MBSupplierID"].ToString();
                        // BOID later decides whether line columns are unlocked and whether the add
                        // and search buttons are disabled.
                        this.BOID = this.dataRow["BOID"].ToString();

                        // The result must hold the tables WMSInvoiceLines and WDODQLines, which
                        // the line loop reads by name. It is not checked for null here; a null
                        // result only shows up in the message at the end.
                        this.dsInvoiceLines = await request.GetWMSInvoiceLines(ID);

                        // btnCancel is enabled only for a document with a parent, that is, one
                        // with a non-empty PDOCID.
                        if (!string.IsNullOrEmpty(this.dataRow["PDOCID"].ToString()))
                            btnCancel.IsEnabled = true;
                        else
                            btnCancel.IsEnabled = false;

                        // Loads the child documents: rows that are not deleted and whose pdocid
                        // equals this ID. The parent query below uses the same column list, so
                        // both grids follow the same layout rules.
                        DataSet dsPDocTo = await request.FillMobileCombobox(" wdoc.ID,wdoc.WDOTID,wdot.CODE as 'Κωδικός Παραστατικού',wdot.NOTES as 'Παραστατικό',wdoc.CDATE AS 'Ημερομηνία Παραστατικού',wdoc.CUSID,cus.CODE as 'Κωδικός Πελάτη',cus.NAME as 'Όνομα Πελάτη',wdoc.MBSupplierID,MBSupplier.CODE as 'Κωδικός Προμηθευτή',MBSupplier.NAME as 'Όνομα Προμηθευτή',wdoc.LastDevice as 'Ανοίχτηκε Από',wdoc.SLMID,slm.CODE as 'Κωδικός Πωλητή',slm.NAME as 'Όνομα Πωλητή',wdoc.ADRID,adr.notes as 'Κατάστημα',adr.ADDRESS as 'Διεύθυνση Καταστήματος',wdoc.MBSupplierSiteID,MBSupplierSite.notes as 'Κατάστημα Προμηθευτή',MBSupplierSite.ADDRESS as 'Διεύθυνση Καταστήματος Προμηθευτή',wdoc.WARID,w.Code as 'Κωδικός Αποθήκης',w.NOTES as 'Αποθήκη',wdoc.WARID2,w2.Code as 'Κωδικός Αποθήκης 2',w2.notes as 'Αποθήκη 2',wdoc.MBShippingMethodID,MBShippingMethod.Code as 'Κωδικός Μεταφοράς',MBShippingMethod.DESCRIPTION as 'Τρόπος Μεταφοράς',wdoc.PAYID,pay.CODE as 'Κωδικός τρόπου Πληρωμής',pay.NOTES as 'Τρόπος Πληρωμής',wdoc.NOTES,wdoc.TOTALVALUE,wdoc.TOTALDISCOUNT,wdoc.MBDiscountPercentage,wdoc.WSERID,Wser.CODE,wdoc.WSERNUMBER,wdoc.DELETED,wdoc.BDATE,wdoc.SHIPMENTDATE,wdoc.SENT,wdoc.STATUS,wdoc.MOBID,wdoc.PDOCID,wdoc.DESCRIPTION,wdoc.COUNTNUM,wdoc.CreatedUsername as 'Δημιουργήθηκε Από',wdoc.UpdatedUsername 'Επεξεργάστηκε Από',wdoc.STRING0,wdoc.STRING1,wdoc.STRING2,wdoc.STRING3,wdoc.STRING4,wdoc.STRING5,wdoc.STRING6,wdoc.NUMBER0,wdoc.NUMBER1,wdoc.NUMBER2,wdoc.NUMBER3,wdoc.NUMBER4,wdoc.NUMBER5,wdoc.NUMBER6,wdoc.DATE0,wdoc.DATE1,wdoc.DATE2,wdoc.BOOL0,wdoc.BOOL1,wdoc.BOOL2,wdoc.BOOL3,wdoc.BOOL4,wdoc.BOOL5,wdoc.ISPRINT,wdoc.ISEMAIL,wdoc.BOID,wdoc.isCancelRules,wdoc.isInProgress,wdot.Type as WDOTTYPEID,wsed.PrintForm as PrintFormName", "wdoc left join wdot on wdot.id = wdoc.wdotid left join cus on cus.id = wdoc.cusid left join adr on adr.id = wdoc.adrid left join slm on slm.id = wdoc.slmid left join war w on w.id = wdoc.warid left join war w2 on w2.id = wdoc.warid2 left join pay on pay.id = wdoc.payid left join MBShippingMethod on MBShippingMethod.id = wdoc.MBShippingMethodID left join wser on wser.id = wdoc.wSERID left join wsed on wsed.wserid = wdoc.wSERID  and wsed.wdotid = wdoc.wdotid and wsed.active=1 left join MBSupplier on wdoc.MBSupplierID = MBSupplier.ID left join MBSupplierSite on wdoc.MBSupplierSiteID = MBSupplierSite.ID where wdoc.deleted=0 and wdoc.pdocid=" + ID);

                        // Only a null data set is skipped; an empty first table still binds and
                        // just shows no rows.
                        if (dsPDocTo != null)
                        {
                            gcWDocTo.ItemsSource = dsPDocTo.Tables[0];

                            this.grvWDodTo.BestFitColumns();

                            // Any column whose header caption contains the uppercase text ID is
                            // hidden, for example WDOTID or CUSID. The check is case-sensitive, so
                            // a caption containing only a lowercase "id" stays visible.
                            for (int i = 0; i < gcWDocTo.Columns.Count; i++)
                            {
                                if (gcWDocTo.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                    gcWDocTo.Columns[i].Visible = false;

                                // The field type is compared by its full type name as text, so
                                // only columns reporting System.DateTime get the date format.
                                var FieldType = gcWDocTo.Columns[i].FieldType.ToString();

                                // Date columns get a day/month/year display with 24-hour time and
                                // seconds; other types keep their default format.
                                if (FieldType == "System.DateTime")
                                {
                                    GridColumn column = gcWDocTo.Columns[i];
                                    // Each date column gets its own TextEditSettings object, so
                                    // changing one column's format later does not affect the
                                    // others.
                                    DevExpress.Xpf.Editors.Settings.TextEditSettings editsetting = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
                                    editsetting.DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}";
                                    column.EditSettings = editsetting;
                                }
                            }
                        }

                        // The parent grid is filled only when PDOCID is set, by selecting the
                        // non-deleted document whose ID equals it.
                        if (!string.IsNullOrEmpty(this.dataRow["PDOCID"].ToString()))
                        {
                            DataSet dsPDocFrom = await request.FillMobileCombobox(" wdoc.ID,wdoc.WDOTID,wdot.CODE as 'Κωδικός Παραστατικού',wdot.NOTES as 'Παραστατικό',wdoc.CDATE AS 'Ημερομηνία Παραστατικού',wdoc.CUSID,cus.CODE as 'Κωδικός Πελάτη',cus.NAME as 'Όνομα Πελάτη',wdoc.MBSupplierID,MBSupplier.CODE as 'Κωδικός Προμηθευτή',MBSupplier.NAME as 'Όνομα Προμηθευτή',wdoc.LastDevice as 'Ανοίχτηκε Από',wdoc.SLMID,slm.CODE as 'Κωδικός Πωλητή',slm.NAME as 'Όνομα Πωλητή',wdoc.ADRID,adr.notes as 'Κατάστημα',adr.ADDRESS as 'Διεύθυνση Καταστήματος',wdoc.MBSupplierSiteID,MBSupplierSite.notes as 'Κατάστημα Προμηθευτή',MBSupplierSite.ADDRESS as 'Διεύθυνση Καταστήματος Προμηθευτή',wdoc.WARID,w.Code as 'Κωδικός Αποθήκης',w.NOTES as 'Αποθήκη',wdoc.WARID2,w2.Code as 'Κωδικός Αποθήκης 2',w2.notes as 'Αποθήκη 2',wdoc.MBShippingMethodID,MBShippingMethod.Code as 'Κωδικός Μεταφοράς',MBShippingMethod.DESCRIPTION as 'Τρόπος Μεταφοράς',wdoc.PAYID,pay.CODE as 'Κωδικός τρόπου Πληρωμής',pay.NOTES as 'Τρόπος Πληρωμής',wdoc.NOTES,wdoc.TOTALVALUE,wdoc.TOTALDISCOUNT,wdoc.MBDiscountPercentage,wdoc.WSERID,Wser.CODE,wdoc.WSERNUMBER,wdoc.DELETED,wdoc.BDATE,wdoc.SHIPMENTDATE,wdoc.SENT,wdoc.STATUS,wdoc.MOBID,wdoc.PDOCID,wdoc.DESCRIPTION,wdoc.COUNTNUM,wdoc.CreatedUsername as 'Δημιουργήθηκε Από',wdoc.UpdatedUsername 'Επεξεργάστηκε Από',wdoc.STRING0,wdoc.STRING1,wdoc.STRING2,wdoc.STRING3,wdoc.STRING4,wdoc.STRING5,wdoc.STRING6,wdoc.NUMBER0,wdoc.NUMBER1,wdoc.NUMBER2,wdoc.NUMBER3,wdoc.NUMBER4,wdoc.NUMBER5,wdoc.NUMBER6,wdoc.DATE0,wdoc.DATE1,wdoc.DATE2,wdoc.BOOL0,wdoc.BOOL1,wdoc.BOOL2,wdoc.BOOL3,wdoc.BOOL4,wdoc.BOOL5,wdoc.ISPRINT,wdoc.ISEMAIL,wdoc.BOID,wdoc.isCancelRules,wdoc.isInProgress,wdot.Type as WDOTTYPEID,wsed.PrintForm as PrintFormName", "wdoc left join wdot on wdot.id = wdoc.wdotid left join cus on cus.id = wdoc.cusid left join adr on adr.id = wdoc.adrid left join slm on slm.id = wdoc.slmid left join war w on w.id = wdoc.warid left join war w2 on w2.id = wdoc.warid2 left join pay on pay.id = wdoc.payid left join MBShippingMethod on MBShippingMethod.id = wdoc.MBShippingMethodID left join wser on wser.id = wdoc.wSERID left join wsed on wsed.wserid = wdoc.wSERID  and wsed.wdotid = wdoc.wdotid and wsed.active=1 left join MBSupplier on wdoc.MBSupplierID = MBSupplier.ID left join MBSupplierSite on wdoc.MBSupplierSiteID = MBSupplierSite.ID where wdoc.deleted=0 and wdoc.ID=" + dataRow["PDOCID"].ToString());

                            if (dsPDocFrom != null)
                            {
                                gcWDocFrom.ItemsSource = dsPDocFrom.Tables[0];

                                this.grvWDodFrom.BestFitColumns();

                                // The parent grid uses the same hiding and date rules as the child
                                // grid.
                                for (int i = 0; i < gcWDocFrom.Columns.Count; i++)
                                {
                                    if (gcWDocFrom.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                        gcWDocFrom.Columns[i].Visible = false;

                                    var FieldType = gcWDocFrom.Columns[i].FieldType.ToString();

                                    if (FieldType == "System.DateTime")
                                    {
                                        GridColumn column_from = gcWDocFrom.Columns[i];
                                        DevExpress.Xpf.Editors.Settings.TextEditSettings editsetting = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
                                        editsetting.DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}";
                                        column_from.EditSettings = editsetting;
                                    }
                                }
                            }
                        }

                    }

                    // isNew is still true here only when ID was empty, because the block above
                    // sets it to false otherwise.
                    if (!isNew)
                    {
                        // Each header field is copied as text. Empty numeric fields become 0,
                        // empty flags false and empty dates null, while non-empty values must
                        // parse in the current culture or the exception ends in the catch. Date0
                        // to Date2 are rewritten as MM/dd/yy, and Status falls back to "0". Time
                        // comes from DateTime.Today, whose time part is midnight, not from the
                        // document. The invoice starts with an empty Lines collection, and
                        // assigning it through invoice raises the change notification.
                        invoice = new WMSInvoice()
                        {
                            ID = dataRow["ID"].ToString(),
                            Device = "PCUserDevice",
                            Type = dataRow["WDOTID"].ToString(),
                            Payment = dataRow["PAYID"].ToString(),
                            ShippingMethodID = dataRow["MBShippingMethodID"].ToString(),
                            CustomerID = dataRow["CUSID"].ToString(),
                            AddressID = dataRow["ADRID"].ToString(),
                            DepartmentID = dataRow["DPTID1"].ToString(),
                            DeliveryDepartmentID = dataRow["DPTID2"].ToString(),
                            Date = dataRow["CDATE"].ToString(),
                            Time = DateTime.Today.ToShortTimeString(),
                            SerID = dataRow["WSERID"].ToString(),
                            SerNumber = dataRow["WSERNUMBER"].ToString(),
                            SellerID = dataRow["SLMID"].ToString(),
                            UserID = dataRow["MBUSERID"].ToString(),
                            WarehouseID = dataRow["WARID"].ToString(),
                            DeliveryWarehouseID = dataRow["WARID2"].ToString(),
                            isMail = !string.IsNullOrEmpty(dataRow["ISEMAIL"].ToString()) && bool.Parse(dataRow["ISEMAIL"].ToString()),
                            isPrint = !string.IsNullOrEmpty(dataRow["ISPRINT"].ToString()) && bool.Parse(dataRow["ISPRINT"].ToString()),
                            String0 = dataRow["String0"].ToString(),
                            String1 = dataRow["String1"].ToString(),
                            String2 = dataRow["String2"].ToString(),
                            String3 = dataRow["String3"].ToString(),
                            String4 = dataRow["String4"].ToString(),
                            String5 = dataRow["String5"].ToString(),
                            String6 = dataRow["String6"].ToString(),
                            Number0 = string.IsNullOrEmpty(dataRow["Number0"].ToString()) ? 0 : decimal.Parse(dataRow["Number0"].ToString()),
                            Number1 = string.IsNullOrEmpty(dataRow["Number1"].ToString()) ? 0 : decimal.Parse(dataRow["Number1"].ToString()),
                            Number2 = string.IsNullOrEmpty(dataRow["Number2"].ToString()) ? 0 : decimal.Parse(dataRow["Number2"].ToString()),
                            Number3 = string.IsNullOrEmpty(dataRow["Number3"].ToString()) ? 0 : decimal.Parse(dataRow["Number3"].ToString()),
                            Number4 = string.IsNullOrEmpty(dataRow["Number4"].ToString()) ? 0 : decimal.Parse(dataRow["Number4"].ToString()),
                            Number5 = string.IsNullOrEmpty(dataRow["Number5"].ToString()) ? 0 : decimal.Parse(dataRow["Number5"].ToString()),
                            Number6 = string.IsNullOrEmpty(dataRow["Number6"].ToString()) ? 0 : decimal.Parse(dataRow["Number6"].ToString()),
                            bool0 = !string.IsNullOrEmpty(dataRow["bool0"].ToString()) && bool.Parse(dataRow["bool0"].ToString()),
                            bool1 = !string.IsNullOrEmpty(dataRow["bool1"].ToString()) && bool.Parse(dataRow["bool1"].ToString()),
                            bool2 = !string.IsNullOrEmpty(dataRow["bool2"].ToString()) && bool.Parse(dataRow["bool2"].ToString()),
                            bool3 = !string.IsNullOrEmpty(dataRow["bool3"].ToString()) && bool.Parse(dataRow["bool3"].ToString()),
                            bool4 = !string.IsNullOrEmpty(dataRow["bool4"].ToString()) && bool.Parse(dataRow["bool4"].ToString()),
                            bool5 = !string.IsNullOrEmpty(dataRow["bool5"].ToString()) && bool.Parse(dataRow["bool5"].ToString()),
                            fromMerge = false,
                            Date0 = string.IsNullOrEmpty(dataRow["Date0"].ToString()) ? null : DateTime.Parse(dataRow["Date0"].ToString()).ToString("MM/dd/yy"),
                            Date1 = string.IsNullOrEmpty(dataRow["Date1"].ToString()) ? null : DateTime.Parse(dataRow["Date1"].ToString()).ToString("MM/dd/yy"),
                            Date2 = string.IsNullOrEmpty(dataRow["Date2"].ToString()) ? null : DateTime.Parse(dataRow["Date2"].ToString()).ToString("MM/dd/yy"),
                            Notes = dataRow["NOTES"].ToString(),
                            Status = string.IsNullOrEmpty(dataRow["Status"].ToString()) ? "0" : dataRow["Status"].ToString(),
                            isSent = !string.IsNullOrEmpty(dataRow["SENT"].ToString()) && bool.Parse(dataRow["SENT"].ToString()),
                            isNew = false,
                            Discount = string.IsNullOrEmpty(dataRow["TOTALDISCOUNT"].ToString()) ? 0 : decimal.Parse(dataRow["TOTALDISCOUNT"].ToString()),
                            DiscountPercentage = string.IsNullOrEmpty(dataRow["MBDiscountPercentage"].ToString()) ? 0 : decimal.Parse(dataRow["MBDiscountPercentage"].ToString()),
                            TotalValue = string.IsNullOrEmpty(dataRow["TOTALVALUE"].ToString()) ? 0 : decimal.Parse(dataRow["TOTALVALUE"].ToString()),
                            IsEpikairopoiimeno = !string.IsNullOrEmpty(dataRow["IsEpikairopoiimeno"].ToString()) && bool.Parse(dataRow["IsEpikairopoiimeno"].ToString()),
                            isCancelRules = !string.IsNullOrEmpty(dataRow["isCancelRules"].ToString()) && bool.Parse(dataRow["isCancelRules"].ToString()),
                            isInProgress = !string.IsNullOrEmpty(dataRow["isInProgress"].ToString()) && bool.Parse(dataRow["isInProgress"].ToString()),
                            isSystem = !string.IsNullOrEmpty(dataRow["isSystem"].ToString()) && bool.Parse(dataRow["isSystem"].ToString()),
                            LastDevice = dataRow["device"].ToString(),
                            BOCODE = dataRow["BOCODE"].ToString(),
                            CreatedUsername = dataRow["CreatedUsername"].ToString(),
                            UpdatedUsername = dataRow["UpdatedUsername"].ToString(),
                            TrackingNumber = dataRow["TrackingNumber"].ToString(),
                            Lines = new ObservableCollection<Item>()
                        };

                        // Trim lets padded type values such as "0 " match. Type 0 also loads
                        // customer sites and type 4 loads supplier sites; every type loads the
                        // invoice types.
                        if (dataRow["WDOTTYPEID"].ToString().Trim() == "0")
                        {
                            getCustomerSites();
                            getInvoiceTypes();
                        }
                        else if (dataRow["WDOTTYPEID"].ToString().Trim() == "4")
                        {
                            getSupplierSites();
                            getInvoiceTypes();
                        }
                        else
                        {
                            getInvoiceTypes();
                        }

                        // The document type cannot be changed on an existing document. The
                        // customer and supplier boxes show code and name joined by a space, so a
                        // document without a customer shows a single space.
                        cbDot.IsReadOnly = true;
                        teCus.Text = dataRow["ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ"].ToString() + " " + dataRow["ΟΝΟΜΑ_ΠΕΛΑΤΗ"].ToString();
                        teSup.Text = dataRow["ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ"].ToString() + " " + dataRow["ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ"].ToString();

                        // System documents cannot be deleted, saved or updated from here, because
                        // nothing later in Set re-enables these buttons.
                        if (invoice.isSystem == true)
                        {
                            this.btnDelete.IsEnabled = false;
                            this.btnSave.IsEnabled = false;
                            this.btnEpikairopoisi.IsEnabled = false;
                        }

                    }
                    else
                    {
                        // A new invoice gets a fresh Guid as its ID, all flags false and status
                        // "0", and records the current user's full name as creator. A null
                        // parentWindow or currentUser throws here.
                        invoice = new WMSInvoice()
                        {
                            ID = Guid.NewGuid().ToString(),
                            Device = "PCUserDevice",
                            bool0 = false,
                            bool1 = false,
                            bool2 = false,
                            bool3 = false,
                            bool4 = false,
                            bool5 = false,
                            fromMerge = false,
                            IsEpikairopoiimeno = false,
                            isCancelRules = false,
                            isInProgress = false,
                            CreatedUsername = parentWindow.currentUser.FullName,
                            Status = "0"
                        };

                        // Totals start at zero because no lines are loaded on this path and
                        // TotalChanged is not called.
                        teTotal.Text = "0";
                        teDisc.Text = "0";
                        teDiscPer.Text = "0";

                        getInvoiceTypes();

                    }

                    // This is null for a new invoice and for a failed line fetch. In both cases
                    // the grid stays empty, and only the second case triggers the message at the
                    // end.
                    if (dsInvoiceLines != null)
                    {
                        foreach (DataRow row in dsInvoiceLines.Tables["WMSInvoiceLines"].Rows)
                        {
                            // A quality row belongs to a line when its WDODID equals the line ID
                            // as text; a line with no such rows gets an empty list.
                            var qlines = dsInvoiceLines.Tables["WDODQLines"].AsEnumerable().Where(x => x["WDODID"].ToString() == row["ID"].ToString()).ToList();

                            List<QualityInvoiceLine> qInvoiceLines = new List<QualityInvoiceLine>();
                            foreach (DataRow qline in qlines)
                            {
                                qInvoiceLines.Add(new QualityInvoiceLine()
                                {
                                    ID = qline["ID"].ToString(),
                                    InvoiceLineID = row["ID"].ToString(),
                                    PPEDID = qline["PPEDID"].ToString(),
                                    Value = qline["Value"].ToString()
                                });
                            }

                            // Inserting at index 0 reverses the fetched order: rows r1, r2, r3
                            // show as r3, r2, r1. The line ID is also kept as PickingWDODID, and
                            // the loaded quantities are copied to PreviousQuantity and
                            // PreviousQuantityB as a baseline. Difference is ΠΟΣΟΤΗΤΑ minus
                            // PITEMS, with empty values counted as 0; for example, 10 and 4 give
                            // 6. CDATE is split into a current-culture short date and long time.
                            // Line dates use dd/MM/yyyy HH:mm:ss, unlike the header's MM/dd/yy,
                            // and an empty bool0 to bool2 becomes null rather than false.
                            lines.Insert(0, new Item()
                            {
                                ID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                PickingWDODID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                PARENTDODID = string.IsNullOrEmpty(row["ParentDODID"].ToString()) ? "" : row["ParentDODID"].ToString(),
                                WSTOID = string.IsNullOrEmpty(row["WSTOID"].ToString()) ? "" : row["WSTOID"].ToString(),
                                WSTOID2 = string.IsNullOrEmpty(row["WSTOID2"].ToString()) ? "" : row["WSTOID2"].ToString(),
                                Balance = string.IsNullOrEmpty(row["Balance"].ToString()) ? 0 : float.Parse(row["Balance"].ToString()),
                                UniName = string.IsNullOrEmpty(row["UNINAME"].ToString()) ? "" : row["UNINAME"].ToString(),
                                UniName2 = string.IsNullOrEmpty(row["UNINAME2"].ToString()) ? "" : row["UNINAME2"].ToString(),
                                myItem = new MyItem()
                                {
                                    ID = string.IsNullOrEmpty(row["ID_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ID_ΕΙΔΟΥΣ"].ToString()
                                },
                                myShelf = new MyShelf()
                                {
                                    ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ"].ToString(),
                                    Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString(),
                                    PalletID = string.IsNullOrEmpty(row["PALLETID"].ToString()) ? "" : row["PALLETID"].ToString(),
                                },
                                myShelf2 = new MyShelf()
                                {
                                    ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ2"].ToString(),
                                    Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString(),
                                    PalletID = string.IsNullOrEmpty(row["PALLETID2"].ToString()) ? "" : row["PALLETID2"].ToString(),
                                },
                                Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString(),
                                Description = string.IsNullOrEmpty(row["ΕΙΔΟΣ"].ToString()) ? "" : row["ΕΙΔΟΣ"].ToString(),
                                Price = string.IsNullOrEmpty(row["ΤΙΜΗ"].ToString()) ? 0 : float.Parse(row["ΤΙΜΗ"].ToString()),
                                Discount = string.IsNullOrEmpty(row["ΕΚΠΤΩΣΗ"].ToString()) ? 0 : float.Parse(row["ΕΚΠΤΩΣΗ"].ToString()),
                                DiscountA = string.IsNullOrEmpty(row["ΕΚΠΤΩΣΗ_Α"].ToString()) ? 0 : float.Parse(row["ΕΚΠΤΩΣΗ_Α"].ToString()),
                                Quantity = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString()),
                                QuantityB = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString()),
                                PQuantity = string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0 : float.Parse(row["PITEMS"].ToString()),
                                PQuantityB = string.IsNullOrEmpty(row["PITEMSB"].ToString()) ? 0 : float.Parse(row["PITEMSB"].ToString()),
                                PreviousQuantity = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString()),
                                PreviousQuantityB = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString()),
                                Company = string.IsNullOrEmpty(row["NOTES"].ToString()) ? "" : row["NOTES"].ToString(),
                                CompanyItem = string.IsNullOrEmpty(row["NOTES2"].ToString()) ? "" : row["NOTES2"].ToString(),
                                Date = string.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToShortDateString(),
                                Time = string.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToLongTimeString(),
                                Active = !string.IsNullOrEmpty(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString()) && bool.Parse(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString()),
                                isLotTracking = !string.IsNullOrEmpty(row["isLotTracking"].ToString()) && bool.Parse(row["isLotTracking"].ToString()),
                                PPEHID = string.IsNullOrEmpty(row["PPEHID"].ToString()) ? "" : row["PPEHID"].ToString(),
                                isSNTracking = !string.IsNullOrEmpty(row["isSNTracking"].ToString()) && bool.Parse(row["isSNTracking"].ToString()),
                                LotID = string.IsNullOrEmpty(row["LotID"].ToString()) ? "" : row["LotID"].ToString(),
                                LotCode = string.IsNullOrEmpty(row["LotCode"].ToString()) ? "" : row["LotCode"].ToString(),
                                SNID = string.IsNullOrEmpty(row["SNID"].ToString()) ? "" : row["SNID"].ToString(),
                                SNCode = string.IsNullOrEmpty(row["SNCode"].ToString()) ? "" : row["SNCode"].ToString(),
                                Difference = (string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString())) - (string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0 : float.Parse(row["PITEMS"].ToString())),
                                ItemNature = string.IsNullOrEmpty(row["ItemNature"].ToString()) ? "" : row["ItemNature"].ToString(),
                                SetItemID = string.IsNullOrEmpty(row["SetID"].ToString()) ? "" : row["SetID"].ToString(),
                                SetCode = string.IsNullOrEmpty(row["SetCode"].ToString()) ? "" : row["SetCode"].ToString(),
                                SetNotes = string.IsNullOrEmpty(row["SetNotes"].ToString()) ? "" : row["SetNotes"].ToString(),
                                ISREJECTED = !string.IsNullOrEmpty(row["isRejected"].ToString()) && bool.Parse(row["isRejected"].ToString()),
                                String0 = string.IsNullOrEmpty(row["String0"].ToString()) ? "" : row["String0"].ToString(),
                                String1 = string.IsNullOrEmpty(row["String1"].ToString()) ? "" : row["String1"].ToString(),
                                String2 = string.IsNullOrEmpty(row["String2"].ToString()) ? "" : row["String2"].ToString(),
                                Number0 = string.IsNullOrEmpty(row["Number0"].ToString()) ? 0 : decimal.Parse(row["Number0"].ToString()),
                                Number1 = string.IsNullOrEmpty(row["Number1"].ToString()) ? 0 : decimal.Parse(row["Number1"].ToString()),
                                Number2 = string.IsNullOrEmpty(row["Number2"].ToString()) ? 0 : decimal.Parse(row["Number2"].ToString()),
                                Date0 = string.IsNullOrEmpty(row["Date0"].ToString()) ? null : DateTime.Parse(row["Date0"].ToString()).ToString("dd/MM/yyyy HH:mm:ss"),
                                Date1 = string.IsNullOrEmpty(row["Date1"].ToString()) ? null : DateTime.Parse(row["Date1"].ToString()).ToString("dd/MM/yyyy HH:mm:ss"),
                                Date2 = string.IsNullOrEmpty(row["Date2"].ToString()) ? null : DateTime.Parse(row["Date2"].ToString()).ToString("dd/MM/yyyy HH:mm:ss"),
                                bool0 = !string.IsNullOrEmpty(row["bool0"].ToString()) ? bool.Parse(row["bool0"].ToString()) : (bool?)null,
                                bool1 = !string.IsNullOrEmpty(row["bool1"].ToString()) ? bool.Parse(row["bool1"].ToString()) : (bool?)null,
                                bool2 = !string.IsNullOrEmpty(row["bool2"].ToString()) ? bool.Parse(row["bool2"].ToString()) : (bool?)null,
                                LOCKUSERCOUNT = string.IsNullOrEmpty(row["LOCKUSERCOUNT"].ToString()) ? 0 : int.Parse(row["LOCKUSERCOUNT"].ToString()),
                                QualityCheckLines = qInvoiceLines
                            });
                        }

                        // Runs once after every line is inserted, so the totals cover the full
                        // set.
                        this.TotalChanged();

                    }

                    // Binds the grid to the collection just built, since lines was replaced
                    // earlier without a notification.
                    gcItems.ItemsSource = lines;

                    // Baseline editability: item identity, pricing, quantities and the extra
                    // fields are locked, while ISREJECTED, Active, Date, Time, PickingWDODID and
                    // PARENTDODID can be edited. The BOID and system-document blocks below switch
                    // several of these back to editable.
                    gcItems.Columns["Code"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Description"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["ISREJECTED"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["Price"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Discount"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["QuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["PQuantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["PQuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Company"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["CompanyItem"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Active"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["Date"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["Time"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["PickingWDODID"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["PARENTDODID"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["String0"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["String1"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["String2"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Number0"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Number1"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Number2"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["bool0"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["bool1"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["bool2"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["LOCKUSERCOUNT"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;

                    RefreshLayout();

                    // Only a usertype Description of exactly "User" hides the pricing, date and
                    // lock columns and the totals group, and disables cbUser. The editing flags
                    // are left as they are.
                    if (parentWindow.currentUser.usertype.Description == "User")
                    {
                        ((BaseColumn)gcItems.Columns["Price"]).Visible = false;
                        ((BaseColumn)gcItems.Columns["Discount"]).Visible = false;
                        ((BaseColumn)gcItems.Columns["DiscountA"]).Visible = false;
                        ((BaseColumn)gcItems.Columns["Active"]).Visible = false;
                        ((BaseColumn)gcItems.Columns["Date"]).Visible = false;
                        ((BaseColumn)gcItems.Columns["Time"]).Visible = false;
                        ((BaseColumn)gcItems.Columns["LOCKUSERCOUNT"]).Visible = false;

                        gcTotal.Visibility = Visibility.Collapsed;

                        cbUser.IsEnabled = false;
                    }

                    // For a document with a BOID when AllowEdit is false, quantities, code,
                    // description, price, discount, CompanyItem and the extra fields become
                    // editable, overriding the baseline. Adding items and searching for a customer
                    // or supplier are disabled.
                    if (!string.IsNullOrEmpty(this.BOID) && !AllowEdit)
                    {
                        gcItems.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["QuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Code"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Description"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Price"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Discount"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["CompanyItem"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["String0"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["String1"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["String2"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Number0"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Number1"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Number2"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["bool0"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["bool1"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["bool2"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        this.btNewItem.IsEnabled = false;
                        this.btSearchSup.IsEnabled = false;
                        this.btSearchCus.IsEnabled = false;
                    }

                    // System documents unlock the same columns. They also disable adding single
                    // items, CSV import, sets and pallets, as well as the customer and supplier
                    // search.
                    if (invoice.isSystem == true)
                    {
                        gcItems.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["QuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Code"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Description"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Price"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Discount"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["CompanyItem"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["String0"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["String1"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["String2"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Number0"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Number1"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["Number2"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["bool0"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["bool1"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        gcItems.Columns["bool2"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                        this.btNewItem.IsEnabled = false;
                        this.btImportCsv.IsEnabled = false;
                        this.btNewSet.IsEnabled = false;
                        this.btNewPallet.IsEnabled = false;
                        this.btSearchCus.IsEnabled = false;
                        this.btSearchSup.IsEnabled = false;
                    }

                    // An existing document without AllowEdit loses the save, delete and update
                    // buttons and the item, set, pallet and CSV import buttons, and
                    // grvRows.AllowEditing is turned off for the whole view. New invoices skip
                    // this block, so they stay editable whatever the setting.
                    if (!isNew && !AllowEdit)
                    {
                        this.btnDelete.IsEnabled = false;
                        this.btnSave.IsEnabled = false;
                        this.btnEpikairopoisi.IsEnabled = false;
                        this.btNewItem.IsEnabled = false;
                        this.btNewSet.IsEnabled = false;
                        this.btNewPallet.IsEnabled = false;
                        this.btImportCsv.IsEnabled = false;
                        this.grvRows.AllowEditing = false;
                    }

                    // Runs after the visibility changes above, so widths are fitted to the columns
                    // still shown.
                    grvRows.BestFitColumns();

                    // Module switches come from application settings. A disabled quality, lot or
                    // serial-number module makes its columns read-only and removes them from the
                    // column chooser without hiding them. A disabled quality module also disables
                    // bbQualityCheck.
                    if (!Properties.Settings.Default.QualityCheckModule)
                    {
                        this.gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].ReadOnly = true;
                        this.gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].ShowInColumnChooser = false;
                        bbQualityCheck.IsEnabled = false;
                    }

                    if (!Properties.Settings.Default.LotsModule)
                    {
                        this.gcItems.Columns["LotCode"].ReadOnly = true;
                        this.gcItems.Columns["LotID"].ReadOnly = true;
                        this.gcItems.Columns["LotID"].ShowInColumnChooser = false;
                        this.gcItems.Columns["LotCode"].ShowInColumnChooser = false;
                    }

                    if (!Properties.Settings.Default.SerialNumberModule)
                    {
                        this.gcItems.Columns["SNCode"].ReadOnly = true;
                        this.gcItems.Columns["SNID"].ReadOnly = true;
                        this.gcItems.Columns["SNID"].ShowInColumnChooser = false;
                        this.gcItems.Columns["SNCode"].ShowInColumnChooser = false;
                    }

                    // Unlike the other modules, a disabled pallet module hides both pallet columns
                    // outright and collapses the new-pallet button. The masks after this block
                    // give the four quantity columns three decimals for input only, since the mask
                    // is not used as the display format.
                    if (!Settings.Default.PalletModuleEnabled)
                    {
                        gcItems.Columns["myShelf.PalletID"].ReadOnly = true;
                        gcItems.Columns["myShelf2.PalletID"].ReadOnly = true;
                        gcItems.Columns["myShelf.PalletID"].ShowInColumnChooser = false;
                        gcItems.Columns["myShelf2.PalletID"].ShowInColumnChooser = false;
                        this.gcItems.Columns["myShelf.PalletID"].Visible = false;
                        this.gcItems.Columns["myShelf2.PalletID"].Visible = false;
                        btNewPallet.Visibility = Visibility.Collapsed;
                    }

                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["Quantity"].ActualEditSettings).MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["Quantity"].ActualEditSettings).Mask = "n3";
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["Quantity"].ActualEditSettings).MaskUseAsDisplayFormat = false;
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["PQuantity"].ActualEditSettings).MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["PQuantity"].ActualEditSettings).Mask = "n3";
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["PQuantity"].ActualEditSettings).MaskUseAsDisplayFormat = false;

                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["QuantityB"].ActualEditSettings).MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["QuantityB"].ActualEditSettings).Mask = "n3";
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["QuantityB"].ActualEditSettings).MaskUseAsDisplayFormat = false;
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["PQuantityB"].ActualEditSettings).MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["PQuantityB"].ActualEditSettings).Mask = "n3";
                    ((DevExpress.Xpf.Editors.Settings.TextEditSettings)gcItems.Columns["PQuantityB"].ActualEditSettings).MaskUseAsDisplayFormat = false;
                }

                // Checked after the wait cursor is gone. Only an existing document whose line
                // fetch returned null gets this message; new invoices never do.
                if (dsInvoiceLines == null && !isNew)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under the tag InitializeDetailsBrowser, then shows
                // the message. Steps after the failing one are skipped, so the form may be only
                // partly filled.
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
 
        }

        #endregion

    }
}
