/*
 * Provides an editing screen for WDot rows and, for the row selected in the gcDots grid, their
 * WSED rows that link it to WSER entries. Set loads all WDot rows and the lookup lists for the
 * grid's combo columns through RestRequests.FillMobileCombobox, then binds them. RefreshSED runs
 * on every selection change and reloads the selected row's links into the seds collection, which
 * gcSED and the WSERID editor filter both read. The two save handlers check the in-memory
 * collections, copy them into single-table DataSets and send them with SaveWDotSettings or
 * SaveWSED, then reload when the call returns 1. Double-click and the New button open a
 * WDotDetails tab in the parent MainWindow and pass this control along.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    public partial class WDotSettings : UserControl
    {
        /// <summary>
        /// In-memory form of one WDot table row as edited in gcDots. Set fills each property from
        /// the column of the same name, and SaveButton_Click writes them back column by column. A
        /// new property therefore needs a line in both places and a column in the save table.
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
            public bool AddItemInPallet { get; set; }
            public string ExtraFieldsHeaders { get; set; }

            /// <summary>
            /// Shallow copy through MemberwiseClone. Every property is a string or a bool, so the
            /// copy shares nothing that can be changed in place.
            /// </summary>
            public WDot Copy()
            {
                return (WDot)this.MemberwiseClone();
            }
        }

        /// <summary>
        /// One WSED row, linking a WDot (WDOTID) to a WSER entry (WSERID). RefreshSED loads these
        /// and SaveSEDButton_Click sends them back.
        /// </summary>
        public class SED
        {
            public string ID { get; set; }
            public string WDOTID { get; set; }
            public string WSERID { get; set; }
            public bool ACTIVE { get; set; }
        }

        private RestRequests request;
        private DataSet dsWDot;
        private DataSet dsWSER;
        /// <summary>
        /// Static backing field, so every WDotSettings instance sees the same list, and each Set
        /// call replaces it for all of them.
        /// </summary>
        private static System.Collections.ObjectModel.ObservableCollection<Model> _Wsers;
        private int BackOfficeType;
        /// <summary>
        /// Stays null until the first Set finishes, because Set fills a local collection and
        /// assigns it here only at the end.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<WDot> Wdots;
        /// <summary>
        /// Bound to gcSED. RefreshSED clears and refills this same instance, and
        /// GrvSEDRows_ShownEditor reads it to hide WSER entries already in use.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<SED> seds;
        /// <summary>
        /// Request counter for RefreshSED. Each call takes the next number, and a call whose number
        /// is no longer the latest drops its query result.
        /// </summary>
        private int sedLoadVersion;
        private System.Collections.ObjectModel.ObservableCollection<Model> Types;
        private System.Collections.ObjectModel.ObservableCollection<Model> TTC;
        private System.Collections.ObjectModel.ObservableCollection<Model> TTS;
        private System.Collections.ObjectModel.ObservableCollection<Model> Mobs;
        private System.Collections.ObjectModel.ObservableCollection<Model> WMSTypes;
        /// <summary>
        /// Choices for the CancelWDOTID column. It always starts with a fixed entry whose ID is
        /// "-1", followed by the active cancel-type WDot rows.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Model> WMSCancelDots;
        private MainWindow parentWindow;

        public static System.Collections.ObjectModel.ObservableCollection<Model> Wsers
        {
            get { return _Wsers; }
            set
            {
                _Wsers = value;
            }
        }

        /// <summary>
        /// DataContext is set to this so the XAML can bind to the control's members. Set is async
        /// void, so the constructor returns before any data has arrived.
        /// </summary>
        public WDotSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        /// <summary>
        /// Rebuilds every collection and reloads everything from the server, so it can run again
        /// safely from the Refresh button and after a successful save. Any edits in the grids that
        /// were not saved are replaced. Each await runs in sequence inside the WaitCursor scope,
        /// and any failure is logged and shown in a message box.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsWDot = new DataSet();
                dsWSER = new DataSet();
                var wdots = new System.Collections.ObjectModel.ObservableCollection<WDot>();
                seds = new System.Collections.ObjectModel.ObservableCollection<SED>();
                Types = new System.Collections.ObjectModel.ObservableCollection<Model>();
                WMSTypes = new System.Collections.ObjectModel.ObservableCollection<Model>();
                TTC = new System.Collections.ObjectModel.ObservableCollection<Model>();
                TTS = new System.Collections.ObjectModel.ObservableCollection<Model>();
                Mobs = new System.Collections.ObjectModel.ObservableCollection<Model>();
                WMSCancelDots = new System.Collections.ObjectModel.ObservableCollection<Model>();
                
                // The circuit choices are fixed in code with IDs "0", "2" and "4". The TYPE values
                // read from the database are trimmed so they can match these IDs.
                Types.Add(new Model() { ID = "0", Description = "Πώλήσεων" });
                Types.Add(new Model() { ID = "2", Description = "Ειδών" });
                Types.Add(new Model() { ID = "4", Description = "Αγορών" });

                using (new WaitCursor())
                {
                    dsWDot = await request.FillMobileCombobox("*", "WDot order by code");
                    foreach (DataRow row in dsWDot.Tables[0].Rows)
                    {
                        // Boolean columns come back as text: "True"/"False" goes through
                        // bool.Parse, and a DBNull turns into an empty string, which the guard
                        // maps to false. ACTIVE, StrictPicking and SyncToBO have no guard, so a
                        // null in any of them makes bool.Parse throw, and the whole load ends in
                        // the catch block. For CancelWDOTID, an empty value with isCancelAllowed
                        // "True" becomes "-1", which selects the fixed first entry of
                        // WMSCancelDots. With isCancelAllowed empty or "False", the value is kept
                        // as it is.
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
                            MergeLines = (!string.IsNullOrEmpty(row["MergeLines"].ToString()) ? bool.Parse(row["MergeLines"].ToString()) : false),
                            MergeWDocs = (!string.IsNullOrEmpty(row["MergeWDocs"].ToString()) ? bool.Parse(row["MergeWDocs"].ToString()) : false),
                            isCancelAllowed = (!string.IsNullOrEmpty(row["isCancelAllowed"].ToString()) ? bool.Parse(row["isCancelAllowed"].ToString()) : false),
                            isCancelType = (!string.IsNullOrEmpty(row["isCancelType"].ToString()) ? bool.Parse(row["isCancelType"].ToString()) : false),
                            ToPkg = (!string.IsNullOrEmpty(row["ToPkg"].ToString()) ? bool.Parse(row["ToPkg"].ToString()) : false),
                            isLotTracking = (!string.IsNullOrEmpty(row["isLotTracking"].ToString()) ? bool.Parse(row["isLotTracking"].ToString()) : false),
                            SkipShelfCheck = (!string.IsNullOrEmpty(row["SkipShelfCheck"].ToString()) ? bool.Parse(row["SkipShelfCheck"].ToString()) : false),
                            isDefaultShelfAllowed = (!string.IsNullOrEmpty(row["isDefaultShelfAllowed"].ToString()) ? bool.Parse(row["isDefaultShelfAllowed"].ToString()) : false),
                            CheckShelfBalance = (!string.IsNullOrEmpty(row["CheckShelfBalance"].ToString()) ? bool.Parse(row["CheckShelfBalance"].ToString()) : false),
                            AnylizeSetItemsFromBO = (!string.IsNullOrEmpty(row["AnylizeSetItemsFromBO"].ToString()) ? bool.Parse(row["AnylizeSetItemsFromBO"].ToString()) : false),
                            TrackSets = (!string.IsNullOrEmpty(row["TrackSets"].ToString()) ? bool.Parse(row["TrackSets"].ToString()) : false),
                            WaitPkg = (!string.IsNullOrEmpty(row["WaitPkg"].ToString()) ? bool.Parse(row["WaitPkg"].ToString()) : false),
                            isSNTracking = (!string.IsNullOrEmpty(row["isSNTracking"].ToString()) ? bool.Parse(row["isSNTracking"].ToString()) : false),
                            ISFORQUALITYCHECK = (!string.IsNullOrEmpty(row["ISFORQUALITYCHECK"].ToString()) ? bool.Parse(row["ISFORQUALITYCHECK"].ToString()) : false),
                            MergeByBranch = (!string.IsNullOrEmpty(row["MergeByBranch"].ToString()) ? bool.Parse(row["MergeByBranch"].ToString()) : false),
                            MergeByWorkflow = (!string.IsNullOrEmpty(row["MergeByWorkflow"].ToString()) ? bool.Parse(row["MergeByWorkflow"].ToString()) : false),
                            AddItemInPallet = (!string.IsNullOrEmpty(row["AddItemInPallet"].ToString()) ? bool.Parse(row["AddItemInPallet"].ToString()) : false),
                            ExtraFieldsHeaders = row["ExtraFieldsHeaders"].ToString(),
                            CancelWDOTID = (string.IsNullOrEmpty(row["CancelWDOTID"].ToString()) && !string.IsNullOrEmpty(row["isCancelAllowed"].ToString()) && bool.Parse(row["isCancelAllowed"].ToString()) ? "-1" : row["CancelWDOTID"].ToString())
                        });
                    }
                    // The lookup queries join code and notes into one Description column. The IDs
                    // are lower-cased before they are stored, and the later ID comparisons in this
                    // class use case-sensitive string equality.
                    DataSet dsTTS = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTS");
                    DataSet dsTTC = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTC");
                    DataSet dsWMSTypes = await request.FillMobileCombobox("ID,Description", "WMSDotType where active=1");
                    foreach (DataRow row in dsWMSTypes.Tables[0].Rows)
                    {
                        WMSTypes.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }
                    foreach (DataRow row in dsTTS.Tables[0].Rows)
                    {
                        TTS.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }

                    foreach (DataRow row in dsTTC.Tables[0].Rows)
                    {
                        TTC.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }

                    // Replaces the shared static Wsers list. GrvSEDRows_ShownEditor builds its
                    // filtered choices from this list.
                    dsWSER = await request.FillMobileCombobox("ID,Code+ ' - ' +Prints as Description", "WSER");
                    Wsers = new System.Collections.ObjectModel.ObservableCollection<Model>();
                    foreach (DataRow row in dsWSER.Tables[0].Rows)
                    {
                        Wsers.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }
                    // Reads the BackOffice value from the first row of the BackOfficeType table in
                    // the local settings XML. int.Parse throws if the value is not numeric.
                    BackOfficeType = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                    DataSet dsWCancelDots = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "WDOT where active=1 and isCancelType=1");
                    // Added before the query results, so "-1" is always the first choice and
                    // matches the value the load step maps in for cancel-allowed rows that have no
                    // CancelWDOTID.
                    WMSCancelDots.Add(new Model { ID = "-1", Description = "Αντίστροφη κίνηση χωρίς δημιουργία παραστατικού" });
                    foreach (DataRow row in dsWCancelDots.Tables[0].Rows)
                    {
                        WMSCancelDots.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }

                    // Each combo shows Description and stores ID. cbTTS and cbTTS2 share the same
                    // TTS collection instance.
                    cbTTS.ItemsSource = TTS;
                    cbTTS.DisplayMember = "Description";
                    cbTTS.ValueMember = "ID";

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

                    // The grid gets its new source only after all lookups are loaded, so the combo
                    // columns already have items when the rows appear.
                    Wdots = wdots;
                    gcDots.ItemsSource = Wdots;
                    // Binds gcSED to the new empty seds. RefreshSED fills it when a row is
                    // selected.
                    gcSED.ItemsSource = seds;
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under this context name, then shows only the
                // message to the user.
                SetError.NewError("InitializeWDotSettings", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads from the server, so any grid edits that were not saved are dropped.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passes null as the WDot for a new record, and this control as the third
                // argument. The tab is appended and then selected through the last index.
                parentWindow.Tabs.Add(new TabModel("Νέος τύπος παραστατικού: ", DevExpress.Utils.DefaultBoolean.True, new WDotDetails(parentWindow, null, this), "1"));
                parentWindow.tbcMain.SelectedItem = parentWindow.Tabs[parentWindow.Tabs.Count - 1];
            }
            catch (Exception ex)
            {
                SetError.NewError("WDotDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Checks every WDot, copies them into a DataTable inside a DataSet, and sends it with
        /// SaveWDotSettings. result starts at 0 and becomes 1 only when the server reports success.
        /// The finally block then reloads the screen, after the WaitCursor has been disposed.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            int result = 0;
            try
            {
                using (new WaitCursor())
                {
                    try
                    {
                        DataSet ds = new DataSet();
                        DataTable dt = new DataTable();
                        // Column names match the WDot property names and the names Set reads.
                        // Columns are added without a type, so they are string columns that hold
                        // the values' text.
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
                        DataColumn dynamicColumn = new DataColumn("isDefaultShelfAllowed");
                        dt.Columns.Add(dynamicColumn);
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
                        dt.Columns.Add("AddItemInPallet");
                        dt.Columns.Add("ExtraFieldsHeaders");

                        // Checks run in a fixed order: CODE, NOTES, TTCID, TTSID, TYPE, WMSTYPE.
                        // The first row that fails any check stops the loop, so only one message
                        // is shown. A non-empty message then stops the save entirely. TTSID2,
                        // PrintNOTES and CancelWDOTID are optional.
                        foreach (var wdot in Wdots)
                        {
                            // The row is created before the checks. When a check breaks out, it is
                            // never added to the table.
                            DataRow dtr = dt.NewRow();
                            if (string.IsNullOrEmpty(wdot.CODE))
                            {
                                message += "Δηλώστε Κωδικό σε όλα τα παραστατικά!";
                                break;
                            }
                            if (string.IsNullOrEmpty(wdot.NOTES))
                            {
                                message += "Δηλώστε Περιγραφή σε όλα τα παραστατικά!";
                                break;
                            }
                            if (string.IsNullOrEmpty(wdot.TTCID))
                            {
                                message += "Δηλώστε τύπο κίνησης πελάτη σε όλα τα παραστατικά!";
                                break;
                            }
                            if (string.IsNullOrEmpty(wdot.TTSID))
                            {
                                message += "Δηλώστε τύπο κίνησης ειδών σε όλα τα παραστατικά!";
                                break;
                            }
                            if (string.IsNullOrEmpty(wdot.TYPE))
                            {
                                message += "Δηλώστε κύκλωμα σε όλα τα παραστατικά!";
                                break;
                            }
                            if (string.IsNullOrEmpty(wdot.WMSTYPE))
                            {
                                message += "Δηλώστε Εισαγ/Εξαγ σε όλα τα παραστατικά!";
                                break;
                            }
                            // Empty strings are sent as null rather than as empty text. The same
                            // applies to every optional string column below.
                            dtr["ID"] = string.IsNullOrEmpty(wdot.ID) ? null : wdot.ID;
                            dtr["CODE"] = string.IsNullOrEmpty(wdot.CODE) ? null : wdot.CODE;
                            dtr["NOTES"] = string.IsNullOrEmpty(wdot.NOTES) ? null : wdot.NOTES;
                            dtr["PrintNOTES"] = string.IsNullOrEmpty(wdot.PrintNOTES) ? null : wdot.PrintNOTES;
                            dtr["TTCID"] = string.IsNullOrEmpty(wdot.TTCID) ? null : wdot.TTCID;
                            dtr["TTSID"] = string.IsNullOrEmpty(wdot.TTSID) ? null : wdot.TTSID;
                            dtr["TTSID2"] = string.IsNullOrEmpty(wdot.TTSID2) ? null : wdot.TTSID2;
                            dtr["TYPE"] = string.IsNullOrEmpty(wdot.TYPE) ? null : wdot.TYPE;
                            dtr["WMSTYPE"] = string.IsNullOrEmpty(wdot.WMSTYPE) ? null : wdot.WMSTYPE;
                            // bool.ToString() is always "True" or "False", so the empty check
                            // never fires and each flag column just gets the property's value.
                            dtr["StrictPicking"] = !string.IsNullOrEmpty(wdot.StrictPicking.ToString()) && wdot.StrictPicking;
                            dtr["SyncToBO"] = !string.IsNullOrEmpty(wdot.SyncToBO.ToString()) && wdot.SyncToBO;
                            dtr["MergeLines"] = !string.IsNullOrEmpty(wdot.MergeLines.ToString()) && wdot.MergeLines;
                            dtr["MergeWDocs"] = !string.IsNullOrEmpty(wdot.MergeWDocs.ToString()) && wdot.MergeWDocs;
                            dtr["ACTIVE"] = !string.IsNullOrEmpty(wdot.ACTIVE.ToString()) && wdot.ACTIVE;
                            dtr["ToPkg"] = !string.IsNullOrEmpty(wdot.ToPkg.ToString()) && wdot.ToPkg;
                            dtr["isCancelType"] = !string.IsNullOrEmpty(wdot.isCancelType.ToString()) && wdot.isCancelType;
                            dtr["isLotTracking"] = !string.IsNullOrEmpty(wdot.isLotTracking.ToString()) && wdot.isLotTracking;
                            dtr["SkipShelfCheck"] = !string.IsNullOrEmpty(wdot.SkipShelfCheck.ToString()) && wdot.SkipShelfCheck;
                            dtr["isDefaultShelfAllowed"] = !string.IsNullOrEmpty(wdot.isDefaultShelfAllowed.ToString()) && wdot.isDefaultShelfAllowed;
                            dtr["isCancelAllowed"] = !string.IsNullOrEmpty(wdot.isCancelAllowed.ToString()) && wdot.isCancelAllowed;
                            // A "-1" chosen from the cancel-document combo is sent as it is.
                            dtr["CancelWDOTID"] = string.IsNullOrEmpty(wdot.CancelWDOTID) ? null : wdot.CancelWDOTID;
                            dtr["CheckShelfBalance"] = !string.IsNullOrEmpty(wdot.CheckShelfBalance.ToString()) && wdot.CheckShelfBalance;
                            dtr["AnylizeSetItemsFromBO"] = !string.IsNullOrEmpty(wdot.AnylizeSetItemsFromBO.ToString()) && wdot.AnylizeSetItemsFromBO;
                            dtr["TrackSets"] = !string.IsNullOrEmpty(wdot.TrackSets.ToString()) && wdot.TrackSets;
                            dtr["WaitPkg"] = !string.IsNullOrEmpty(wdot.WaitPkg.ToString()) && wdot.WaitPkg;
                            dtr["isSNTracking"] = !string.IsNullOrEmpty(wdot.isSNTracking.ToString()) && wdot.isSNTracking;
                            dtr["ISFORQUALITYCHECK"] = !string.IsNullOrEmpty(wdot.ISFORQUALITYCHECK.ToString()) && wdot.ISFORQUALITYCHECK;
                            dtr["MergeByBranch"] = !string.IsNullOrEmpty(wdot.MergeByBranch.ToString()) && wdot.MergeByBranch;
                            dtr["MergeByWorkflow"] = !string.IsNullOrEmpty(wdot.MergeByWorkflow.ToString()) && wdot.MergeByWorkflow;
                            dtr["AddItemInPallet"] = !string.IsNullOrEmpty(wdot.AddItemInPallet.ToString()) && wdot.AddItemInPallet;
                            dtr["ExtraFieldsHeaders"] = string.IsNullOrEmpty(wdot.ExtraFieldsHeaders) ? null : wdot.ExtraFieldsHeaders;


                            dt.Rows.Add(dtr);
                        }

                        // The table is attached even when a check failed, but the request is only
                        // made when message is empty.
                        ds.Tables.Add(dt);
                        if (string.IsNullOrEmpty(message))
                        {
                            // Only a return value of 1 counts as success. Any other value shows
                            // the failure box and leaves result unequal to 1, so the finally block
                            // does not reload.
                            result = await request.SaveWDotSettings(ds);
                            if (result == 1)
                            {
                                DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            else DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    catch (Exception ex)
                    {
                        // An exception here leaves result at 0, so the finally block skips the
                        // reload and the user's edits stay in the grid.
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            finally
            {
                // Reloads only after a confirmed save, so new rows pick up the IDs the server gave
                // them.
                if(result == 1) Set();
            }
        }

        /// <summary>
        /// Saves the WSED rows of the selected WDot. It refuses when the list is empty or any row
        /// has no WSERID. On success it reloads the list through RefreshSED.
        /// </summary>
        private async void SaveSEDButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    string message = "";
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("WDOTID");
                    dt.Columns.Add("WSERID");
                    dt.Columns.Add("ACTIVE");

                    // An empty list is refused. The message ends with a newline in case another
                    // message is appended to it.
                    if (seds.Count == 0) message += "Όρίστε τουλάχιστον μία σειρά για αποθήκευση!" + Environment.NewLine;

                    // The first row without a WSERID stops the loop. The message then blocks the
                    // save, so no partial table is sent.
                    foreach (var sed in seds)
                    {
                        if (string.IsNullOrEmpty(sed.WSERID))
                        {
                            message += "Μην αφήσετε κάποια σειρά κενή!";
                            break;
                        }
                        DataRow dtr = dt.NewRow();
                        dtr["ID"] = (string.IsNullOrEmpty(sed.ID) ? null : sed.ID);
                        dtr["WDOTID"] = (string.IsNullOrEmpty(sed.WDOTID) ? null : sed.WDOTID);
                        dtr["WSERID"] = (string.IsNullOrEmpty(sed.WSERID) ? null : sed.WSERID);
                        dtr["ACTIVE"] = sed.ACTIVE;
                        dt.Rows.Add(dtr);
                    }

                    ds.Tables.Add(dt);
                    if (string.IsNullOrEmpty(message))
                    {
                        // Only a return value of 1 counts as success, and only then is the list
                        // reloaded from the server.
                        var result = await request.SaveWSED(ds);
                        if (result == 1)
                        {
                            DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            RefreshSED();
                        }
                        else DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Έλεγχος!", MessageBoxButton.OK, MessageBoxImage.Error);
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
        /// Each change of the selected WDot reloads the WSED rows that belong to it.
        /// </summary>
        private async void GcDots_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            RefreshSED();
        }

        /// <summary>
        /// Clears seds and, if the selected WDot already has an ID, queries its WSED rows and
        /// refills seds. When no row is selected, or the row has no ID yet, gcSED is hidden and
        /// stays empty. It is called on selection changes and after a successful SED save. It is
        /// public, so code outside this class can also trigger a reload.
        /// </summary>
        public async void RefreshSED()
        {
            try
            {
                // Example: selecting row A takes version 1, then row B takes version 2 before A's
                // query returns. When A's query completes, 1 no longer matches 2, so it returns
                // without adding rows. seds then ends up holding only B's links.
                int loadVersion = ++sedLoadVersion;
                // Cleared before the await, so the grid empties at once instead of showing the
                // previous row's links during the query.
                seds.Clear();
                var selectedWDot = gcDots.SelectedItem as WDot;
                if (selectedWDot != null)
                {
                    if (!string.IsNullOrEmpty(selectedWDot.ID))
                    {
                        gcSED.Visibility = Visibility.Visible;
                        // Single quotes in the ID are doubled before it is placed inside the
                        // quoted SQL literal, so a quote in the value cannot end the string early.
                        dsWSER = await request.FillMobileCombobox("*", "WSED where wdotid='" + selectedWDot.ID.Replace("'", "''") + "'");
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
                        // A WDot that has not been saved yet has no ID to link to, so the SED grid
                        // is hidden.
                        gcSED.Visibility = Visibility.Hidden;
                    }

                }
                else
                {
                    gcSED.Visibility = Visibility.Hidden;
                }
                // Rebinds gcSED to the same seds collection on every path.
                gcSED.ItemsSource = seds;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// For a new WSED row under a saved WDot, this presets WDOTID to the parent's ID and ACTIVE
        /// to true. Without a saved parent it only sets e.Handled to false.
        /// </summary>
        private void GrvSEDRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            var parentWDot = gcDots.SelectedItem as WDot;
            if (parentWDot != null)
            {
                if (!string.IsNullOrEmpty(parentWDot.ID))
                {
                    gcSED.SetCellValue(e.RowHandle, "WDOTID", parentWDot.ID);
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
        /// When the WSERID cell editor opens, its combo is limited to WSER entries that no row in
        /// seds uses yet. The current row's own value counts as used. Any exception here is
        /// swallowed, so the editor still opens with whatever items it had.
        /// </summary>
        private void GrvSEDRows_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {

                TableView view = (TableView)sender;

                if (view.FocusedColumn.FieldName == "WSERID")
                {
                    ComboBoxEdit wserCombo = (ComboBoxEdit)view.ActiveEditor;

                    var selectedSED = gcSED.SelectedItem as SED;
                    // Example: Wsers holds a, b and c, and seds uses a. The combo then offers b
                    // and c. Because the comparison is case-sensitive, an ID only counts as used
                    // when its text matches exactly.
                    System.Collections.Generic.List<Model> wsersFilter2 = Wsers.Where(p => !seds.Any(p2 => p2.WSERID == p.ID)).ToList();

                    System.Collections.ObjectModel.ObservableCollection<Model> wsersFilter = new System.Collections.ObjectModel.ObservableCollection<Model>();
                    foreach (var item in wsersFilter2)
                    {
                        wsersFilter.Add(item);
                    }

                    // When every entry is taken, the combo would otherwise be empty. In that case
                    // the selected row's current WSER entry is added back, so its value can still
                    // be shown. Example: Wsers holds a and b, both are used, and the selected row
                    // has b, so the combo shows only b.
                    if (wsersFilter2.Count == 0 && selectedSED != null && !string.IsNullOrEmpty(selectedSED.WSERID))
                        wsersFilter.Add(Wsers.Where(x => x.ID == selectedSED.WSERID).FirstOrDefault());

                    wserCombo.ItemsSource = wsersFilter;
                    wserCombo.DisplayMember = "Description";
                    wserCombo.ValueMember = "ID";
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens the selected WDot in a WDotDetails tab. If a tab with the same title is already
        /// open, that tab is selected instead. A null selection throws when CODE is read, and the
        /// catch logs the error and shows it.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                var wdot = gcDots.SelectedItem as WDot;
                // The tab and its WDotDetails view are built before the search, so a new details
                // view is created even when an open tab ends up being reused.
                TabModel inMemory = new TabModel("Τύπος παραστατικού: " + wdot.CODE, DevExpress.Utils.DefaultBoolean.True, new WDotDetails(parentWindow, wdot, this), "1");
                bool isInMemory = false;
                foreach (var it in parentWindow.Tabs)
                {
                    // Tabs are matched only by title, which is built from CODE. Two WDot rows with
                    // the same CODE therefore share one tab.
                    if (it.Title == "Τύπος παραστατικού: " + wdot.CODE)
                    {
                        inMemory = it;
                        isInMemory = true;
                        break;
                    }
                }
                // Both paths select the tab and also set CurrentTab, so tbcMain and the parent
                // window agree on which tab is active.
                if (isInMemory)
                {
                    parentWindow.tbcMain.SelectedItem = inMemory;
                    parentWindow.CurrentTab = inMemory;
                }
                else
                {
                    parentWindow.Tabs.Add(inMemory);
                    parentWindow.tbcMain.SelectedItem = inMemory;
                    parentWindow.CurrentTab = inMemory;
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
