/*
 * Loads one warehouse document into the InvoiceDetails editor, or prepares an empty one, and then
 * sets up every grid and button around it. Set first refills the shelf and status lists and reads
 * the mbdevgensettings rows for the edit permission, the B quantity and the CSV separator. When ID
 * is not empty, it fetches the document header, its lines, the documents created from it and the
 * document it came from. The header row becomes the invoice object, and each line row becomes an
 * Item in lines with its quality-check values attached. Column captions, visibility, edit rights,
 * colour rules and module switches are applied last, so that the locks from BOID, AllowEdit,
 * isSystem and the user type override the earlier defaults. Any exception, including a rejected
 * setting or row value, is logged through SetError and shown in a message box.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Declared async void, so callers cannot await it, and its own try/catch is the only place
        /// its exceptions are handled. When it is started from the UI thread, each await resumes on
        /// that thread, which is why the steps after the queries can set control properties
        /// directly. Calling it again rebuilds the shelf, status and line collections. Fields such
        /// as isNew, dataRow and dsInvoiceLines, however, are assigned only on the
        /// existing-document path.
        /// </summary>
        public async void Set()
        {
            // A failure anywhere below jumps straight to the catch block, and whatever was already
            // configured stays as it is. Such failures include a missing column, an empty result
            // table, or a value that bool.Parse, decimal.Parse, float.Parse or DateTime.Parse
            // rejects.
            try
            {
                // The WaitCursor object covers every query and the whole grid setup. It is
                // disposed when this block ends, which is before the load-failure message at the
                // end of the try block is shown.
                using (new WaitCursor())
                {
                    // Defaults are set before the settings query. If the settings come back null,
                    // the separator stays a semicolon and editing stays off.
                    WMSCSVSplitChar = ";";
                    AllowEdit = false;
                    // Both lists are cleared first because Set can run again on the same control.
                    // Without this, shelves and statuses would be appended a second time.
                    Shelves.Clear();
                    statuses.Clear();
                    // The inner join attaches each shelf's warehouse notes. A shelf whose
                    // warehouse row is missing is therefore not returned and never reaches the
                    // Shelves list.
                    DataSet dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid");
                    // A new collection is created on every call, and gcItems is rebound to it
                    // further down. Lines from an earlier load are never mixed into the new one.
                    lines = new ObservableCollection<Item>();
                    // The three status choices use the string IDs 0, 1 and 2. This matches the
                    // string Status given to the invoice below, where an empty database status
                    // falls back to 0.
                    statuses.Add(new Model { ID = "0", Description = "Αρχικό Στάδιο" });
                    statuses.Add(new Model { ID = "1", Description = "Επεξεργασμένο" });
                    statuses.Add(new Model { ID = "2", Description = "Οριστικό" });

                    // The combo box keeps each Model's ID as its value and shows its Description
                    // as the caption.
                    cbStatus.ItemsSource = statuses;
                    cbStatus.ValueMember = "ID";
                    cbStatus.DisplayMember = "Description";

                    // Settings arrive as Name/Value1 pairs. Each lookup below takes the first row
                    // whose Name matches exactly, with case counting, so duplicate names resolve
                    // to whichever row the query returns first.
                    DataSet dsSettings = await request.FillMobileCombobox("Name,Value1", "mbdevgensettings");
                    // Departments are loaded between the settings query and the use of the
                    // settings. Nothing later in this method reads what it produces.
                    getDepartments();

                    // When the settings data set is null or has no tables, nothing is read from
                    // it. AllowEdit and the separator keep the defaults set above, and
                    // showQuantityB keeps its previous value.
                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {
                        // AllowEdit becomes true only when an AllowWMSInvoiceEdit row exists and
                        // its Value1 parses as true. bool.Parse ignores case and surrounding
                        // spaces, so "true" and " TRUE " both work. A missing row makes
                        // FirstOrDefault return null, which gives false. A value such as "1" or
                        // "yes" throws FormatException and ends in the catch block.
                        AllowEdit = !string.IsNullOrEmpty(
                                                        dsSettings.Tables[0].AsEnumerable()
                                                        .Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit")
                                                        .Select(r => r.Field<string>("Value1"))
                                                        .FirstOrDefault()
                                                        )
                                    && bool.Parse(
                                                    dsSettings.Tables[0].AsEnumerable()
                                                    .Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit")
                                                    .Select(r => r.Field<string>("Value1"))
                                                    .FirstOrDefault()
                                                  );

                        // The QuantityB row follows the same rule. If it is absent or empty,
                        // showQuantityB is false; otherwise the text must parse as a boolean, e.g.
                        // "False" gives false and "True" gives true.
                        showQuantityB = !string.IsNullOrEmpty(
                                                        dsSettings.Tables[0].AsEnumerable()
                                                        .Where(r => r.Field<string>("Name") == "QuantityB")
                                                        .Select(r => r.Field<string>("Value1"))
                                                        .FirstOrDefault()
                                                        )
                                    && bool.Parse(
                                                    dsSettings.Tables[0].AsEnumerable()
                                                    .Where(r => r.Field<string>("Name") == "QuantityB")
                                                    .Select(r => r.Field<string>("Value1"))
                                                    .FirstOrDefault()
                                                  );
                        // The separator is stored exactly as written in the WMSCSVSplitChar row,
                        // so "," or a longer string is kept unchanged. Only a missing or empty
                        // value falls back to the semicolon.
                        WMSCSVSplitChar = string.IsNullOrEmpty(
                                                                dsSettings.Tables[0].AsEnumerable()
                                                                .Where(r => r.Field<string>("Name") == "WMSCSVSplitChar")
                                                                .Select(r => r.Field<string>("Value1"))
                                                                .FirstOrDefault()
                                                                )
                                            ? ";"
                                            : dsSettings.Tables[0].AsEnumerable()
                                             .Where(r => r.Field<string>("Name") == "WMSCSVSplitChar")
                                             .Select(r => r.Field<string>("Value1"))
                                             .FirstOrDefault();
                    }


                    // dsShelves is not checked for null. If the shelf query returns nothing, the
                    // loop throws and the catch block runs before any document data is loaded.
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        // Shelf IDs are stored lowercased, so a GUID returned in uppercase appears
                        // in this list in lowercase form. The caption joins the shelf code and its
                        // warehouse notes, e.g. code A1 with notes Main gives A1(Main).
                        Shelves.Add(new Model { ID = (row["ID"].ToString()).ToLower(), Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")" });
                    }

                    // A non-empty ID means a stored document. An empty ID skips every query in
                    // this block, and isNew keeps whatever value it already had.
                    if (!string.IsNullOrEmpty(ID))
                    {
                        // isNew is cleared before the header query, so every later step that tests
                        // isNew treats this document as stored.
                        isNew = false;
                        // Besides wdoc.*, the header query adds several computed columns. The
                        // device caption is the mob code, a hyphen, the device description, a
                        // space and lastdevice. It also adds the document type as WDOTTYPEID and
                        // the customer and supplier codes and names under the aliases read into
                        // teCus and teSup further down.
                        dsWdoc = await request.FillMobileCombobox("wdoc.*,mob.code + '-' + mbdevice.Description + ' ' + wdoc.lastdevice as device,wdot.type as WDOTTYPEID,cus.CODE as ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ,cus.NAME as ΟΝΟΜΑ_ΠΕΛΑΤΗ,MBSupplier.CODE as ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ,MBSupplier.NAME as ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ", "wdoc " +
                                                                              "left join wdot on wdot.id=wdoc.wdotid " +
                                                                              "left join cus on cus.id = wdoc.cusid " +
                                                                              "left join MBSupplier on wdoc.MBSupplierID = MBSupplier.ID " +
                                                                              "left join mob on mob.DEVICEID=wdoc.LastDevice left join MBDEVICE on MBDEVICE.MOBID=MOB.ID " +
                                                                              "where wdoc.id=" + ID);

                        // Only the first result row is used. If the joins return no row, this line
                        // throws and the catch block runs. If they return several rows for one
                        // document, only the first is read.
                        dataRow = dsWdoc.Tables[0].Rows[0];
                        // The customer, supplier and BOID values are kept in fields. BOID matters
                        // later, because a non-empty BOID together with AllowEdit being false
                        // locks the line columns.
                        cusid = dataRow["CUSID"].ToString();
                        supplierID = dataRow["MBSupplierID"].ToString();
                        BOID = dataRow["BOID"].ToString();
                        // The lines result must contain two tables named WMSInvoiceLines and
                        // WDODQLines. The line-building loop below reads both by those names.
                        dsInvoiceLines = await request.GetWMSInvoiceLines(ID);

                        // The cancel button is enabled only when this document has a PDOCID, that
                        // is, when it was created from another document.
                        if (!string.IsNullOrEmpty(dataRow["PDOCID"].ToString()))
                            btnCancel.IsEnabled = true;
                        else
                            btnCancel.IsEnabled = false;


                        // Lists the non-deleted documents whose PDOCID points at this document's
                        // ID, that is, the documents created from it. The Greek aliases become the
                        // grid headers, and the raw ID columns are included so the loop below can
                        // hide them.
                        DataSet dsPDocTo = await request.FillMobileCombobox(" wdoc.ID," +
                                                                              "wdoc.WDOTID," +
                                                                              "wdot.CODE as 'Κωδικός Παραστατικού'," +
                                                                              "wdot.NOTES as 'Παραστατικό'," +
                                                                              "wdoc.CDATE AS 'Ημερομηνία Παραστατικού'," +
                                                                              "wdoc.CUSID," +
                                                                              "cus.CODE as 'Κωδικός Πελάτη'," +
                                                                              "cus.NAME as 'Όνομα Πελάτη'," +
                                                                              "wdoc.MBSupplierID," +
                                                                              "MBSupplier.CODE as 'Κωδικός Προμηθευτή'," +
                                                                              "MBSupplier.NAME as 'Όνομα Προμηθευτή'," +
                                                                              "wdoc.LastDevice as 'Ανοίχτηκε Από'," +
                                                                              "wdoc.SLMID," +
                                                                              "slm.CODE as 'Κωδικός Πωλητή'," +
                                                                              "slm.NAME as 'Όνομα Πωλητή'," +
                                                                              "wdoc.ADRID," +
                                                                              "adr.notes as 'Κατάστημα'," +
                                                                              "adr.ADDRESS as 'Διεύθυνση Καταστήματος'," +
                                                                              "wdoc.MBSupplierSiteID," +
                                                                              "MBSupplierSite.notes as 'Κατάστημα Προμηθευτή'," +
                                                                              "MBSupplierSite.ADDRESS as 'Διεύθυνση Καταστήματος Προμηθευτή'," +
                                                                              "wdoc.WARID," +
                                                                              "w.Code as 'Κωδικός Αποθήκης'," +
                                                                              "w.NOTES as 'Αποθήκη'," +
                                                                              "wdoc.WARID2," +
                                                                              "w2.Code as 'Κωδικός Αποθήκης 2'," +
                                                                              "w2.notes as 'Αποθήκη 2'," +
                                                                              "wdoc.MBShippingMethodID," +
                                                                              "MBShippingMethod.Code as 'Κωδικός Μεταφοράς'," +
                                                                              "MBShippingMethod.DESCRIPTION as 'Τρόπος Μεταφοράς'," +
                                                                              "wdoc.PAYID," +
                                                                              "pay.CODE as 'Κωδικός τρόπου Πληρωμής'," +
                                                                              "pay.NOTES as 'Τρόπος Πληρωμής'," +
                                                                              "wdoc.NOTES," +
                                                                              "wdoc.TOTALVALUE," +
                                                                              "wdoc.TOTALDISCOUNT," +
                                                                              "wdoc.MBDiscountPercentage," +
                                                                              "wdoc.WSERID," +
                                                                              "Wser.CODE," +
                                                                              "wdoc.WSERNUMBER," +
                                                                              "wdoc.DELETED," +
                                                                              "wdoc.BDATE," +
                                                                              "wdoc.SHIPMENTDATE," +
                                                                              "wdoc.SENT," +
                                                                              "wdoc.STATUS," +
                                                                              "wdoc.MOBID," +
                                                                              "wdoc.PDOCID," +
                                                                              "wdoc.DESCRIPTION," +
                                                                              "wdoc.COUNTNUM," +
                                                                              "wdoc.CreatedUsername as 'Δημιουργήθηκε Από',"+
                                                                              "wdoc.UpdatedUsername 'Επεξεργάστηκε Από'," +
                                                                              "wdoc.STRING0," +
                                                                              "wdoc.STRING1," +
                                                                              "wdoc.STRING2," +
                                                                              "wdoc.STRING3," +
                                                                              "wdoc.STRING4," +
                                                                              "wdoc.STRING5," +
                                                                              "wdoc.STRING6," +
                                                                              "wdoc.NUMBER0," +
                                                                              "wdoc.NUMBER1," +
                                                                              "wdoc.NUMBER2," +
                                                                              "wdoc.NUMBER3," +
                                                                              "wdoc.NUMBER4," +
                                                                              "wdoc.NUMBER5," +
                                                                              "wdoc.NUMBER6," +
                                                                              "wdoc.DATE0," +
                                                                              "wdoc.DATE1," +
                                                                              "wdoc.DATE2," +
                                                                              "wdoc.BOOL0," +
                                                                              "wdoc.BOOL1," +
                                                                              "wdoc.BOOL2," +
                                                                              "wdoc.BOOL3," +
                                                                              "wdoc.BOOL4," +
                                                                              "wdoc.BOOL5," +
                                                                              "wdoc.ISPRINT," +
                                                                              "wdoc.ISEMAIL," +
                                                                              "wdoc.BOID," +
                                                                              "wdoc.isCancelRules," +
                                                                              "wdoc.isInProgress," +
                                                                              "wdot.Type as WDOTTYPEID," +
                                                                              "wsed.PrintForm as PrintFormName", "wdoc " +
                                                                              "left join wdot on wdot.id = wdoc.wdotid " +
                                                                              "left join cus on cus.id = wdoc.cusid " +
                                                                              "left join adr on adr.id = wdoc.adrid " +
                                                                              "left join slm on slm.id = wdoc.slmid " +
                                                                              "left join war w on w.id = wdoc.warid " +
                                                                              "left join war w2 on w2.id = wdoc.warid2 " +
                                                                              "left join pay on pay.id = wdoc.payid " +
                                                                              "left join MBShippingMethod on MBShippingMethod.id = wdoc.MBShippingMethodID " +
                                                                              "left join wser on wser.id = wdoc.wSERID " +
                                                                              "left join wsed on wsed.wserid = wdoc.wSERID  and wsed.wdotid = wdoc.wdotid and wsed.active=1 " +
                                                                              "left join MBSupplier on wdoc.MBSupplierID = MBSupplier.ID " +
                                                                              "left join MBSupplierSite on wdoc.MBSupplierSiteID = MBSupplierSite.ID " +
                                                                              "where wdoc.deleted=0 and wdoc.pdocid=" + ID);

                        // Only the data set itself is checked for null. If it has no tables,
                        // reading Tables[0] throws and the catch block handles it.
                        if (dsPDocTo != null)
                        {
                            // The grid is bound straight to the DataTable, so its column headers
                            // come from the query's aliases and field names.
                            gcWDocTo.ItemsSource = dsPDocTo.Tables[0];
                            // Column widths are fitted first, and then the loop below hides the
                            // key columns and formats the dates.
                            grvWDodTo.BestFitColumns();
                            for (int i = 0; i < gcWDocTo.Columns.Count; i++)
                            {
                                // Any header that contains the uppercase text ID is hidden. This
                                // covers columns such as ID, WDOTID, CUSID, PDOCID, MOBID, BOID
                                // and MBSupplierSiteID. The check counts case, so a header with a
                                // lowercase "id" would stay visible.
                                if (gcWDocTo.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                    gcWDocTo.Columns[i].Visible = false;

                                // The field type is compared by its full type name, so only
                                // columns that the database returns as DateTime receive the format
                                // below.
                                string FieldType = gcWDocTo.Columns[i].FieldType.ToString();

                                // Date cells show day, month and year, followed by 24-hour time
                                // with seconds.
                                if (FieldType == "System.DateTime")
                                    gcWDocTo.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings()
                                    {
                                        DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                                    };
                            }
                        }

                        // The source document is queried only when PDOCID is set. When it is
                        // empty, this call leaves gcWDocFrom as it was.
                        if (!string.IsNullOrEmpty(dataRow["PDOCID"].ToString()))
                        {

                            // Uses the same columns and joins as the query above, but filters on
                            // wdoc.ID equal to this document's PDOCID. It therefore returns the
                            // single document this one was created from, provided that document is
                            // not marked deleted.
                            DataSet dsPDocFrom = await request.FillMobileCombobox(" wdoc.ID," +
                                                                                   "wdoc.WDOTID," +
                                                                                   "wdot.CODE as 'Κωδικός Παραστατικού'," +
                                                                                   "wdot.NOTES as 'Παραστατικό'," +
                                                                                   "wdoc.CDATE AS 'Ημερομηνία Παραστατικού'," +
                                                                                   "wdoc.CUSID," +
                                                                                   "cus.CODE as 'Κωδικός Πελάτη'," +
                                                                                   "cus.NAME as 'Όνομα Πελάτη'," +
                                                                                   "wdoc.MBSupplierID," +
                                                                                   "MBSupplier.CODE as 'Κωδικός Προμηθευτή'," +
                                                                                   "MBSupplier.NAME as 'Όνομα Προμηθευτή'," +
                                                                                   "wdoc.LastDevice as 'Ανοίχτηκε Από'," +
                                                                                   "wdoc.SLMID," +
                                                                                   "slm.CODE as 'Κωδικός Πωλητή'," +
                                                                                   "slm.NAME as 'Όνομα Πωλητή'," +
                                                                                   "wdoc.ADRID," +
                                                                                   "adr.notes as 'Κατάστημα'," +
                                                                                   "adr.ADDRESS as 'Διεύθυνση Καταστήματος'," +
                                                                                   "wdoc.MBSupplierSiteID," +
                                                                                   "MBSupplierSite.notes as 'Κατάστημα Προμηθευτή'," +
                                                                                   "MBSupplierSite.ADDRESS as 'Διεύθυνση Καταστήματος Προμηθευτή'," +
                                                                                   "wdoc.WARID," +
                                                                                   "w.Code as 'Κωδικός Αποθήκης'," +
                                                                                   "w.NOTES as 'Αποθήκη'," +
                                                                                   "wdoc.WARID2," +
                                                                                   "w2.Code as 'Κωδικός Αποθήκης 2'," +
                                                                                   "w2.notes as 'Αποθήκη 2'," +
                                                                                   "wdoc.MBShippingMethodID," +
                                                                                   "MBShippingMethod.Code as 'Κωδικός Μεταφοράς'," +
                                                                                   "MBShippingMethod.DESCRIPTION as 'Τρόπος Μεταφοράς'," +
                                                                                   "wdoc.PAYID," +
                                                                                   "pay.CODE as 'Κωδικός τρόπου Πληρωμής'," +
                                                                                   "pay.NOTES as 'Τρόπος Πληρωμής'," +
                                                                                   "wdoc.NOTES," +
                                                                                   "wdoc.TOTALVALUE," +
                                                                                   "wdoc.TOTALDISCOUNT," +
                                                                                   "wdoc.MBDiscountPercentage," +
                                                                                   "wdoc.WSERID," +
                                                                                   "Wser.CODE," +
                                                                                   "wdoc.WSERNUMBER," +
                                                                                   "wdoc.DELETED," +
                                                                                   "wdoc.BDATE," +
                                                                                   "wdoc.SHIPMENTDATE," +
                                                                                   "wdoc.SENT," +
                                                                                   "wdoc.STATUS," +
                                                                                   "wdoc.MOBID," +
                                                                                   "wdoc.PDOCID," +
                                                                                   "wdoc.DESCRIPTION," +
                                                                                   "wdoc.COUNTNUM," +
                                                                                   "wdoc.CreatedUsername as 'Δημιουργήθηκε Από'," +
                                                                                   "wdoc.UpdatedUsername 'Επεξεργάστηκε Από'," +
                                                                                   "wdoc.STRING0," +
                                                                                  "wdoc.STRING1," +
                                                                                  "wdoc.STRING2," +
                                                                                  "wdoc.STRING3," +
                                                                                  "wdoc.STRING4," +
                                                                                  "wdoc.STRING5," +
                                                                                  "wdoc.STRING6," +
                                                                                  "wdoc.NUMBER0," +
                                                                                  "wdoc.NUMBER1," +
                                                                                  "wdoc.NUMBER2," +
                                                                                  "wdoc.NUMBER3," +
                                                                                  "wdoc.NUMBER4," +
                                                                                  "wdoc.NUMBER5," +
                                                                                  "wdoc.NUMBER6," +
                                                                                  "wdoc.DATE0," +
                                                                                  "wdoc.DATE1," +
                                                                                  "wdoc.DATE2," +
                                                                                  "wdoc.BOOL0," +
                                                                                  "wdoc.BOOL1," +
                                                                                  "wdoc.BOOL2," +
                                                                                  "wdoc.BOOL3," +
                                                                                  "wdoc.BOOL4," +
                                                                                  "wdoc.BOOL5," +
                                                                                  "wdoc.ISPRINT," +
                                                                                  "wdoc.ISEMAIL," +
                                                                                  "wdoc.BOID," +
                                                                                  "wdoc.isCancelRules," +
                                                                                  "wdoc.isInProgress," +
                                                                                  "wdot.Type as WDOTTYPEID," +
                                                                                  "wsed.PrintForm as PrintFormName", "wdoc " +
                                                                                  "left join wdot on wdot.id = wdoc.wdotid " +
                                                                                  "left join cus on cus.id = wdoc.cusid " +
                                                                                  "left join adr on adr.id = wdoc.adrid " +
                                                                                  "left join slm on slm.id = wdoc.slmid " +
                                                                                  "left join war w on w.id = wdoc.warid " +
                                                                                  "left join war w2 on w2.id = wdoc.warid2 " +
                                                                                  "left join pay on pay.id = wdoc.payid " +
                                                                                  "left join MBShippingMethod on MBShippingMethod.id = wdoc.MBShippingMethodID " +
                                                                                  "left join wser on wser.id = wdoc.wSERID " +
                                                                                  "left join wsed on wsed.wserid = wdoc.wSERID  and wsed.wdotid = wdoc.wdotid and wsed.active=1 " +
                                                                                  "left join MBSupplier on wdoc.MBSupplierID = MBSupplier.ID " +
                                                                                  "left join MBSupplierSite on wdoc.MBSupplierSiteID = MBSupplierSite.ID " +
                                                                                  "where wdoc.deleted=0 and wdoc.ID=" + dataRow["PDOCID"].ToString());

                            // The source grid gets the same treatment as gcWDocTo: widths are
                            // fitted, headers containing ID are hidden, and DateTime columns
                            // receive the day-first display format.
                            if (dsPDocFrom != null)
                            {
                                gcWDocFrom.ItemsSource = dsPDocFrom.Tables[0];
                                grvWDodFrom.BestFitColumns();
                                for (int i = 0; i < gcWDocFrom.Columns.Count; i++)
                                {
                                    // This check counts case like the one for gcWDocTo, so it
                                    // hides the same key columns in the source grid.
                                    if (gcWDocFrom.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                        gcWDocFrom.Columns[i].Visible = false;

                                    string FieldType = gcWDocFrom.Columns[i].FieldType.ToString();

                                    if (FieldType == "System.DateTime")
                                        gcWDocFrom.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings()
                                        {
                                            DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                                        };
                                }
                            }
                        }

                    }

                    // Builds the in-memory invoice from the header row fetched above. Any header
                    // column named here that is missing from the result throws ArgumentException.
                    if (!isNew)
                    {
                        // Every value is read as text from dataRow and then converted. Booleans
                        // are false when empty and otherwise must parse as True or False. Decimals
                        // are 0 when empty and are parsed with the current culture. Date0 to Date2
                        // become month/day/two-digit-year strings, or null when empty. Status
                        // falls back to "0". Lines starts empty, because the loaded lines go into
                        // the separate lines collection.
                        invoice = new WMSInvoice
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
                            Number0 = string.IsNullOrEmpty(dataRow["Number0"].ToString()) ? 0M : decimal.Parse(dataRow["Number0"].ToString()),
                            Number1 = string.IsNullOrEmpty(dataRow["Number1"].ToString()) ? 0M : decimal.Parse(dataRow["Number1"].ToString()),
                            Number2 = string.IsNullOrEmpty(dataRow["Number2"].ToString()) ? 0M : decimal.Parse(dataRow["Number2"].ToString()),
                            Number3 = string.IsNullOrEmpty(dataRow["Number3"].ToString()) ? 0M : decimal.Parse(dataRow["Number3"].ToString()),
                            Number4 = string.IsNullOrEmpty(dataRow["Number4"].ToString()) ? 0M : decimal.Parse(dataRow["Number4"].ToString()),
                            Number5 = string.IsNullOrEmpty(dataRow["Number5"].ToString()) ? 0M : decimal.Parse(dataRow["Number5"].ToString()),
                            Number6 = string.IsNullOrEmpty(dataRow["Number6"].ToString()) ? 0M : decimal.Parse(dataRow["Number6"].ToString()),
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
                            Discount = string.IsNullOrEmpty(dataRow["TOTALDISCOUNT"].ToString()) ? 0M : decimal.Parse(dataRow["TOTALDISCOUNT"].ToString()),
                            DiscountPercentage = string.IsNullOrEmpty(dataRow["MBDiscountPercentage"].ToString()) ? 0M : decimal.Parse(dataRow["MBDiscountPercentage"].ToString()),
                            TotalValue = string.IsNullOrEmpty(dataRow["TOTALVALUE"].ToString()) ? 0M : decimal.Parse(dataRow["TOTALVALUE"].ToString()),
                            IsEpikairopoiimeno = !string.IsNullOrEmpty(dataRow["IsEpikairopoiimeno"].ToString()) && bool.Parse(dataRow["IsEpikairopoiimeno"].ToString()),
                            isCancelRules = !string.IsNullOrEmpty(dataRow["isCancelRules"].ToString()) && bool.Parse(dataRow["isCancelRules"].ToString()),
                            isInProgress = !string.IsNullOrEmpty(dataRow["isInProgress"].ToString()) && bool.Parse(dataRow["isInProgress"].ToString()),
                            isSystem = !string.IsNullOrEmpty(dataRow["isSystem"].ToString()) && bool.Parse(dataRow["isSystem"].ToString()),
                            LastDevice = dataRow["device"].ToString(),
                            BOCODE = dataRow["BOCODE"].ToString(),
                            CreatedUsername = dataRow["CreatedUsername"].ToString(),
                            UpdatedUsername = dataRow["UpdatedUsername"].ToString(),
                            Lines = new ObservableCollection<Item>()
                        };

                        // The document type decides which extra list is loaded. Type 0 loads
                        // customer sites, type 4 loads supplier sites, and every type loads the
                        // invoice types. Trim removes any padding from the column, so "0 " still
                        // matches type 0.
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

                        // The document type is fixed once the document exists and can no longer be
                        // changed from the combo box.
                        cbDot.IsReadOnly = true;

                        // Code and name are joined with a single space. When the document has no
                        // customer or no supplier, the left join returns empty values and the box
                        // shows just that space.
                        teCus.Text = dataRow["ΚΩΔΙΚΟΣ_ΠΕΛΑΤΗ"].ToString() + " " + dataRow["ΟΝΟΜΑ_ΠΕΛΑΤΗ"].ToString();
                        teSup.Text = dataRow["ΚΩΔΙΚΟΣ_ΠΡΟΜΗΘΕΥΤΗ"].ToString() + " " + dataRow["ΟΝΟΜΑ_ΠΡΟΜΗΘΕΥΤΗ"].ToString();

                        // A system document loses the delete, save and update buttons even when
                        // AllowEdit is on. Its grid columns are locked separately further down,
                        // after the default edit rights are set.
                        if (invoice.isSystem)
                        {
                            btnDelete.IsEnabled = false;
                            btnSave.IsEnabled = false;
                            btnEpikairopoisi.IsEnabled = false;
                        }

                    }
                    else
                    {
                        // A new document gets a fresh GUID as its ID, status 0, and every listed
                        // flag set to false. The creator name is read from
                        // parentWindow.currentUser, so parentWindow must be set before Set runs.
                        invoice = new WMSInvoice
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

                        // The total, discount and discount-percentage boxes start at zero, because
                        // a new document has no lines to sum yet.
                        teTotal.Text = "0";
                        teDisc.Text = "0";
                        teDiscPer.Text = "0";
                        // Only the invoice types are loaded for a new document. The customer and
                        // supplier site lists are loaded only on the stored-document path.
                        getInvoiceTypes();
                    }


                    // In this method, dsInvoiceLines is assigned only on the stored-document path.
                    // A null value skips line loading and TotalChanged. For a stored document, it
                    // also triggers the error message after the using block.
                    if (dsInvoiceLines != null)
                    {
                        // Each row of WMSInvoiceLines becomes one Item, in the order the rows are
                        // returned.
                        foreach (DataRow row in dsInvoiceLines.Tables["WMSInvoiceLines"].Rows)
                        {
                            // Quality rows are matched to a line by comparing WDODID with the
                            // line's ID as strings, so both must print the same way. Each line
                            // scans the whole WDODQLines table, e.g. 50 lines and 200 quality rows
                            // give 10,000 comparisons.
                            var qlines = dsInvoiceLines.Tables["WDODQLines"].AsEnumerable().Where(x => x["WDODID"].ToString() == row["ID"].ToString()).ToList();

                            // A line with no matching quality rows still gets an empty list, never
                            // null.
                            List<QualityInvoiceLine> qInvoiceLines = new List<QualityInvoiceLine>();

                            foreach (var qline in qlines)
                            {
                                // Each quality row records the ID of the line it belongs to, taken
                                // from the outer row rather than from the quality row itself.
                                qInvoiceLines.Add(new QualityInvoiceLine
                                {
                                    ID = qline["ID"].ToString(),
                                    InvoiceLineID = row["ID"].ToString(),
                                    PPEDID = qline["PPEDID"].ToString(),
                                    Value = qline["Value"].ToString()
                                });
                            }

                            // Text fields become an empty string, and numbers become 0, when their
                            // column is empty. Floats are parsed with the current culture. ID is
                            // copied into PickingWDODID as well. PreviousQuantity and
                            // PreviousQuantityB repeat the quantities as loaded. Difference is
                            // quantity minus picked items, e.g. ΠΟΣΟΤΗΤΑ 10 and PITEMS 7 give 3.
                            // CDATE is split into a short date string and a long time string in
                            // the current culture.
                            lines.Add(new Item
                            {
                                ID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                PickingWDODID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                PARENTDODID = string.IsNullOrEmpty(row["ParentDODID"].ToString()) ? "" : row["ParentDODID"].ToString(),
                                WSTOID = string.IsNullOrEmpty(row["WSTOID"].ToString()) ? "" : row["WSTOID"].ToString(),
                                WSTOID2 = string.IsNullOrEmpty(row["WSTOID2"].ToString()) ? "" : row["WSTOID2"].ToString(),
                                Balance = string.IsNullOrEmpty(row["Balance"].ToString()) ? 0F : float.Parse(row["Balance"].ToString()),
                                myItem = new MyItem
                                {
                                    ID = string.IsNullOrEmpty(row["ID_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ID_ΕΙΔΟΥΣ"].ToString()
                                },
                                myShelf = new MyShelf
                                {
                                    ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ"].ToString(),
                                    Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString(),
                                },
                                myShelf2 = new MyShelf
                                {
                                    ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ2"].ToString(),
                                    Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString(),
                                },
                                Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString(),
                                Description = string.IsNullOrEmpty(row["ΕΙΔΟΣ"].ToString()) ? "" : row["ΕΙΔΟΣ"].ToString(),
                                Price = string.IsNullOrEmpty(row["ΤΙΜΗ"].ToString()) ? 0F : float.Parse(row["ΤΙΜΗ"].ToString()),
                                Discount = string.IsNullOrEmpty(row["ΕΚΠΤΩΣΗ"].ToString()) ? 0F : float.Parse(row["ΕΚΠΤΩΣΗ"].ToString()),
                                DiscountA = string.IsNullOrEmpty(row["ΕΚΠΤΩΣΗ_Α"].ToString()) ? 0F : float.Parse(row["ΕΚΠΤΩΣΗ_Α"].ToString()),
                                Quantity = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0F : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString()),
                                QuantityB = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0F : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString()),
                                PQuantity = string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0F : float.Parse(row["PITEMS"].ToString()),
                                PQuantityB = string.IsNullOrEmpty(row["PITEMSB"].ToString()) ? 0F : float.Parse(row["PITEMSB"].ToString()),
                                PreviousQuantity = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0F : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString()),
                                PreviousQuantityB = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0F : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString()),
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
                                Difference = (string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0F : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString())) - (string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0F : float.Parse(row["PITEMS"].ToString())),
                                ItemNature = string.IsNullOrEmpty(row["ItemNature"].ToString()) ? "" : row["ItemNature"].ToString(),
                                SetItemID = string.IsNullOrEmpty(row["SetID"].ToString()) ? "" : row["SetID"].ToString(),
                                SetCode = string.IsNullOrEmpty(row["SetCode"].ToString()) ? "" : row["SetCode"].ToString(),
                                SetNotes = string.IsNullOrEmpty(row["SetNotes"].ToString()) ? "" : row["SetNotes"].ToString(),
                                ISREJECTED = !string.IsNullOrEmpty(row["isRejected"].ToString()) && bool.Parse(row["isRejected"].ToString()),
                                QualityCheckLines = qInvoiceLines
                            });
                        }
                        // The totals are recalculated once, after all lines have been added.
                        TotalChanged();
                    }

                    // The grid is rebound to the new collection before the columns are configured
                    // by field name below.
                    gcItems.ItemsSource = lines;
                    // Keys, tracking flags, parent links and Difference are hidden. Difference is
                    // also removed from the column chooser, so the user cannot bring it back.
                    gcItems.Columns["ID"].Visible = false;
                    gcItems.Columns["LotID"].Visible = false;
                    gcItems.Columns["SNID"].Visible = false;
                    gcItems.Columns["SetItemID"].Visible = false;
                    gcItems.Columns["isLotTracking"].Visible = false;
                    gcItems.Columns["PPEHID"].Visible = false;
                    gcItems.Columns["isSNTracking"].Visible = false;
                    gcItems.Columns["PickingWDODID"].Visible = false;
                    gcItems.Columns["PARENTDODID"].Visible = false;
                    gcItems.Columns["Difference"].Visible = false;
                    gcItems.Columns["Difference"].ShowInColumnChooser = false;

                    // The columns get Greek captions. Each column's value still comes from its
                    // Item field name, whatever the caption says.
                    gcItems.Columns["Code"].Header = "Κωδικός Είδους";
                    gcItems.Columns["Description"].Header = "Περιγραφή Είδους";
                    // SetCode is placed just left of SetNotes by taking SetNotes' index minus one,
                    // e.g. SetNotes at 8 puts SetCode at 7.
                    gcItems.Columns["SetCode"].VisibleIndex = gcItems.Columns["SetNotes"].VisibleIndex - 1;
                    gcItems.Columns["SetNotes"].Header = "Περιγραφή Σετ";
                    gcItems.Columns["Balance"].Header = "Υπόλοιπο Είδους";
                    gcItems.Columns["PQuantity"].Header = "Συλλεγμένη Ποσότητα";
                    gcItems.Columns["PQuantityB"].Header = "Συλλεγμένη Ποσότητα Β";
                    gcItems.Columns["Price"].Header = "Τιμή";
                    gcItems.Columns["Discount"].Header = "Έκπτωση";
                    gcItems.Columns["DiscountA"].Header = "Έκπτωση Είδους";
                    gcItems.Columns["ItemNature"].Header = "Φύση Είδους";

                    gcItems.Columns["Quantity"].Header = "Ποσότητα";
                    gcItems.Columns["QuantityB"].Header = "Ποσότητα B";
                    gcItems.Columns["Date"].Header = "Ημέρα";
                    gcItems.Columns["Time"].Header = "Ώρα";
                    // The previous quantities stay hidden. They hold the values loaded from the
                    // database, alongside the editable Quantity and QuantityB.
                    gcItems.Columns["PreviousQuantity"].Visible = false;
                    gcItems.Columns["PreviousQuantityB"].Visible = false;
                    gcItems.Columns["Company"].Header = "Σχόλια";
                    gcItems.Columns["CompanyItem"].Header = "Σχόλια 2";
                    gcItems.Columns["Active"].Header = "Ενεργός Κωδικός";
                    gcItems.Columns["ISREJECTED"].Header = "Απορρίφθηκε";
                    gcItems.Columns["WSTOID"].Visible = false;
                    gcItems.Columns["WSTOID2"].Visible = false;
                    // The object columns for the item and both shelves are hidden. Their nested
                    // paths myShelf.ID and myShelf2.ID stay visible as the two shelf columns.
                    gcItems.Columns["myItem"].Visible = false;
                    gcItems.Columns["myShelf"].Visible = false;
                    gcItems.Columns["myShelf2"].Visible = false;
                    gcItems.Columns["myShelf.ID"].Header = "Ράφι";
                    gcItems.Columns["myShelf2.ID"].Header = "Ράφι 2";
                    // The information and print columns are fixed at indexes 1 and 2. LotCode and
                    // SNCode both request index 11.
                    gcItems.Columns["Πληροφορίες"].VisibleIndex = 1;
                    gcItems.Columns["Εκτύπωση"].VisibleIndex = 2;
                    // The first shelf goes right after Description and the second right after the
                    // first. The second position is read from the first, so these two lines must
                    // stay in this order.
                    gcItems.Columns["myShelf.ID"].VisibleIndex = gcItems.Columns["Description"].VisibleIndex + 1;
                    gcItems.Columns["myShelf2.ID"].VisibleIndex = gcItems.Columns["myShelf.ID"].VisibleIndex + 1;
                    gcItems.Columns["LotCode"].VisibleIndex = 11;
                    gcItems.Columns["SNCode"].VisibleIndex = 11;

                    // These are the default edit rights. The blocks below only take rights away,
                    // so they must stay after this list for their locks to apply.
                    gcItems.Columns["Code"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["Description"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    // The rejection flag, active flag, date, time and the picking and parent links
                    // can never be edited from the grid.
                    gcItems.Columns["ISREJECTED"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Price"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["Discount"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["QuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["PQuantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["PQuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["Company"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["CompanyItem"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                    gcItems.Columns["Active"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Date"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["Time"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["PickingWDODID"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    gcItems.Columns["PARENTDODID"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;

                    // Two cell rules on Balance cover every value between them. Values above 0 are
                    // shown green, and 0 or below are shown red, e.g. 2.5 is green while 0 and -1
                    // are red.
                    var profitFormatCondition = new FormatCondition()
                    {
                        ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Greater,
                        ApplyToRow = false,
                        Value1 = 0,
                        FieldName = "Balance",
                        PredefinedFormatName = "GreenFillWithDarkGreenText"
                    };

                    var profitFormatCondition2 = new FormatCondition()
                    {
                        ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.LessOrEqual,
                        ApplyToRow = false,
                        Value1 = 0,
                        FieldName = "Balance",
                        PredefinedFormatName = "LightRedFillWithDarkRedText"
                    };

                    // The rules are added to the row view grvRows and apply to the Balance cell
                    // only, not the whole row.
                    grvRows.FormatConditions.Add(profitFormatCondition);
                    grvRows.FormatConditions.Add(profitFormatCondition2);


                    // Users whose type Description is exactly "User" lose the price, discount,
                    // active, date and time columns and the totals group. Every other user type
                    // keeps them.
                    if (parentWindow.currentUser.usertype.Description == "User")
                    {
                        gcItems.Columns["Price"].Visible = false;
                        gcItems.Columns["Discount"].Visible = false;
                        gcItems.Columns["DiscountA"].Visible = false;
                        gcItems.Columns["Active"].Visible = false;
                        gcItems.Columns["Date"].Visible = false;
                        gcItems.Columns["Time"].Visible = false;
                        gcTotal.Visibility = Visibility.Collapsed;
                    }

                    // A document with a BOID is locked unless AllowEdit is on. Quantities, code,
                    // description, price, discount and the second comment become read-only, and
                    // the new-item and btSearchCusSup buttons are disabled.
                    if (!string.IsNullOrEmpty(BOID) && !AllowEdit)
                    {
                        gcItems.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["QuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["Code"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["Description"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["Price"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["Discount"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["CompanyItem"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        btNewItem.IsEnabled = false;
                        btSearchCusSup.IsEnabled = false;
                    }

                    // A system document gets the same column and button locks whatever AllowEdit
                    // says.
                    if (invoice.isSystem)
                    {
                        gcItems.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["QuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["Code"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["Description"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["Price"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["Discount"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        gcItems.Columns["CompanyItem"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                        btNewItem.IsEnabled = false;
                        btSearchCusSup.IsEnabled = false;
                    }

                    // A stored document without the edit setting becomes view-only. Delete, save,
                    // update, new-item and CSV import are disabled, and the row view stops all
                    // editing, which overrides the per-column rights above. New documents are
                    // never locked here.
                    if (!isNew && !AllowEdit)
                    {
                        btnDelete.IsEnabled = false;
                        btnSave.IsEnabled = false;
                        btnEpikairopoisi.IsEnabled = false;
                        btNewItem.IsEnabled = false;
                        btImportCsv.IsEnabled = false;
                        grvRows.AllowEditing = false;
                    }

                    // Column widths are fitted again after all visibility and header changes are
                    // done.
                    grvRows.BestFitColumns();


                    // The application settings turn off optional modules. Without quality checks,
                    // the quality column becomes read-only, leaves the column chooser, and its
                    // toolbar button is disabled.
                    if (!Properties.Settings.Default.QualityCheckModule)
                    {
                        gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].ReadOnly = true;
                        gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].ShowInColumnChooser = false;
                        bbQualityCheck.IsEnabled = false;
                    }

                    // Without the lots module, both lot columns become read-only and leave the
                    // chooser. LotID was already hidden above, while LotCode keeps the position it
                    // was given.
                    if (!Properties.Settings.Default.LotsModule)
                    {
                        gcItems.Columns["LotCode"].ReadOnly = true;
                        gcItems.Columns["LotID"].ReadOnly = true;
                        gcItems.Columns["LotID"].ShowInColumnChooser = false;
                        gcItems.Columns["LotCode"].ShowInColumnChooser = false;
                    }


                    // Serial numbers follow the same rule as lots. Without the module, SNCode and
                    // SNID become read-only and leave the column chooser.
                    if (!Properties.Settings.Default.SerialNumberModule)
                    {
                        gcItems.Columns["SNCode"].ReadOnly = true;
                        gcItems.Columns["SNID"].ReadOnly = true;
                        gcItems.Columns["SNID"].ShowInColumnChooser = false;
                        gcItems.Columns["SNCode"].ShowInColumnChooser = false;
                    }
                }


                // Shown once the using block has ended. A stored document whose lines came back
                // null gets this message, while the header fields and document grids loaded above
                // stay in place.
                if (dsInvoiceLines == null && !isNew)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // The error is logged under the name InitializeDetailsBrowser with the full
                // exception text and its message. Only the message is then shown to the user.
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
