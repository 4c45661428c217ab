/*
 * Maintains WMS2BO rows, each holding a WDOT id, a picking WDOT id, a rule expression, a
 * header-or-lines choice, notes and an active flag. Set loads these rows and the WDOT list, then
 * binds the grid and three combo-box columns, the two WDOT combos sharing one collection. The ids
 * on the rows and on the WDOT list are both lower-cased, so the combos compare them as text in one
 * case. Saving rebuilds all rows into a fresh DataSet for SaveWMS2BO and reloads on a result of 1;
 * the info button only shows fixed help text on rule syntax.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using Model = AlnoRexWMS.Entities.Model;
using Settings = AlnoRexWMS.Settings;

namespace AlnoRexWMS.Views
{
/// <summary>
/// Interaction logic for WMS2BO.xaml
/// </summary>
public partial class WMS2BO : UserControl
{
    RestRequests request;
    DataSet dsWMS2BO;
    public class WMS2BOModel
    {
        public string ID { get; set; }
        public string WDOTID { get; set; }
        public string WMSRULE { get; set; }
        public string PICKINGWDOTID { get; set; }
        public string HEADER_LINES { get; set; }
        public string NOTES { get; set; }
        public bool ACTIVE { get; set; }
    }
    ObservableCollection<WMS2BOModel> WMS2BOList;
    ObservableCollection<Model> WDots;
    ObservableCollection<Model> Header_Lines;
    DataSet dsBODot;
    DataSet dsWDot;
    public WMS2BO()
    {
        InitializeComponent();
        // The control is its own DataContext, so XAML bindings resolve against its members.
        this.DataContext = this;
        Set();
    }

    public async void Set()
    {
        try
        {
            // sets initial values for use
            request = new RestRequests();
            dsWMS2BO = new DataSet();
            dsBODot = new DataSet();
            dsWDot = new DataSet();
            var wms2boList = new ObservableCollection<WMS2BOModel>();
            WDots = new ObservableCollection<Model>();
            Header_Lines = new ObservableCollection<Model>();
            // Read from the connection settings; it must parse as an int, or Set jumps to the
            // catch before anything loads.
            int backOfficeType = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

            // loads the data needed
            using (new WaitCursor())
            {
                dsWMS2BO = await request.FillMobileCombobox("*", "WMS2BO");
                foreach (DataRow row in dsWMS2BO.Tables[0].Rows)
                {
                    // WDOTID and PICKINGWDOTID are lower-cased to match the lower-cased IDs in
                    // WDots; ACTIVE must parse with bool.Parse or the whole load stops.
                    wms2boList.Add(new WMS2BOModel()
                    {
                        ID = row["ID"].ToString(),
                        PICKINGWDOTID = row["PICKINGWDOTID"].ToString().ToLower(),
                        WDOTID = row["WDOTID"].ToString().ToLower(),
                        WMSRULE = row["WMSRULE"].ToString(),
                        NOTES = row["NOTES"].ToString(),
                        ACTIVE = bool.Parse(row["ACTIVE"].ToString()),
                        HEADER_LINES = row["HEADER_LINES"].ToString(),
                    });
                }
                // ORDER BY rides on the table argument, so the list comes sorted by CODE.
                // Description is built by the query, e.g. CODE "A1" and NOTES "Sales" give "A1 -
                // Sales"; it is read back as "Description", which DataTable column lookup matches
                // without regard to case.
                dsWDot = await request.FillMobileCombobox("ID,CODE+' - '+ NOTES AS DESCRIPTION", "WDOT ORDER BY CODE");
                foreach (DataRow row in dsWDot.Tables[0].Rows)
                    WDots.Add(new Model() { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });

                // HEADER_LINES holds "1" or "2"; these two fixed entries are the combo's only
                // choices.
                Header_Lines.Add(new Model() { ID = "1", Description = "Header" });
                Header_Lines.Add(new Model() { ID = "2", Description = "Γραμμές" });
                cbHeader_Lines.ItemsSource = Header_Lines;
                cbHeader_Lines.DisplayMember = "Description";
                cbHeader_Lines.ValueMember = "ID";

                // Both WDOT combos point at the same WDots instance, so one list serves both
                // columns.
                cbPickingWDot.ItemsSource = WDots;
                cbPickingWDot.DisplayMember = "Description";
                cbPickingWDot.ValueMember = "ID";
                cbWDot.ItemsSource = WDots;
                cbWDot.DisplayMember = "Description";
                cbWDot.ValueMember = "ID";
                // The grid gets the new list last, after all three combos are set up.
                WMS2BOList = wms2boList;
                gcWMS2BO.ItemsSource = WMS2BOList;
            }
        }
        catch (Exception ex)
        {
            SetError.NewError("InitializeWMS2BO", ex?.ToString() ?? "", ex.Message);
            DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
    private void RefreshButton_Click(object sender, RoutedEventArgs e)
    {
        Set();
    }
    private async void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("WDOTID");
            dt.Columns.Add("PICKINGWDOTID");
            dt.Columns.Add("HEADER_LINES");
            dt.Columns.Add("WMSRULE");
            dt.Columns.Add("NOTES");
            dt.Columns.Add("ACTIVE");
            // WMS2BOList is the bound collection, so grid edits and added rows are saved, with the
            // WDOT ids in the lower case they were loaded in.
            foreach (WMS2BOModel item in WMS2BOList)
            {
                var dtr = dt.NewRow();
                // Empty text is written as null rather than as an empty string, for every text
                // column here.
                dtr["ID"] = string.IsNullOrEmpty(item.ID) ? null : item.ID;
                dtr["WDOTID"] = string.IsNullOrEmpty(item.WDOTID) ? null : item.WDOTID;
                dtr["PICKINGWDOTID"] = string.IsNullOrEmpty(item.PICKINGWDOTID) ? null : item.PICKINGWDOTID;
                dtr["HEADER_LINES"] = string.IsNullOrEmpty(item.HEADER_LINES) ? null : item.HEADER_LINES;
                dtr["WMSRULE"] = string.IsNullOrEmpty(item.WMSRULE) ? null : item.WMSRULE;
                dtr["NOTES"] = string.IsNullOrEmpty(item.NOTES) ? null : item.NOTES;
                // bool.ToString never returns an empty string, so ACTIVE is always the item's own
                // flag.
                dtr["ACTIVE"] = string.IsNullOrEmpty(item.ACTIVE.ToString()) ? false : item.ACTIVE;
                dt.Rows.Add(dtr);
            }
            ds.Tables.Add(dt);

            // Only exactly 1 counts as saved and triggers a reload; any other value shows the
            // failure box and keeps the edits on screen.
            var result = await request.SaveWMS2BO(ds);
            if (result == 1)
            {
                DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                Set();
            }
            else
                DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        catch (Exception ex)
        {
            // Save failures go to the console and a message box, not to SetError.
            Console.WriteLine(ex);
            DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
    private void InfoButton_Click(object sender, RoutedEventArgs e)
    {
        // Fixed help text listing the allowed operators and the @-prefixed header and line
        // variable names for WMSRULE; nothing here checks a rule a user enters.
        var message = "Επιτρεπτοί τελεστές: > , < , = , <> , ( , ) , + , - , * , / , and , or  " + Environment.NewLine + Environment.NewLine
            + "Ο κάθε τελεστής και η κάθε μεταβλητή στον κανόνα πρέπει να έχουν αυστηρά ένα κενό μεταξύ τους. Οι επιτρεπτές μεταβλητές οι οποίες θα γραφονται στον κανόνα με το σύμβολο @ από μπροστά είναι οι εξής:" + Environment.NewLine + Environment.NewLine
            + "Μεταβλητές Header:" + Environment.NewLine
            + "ID, Type, TypeDescription, Device, Payment, ShippingMethodID, CustomerID, AddressID, SupplierID, SupAddressID, Date, ExecutionDate, Time, SellerID, SerID, SerNumber, isMail, isPrint, Notes, TotalValue, Discount, DiscountPercentage, Email1, Email2, Lines, Description, Source, FirstInvoiceID, CounterID, WarehouseID, DeliveryWarehouseID, CountNum, Status, String0, String1, String2, String3, String4, String5, String6, Number0, Number1, Number2, Number3, Number4, Number5, Number6, Date0, Date1, Date2, bool0, bool1, bool2, bool3, bool4, bool5, BOCODE, myCustomer, mySupplier, myWarehouse, deliveryWarehouse, myUser" + Environment.NewLine + Environment.NewLine
            + "Μεταβλητές Γραμμών:" + Environment.NewLine
            + "ID, myWMSInvoice, myItem, Quantity, QuantityB, PQuantity, PQuantityB, PreviousQuantity, PreviousQuantityB, myShelf, myShelf2, BRCID, WSTOID, WSTOID2, ShelfID, ItemID";
        DXMessageBox.Show(message, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Asterisk);
    }
}
}
