/*
 * Loads document-type records from a REST backend into an editable grid, together with the lookup
 * lists its combo columns use, and saves the whole list back as one DataTable. Selecting a record
 * loads its SED rows, which link it to WSER entries, into a second grid whose WSERID editor offers
 * only entries not yet used. Set creates the shared request object and collections, so it must run
 * before any handler; the constructor calls it, and Refresh and a successful save call it again. A
 * version counter discards SED loads that a later selection has overtaken. Double-clicking a row
 * or pressing New opens a detail tab in the parent window.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Services.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for WDotSettings.xaml
    /// </summary>
    public partial class WDotSettings : UserControl
    {
        /// <summary>
        /// Created anew in every Set call and used by every save and refresh handler, so those
        /// handlers depend on Set having run first.
        /// </summary>
        RestRequests request;
        DataSet dsWDot;
        /// <summary>
        /// Holds the WSER lookup rows while Set runs; RefreshSED later reuses the same field for
        /// WSED rows. Wsers has already been built by then, so reusing the field does not change
        /// Wsers.
        /// </summary>
        DataSet dsWSER;
        /// <summary>
        /// Static, so all instances of this control share one list; each Set call replaces it with
        /// a freshly loaded one.
        /// </summary>
        static ObservableCollection<Entities.Model> _Wsers;
        public static ObservableCollection<Entities.Model> Wsers { get => _Wsers; set => _Wsers = value; }
        int BackOfficeType;
        /// <summary>
        /// Bound to gcDots and enumerated by SaveButton_Click. Set assigns it only after every
        /// lookup has loaded.
        /// </summary>
        ObservableCollection<WDot> Wdots;
        /// <summary>
        /// Holds the SED rows of the selected record. RefreshSED clears and refills this same
        /// instance, and gcSED stays bound to it.
        /// </summary>
        ObservableCollection<SED> seds;
        /// <summary>
        /// Each RefreshSED call raises this counter and keeps its own value. After its await, a
        /// call whose value is no longer current drops its result, so only the latest selection
        /// fills seds.
        /// </summary>
        int sedLoadVersion;
        ObservableCollection<Entities.Model> Types;
        /// <summary>
        /// Item sources for the grid's combo columns, rebuilt on every Set call.
        /// </summary>
        ObservableCollection<Entities.Model> TTC, TTS, Mobs, WMSTypes, WMSCancelDots;
        MainWindow parentWindow;
        /// <summary>
        /// One grid row per record read from the WDot source. Flags read as empty are kept as
        /// false, and all of them are written back by SaveButton_Click.
        /// </summary>
        public class WDot
        {
            public string ID { get; set; }
            public string CODE { get; set; }
            public string NOTES { get; set; }
            public string PrintNOTES { get; set; }
            public string TTCID { get; set; }
            public string TTSID { get; set; }
            public string TTSID2 { get; set; }
            public string TYPE { get; set; }
            public string WMSTYPE { get; set; }
            public bool MergeWDocs { get; set; }
            public bool StrictPicking { get; set; }
            public bool MergeLines { get; set; }
            public bool ACTIVE { get; set; }
            public bool SyncToBO { get; set; }
            public bool isCancelType { get; set; }
            public bool isCancelAllowed { get; set; }
            public bool isLotTracking { get; set; }
            public bool SkipShelfCheck { get; set; }
            public string CancelWDOTID { get; set; }
            public bool ToPkg { get; set; }
            public bool isDefaultShelfAllowed { get; set; }

            public bool CheckShelfBalance { get; set; }
            public bool AnylizeSetItemsFromBO { get; set; }
            public bool TrackSets { get; set; }
            public bool WaitPkg { get; set; }
            public bool isSNTracking { get; set; }
            public bool ISFORQUALITYCHECK { get; set; }
            public bool MergeByBranch { get; set; }
            public bool MergeByWorkflow { get; set; }
            /// <summary>
            /// MemberwiseClone gives a shallow copy. Every member is a string or a bool, so
            /// changing a property on the copy leaves the original's properties unchanged.
            /// </summary>
            public WDot Copy()
            {
                WDot copy = (WDot)this.MemberwiseClone();
                return copy;
            }
        }
        /// <summary>
        /// One link between a WDOTID and a WSERID, with its own active flag, edited in gcSED for
        /// the selected record.
        /// </summary>
        public class SED
        {
            public string ID { get; set; }
            public string WDOTID { get; set; }
            public string WSERID { get; set; }
            public bool ACTIVE { get; set; }
        }

        #region Constructor
        /// <summary>
        /// DataContext is set to the control itself so the XAML can bind to its members. Set is
        /// started without being awaited, so the constructor returns before the data arrives.
        /// </summary>
        public WDotSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }
        #endregion
        /// <summary>
        /// The method is async void, so callers cannot await it. Any failure, including a failed
        /// load or a failed parse, is logged and shown in a message box, and the remaining steps
        /// are skipped. All collections are rebuilt, the lookups are fetched in sequence, and the
        /// grids are bound at the end under one wait cursor.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsWDot = new DataSet();
                dsWSER = new DataSet();
                var wdots = new ObservableCollection<WDot>();
                seds = new ObservableCollection<SED>();
                Types = new ObservableCollection<Entities.Model>();
                WMSTypes = new ObservableCollection<Entities.Model>();
                TTC = new ObservableCollection<Entities.Model>();
                TTS = new ObservableCollection<Entities.Model>();
                Mobs = new ObservableCollection<Entities.Model>();
                WMSCancelDots = new ObservableCollection<Entities.Model>();
                // Fixed choices for the TYPE column. The IDs are strings so they can match the
                // trimmed TYPE values read below.
                Types.Add(new Entities.Model() { ID = "0", Description = "Πώλήσεων" });
                Types.Add(new Entities.Model() { ID = "2", Description = "Ειδών" });
                Types.Add(new Entities.Model() { ID = "4", Description = "Αγορών" });
                using (new WaitCursor())
                {
                    dsWDot = await request.FillMobileCombobox("*", "WDot order by code");
                    foreach (DataRow row in dsWDot.Tables[0].Rows)
                    {
                        // Trimming TYPE and WMSTYPE lets a padded stored value such as "0 " match
                        // the ID "0". ACTIVE, StrictPicking and SyncToBO use a bare bool.Parse,
                        // which throws on an empty value. The other flags treat an empty value,
                        // such as a DB null converted to a string, as false.
                        wdots.Add(new WDot
                        {
                            ID = row["ID"].ToString(),
                            CODE = row["CODE"].ToString(),
                            NOTES = row["NOTES"].ToString(),
                            PrintNOTES = row["PrintNOTES"].ToString(),
                            TTCID = row["TTCID"].ToString(),
                            TTSID = row["TTSID"].ToString(),
                            TTSID2 = row["TTSID2"].ToString(),
                            TYPE = row["TYPE"].ToString().Trim(),
                            ACTIVE = bool.Parse(row["ACTIVE"].ToString()),
                            WMSTYPE = row["WMSTYPE"].ToString().Trim(),
                            StrictPicking = bool.Parse(row["StrictPicking"].ToString()),
                            SyncToBO = bool.Parse(row["SyncToBO"].ToString()),
                            MergeLines = (!string.IsNullOrEmpty(row["MergeLines"].ToString()) && bool.Parse(row["MergeLines"].ToString())),
                            MergeWDocs = (!string.IsNullOrEmpty(row["MergeWDocs"].ToString()) && bool.Parse(row["MergeWDocs"].ToString())),
                            isCancelAllowed = (!string.IsNullOrEmpty(row["isCancelAllowed"].ToString()) && bool.Parse(row["isCancelAllowed"].ToString())),
                            isCancelType = (!string.IsNullOrEmpty(row["isCancelType"].ToString()) && bool.Parse(row["isCancelType"].ToString())),
                            ToPkg = (!string.IsNullOrEmpty(row["ToPkg"].ToString()) && bool.Parse(row["ToPkg"].ToString())),
                            isLotTracking = (!string.IsNullOrEmpty(row["isLotTracking"].ToString()) && bool.Parse(row["isLotTracking"].ToString())),
                            SkipShelfCheck = (!string.IsNullOrEmpty(row["SkipShelfCheck"].ToString()) && bool.Parse(row["SkipShelfCheck"].ToString())),
                            isDefaultShelfAllowed = (!string.IsNullOrEmpty(row["isDefaultShelfAllowed"].ToString()) && bool.Parse(row["isDefaultShelfAllowed"].ToString())),
                            CheckShelfBalance = (!string.IsNullOrEmpty(row["CheckShelfBalance"].ToString()) && bool.Parse(row["CheckShelfBalance"].ToString())),
                            AnylizeSetItemsFromBO = (!string.IsNullOrEmpty(row["AnylizeSetItemsFromBO"].ToString()) && bool.Parse(row["AnylizeSetItemsFromBO"].ToString())),
                            TrackSets = (!string.IsNullOrEmpty(row["TrackSets"].ToString()) && bool.Parse(row["TrackSets"].ToString())),
                            WaitPkg = (!string.IsNullOrEmpty(row["WaitPkg"].ToString()) && bool.Parse(row["WaitPkg"].ToString())),
                            isSNTracking = (!string.IsNullOrEmpty(row["isSNTracking"].ToString()) && bool.Parse(row["isSNTracking"].ToString())),
                            ISFORQUALITYCHECK = (!string.IsNullOrEmpty(row["ISFORQUALITYCHECK"].ToString()) && bool.Parse(row["ISFORQUALITYCHECK"].ToString())),
                            MergeByBranch = (!string.IsNullOrEmpty(row["MergeByBranch"].ToString()) && bool.Parse(row["MergeByBranch"].ToString())),
                            MergeByWorkflow = (!string.IsNullOrEmpty(row["MergeByWorkflow"].ToString()) && bool.Parse(row["MergeByWorkflow"].ToString())),
                            CancelWDOTID = ((string.IsNullOrEmpty(row["CancelWDOTID"].ToString()) && !string.IsNullOrEmpty(row["isCancelAllowed"].ToString()) && bool.Parse(row["isCancelAllowed"].ToString())) ? "-1" : row["CancelWDOTID"].ToString()),
                        });
                    }
                    // Each lookup returns ID and Description columns. The IDs are lower-cased
                    // before they become combo values.
                    DataSet dsTTS = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTS");
                    DataSet dsTTC = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTC");
                    DataSet dsWMSTypes = await request.FillMobileCombobox("ID,Description", "WMSDotType where active=1");
                    foreach (DataRow row in dsWMSTypes.Tables[0].Rows)
                    {
                        WMSTypes.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Description"].ToString()
                        });
                    }
                    foreach (DataRow row in dsTTS.Tables[0].Rows)
                    {
                        TTS.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Description"].ToString()
                        });
                    }
                    foreach (DataRow row in dsTTC.Tables[0].Rows)
                    {
                        TTC.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Description"].ToString()
                        });
                    }
                    dsWSER = await request.FillMobileCombobox("ID,Code+ ' - ' +Prints as Description", "WSER");
                    Wsers = new ObservableCollection<Entities.Model>();
                    foreach (DataRow row in dsWSER.Tables[0].Rows)
                    {
                        Wsers.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Description"].ToString()
                        });
                    }

                    // Read from the first row of the BackOfficeType settings table. int.Parse
                    // throws on a non-numeric value, and the catch below reports it.
                    BackOfficeType = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                    DataSet dsWCancelDots = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "WDOT where active=1 and isCancelType=1");
                    // The entry with ID "-1" is added first, so it always leads the cancel-type
                    // list. It matches the "-1" that the WDot load puts in CancelWDOTID when
                    // cancelling is allowed but no cancel type is stored.
                    WMSCancelDots.Add(new Entities.Model
                    {
                        ID = "-1",
                        Description = "Αντίστροφη κίνηση χωρίς δημιουργία παραστατικού"
                    });
                    foreach (DataRow row in dsWCancelDots.Tables[0].Rows)
                    {
                        WMSCancelDots.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Description"].ToString()
                        });
                    }
                    cbTTS.ItemsSource = TTS;
                    cbTTS.DisplayMember = "Description";
                    cbTTS.ValueMember = "ID";
                    // Both TTS columns share one collection, so they offer the same choices.
                    cbTTS2.ItemsSource = TTS;
                    cbTTS2.DisplayMember = "Description";
                    cbTTS2.ValueMember = "ID";
                    cbTTC.ItemsSource = TTC;
                    cbTTC.DisplayMember = "Description";
                    cbTTC.ValueMember = "ID";
                    cbTypes.ItemsSource = Types;
                    cbTypes.DisplayMember = "Description";
                    cbTypes.ValueMember = "ID";
                    cbWMSTypes.ItemsSource = WMSTypes;
                    cbWMSTypes.DisplayMember = "Description";
                    cbWMSTypes.ValueMember = "ID";
                    cbCancelWDOTID.ItemsSource = WMSCancelDots;
                    cbCancelWDOTID.DisplayMember = "Description";
                    cbCancelWDOTID.ValueMember = "ID";
                    // The local list is published only here. If an earlier step fails, the grid
                    // keeps its previous rows.
                    Wdots = wdots;
                    gcDots.ItemsSource = Wdots;
                    gcSED.ItemsSource = seds;
                }
            }
            catch (Exception ex)
            {
                // ex.Message is read without a null check here, because in a catch block ex is
                // never null.
                SetError.NewError("InitializeWDotSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloads everything from the server. Unsaved edits in the grid are dropped, because
            // Wdots is replaced.
            Set();
        }
        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null WDot tells WDotDetails to start a new record. This control is passed in
                // as well.
                TabModel tabToAdd = new TabModel("Νέος τύπος παραστατικού: ", DevExpress.Utils.DefaultBoolean.False, new WDotDetails(parentWindow, null, this), "1");
                parentWindow.Tabs.Add(tabToAdd);
                parentWindow.tbcMain.SelectedItem = tabToAdd;
            }
            catch (Exception ex)
            {
                SetError.NewError("WDotDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Validates every grid row in order, copies the rows into a DataTable, and sends them in
        /// one SaveWDotSettings call. A result of 1 counts as success, and any other value counts
        /// as failure.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            String message = string.Empty;
            int result = 0;
            using (new WaitCursor())
            {
                try
                {
                    var ds = new DataSet();
                    var dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("NOTES");
                    dt.Columns.Add("PrintNOTES");
                    dt.Columns.Add("TTCID");
                    dt.Columns.Add("TTSID");
                    dt.Columns.Add("TTSID2");
                    dt.Columns.Add("TYPE");
                    dt.Columns.Add("WMSTYPE");
                    dt.Columns.Add("StrictPicking");
                    dt.Columns.Add("MergeLines");
                    dt.Columns.Add("SyncToBO");
                    dt.Columns.Add("MergeWDocs");
                    dt.Columns.Add("ACTIVE");
                    dt.Columns.Add("isCancelType");
                    dt.Columns.Add("isLotTracking");
                    dt.Columns.Add("SkipShelfCheck");
                    dt.Columns.Add("isDefaultShelfAllowed");
                    dt.Columns.Add("isCancelAllowed");
                    dt.Columns.Add("CancelWDOTID");
                    dt.Columns.Add("ToPkg");
                    dt.Columns.Add("CheckShelfBalance");
                    dt.Columns.Add("AnylizeSetItemsFromBO");
                    dt.Columns.Add("TrackSets");
                    dt.Columns.Add("WaitPkg");
                    dt.Columns.Add("isSNTracking");
                    dt.Columns.Add("ISFORQUALITYCHECK");
                    dt.Columns.Add("MergeByBranch");
                    dt.Columns.Add("MergeByWorkflow");
                    // The loop stops at the first row that fails a required-field check. The rows
                    // before it are already in dt, but a non-empty message stops the send. For
                    // example, if the third of five rows has no TTCID, dt holds two rows, only the
                    // TTCID message is shown, and nothing is saved.
                    foreach (var wdot in Wdots)
                    {
                        var dtr = dt.NewRow();
                        if (string.IsNullOrEmpty(wdot.CODE))
                        {
                            message = message + "Δηλώστε Κωδικό σε όλα τα παραστατικά!";
                            break;
                        }
                        else if (string.IsNullOrEmpty(wdot.NOTES))
                        {
                            message = message + "Δηλώστε Περιγραφή σε όλα τα παραστατικά!";
                            break;
                        }
                        else if (string.IsNullOrEmpty(wdot.TTCID))
                        {
                            message = message + "Δηλώστε τύπο κίνησης πελάτη σε όλα τα παραστατικά!";
                            break;
                        }
                        else if (string.IsNullOrEmpty(wdot.TTSID))
                        {
                            message = message + "Δηλώστε τύπο κίνησης ειδών σε όλα τα παραστατικά!";
                            break;
                        }
                        else if (string.IsNullOrEmpty(wdot.TYPE))
                        {
                            message = message + "Δηλώστε κύκλωμα σε όλα τα παραστατικά!";
                            break;
                        }
                        else if (string.IsNullOrEmpty(wdot.WMSTYPE))
                        {
                            message = message + "Δηλώστε Εισαγ/Εξαγ σε όλα τα παραστατικά!";
                            break;
                        }
                        // Empty strings are written as null so that blank optional fields, such as
                        // PrintNOTES or TTSID2, reach the server as missing values.
                        dtr["ID"] = string.IsNullOrEmpty(wdot.ID) ? null : wdot.ID;
                        dtr["CODE"] = string.IsNullOrEmpty(wdot.CODE) ? null : wdot.CODE;
                        dtr["NOTES"] = string.IsNullOrEmpty(wdot.NOTES) ? null : wdot.NOTES;
                        dtr["PrintNOTES"] = string.IsNullOrEmpty(wdot.PrintNOTES) ? null : wdot.PrintNOTES;
                        dtr["TTCID"] = string.IsNullOrEmpty(wdot.TTCID) ? null : wdot.TTCID;
                        dtr["TTSID"] = string.IsNullOrEmpty(wdot.TTSID) ? null : wdot.TTSID;
                        dtr["TTSID2"] = string.IsNullOrEmpty(wdot.TTSID2) ? null : wdot.TTSID2;
                        dtr["TYPE"] = string.IsNullOrEmpty(wdot.TYPE) ? null : wdot.TYPE;
                        dtr["WMSTYPE"] = string.IsNullOrEmpty(wdot.WMSTYPE) ? null : wdot.WMSTYPE;
                        // bool.ToString() is never empty, so each of these expressions reduces to
                        // the flag's own value.
                        dtr["StrictPicking"] = (!string.IsNullOrEmpty(wdot.StrictPicking.ToString()) && wdot.StrictPicking == true ? true : false);
                        dtr["SyncToBO"] = (!string.IsNullOrEmpty(wdot.SyncToBO.ToString()) && wdot.SyncToBO == true ? true : false);
                        dtr["MergeLines"] = (!string.IsNullOrEmpty(wdot.MergeLines.ToString()) && wdot.MergeLines == true ? true : false);
                        dtr["MergeWDocs"] = (!string.IsNullOrEmpty(wdot.MergeWDocs.ToString()) && wdot.MergeWDocs == true ? true : false);
                        dtr["ACTIVE"] = (!string.IsNullOrEmpty(wdot.ACTIVE.ToString()) && wdot.ACTIVE == true ? true : false);
                        dtr["ToPkg"] = (!string.IsNullOrEmpty(wdot.ToPkg.ToString()) && wdot.ToPkg == true ? true : false);
                        dtr["isCancelType"] = (!string.IsNullOrEmpty(wdot.isCancelType.ToString()) && wdot.isCancelType == true ? true : false);
                        dtr["isLotTracking"] = (!string.IsNullOrEmpty(wdot.isLotTracking.ToString()) && wdot.isLotTracking == true ? true : false);
                        dtr["SkipShelfCheck"] = (!string.IsNullOrEmpty(wdot.SkipShelfCheck.ToString()) && wdot.SkipShelfCheck == true ? true : false);
                        dtr["isDefaultShelfAllowed"] = (!string.IsNullOrEmpty(wdot.isDefaultShelfAllowed.ToString()) && wdot.isDefaultShelfAllowed == true ? true : false);
                        dtr["isCancelAllowed"] = (!string.IsNullOrEmpty(wdot.isCancelAllowed.ToString()) && wdot.isCancelAllowed == true ? true : false);
                        // The "-1" choice from the cancel list is kept as "-1" here. Only an empty
                        // value becomes null.
                        dtr["CancelWDOTID"] = string.IsNullOrEmpty(wdot.CancelWDOTID) ? null : wdot.CancelWDOTID;
                        dtr["CheckShelfBalance"] = (!string.IsNullOrEmpty(wdot.CheckShelfBalance.ToString()) && wdot.CheckShelfBalance == true ? true : false);
                        dtr["AnylizeSetItemsFromBO"] = (!string.IsNullOrEmpty(wdot.AnylizeSetItemsFromBO.ToString()) && wdot.AnylizeSetItemsFromBO == true ? true : false);
                        dtr["TrackSets"] = (!string.IsNullOrEmpty(wdot.TrackSets.ToString()) && wdot.TrackSets == true ? true : false);
                        dtr["WaitPkg"] = (!string.IsNullOrEmpty(wdot.WaitPkg.ToString()) && wdot.WaitPkg == true ? true : false);
                        dtr["isSNTracking"] = (!string.IsNullOrEmpty(wdot.isSNTracking.ToString()) && wdot.isSNTracking == true ? true : false);
                        dtr["ISFORQUALITYCHECK"] = (!string.IsNullOrEmpty(wdot.ISFORQUALITYCHECK.ToString()) && wdot.ISFORQUALITYCHECK == true ? true : false);
                        dtr["MergeByBranch"] = (!string.IsNullOrEmpty(wdot.MergeByBranch.ToString()) && wdot.MergeByBranch == true ? true : false);
                        dtr["MergeByWorkflow"] = (!string.IsNullOrEmpty(wdot.MergeByWorkflow.ToString()) && wdot.MergeByWorkflow == true ? true : false);

                        dt.Rows.Add(dtr);
                    }
                    ds.Tables.Add(dt);
                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SaveWDotSettings(ds);
                        if (result == 1)
                        {
                            DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        else
                            DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            // The reload runs after the wait-cursor scope has closed. It runs only when the server
            // returned 1, so a failed save leaves the user's edits in the grid.
            if (result == 1)
                Set();
        }

        /// <summary>
        /// Sends all SED rows of the selected record in one SaveWSED call. An empty list is
        /// rejected, and so is any row with no WSERID.
        /// </summary>
        private async void SaveSEDButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    string message = "";
                    var ds = new DataSet();
                    var dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("WDOTID");
                    dt.Columns.Add("WSERID");
                    dt.Columns.Add("ACTIVE");
                    // The empty-list message is recorded before the loop, which then does nothing,
                    // so the save is refused.
                    if (seds.Count == 0)
                        message = message + "Όρίστε τουλάχιστον μία σειρά για αποθήκευση!" + Environment.NewLine;
                    foreach (var sed in seds)
                    {
                        // The loop stops at the first row without a WSERID. The non-empty message
                        // then prevents the send.
                        if (string.IsNullOrEmpty(sed.WSERID))
                        {
                            message = message + "Μην αφήσετε κάποια σειρά κενή!";
                            break;
                        }
                        var dtr = dt.NewRow();
                        dtr["ID"] = string.IsNullOrEmpty(sed.ID) ? null : sed.ID;
                        dtr["WDOTID"] = string.IsNullOrEmpty(sed.WDOTID) ? null : sed.WDOTID;
                        dtr["WSERID"] = string.IsNullOrEmpty(sed.WSERID) ? null : sed.WSERID;
                        dtr["ACTIVE"] = sed.ACTIVE;
                        dt.Rows.Add(dtr);
                    }
                    ds.Tables.Add(dt);
                    if (string.IsNullOrEmpty(message))
                    {
                        var result = await request.SaveWSED(ds);
                        if (result == 1)
                        {
                            DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            // Reloading from the server refreshes the rows, including any IDs the
                            // server has assigned.
                            RefreshSED();
                        }
                        else
                            DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Έλεγχος!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Every change of the selected record reloads its SED rows. RefreshSED is not awaited, and
        /// its counter handles selections that change quickly.
        /// </summary>
        private async void GcDots_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            RefreshSED();
        }

        /// <summary>
        /// Clears seds before any await, so the grid empties at once. A record with no ID, such as
        /// an unsaved new row, has no SED rows, so the SED grid is hidden instead. The query takes
        /// the selected ID as it stands.
        /// </summary>
        public async void RefreshSED()
        {
            try
            {
                int loadVersion = ++sedLoadVersion;
                seds.Clear();
                var selectedWDot = gcDots.SelectedItem as WDot;
                if (selectedWDot != null)
                {
                    if (!string.IsNullOrEmpty(selectedWDot.ID))
                    {
                        gcSED.Visibility = Visibility.Visible;
                        dsWSER = await request.FillMobileCombobox("*", "WSED where wdotid=" + selectedWDot.ID);
                        // A later call has raised the counter during this await, so this result is
                        // stale and is dropped. The newer call fills seds.
                        if (loadVersion != sedLoadVersion) return;
                        foreach (DataRow row in dsWSER.Tables[0].Rows)
                        {
                            seds.Add(new SED
                            {
                                ID = row["ID"].ToString(),
                                WDOTID = row["WDOTID"].ToString(),
                                WSERID = row["WSERID"].ToString(),
                                ACTIVE = bool.Parse(row["ACTIVE"].ToString())

                            });
                        }
                    }
                    else
                    {
                        gcSED.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    gcSED.Visibility = Visibility.Hidden;
                }
                // Sets the same collection gcSED is already bound to, so the grid keeps showing
                // seds on every path.
                gcSED.ItemsSource = seds;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// When the selected record has an ID, a new SED row gets that record's WDOTID and starts
        /// active. Otherwise no values are preset.
        /// </summary>
        private void GrvSEDRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            var wdot = gcDots.SelectedItem as WDot;
            if (wdot != null)
            {
                if (!string.IsNullOrEmpty(wdot.ID))
                {
                    gcSED.SetCellValue(e.RowHandle, "WDOTID", wdot.ID);
                    gcSED.SetCellValue(e.RowHandle, "ACTIVE", true);
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Each time the WSERID editor opens, its items are rebuilt from Wsers minus every WSERID
        /// already used in seds. For example, with Wsers {a, b, c} and rows using a and b, the
        /// combo offers only c.
        /// </summary>
        private void GrvSEDRows_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {
                TableView view = (TableView)sender;
                string focusedColumnName = DataControlBase.CurrentColumnProperty.Name;
                if (((ColumnBase)view.FocusedColumn).FieldName == "WSERID")
                {
                    ComboBoxEdit edit = (ComboBoxEdit)(view.ActiveEditor);
                    WDot selectedWDot = gcDots.SelectedItem as WDot;
                    SED selectedSED = gcSED.SelectedItem as SED;
                    var wsers = Wsers.Where(p => !seds.Any(p2 => p2.WSERID == p.ID)).ToList();
                    ObservableCollection<Entities.Model> myWsers = new ObservableCollection<Entities.Model>();
                    foreach (Entities.Model md in wsers)
                    {
                        myWsers.Add(md);
                    }
                    // This fallback runs only when every WSER is already used. It then adds the
                    // current row's own WSERID back, so the editor still has an item for the value
                    // it shows.
                    if (wsers.Count == 0 && selectedSED != null && !string.IsNullOrEmpty(selectedSED.WSERID))
                        myWsers.Add(Wsers.Where(x => x.ID == selectedSED.WSERID).FirstOrDefault());

                    edit.ItemsSource = myWsers;
                    edit.DisplayMember = "Description";
                    edit.ValueMember = "ID";
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens a detail tab for the double-clicked record, or focuses the tab that is already
        /// open for it. Tabs are matched by title alone, and the title is built from CODE.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                WDot selectedWDot = gcDots.SelectedItem as WDot;
                string ID = selectedWDot.ID;
                // The new tab and its WDotDetails are created before the search. If a matching tab
                // already exists, this new one is dropped. The detail view gets the grid's own
                // WDot instance, not a Copy.
                TabModel tabToAdd = new TabModel("Τύπος παραστατικού: " + selectedWDot.CODE, DevExpress.Utils.DefaultBoolean.False, new WDotDetails(parentWindow, selectedWDot, this), "1");
                bool containsItem = false;
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Τύπος παραστατικού: " + selectedWDot.CODE)
                    {
                        tabToAdd = tab;
                        containsItem = true;
                        break;
                    }
                }
                if (containsItem)
                {
                    parentWindow.tbcMain.SelectedItem = tabToAdd;
                    parentWindow.CurrentTab = tabToAdd;
                }
                else
                {
                    parentWindow.Tabs.Add(tabToAdd);
                    parentWindow.tbcMain.SelectedItem = tabToAdd;
                    parentWindow.CurrentTab = tabToAdd;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("WDotDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
