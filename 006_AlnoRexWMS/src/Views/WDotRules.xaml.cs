/*
 * Lets a user view and edit a table of rules, each tying a WDOT entry to a rule expression, a
 * message, a message type and a header-or-lines scope. Set loads the rules and the WDOT list
 * through RestRequests, builds two fixed option lists and binds all of them to the combo boxes and
 * the grid. The grid edits the WDotRulesList instances in place. SaveButton_Click rebuilds a
 * DataTable from that list, refuses to send it if a required field is empty, and calls Set again
 * after a successful save. The request object and the rule list are shared state that Set must
 * have filled before a save can run.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for WDotRules.xaml
    /// </summary>
    public partial class WDotRules : UserControl
    {
        /// <summary>
        /// Created anew on each Set call, so the save handler uses whichever instance the latest
        /// load created.
        /// </summary>
        AlnoRexWMS.Functions.RestRequests request;
        DataSet dsWDotRules;
        DataSet dsBODot;
        DataSet dsWDot;
        /// <summary>
        /// Bound as the grid's ItemsSource, so grid edits land directly in these objects and
        /// SaveButton_Click reads them back from here.
        /// </summary>
        ObservableCollection<WDotRules.WDotRuleModel> WDotRulesList;
        /// <summary>
        /// Filled in Set and used as the item source for the WDOT combo box, with ID as the value
        /// member.
        /// </summary>
        ObservableCollection<AlnoRexWMS.Entities.Model> WDots;
        ObservableCollection<AlnoRexWMS.Entities.Model> Header_Lines;
        ObservableCollection<AlnoRexWMS.Entities.Model> MessageTypes;



        /// <summary>
        /// Row shape for the grid: every column is kept as a string except ACTIVE, so the combo
        /// boxes can store their string IDs directly in WDOTID, MESSAGE_TYPE and HEADER_LINES.
        /// </summary>
        public class WDotRuleModel
        {
            public string ID { get; set; }
            public string WDOTID { get; set; }
            public string WMSRULE { get; set; }
            public string MESSAGE { get; set; }
            public string MESSAGE_TYPE { get; set; }
            public string HEADER_LINES { get; set; }
            public string NOTES { get; set; }
            public bool ACTIVE { get; set; }

        }

        public WDotRules()
        {
            InitializeComponent();
            // Makes XAML bindings resolve against this control's own members.
            this.DataContext = this;
            Set();
        }

        /// <summary>
        /// Runs as async void from the constructor and from Refresh, so every exception has to be
        /// caught inside; it replaces all collections on each call rather than clearing the old
        /// ones.
        /// </summary>
        public async void Set()
        {

            try
            {
                request = new Functions.RestRequests();
                dsWDotRules = new DataSet();
                dsBODot = new DataSet();
                dsWDot = new DataSet();
                var wdotRulesList = new ObservableCollection<WDotRuleModel>();
                WDots = new ObservableCollection<Entities.Model>();
                Header_Lines = new ObservableCollection<Entities.Model>();
                MessageTypes = new ObservableCollection<Entities.Model>();
                // Throws if the setting is missing or not an integer, which sends control straight
                // to the catch and leaves the grid unbound.
                int backOffice = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                // Keeps the wait cursor shown across both awaited server calls, until the bindings
                // below are set.
                using (new Models.WaitCursor())
                {
                    // Asks for every column of WDOTRULES; each row becomes one WDotRuleModel.
                    dsWDotRules = await request.FillMobileCombobox("*", "WDOTRULES");
                    foreach (DataRow rule in dsWDotRules.Tables[0].Rows)
                    {
                        // bool.Parse accepts only "True" or "False" in any letter case, so any
                        // other ACTIVE text aborts the whole load.
                        wdotRulesList.Add(new WDotRuleModel
                        {
                            ID = rule["ID"].ToString(),

                            MESSAGE = rule["MESSAGE"].ToString(),
                            MESSAGE_TYPE = rule["MESSAGE_TYPE"].ToString(),
                            WDOTID = rule["WDOTID"].ToString(),
                            WMSRULE = rule["WMSRULE"].ToString(),
                            NOTES = rule["NOTES"].ToString(),
                            ACTIVE = bool.Parse(rule["ACTIVE"].ToString()),
                            HEADER_LINES = rule["HEADER_LINES"].ToString()
                        });
                    }

                    // The second argument carries an ORDER BY, so the combo lists WDOT entries by
                    // CODE, and each is shown as "CODE - NOTES".
                    dsWDot = await request.FillMobileCombobox("ID,CODE+' - '+ NOTES AS DESCRIPTION", "WDOT ORDER BY CODE");
                    foreach (DataRow dr in dsWDot.Tables[0].Rows)
                    {
                        // IDs are lower-cased before they become the combo's value member.
                        WDots.Add(new Entities.Model
                        {
                            ID = dr["ID"].ToString().ToLower(),
                            Description = dr["Description"].ToString()
                        });
                    }
                    // Fixed scope options: "1" means header and "2" means lines; HEADER_LINES
                    // stores these IDs.
                    Header_Lines.Add(new Entities.Model(){
                        ID = "1",
                        Description = "Header"
                    });
                    Header_Lines.Add(new Entities.Model(){
                        ID = "2",
                        Description = "Γραμμές"
                    });
                    
                    // Fixed message types: "0" is blocking and "1" is a warning; MESSAGE_TYPE
                    // stores these IDs.
                    MessageTypes.Add(new Entities.Model(){
                        ID = "0",
                        Description = "Απαγορευτικό"
                    });
                    MessageTypes.Add(new Entities.Model(){
                        ID = "1",
                        Description = "Προειδοποιητικό"
                    });


                    cbHeader_Lines.ItemsSource = Header_Lines;
                    cbHeader_Lines.DisplayMember = "Description";
                    cbHeader_Lines.ValueMember = "ID";

                    cbWDot.ItemsSource = WDots;
                    cbWDot.DisplayMember = "Description";
                    cbWDot.ValueMember = "ID";

                    cbMessageType.ItemsSource = MessageTypes;
                    cbMessageType.DisplayMember = "Description";
                    cbMessageType.ValueMember = "ID";

                    // Assigned only after all loading succeeds, so on an exception the grid keeps
                    // its previous list.
                    WDotRulesList = wdotRulesList;
                    gcWMS2BO.ItemsSource = WDotRulesList;
                }

            }
            catch (Exception ex)
            {
                // Logs the full exception text as well as showing the message to the user.
                Functions.SetError.NewError("InitializeWMS2BO", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Sends the whole rule list in one call, so the server receives every row, not just the
        /// changed ones.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var ds = new DataSet();

                // Create a new DataTable
                var dt = new DataTable();

                // Add columns matching the required structure
                dt.Columns.Add("ID");
                dt.Columns.Add("WDOTID");
                dt.Columns.Add("MESSAGE");
                dt.Columns.Add("HEADER_LINES");
                dt.Columns.Add("MESSAGE_TYPE");
                dt.Columns.Add("WMSRULE");
                dt.Columns.Add("NOTES");
                dt.Columns.Add("ACTIVE");

                // Set when any row lacks one of the five required fields; the loop then stops at
                // that row and nothing is sent.
                bool nullInputFound = false;
                // Iterate through WDotRules and map to DataTable
                foreach (WDotRuleModel wdotRule in WDotRulesList)
                {
                    // NOTES and ID may be empty; WDOTID, WMSRULE, MESSAGE, MESSAGE_TYPE and
                    // HEADER_LINES may not.
                    if (string.IsNullOrEmpty(wdotRule.WDOTID) || string.IsNullOrEmpty(wdotRule.WMSRULE) || string.IsNullOrEmpty(wdotRule.MESSAGE) || string.IsNullOrEmpty(wdotRule.MESSAGE_TYPE) || string.IsNullOrEmpty(wdotRule.HEADER_LINES))
                    {
                        nullInputFound = true;
                        break;
                    }
                    var dtr = dt.NewRow();
                    // An empty ID is written as null rather than an empty string.
                    dtr["ID"] = string.IsNullOrEmpty(wdotRule.ID) ? null : wdotRule.ID;
                    dtr["WDOTID"] = string.IsNullOrEmpty(wdotRule.WDOTID) ? null : wdotRule.WDOTID;

                    dtr["MESSAGE"] = string.IsNullOrEmpty(wdotRule.MESSAGE) ? null : wdotRule.MESSAGE;

                    dtr["MESSAGE_TYPE"] = string.IsNullOrEmpty(wdotRule.MESSAGE_TYPE) ? null : wdotRule.MESSAGE_TYPE;
                    dtr["HEADER_LINES"] = string.IsNullOrEmpty(wdotRule.HEADER_LINES) ? null : wdotRule.HEADER_LINES;
                    dtr["WMSRULE"] = string.IsNullOrEmpty(wdotRule.WMSRULE) ? null : wdotRule.WMSRULE;

                    dtr["NOTES"] = string.IsNullOrEmpty(wdotRule.NOTES) ? null : wdotRule.NOTES;
                    // A bool's string form is never empty, so this always writes the current
                    // ACTIVE value.
                    dtr["ACTIVE"] = (string.IsNullOrEmpty(wdotRule.ACTIVE.ToString()) ? false : wdotRule.ACTIVE);

                    dt.Rows.Add(dtr);
                }

                // Add the DataTable to the DataSet
                ds.Tables.Add(dt);
                // The warning names the five required fields.
                if (nullInputFound)
                {
                    DXMessageBox.Show("Τα πεδία : Τύπος WMS,Κανόνας,Μήνυμα,Τύπος Μηνύματος,Header/Γραμμές είναι υποχρεωτικά!", "Προχοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // Only a return value of 1 counts as success; any other value shows the
                    // failure message.
                    int result = await request.SaveWDotRules(ds);
                    if (result == 1)
                    {
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Reloads from the server so the grid shows the saved state, including any
                        // IDs the server assigned.
                        Set();

                    }
                    else
                        DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Unlike Set, this path writes the exception to the console instead of calling
                // SetError.
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows help for writing WMSRULE: the allowed operators, the rule that each token must be
        /// separated by exactly one space, and the @-prefixed header and line variables a rule may
        /// use.
        /// </summary>
        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            string message = "Επιτρεπτοί τελεστές: > , < , = , <> , ( , ) , + , - , * , / , and , or  " + Environment.NewLine + Environment.NewLine +
                "Ο κάθε τελεστής και η κάθε μεταβλητή στον κανόνα πρέπει να έχουν αυστηρά ένα κενό μεταξύ τους. " +
                "Οι επιτρεπτές μεταβλητές οι οποίες θα γραφονται στον κανόνα με το σύμβολο @ από μπροστά είναι οι εξής:" + Environment.NewLine + Environment.NewLine +
                "Μεταβλητές Header:" + Environment.NewLine +
                "ID, Type, TypeDescription, Device, Payment, ShippingMethodID, CustomerID, AddressID, SupplierID, SupAddressID, Date, ExecutionDate, Time, SellerID, SerID, SerNumber, isMail, isPrint, Notes, TotalValue, Discount, DiscountPercentage, Email1, Email2, Lines, Description, Source, FirstInvoiceID, CounterID, WarehouseID, DeliveryWarehouseID, CountNum, Status, String0, String1, String2, String3, String4, String5, String6, Number0, Number1, Number2, Number3, Number4, Number5, Number6, Date0, Date1, Date2, bool0, bool1, bool2, bool3, bool4, bool5, BOCODE, myCustomer, mySupplier, myWarehouse, deliveryWarehouse, myUser" + Environment.NewLine + Environment.NewLine +
                "Μεταβλητές Γραμμών:" + Environment.NewLine +
                "ID, myWMSInvoice, myItem, Quantity, QuantityB, PQuantity, PQuantityB, PreviousQuantity, PreviousQuantityB, myShelf, myShelf2, BRCID, WSTOID, WSTOID2, ShelfID, ItemID";
            DXMessageBox.Show(message, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
