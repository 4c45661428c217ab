/*
 * Loads and saves picking-related settings for this user control. Set fetches lookup lists and
 * stored settings through RestRequests.FillMobileCombobox. It turns each result row into an
 * observable collection, binds these to combo boxes and two grids, and fills the editors from
 * named setting rows. SaveButton_Click goes the other way: it builds three DataTables (name/value
 * settings, shipping–payment links with their courier rules, and dot–picking links) and sends each
 * through its own save call. It reports success only when all three calls return 1, then reloads
 * through Set. The constructor, the refresh button and every save attempt all end in Set, which
 * replaces every bound collection.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for PickingSettings.xaml
    /// </summary>
    public partial class PickingSettings : UserControl
    {
        /// <summary>
        /// Owner window for the print preview dialogs opened by the two export handlers.
        /// </summary>
        MainWindow parentWindow;
        /// <summary>
        /// Created at the start of Set, before its first await, so it already exists by the time
        /// the constructor returns. SaveButton_Click reuses it.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Backing list for the first grid. Each entry is one LinkShippingPayment row plus its
        /// courier rules, split into default and disallowed service IDs.
        /// </summary>
        public ObservableCollection<ModelShippingPayment> LinkShippingPayments { get; set; }
        /// <summary>
        /// All active Dot rows. Used as the choices for both invoice-type multi-select combos.
        /// </summary>
        public ObservableCollection<Entities.Model> Dots { get; set; }
        /// <summary>
        /// Active Dot rows with type 0. They are filled by Set.
        /// </summary>
        public ObservableCollection<Entities.Model> ComDots { get; set; }
        /// <summary>
        /// Active Dot rows with type 2. These are shared by the picking dot combo and the
        /// inner-transfer combo.
        /// </summary>
        public ObservableCollection<Entities.Model> ItemDots { get; set; }
        /// <summary>
        /// Lookup lists for the first grid's columns. Set fills them from MBShippingMethod, Pay and
        /// MBCourierServices, and they are exposed publicly because DataContext is this control.
        /// </summary>
        public ObservableCollection<Entities.Model> ShippingMethods { get; set; }
        public ObservableCollection<Entities.Model> Payments { get; set; }
        public ObservableCollection<Entities.Model> CourierServices { get; set; }
        /// <summary>
        /// Raw results of the last load. Set overwrites them and reads only Tables[0] of each.
        /// </summary>
        System.Data.DataSet dsItemDot;
        System.Data.DataSet dsDot;
        System.Data.DataSet dsComDot;
        System.Data.DataSet dsSettings;
      
        System.Data.DataSet dsLinkShippingPayment;
        System.Data.DataSet dsPayments;
        System.Data.DataSet dsCourierServices;
        System.Data.DataSet dsShippingMethods;
        /// <summary>
        /// Backing list for the second grid, mapping a picked document type to the type it is
        /// converted into.
        /// </summary>
        public ObservableCollection<ModelDotPicking> LinkDotPickingDots { get; set; }

        System.Data.DataSet dsLinkDotPicking;
        /// <summary>
        /// The control expects the hosting MainWindow, which is kept only as the print preview
        /// owner.
        /// </summary>
        public PickingSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            // DataContext is set before InitializeComponent, so bindings declared in XAML resolve
            // against this instance as soon as they are created.
            DataContext = this;
            InitializeComponent();
            // Set runs synchronously up to its first await and then returns. The constructor
            // finishes while the data is still loading.
            Set();
        }

        /// <summary>
        /// Declared async void, so callers cannot await it and exceptions never reach them.
        /// Everything is caught and reported inside. Each call rebuilds every collection, so a
        /// reload discards unsaved grid edits.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();

                ItemDots = new ObservableCollection<Entities.Model>();
                Dots = new ObservableCollection<Entities.Model>();
                ComDots = new ObservableCollection<Entities.Model>();

                // The wait cursor covers every request below and is disposed when the block exits,
                // including when an exception jumps to the catch.
                using (new WaitCursor())
                {
                    // The first argument is a column list whose Description is CODE and NOTES
                    // joined by " - ". The second is the table with an optional where clause. The
                    // three calls differ only in the Dot type filter: 2, any, and 0.
                    dsItemDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=2");
                    dsDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1");
                    dsComDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=0");

                    // Every row becomes a Model with string ID and Description. The combos and
                    // grid columns use these two fields as value and display.
                    foreach (System.Data.DataRow row in dsItemDot.Tables[0].Rows)
                    {
                        ItemDots.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }
                    foreach (System.Data.DataRow row in dsDot.Tables[0].Rows)
                    {
                        Dots.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    foreach (System.Data.DataRow row in dsComDot.Tables[0].Rows)
                    {
                        ComDots.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }




                    // The combo selection value is the Model ID, which is what gets stored under
                    // the matching setting name on save.
                    cbPickingDot.ItemsSource = ItemDots;
                    cbPickingDot.DisplayMember = "Description";
                    cbPickingDot.ValueMember = "ID";

                    cbSendInnerTransferFromPickingDot.ItemsSource = ItemDots;
                    cbSendInnerTransferFromPickingDot.DisplayMember = "Description";
                    cbSendInnerTransferFromPickingDot.ValueMember = "ID";

                    // Both invoice combos offer the full Dots list. Their selections are saved as
                    // comma-joined ID lists.
                    cbPickingComInvoices.ItemsSource = Dots;
                    cbPickingComInvoices.DisplayMember = "Description";
                    cbPickingComInvoices.ValueMember = "ID";

                    cbPickingItemInvoices.ItemsSource = Dots;
                    cbPickingItemInvoices.DisplayMember = "Description";
                    cbPickingItemInvoices.ValueMember = "ID";


                    // Stored settings are Name/Value1 string pairs. The names read below match
                    // exactly the names written by SaveButton_Click.
                    dsSettings = await request.FillMobileCombobox("Name,Value1", "MBDevGenSettings");

                    // Takes Value1 of the first row whose Name matches. A missing row or an empty
                    // value yields null, which clears the combo. Otherwise the ID string selects
                    // the matching item.
                    cbPickingDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PickingDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PickingDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbSendInnerTransferFromPickingDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SendInnerTransferFromPickingDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SendInnerTransferFromPickingDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // Multi-value settings are stored comma-separated. For example, "5,12" is
                    // split into {"5","12"}, which selects those two Dots in the combo. This
                    // mirrors the join done on save.
                    cbPickingComInvoices.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PickingComInvoices").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PickingComInvoices").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    cbPickingItemInvoices.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PickingItemInvoices").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PickingItemInvoices").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    // A missing or empty value leaves the box unchecked. Any other value goes
                    // through bool.Parse, which accepts "True"/"False" in any case. Other text
                    // throws and ends Set in the catch block.
                    chbShippingToLookUpField.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShippingToLookUpField").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShippingToLookUpField").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    chbFragmentVoucher.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "FragmentVoucher").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "FragmentVoucher").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    chbShowCourierServices.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShowCourierServices").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShowCourierServices").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    // These collections are created only after the earlier lookups succeed. A
                    // failure above leaves the previous instances bound.
                    LinkShippingPayments = new ObservableCollection<ModelShippingPayment>();
                    Payments = new ObservableCollection<Entities.Model>();
                    CourierServices = new ObservableCollection<Entities.Model>();
                    ShippingMethods = new ObservableCollection<Entities.Model>();
                    dsLinkShippingPayment = await request.FillMobileCombobox("*", "LinkShippingPayment");
                    dsPayments = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Pay");
                    dsCourierServices = await request.FillMobileCombobox("ID, CODE +' - '+ Description Description", "MBCourierServices");
                    dsShippingMethods = await request.FillMobileCombobox("ID, CODE +' - '+ Description Description", "MBShippingMethod");

                    // One extra request is made for each link row to fetch its courier rules.
                    // Single quotes in the ID are doubled before it is placed inside the quoted
                    // filter.
                    foreach (System.Data.DataRow row in dsLinkShippingPayment.Tables[0].Rows)
                    {
                        System.Data.DataSet dtTemp = await request.FillMobileCombobox("MbCsID,DefaultOrDisallowed", "CourierServicesRules where LinkShipPayID='" + row["ID"].ToString().Replace("'", "''") + "'");
                        ObservableCollection<string> defaultTemp = new ObservableCollection<string>();
                        ObservableCollection<string> disallowedTemp = new ObservableCollection<string>();
                        // A null result leaves both rule lists empty for this link row.
                        if (dtTemp != null)
                        {
                            foreach (System.Data.DataRow temprow in dtTemp.Tables[0].Rows)
                            {
                                // A true DefaultOrDisallowed puts the service into the default
                                // list, and false puts it into the disallowed list. The value must
                                // parse as a boolean, or the whole load aborts.
                                if (bool.Parse(temprow["DefaultOrDisallowed"].ToString()))
                                    defaultTemp.Add(temprow["MbCsID"].ToString());
                                else
                                    disallowedTemp.Add(temprow["MbCsID"].ToString());
                            }
                        }


                        // Column names differ from property names here: MBShippingMethodID maps to
                        // ShippingMethodID, and BOPAYID maps to BOPayID.
                        LinkShippingPayments.Add(new ModelShippingPayment
                        {
                            ID = row["ID"].ToString(),
                            DotID = row["DotID"].ToString(),
                            PayID = row["PayID"].ToString(),
                            ShippingMethodID = row["MBShippingMethodID"].ToString(),
                            BOPayID = row["BOPAYID"].ToString(),
                            DefaultValues = defaultTemp,
                            DissalowedValues = disallowedTemp
                        });
                    }

                    foreach (System.Data.DataRow row in dsPayments.Tables[0].Rows)
                    {
                        Payments.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    foreach (System.Data.DataRow row in dsShippingMethods.Tables[0].Rows)
                    {
                        ShippingMethods.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    foreach (System.Data.DataRow row in dsCourierServices.Tables[0].Rows)
                    {
                        CourierServices.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }
                    // The grid is bound only after the lookup collections and all link rows are
                    // filled.
                    gcLinkPaymentShippingItems.ItemsSource = LinkShippingPayments;


                    LinkDotPickingDots = new ObservableCollection<ModelDotPicking>();
                    // Every column of LinkDotPicking is fetched. Only ID, DotID, PickingID and
                    // Notes are read into the model.
                    dsLinkDotPicking = await request.FillMobileCombobox("*", "LinkDotPicking");

                    foreach (System.Data.DataRow row in dsLinkDotPicking.Tables[0].Rows)
                    {
                        LinkDotPickingDots.Add(new ModelDotPicking
                        {
                            ID = row["ID"].ToString(),
                            DotID = row["DotID"].ToString(),
                            PickingID = row["PickingID"].ToString(),
                            Notes = row["Notes"].ToString()
                        });
                    }
                    gcLinkDotPickingItems.ItemsSource = LinkDotPickingDots;
                }
            }
            catch (Exception ex)
            {
                // Logs under the context name "InitializePickingSettings" with the full exception
                // text, then shows the message. Anything assigned before the failure stays on
                // screen.
                SetError.NewError("InitializePickingSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// One row of the first grid. IDs are kept as strings, and on save a value of "0" in the
        /// four lookup columns is sent as an empty string.
        /// </summary>
        public class ModelShippingPayment
        {
            public string ID { get; set; }
            public string DotID { get; set; }
            public string PayID { get; set; }
            public string ShippingMethodID { get; set; }
            public string BOPayID { get; set; }
            /// <summary>
            /// Courier service IDs. On save they are joined with ';' after each entry, unlike the
            /// comma used for invoice-type settings.
            /// </summary>
            public ObservableCollection<string> DefaultValues { get; set; }
            public ObservableCollection<string> DissalowedValues { get; set; }
        }

        /// <summary>
        /// One row of the second grid. DotID and PickingID also have "0" sent as empty on save.
        /// </summary>
        public class ModelDotPicking
        {
            public string ID { get; set; }
            public string DotID { get; set; }
            public string PickingID { get; set; }
            public string Notes { get; set; }

        }

        /// <summary>
        /// Shows fixed Greek help text. It explains the invoice-type dropdown, the six columns of
        /// the first grid, and the four-step priority used to match payment/shipping combinations
        /// where a blank column matches any value. It also explains the second grid's
        /// picked-to-target type mapping.
        /// </summary>
        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            string message = "Στο dropdown:'Τύποι παραστατικών που θα μετατρέπονται σε Παραστατικά Πωλήσεων και οι τύποι που θα μετατρέπονται' πρέπει να δηλωθούν και οι τύποι που θα γίνονται συλλογή αλλά και οι τύποι που θα μετατρέπονται μετά την συλλογή." + Environment.NewLine + Environment.NewLine +
                              "Στο 1ο Grid δηλώνουμε στην 1η στήλη τον τύπο του παραστατικού,στην 2η στήλη τον τρόπο πληρωμής,στην 3η τον τρόπο αποστολής." + Environment.NewLine +
                              "Στην 4η στήλη δηλώνουμε τον τρόπο πληρωμής που θα καταχωρηθεί το παραστατικό στο ERP**.Aν δεν βρεθεί συνδυασμός στον πίνακα τότε ο τρόπος πληρωμής θα παραμείνει ως έχει." + Environment.NewLine +
                              "Στην 5η στήλη δηλώνουμε τις υπηρεσίες κούριερ που θα έρθουν προσυμπληρωμένες στο tablet/pda**.(Ο χρήστης δεν μπορεί να αποεπιλέξει αυτές τις υπηρεσίες)" + Environment.NewLine +
                              "Στην 6η στήλη δηλώνουμε τις υπηρεσίες κούριερ που απαγορεύονται να επιλεχτούν στο tablet/pda **.(Ο χρήστης δεν μπορεί να επιλέξει αυτές τις υπηρεσίες)" + Environment.NewLine +
                              "**Σημειώση:Παρακάτω αναφέρονται οι συνδυασμοί αναζήτησης με την εξής προτεραιότητα: (Αν δεν βρεθεί κάτι στον 1ο συνδυασμο θα πάει στον 2ο κ.ο.κ)" + Environment.NewLine +
                              "  1) Συνδυασμός και των τριών πρώτων στηλών" + Environment.NewLine +
                              "  2) Συνδυασμός Τρόπου πληρωμής-Τρόπου αποστολής και κενό τον τύπο παραστατικού" + Environment.NewLine +
                              "  3) Συνδυασμός Τύπου παραστατικού-Τρόπου πληρωμής και κενό τον τρόπο αποστολής" + Environment.NewLine +
                              "  4) Συνδυασμός Τύπου παραστατικού-Τρόπου αποστολής και κενό τον τρόπο πληρωμής" + Environment.NewLine +
                              "(π.χ. Αν θέλουμε ένας συνδυασμός τρόπου πληρωμής-τρόπου αποστολής να ισχύει σε όλους τους τύπους παραστατικών, θα αφήσουμε την 1η στήλη κενή και θα ισχύσει η 2η προτεραιότα κ.ο.κ) " + Environment.NewLine + Environment.NewLine +
                              "Στο 2ο Grid δηλώνουμε στην πρώτη στήλη το αρχικό παραστατικό που κάνουμε συλλογή(Picking) και στην 2η στήλη σε τι θα μετατραπεί.Αν δεν βρεθεί ο τύπος παραστατικού στον πίνακα τότε το παραστατικό που θα καταχωρηθεί θα έχει τον ίδιο τύπο." + Environment.NewLine +
                              "ΣΗΜΕΙΩΣΗ:Ο πίνακας αναφέρεται για τα παραστατικά που αφού γίνει η Συλλογη(Picking) μετατρέπονται σε παραστατικά πωλήσεων και όχι σε ειδών(ενδοδιακινήσεις κλπ)";
            DXMessageBox.Show(message, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Reloads everything from the server and drops unsaved edits. The call is not awaited.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }


        /// <summary>
        /// Sends the three tables one after another. Each call completes before the next table is
        /// built, and none is undone if a later one fails.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    try
                    {
                        // The table reuses the Name/Value1 shape that Set reads from
                        // MBDevGenSettings.
                        System.Data.DataSet ds = new System.Data.DataSet();
                        System.Data.DataTable dt = new System.Data.DataTable();
                        dt.Columns.Add("Name");
                        dt.Columns.Add("Value1");


                        {
                            System.Data.DataRow dtr = dt.NewRow();
                            dtr["Name"] = "PickingDot";
                            dtr["Value1"] = cbPickingDot.EditValue;
                            dt.Rows.Add(dtr);
                        }

                        {
                            System.Data.DataRow dtr = dt.NewRow();
                            dtr["Name"] = "SendInnerTransferFromPickingDot";
                            dtr["Value1"] = cbSendInnerTransferFromPickingDot.EditValue;
                            dt.Rows.Add(dtr);
                        }

                        {
                            System.Data.DataRow dtr = dt.NewRow();
                            dtr["Name"] = "PickingItemInvoices";

                            string value = "";
                            // Joins the IDs of the selected Models with commas and removes the
                            // trailing comma. For example, IDs 5 and 12 give "5,12", and no
                            // selection gives "".
                            foreach (Entities.Model m in cbPickingItemInvoices.SelectedItems)
                            {
                                value += m.ID + ",";
                            }
                            if (!string.IsNullOrEmpty(value))
                                value = value.Remove(value.Length - 1);
                            dtr["Value1"] = value;
                            dt.Rows.Add(dtr);
                        }

                        {
                            System.Data.DataRow dtr = dt.NewRow();
                            dtr["Name"] = "PickingComInvoices";

                            string value = "";
                            foreach (Entities.Model m in cbPickingComInvoices.SelectedItems)
                            {
                                value += m.ID + ",";
                            }
                            if (!string.IsNullOrEmpty(value))
                                value = value.Remove(value.Length - 1);
                            dtr["Value1"] = value;
                            dt.Rows.Add(dtr);
                        }


                        {
                            System.Data.DataRow dtr = dt.NewRow();
                            dtr["Name"] = "ShippingToLookUpField";
                            // IsChecked is a nullable bool, so ToString gives "True", "False", or
                            // "" when null. Set reads "" back as unchecked.
                            dtr["Value1"] = chbShippingToLookUpField.IsChecked.ToString();
                            dt.Rows.Add(dtr);
                        }

                        {
                            System.Data.DataRow dtr = dt.NewRow();
                            dtr["Name"] = "FragmentVoucher";
                            dtr["Value1"] = chbFragmentVoucher.IsChecked.ToString();
                            dt.Rows.Add(dtr);
                        }

                        {
                            System.Data.DataRow dtr = dt.NewRow();
                            dtr["Name"] = "ShowCourierServices";
                            dtr["Value1"] = chbShowCourierServices.IsChecked.ToString();
                            dt.Rows.Add(dtr);
                        }

                        ds.Tables.Add(dt);

                        // A result of 1 is treated as success in the final check.
                        int result = await request.SaveMBSettings(ds);



                        // Here the courier rule lists travel as two delimited string columns,
                        // rather than the CourierServicesRules rows Set reads them from.
                        dt = new System.Data.DataTable();
                        dt.Columns.Add("ID");
                        dt.Columns.Add("DotID");
                        dt.Columns.Add("PayID");
                        dt.Columns.Add("ShippingMethodID");
                        dt.Columns.Add("BOPayID");
                        dt.Columns.Add("defaultCourierServices");
                        dt.Columns.Add("dissalowedCourierServices");


                        foreach (ModelShippingPayment m in LinkShippingPayments)
                        {
                            System.Data.DataRow dtr = dt.NewRow();
                            dtr["ID"] = m.ID;
                            // A lookup value of "0" is sent as an empty string, so that column is
                            // stored blank.
                            dtr["DotID"] = m.DotID == "0" ? "" : m.DotID;
                            dtr["PayID"] = m.PayID == "0" ? "" : m.PayID;
                            dtr["ShippingMethodID"] = m.ShippingMethodID == "0" ? "" : m.ShippingMethodID;
                            dtr["BOPayID"] = m.BOPayID == "0" ? "" : m.BOPayID;
                            string defValues = string.Empty;
                            // The guard in the loop condition handles a null list. Each ID gets a
                            // trailing ';', so {"3","7"} becomes "3;7;" and an empty list becomes
                            // "".
                            for (int i = 0; m.DefaultValues != null && i < m.DefaultValues.Count; i++)
                            {
                                defValues += m.DefaultValues[i] + ";";
                            }
                            dtr["defaultCourierServices"] = defValues;

                            string disValues = string.Empty;
                            for (int i = 0; m.DissalowedValues != null && i < m.DissalowedValues.Count; i++)
                            {
                                disValues += m.DissalowedValues[i] + ";";
                            }
                            dtr["dissalowedCourierServices"] = disValues;

                            dt.Rows.Add(dtr);
                        }

                        // A fresh DataSet per call means each save request carries exactly one
                        // table.
                        ds = new System.Data.DataSet();
                        ds.Tables.Add(dt);
                        int result2 = await request.SaveLinkShippingPayment(ds);



                        dt = new System.Data.DataTable();
                        dt.Columns.Add("ID");
                        dt.Columns.Add("DotID");
                        dt.Columns.Add("PickingID");
                        dt.Columns.Add("Notes");

                        foreach (ModelDotPicking m in LinkDotPickingDots)
                        {
                            System.Data.DataRow dtr = dt.NewRow();
                            dtr["ID"] = m.ID;
                            dtr["DotID"] = m.DotID == "0" ? "" : m.DotID;
                            dtr["PickingID"] = m.PickingID == "0" ? "" : m.PickingID;
                            dtr["Notes"] = m.Notes;

                            dt.Rows.Add(dtr);
                        }

                        ds = new System.Data.DataSet();
                        ds.Tables.Add(dt);
                        // Same "0" to empty mapping as above; Notes is passed through unchanged.
                        int result3 = await request.SaveLinkDotPicking(ds);




                        // All three save calls have already run by now. This only decides which
                        // message to show, and any result other than 1 counts as failure.
                        if (result == 1 && result2 == 1 && result3 == 1)
                            DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        else
                            DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                    }
                    catch (Exception ex)
                    {
                        // Unlike the load path, this catch writes to the console and does not call
                        // SetError.
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            finally
            {
                // Runs after success or failure and after the wait cursor is gone, so the screen
                // shows what the server now holds.
                Set();
            }
        }

        /// <summary>
        /// Opens the dropdown on any left mouse press, so a click anywhere on the combo shows its
        /// list. Senders that are not a ComboBoxEdit are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit cmbo = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (cmbo != null)
                cmbo.IsPopupOpen = true;
        }

        private void Export_LinkDotPickingRowsClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The preview dialog is owned by parentWindow. Failures are logged under the name
                // "ExportButton_Click", shared with the other export handler.
                grvLinkDotPickingRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        private void Export_LinkPaymentShippingRowsClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Same pattern for the first grid's view, with the same error name used in
                // logging.
                grvLinkPaymentShippingRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
    }
}
