/*
 * Edits one WDOT document type and three lists attached to it: the WSED series mappings, the
 * WMS2BO flow rules and the WDOTRULES rules. Set loads lookup lists and the selected type's rows
 * through RestRequests, binds them to combo boxes and grids, and in copy mode clears the IDs so
 * the data can be saved as a new type. SaveButton_Click validates the controls and grid rows,
 * packs them into a four-table DataSet and sends it with SaveWDotSettings; a nonzero result
 * becomes the type's ID, and Set then runs again. Grid handlers fill in new rows, narrow the combo
 * choices for each row and let Ctrl+Delete remove unsaved rows. The rule buttons open
 * EditRuleWindow with variable lists for header or line rules, and the ERP lists are static, so
 * every instance shares the set loaded by the latest Set call.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using LicenceTalleno;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for WDotDetails.xaml
    /// </summary>
    public partial class WDotDetails : UserControl
    {
        /// <summary>
        /// Owner window of this view: the print preview uses it as owner, and the copy button adds
        /// new tabs to it.
        /// </summary>
        private MainWindow parentWindow;
        /// <summary>
        /// One row of the WSED grid. It links a WSER series to a print form, a printer nickname, a
        /// copy count and an ERP document type and series; rows with an empty ID have not been
        /// saved yet.
        /// </summary>
        public class WSED
        {
            /// <summary>
            /// Null or empty for rows created in the grid or cleared by copy mode; Ctrl+Delete
            /// removes only such rows.
            /// </summary>
            public string ID { get; set; }
            public string WDOTID { get; set; }
            /// <summary>
            /// Holds the lowercased ID of one entry in Wsers, chosen through the filtered combo
            /// built in GrvWSEDRows_ShownEditor.
            /// </summary>
            public string WSERID { get; set; }
            public string PrintForm { get; set; }
            public string PrinterNicknameID { get; set; }
            /// <summary>
            /// Holds the composite "type-id" key built in Set, for example "0-abc", and not the raw
            /// ERP ID; the save strips the first two characters before sending it.
            /// </summary>
            public string BODOTID { get; set; }
            public string BOSERID { get; set; }
            /// <summary>
            /// One-character type prefix of BODOTID; GrvWSEDRows_ShownEditor compares it with the
            /// first character of each BODots ID to filter the ERP document choices.
            /// </summary>
            public string BODOTTYPE { get; set; }
            /// <summary>
            /// Stored as an int, so a blank database value is turned into 0 when it is loaded.
            /// </summary>
            public int PrintCopies { get; set; }
            public bool ACTIVE { get; set; }
        }
        /// <summary>
        /// ERP series entry whose DOTID is compared with a WSED row's BODOTID to narrow the series
        /// choices to the chosen ERP document type.
        /// </summary>
        public class SERModel
        {
            public string ID { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// Its format depends on the back office branch in Set: either the plain ERP document
            /// ID or "DOTTYPE-DOTID".
            /// </summary>
            public string DOTID { get; set; }
        }
        /// <summary>
        /// Fixed list of three type choices with IDs "0", "2" and "4"; both cbTypes and cbBOTypes
        /// use it.
        /// </summary>
        public ObservableCollection<Model> Types;
        public ObservableCollection<Model> WMSTypes;
        /// <summary>
        /// TTC and TTS are loaded from the tables of the same names; TTS feeds both cbTTS and
        /// cbTTS2.
        /// </summary>
        public ObservableCollection<Model> TTC;
        public ObservableCollection<Model> TTS;
        /// <summary>
        /// Fixed status choices with IDs "0" to "2", bound to cbStatusToSave.
        /// </summary>
        public ObservableCollection<Model> statuses;
        /// <summary>
        /// Choices for cbCancelWDotID: a fixed entry with ID "-1" followed by the active WDOT rows
        /// flagged as cancel types.
        /// </summary>
        public ObservableCollection<Model> WMSCancelDots;
        /// <summary>
        /// These backing fields are static, so every WDotDetails instance shares them, and each
        /// call to Set replaces them.
        /// </summary>
        private static ObservableCollection<Model> _Wsers;
        private static ObservableCollection<Model> _PrintForms;
        private static ObservableCollection<Model> _Printers;

        /// <summary>
        /// All WSER series, used as the full pool that GrvWSEDRows_ShownEditor filters for each
        /// row.
        /// </summary>
        public static ObservableCollection<Model> Wsers
        {
            get { return _Wsers; }
            set { _Wsers = value; }
        }
        /// <summary>
        /// File names of the report forms found in the service folder; only Description is set on
        /// each entry.
        /// </summary>
        public static ObservableCollection<Model> PrintForms
        {
            get { return _PrintForms; }
            set { _PrintForms = value; }
        }
        /// <summary>
        /// Printer nicknames joined with their branch description, keyed by the lowercased nickname
        /// ID.
        /// </summary>
        public static ObservableCollection<Model> Printers
        {
            get { return _Printers; }
            set { _Printers = value; }
        }
        private static ObservableCollection<Model> _BODots;
        private static ObservableCollection<SERModel> _BOSers;
        /// <summary>
        /// ERP document types keyed as "DOTTYPE-id", so the first character of an ID is the type
        /// used for filtering.
        /// </summary>
        public static ObservableCollection<Model> BODots
        {
            get { return _BODots; }
            set { _BODots = value; }
        }
        /// <summary>
        /// ERP series shared by all instances; Set rebuilds them only in the two back office
        /// branches.
        /// </summary>
        public static ObservableCollection<SERModel> BOSers
        {
            get { return _BOSers; }
            set { _BOSers = value; }
        }
        /// <summary>
        /// Raw DataSets from the lookup queries; only their first table is read.
        /// </summary>
        DataSet dsWSER;
        DataSet dsWSED;
        DataSet dsWCancelDots;
        /// <summary>
        /// Read in Set from the connection settings; it selects which ERP views are queried and how
        /// BOSERID choices are matched in GrvWSEDRows_ShownEditor.
        /// </summary>
        int BackOfficeType;
        /// <summary>
        /// Created anew on each Set call and then used by every other method that reaches the
        /// server.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// The type being edited; null when the view opens for a new type, and rebuilt from the
        /// controls after each save.
        /// </summary>
        WDotSettings.WDot SelectedWDot;
        private ObservableCollection<WSED> _wseds;

        /// <summary>
        /// Bound as the WSED grid's ItemsSource; Set assigns a new collection, while RefreshSED
        /// clears and refills the current one.
        /// </summary>
        public ObservableCollection<WSED> wseds
        {
            get { return _wseds; }
            set { _wseds = value; }
        }
        /// <summary>
        /// Opens the editor in normal mode. Setting DataContext to this before Set lets XAML
        /// bindings reach the public collections, and Set then loads the data asynchronously.
        /// </summary>
        public WDotDetails(MainWindow parentWindow, WDotSettings.WDot SelectedWDot, WDotSettings wDotSettings)
        {
            this.SelectedWDot = SelectedWDot;
            this.parentWindow = parentWindow;
            this.wDotSettings = wDotSettings;
            fromCopy = false;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }
        //Overload Constructor for Copy Button
        public WDotDetails(MainWindow parentWindow, WDotSettings.WDot SelectedWDot, WDotSettings wDotSettings, bool fromCopy)
        {
            // Copy-mode constructor, reached through Activator.CreateInstance in CopyButton_Click.
            // When fromCopy is true, Set clears the loaded IDs and the code after loading.
            this.SelectedWDot = SelectedWDot;
            this.parentWindow = parentWindow;
            this.wDotSettings = wDotSettings;
            this.fromCopy = fromCopy;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }
        /// <summary>
        /// async void, so callers such as the constructors and the save handler do not wait for it,
        /// and the loading continues after they return. It creates every collection first, then
        /// awaits each lookup in turn, binds the combos, and loads the three child lists only when
        /// SelectedWDot is set. Any exception is logged and shown in a message box.
        /// </summary>
        public async void Set()
        {
            try
            {
                // A fresh RestRequests and fresh collections on each call make a reload after
                // saving start from an empty state and not append to the previous lists.
                request = new RestRequests();
                dsWSER = new DataSet();
                var newWseds = new ObservableCollection<WSED>();
                Wsers = new ObservableCollection<Model>();
                PrintForms = new ObservableCollection<Model>();
                Printers = new ObservableCollection<Model>();
                Types = new ObservableCollection<Model>();
                WMSTypes = new ObservableCollection<Model>();
                dsWCancelDots = new DataSet();
                WMSCancelDots = new ObservableCollection<Model>();
                TTC = new ObservableCollection<Model>();
                TTS = new ObservableCollection<Model>();
                statuses = new ObservableCollection<Model>();
                // These IDs are fixed text values that the combo uses as EditValue; the saved TYPE
                // column holds the chosen ID.
                Types.Add(new Model() { ID = "0", Description = "Πωλήσεων" });
                Types.Add(new Model() { ID = "2", Description = "Ειδών" });
                Types.Add(new Model() { ID = "4", Description = "Αγορών" });
                statuses.Add(new Model() { ID = "0", Description = "Αρχικό Στάδιο" });
                statuses.Add(new Model() { ID = "1", Description = "Επεξεργασμένο" });
                statuses.Add(new Model() { ID = "2", Description = "Οριστικό" });
                dsWMS2BO = new DataSet();
                // The child lists are built in local collections and only assigned to the fields
                // and grids once they are complete.
                var newWMS2BOList = new ObservableCollection<WMS2BOModel>();
                WDots = new ObservableCollection<Model>();
                dsWDot = new DataSet();
                Header_Lines = new ObservableCollection<Model>();
                dsWDotRules = new DataSet();
                var newWDotRulesList = new ObservableCollection<WDotDetails.WDotRuleModel>();
                MessageTypes = new ObservableCollection<Model>();

                // Header_Lines IDs "1" and "2" decide which variable list the rule buttons offer;
                // SelectWMSRULEClick and SelectWDotRuleClick compare against them.
                Header_Lines.Add(new Model() { ID = "1", Description = "Header" });
                Header_Lines.Add(new Model() { ID = "2", Description = "Γραμμές" });

                // Message type choices with IDs "0" and "1", bound to cbMessageType for the
                // WDOTRULES grid.
                MessageTypes.Add(new Model() { ID = "0", Description = "Απαγορευτικό" });
                MessageTypes.Add(new Model() { ID = "1", Description = "Προειδοποιητικό" });


                // The wait cursor covers every await below, because the using block ends only
                // after the last query has finished.
                using (new WaitCursor())
                {
                    // FillMobileCombobox takes a column list and a FROM clause; here the
                    // description combines Code and Notes with " - ".
                    DataSet dsTTS = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTS");
                    foreach (DataRow row in dsTTS.Tables[0].Rows)
                    {
                        // The ID is lowercased as text before it becomes the combo value, and the
                        // same is done in every lookup loop below.
                        TTS.Add(new Model() { ID = (row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                    }
                    // Wsers is recreated right before it is filled, so only the rows from this
                    // query end up in the static list.
                    dsWSER = await request.FillMobileCombobox("ID,Code+ ' - ' +Prints as Description", "WSER");
                    Wsers = new ObservableCollection<Model>();
                    foreach (DataRow row in dsWSER.Tables[0].Rows)
                    {
                        Wsers.Add(new Model() { ID = (row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                    }
                    DataSet dsTTC = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTC");
                    foreach (DataRow row in dsTTC.Tables[0].Rows)
                    {
                        TTC.Add(new Model() { ID = (row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                    }
                    // The FROM argument here holds a join, so each printer is described by its
                    // nickname and its branch description.
                    DataSet dsPrinterNickNames = await request.FillMobileCombobox("printersnicknames.ID,PrinterNickname+' - ' + bra.Description as Description", "printersnicknames inner join bra on bra.id=printersnicknames.braid");
                    foreach (DataRow row in dsPrinterNickNames.Tables[0].Rows)
                    {
                        Printers.Add(new Model() { ID = (row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                    }
                    // The WHERE condition is passed inside the FROM argument, which limits the
                    // list to active WMSDotType rows.
                    DataSet dsWMSTypes = await request.FillMobileCombobox("ID,Code+ ' - ' +Description as Description", "WMSDotType where active=1");
                    foreach (DataRow row in dsWMSTypes.Tables[0].Rows)
                    {
                        WMSTypes.Add(new Model() { ID = (row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                    }
                    //PrintoutForms
                    string[] filePaths = await request.GetServiceFiles(@"CrystalReports\");
                    ObservableCollection<string> filenames = new ObservableCollection<string>();
                    foreach (var file in filePaths)
                    {
                        PrintForms.Add(new Model()
                        {
                            Description = Path.GetFileName(file)
                        });
                    }
                    // Only active WDOT rows marked as cancel types are offered as the cancel
                    // target.
                    dsWCancelDots = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "WDOT where active=1 and isCancelType=1");
                    // The fixed "-1" entry comes first; the save turns "-1" back into a null
                    // CancelWDOTID.
                    WMSCancelDots.Add(new Model()
                    {
                        ID = "-1",
                        Description = "Αντίστροφη κίνηση χωρίς δημιουργία παραστατικού"
                    });
                    foreach (DataRow row in dsWCancelDots.Tables[0].Rows)
                    {
                        WMSCancelDots.Add(new Model()
                        {
                            ID = (row["ID"].ToString().ToLower()),
                            Description = row["Description"].ToString()
                        });
                    }

                    // Combos are bound only after every lookup has loaded, with DisplayMember and
                    // ValueMember pointing at the Model properties.
                    cbTTS.ItemsSource = TTS;
                    cbTTS.DisplayMember = "Description";
                    cbTTS.ValueMember = "ID";
                    cbTTC.ItemsSource = TTC;
                    cbTTC.DisplayMember = "Description";
                    cbTTC.ValueMember = "ID";
                    cbTTS2.ItemsSource = TTS;
                    cbTTS2.DisplayMember = "Description";
                    cbTTS2.ValueMember = "ID";
                    cbTypes.ItemsSource = Types;
                    cbTypes.DisplayMember = "Description";
                    cbTypes.ValueMember = "ID";
                    cbWMSTypes.ItemsSource = WMSTypes;
                    cbWMSTypes.DisplayMember = "Description";
                    cbWMSTypes.ValueMember = "ID";
                    cbStatusToSave.ItemsSource = statuses;
                    cbStatusToSave.DisplayMember = "Description";
                    cbStatusToSave.ValueMember = "ID";
                    cbCancelWDotID.ItemsSource = WMSCancelDots;
                    cbCancelWDotID.DisplayMember = "Description";
                    cbCancelWDotID.ValueMember = "ID";


                    // Reads the BackOffice value from the first row of the BackOfficeType table in
                    // the connection settings. A non-numeric value makes int.Parse throw, and the
                    // outer catch then ends Set before the child lists load.
                    BackOfficeType = int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                    //επιστροφή τιμών από ERP
                    if (BackOfficeType == 0 || BackOfficeType == 3 || BackOfficeType == 1)
                    {
                        BODots = new ObservableCollection<Model>();
                        BOSers = new ObservableCollection<SERModel>();
                        try
                        {
                            // ERP document types come from the back office source through
                            // FillBackOfficeCombobox, sorted by description.
                            DataSet dsBODot = await request.FillBackOfficeCombobox("BOID AS ID,DESCRIPTION,DOTTYPE", "ORGVW_DOT ORDER BY DESCRIPTION");
                            foreach (DataRow row in dsBODot.Tables[0].Rows)
                            {
                                // The key combines DOTTYPE and the lowercased ID, for example
                                // DOTTYPE "0" and BOID "ABC" give "0-abc"; the first character is
                                // later used as the type filter.
                                BODots.Add(new Model() { ID = row["DOTTYPE"].ToString() + "-" + (row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                            }
                            DataSet dsBOSer = await request.FillBackOfficeCombobox("SERID AS ID,SERDESCRIPTION AS DESCRIPTION,DOTID", "ORGVW_SED ORDER BY SERDESCRIPTION");
                            foreach (DataRow row in dsBOSer.Tables[0].Rows)
                            {
                                // DOTID is kept as it comes here, so GrvWSEDRows_ShownEditor
                                // strips the "type-" prefix from BODOTID before comparing in this
                                // branch.
                                BOSers.Add(new SERModel() { ID = (row["ID"].ToString().ToLower()), Description = row["Description"].ToString(), DOTID = row["DOTID"].ToString() });
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    else if (BackOfficeType == 2 || BackOfficeType == 4)
                    {
                        BODots = new ObservableCollection<Model>();
                        BOSers = new ObservableCollection<SERModel>();
                        try
                        {
                            // Same loading as above, but from the Z_ prefixed views.
                            DataSet dsBODot = await request.FillBackOfficeCombobox("BOID AS ID,DESCRIPTION,DOTTYPE", "Z_ORGVW_DOT ORDER BY DESCRIPTION");
                            foreach (DataRow row in dsBODot.Tables[0].Rows)
                            {
                                BODots.Add(new Model() { ID = row["DOTTYPE"].ToString() + "-" + (row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                            }
                            DataSet dsBOSer = await request.FillBackOfficeCombobox("SERID AS ID,SERDESCRIPTION AS DESCRIPTION,DOTID,DOTTYPE", "Z_ORGVW_SED ORDER BY SERDESCRIPTION");
                            foreach (DataRow row in dsBOSer.Tables[0].Rows)
                            {
                                // Here DOTID gets the same "DOTTYPE-DOTID" form as the BODots
                                // keys, for example "2-15", so GrvWSEDRows_ShownEditor compares it
                                // with BODOTID unchanged.
                                BOSers.Add(new SERModel() { ID = (row["ID"].ToString().ToLower()), Description = row["Description"].ToString(), DOTID = row["DOTTYPE"].ToString() + "-" + row["DOTID"].ToString() });
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    //επιστροφή τιμών από ERP

                    if (SelectedWDot != null)
                    {
                        //wser
                        if (!string.IsNullOrEmpty(SelectedWDot.ID))
                        {
                            // Loads every WSED row whose wdotid equals the selected type's ID;
                            // this runs only when the type already has an ID.
                            dsWSED = await request.FillMobileCombobox("*", $"WSED where wdotid={SelectedWDot.ID}");
                            foreach (DataRow row in dsWSED.Tables[0].Rows)
                            {
                                newWseds.Add(new WSED()
                                {
                                    ID = row["ID"].ToString(),
                                    WDOTID = row["WDOTID"].ToString(),
                                    WSERID = row["WSERID"].ToString(),
                                    PrintForm = row["PrintForm"].ToString(),
                                    PrinterNicknameID = row["PrinterNicknameID"].ToString(),
                                    PrintCopies = string.IsNullOrEmpty(row["PrintCopies"].ToString()) ? 0 : int.Parse(row["PrintCopies"].ToString()),
                                    ACTIVE = bool.Parse(row["ACTIVE"].ToString()),
                                    BODOTID = row["BODOTTYPE"].ToString() + "-" + row["BODOTID"].ToString(),
                                    BOSERID = row["BOSERID"].ToString(),
                                    BODOTTYPE = row["BODOTTYPE"].ToString()
                                });
                            }
                        }
                        // Copies the selected type's stored values into the controls; the combos
                        // match them against their lowercased ValueMember IDs.
                        cbTTC.EditValue = SelectedWDot.TTCID;
                        cbTTS.EditValue = SelectedWDot.TTSID;
                        cbTTS2.EditValue = SelectedWDot.TTSID2;
                        cbTypes.EditValue = SelectedWDot.TYPE;
                        cbWMSTypes.EditValue = SelectedWDot.WMSTYPE;
                        ceActive.IsChecked = SelectedWDot.ACTIVE;
                        cePkg.IsChecked = SelectedWDot.ToPkg;
                        ceStrictPicking.IsChecked = SelectedWDot.StrictPicking;
                        ceMergeLines.IsChecked = SelectedWDot.MergeLines;
                        ceMergeDoc.IsChecked = SelectedWDot.MergeWDocs;
                        ceSyncToBO.IsChecked = SelectedWDot.SyncToBO;
                        teCode.Text = SelectedWDot.CODE;
                        teNotes.Text = SelectedWDot.NOTES;
                        tePNotes.Text = SelectedWDot.PrintNOTES;
                        ceIsCancelAllowed.IsChecked = SelectedWDot.isCancelAllowed;
                        ceIsCancelType.IsChecked = SelectedWDot.isCancelType;
                        cbCancelWDotID.EditValue = SelectedWDot.CancelWDOTID;
                        ceIsLotTracking.IsChecked = SelectedWDot.isLotTracking;
                        ceSkipShelfCheck.IsChecked = SelectedWDot.SkipShelfCheck;
                        ceisDefaultShelfAllowed.IsChecked = SelectedWDot.isDefaultShelfAllowed;
                        ceCheckShelfBalance.IsChecked = SelectedWDot.CheckShelfBalance;
                        ceAnylizeSetItemsFromBO.IsChecked = SelectedWDot.AnylizeSetItemsFromBO;
                        ceTrackSets.IsChecked = SelectedWDot.TrackSets;
                        ceWaitPkg.IsChecked = SelectedWDot.WaitPkg;
                        ceIsSNTracking.IsChecked = SelectedWDot.isSNTracking;
                        ceISFORQUALITYCHECK.IsChecked = SelectedWDot.ISFORQUALITYCHECK;
                        ceMergeByBranch.IsChecked = SelectedWDot.MergeByBranch;
                        ceMergeByWorkflow.IsChecked = SelectedWDot.MergeByWorkflow;
                    }
                    else
                    {
                        // A new type starts as active; every other check box keeps its XAML
                        // default.
                        ceActive.IsChecked = true;
                    }
                    // cbBOTypes reuses the same fixed Types list as cbTypes.
                    cbBOTypes.ItemsSource = Types;
                    cbBOTypes.DisplayMember = "Description";
                    cbBOTypes.ValueMember = "ID";
                    // The grid is bound to the finished collection; in copy mode the same row
                    // objects have their IDs cleared later in this method.
                    wseds = newWseds;
                    gcWSED.ItemsSource = wseds;
                    //wms2bo
                    if (SelectedWDot != null)
                    {
                        // Flow rules are loaded for any selected type; unlike the WSED query, this
                        // one is not guarded by an ID check.
                        dsWMS2BO = await request.FillMobileCombobox("*", $"WMS2BO where wdotid={SelectedWDot.ID}");
                        foreach (DataRow row in dsWMS2BO.Tables[0].Rows)
                        {
                            newWMS2BOList.Add(new WMS2BOModel()
                            {
                                ID = row["ID"].ToString(),
                                PICKINGWDOTID = row["PICKINGWDOTID"].ToString(),
                                WDOTID = row["WDOTID"].ToString(),
                                WMSRULE = row["WMSRULE"].ToString(),
                                NOTES = row["NOTES"].ToString(),
                                ACTIVE = bool.Parse(row["ACTIVE"].ToString()),
                                HEADER_LINES = row["HEADER_LINES"].ToString(),
                                StatusToSave = row["StatusToSave"].ToString(),
                                QuantityToSave = row["QuantityToSave"].ToString()
                            });
                        }
                    }
                    // All WDOT types, sorted by code, feed the next-type combos of both rule
                    // grids.
                    dsWDot = await request.FillMobileCombobox("ID,CODE+' - '+ NOTES AS DESCRIPTION", "WDOT ORDER BY CODE");
                    foreach (DataRow row in dsWDot.Tables[0].Rows)
                    {
                        WDots.Add(new Model() { ID = (row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                    }
                    cbHeader_Lines2.ItemsSource = Header_Lines;
                    cbHeader_Lines2.DisplayMember = "Description";
                    cbHeader_Lines2.ValueMember = "ID";
                    // cbPickingWDot, cbWDot2 and cbWDot share the one WDots collection.
                    cbPickingWDot.ItemsSource = WDots;
                    cbPickingWDot.DisplayMember = "Description";
                    cbPickingWDot.ValueMember = "ID";
                    cbWDot2.ItemsSource = WDots;
                    cbWDot2.DisplayMember = "Description";
                    cbWDot2.ValueMember = "ID";
                    WMS2BOList = newWMS2BOList;
                    gcWMS2BO.ItemsSource = WMS2BOList;

                    //wdotrules
                    if (SelectedWDot != null)
                    {
                        // Loads the rules linked to the selected type, with the same ID filter as
                        // the flow rules query.
                        dsWDotRules = await request.FillMobileCombobox("*", $"WDOTRULES where wdotid={SelectedWDot.ID}");
                        foreach (DataRow row in dsWDotRules.Tables[0].Rows)
                        {
                            newWDotRulesList.Add(new WDotRuleModel()
                            {
                                ID = row["ID"].ToString(),
                                MESSAGE = row["MESSAGE"].ToString(),
                                MESSAGE_TYPE = row["MESSAGE_TYPE"].ToString(),
                                WDOTID = row["WDOTID"].ToString(),
                                WMSRULE = row["WMSRULE"].ToString(),
                                NOTES = row["NOTES"].ToString(),
                                ACTIVE = bool.Parse(row["ACTIVE"].ToString()),
                                HEADER_LINES = row["HEADER_LINES"].ToString()
                            });
                        }

                    }
                    cbHeader_Lines.ItemsSource = Header_Lines;
                    cbHeader_Lines.DisplayMember = "Description";
                    cbHeader_Lines.ValueMember = "ID";
                    cbWDot.ItemsSource = WDots;
                    cbWDot.DisplayMember = "Description";
                    cbWDot.ValueMember = "ID";
                    cbMessageType.ItemsSource = MessageTypes;
                    cbMessageType.DisplayMember = "Description";
                    cbMessageType.ValueMember = "ID";
                    WDotRulesList = newWDotRulesList;
                    gcWDotRules.ItemsSource = WDotRulesList;
                    // In copy mode the loaded data becomes a template: the type loses its ID and
                    // code, and each child row loses its ID and WDOTID. The save then sends them
                    // with null IDs, and the empty code makes the user enter a new one before the
                    // validation passes.
                    if (fromCopy == true)
                    {
                        SelectedWDot.ID = null;
                        SelectedWDot.CODE = "";
                        teCode.Text = "";
                        foreach (var item in WMS2BOList)
                        {
                            item.ID = null;
                            item.WDOTID = null;
                        }
                        foreach (var item in WDotRulesList)
                        {
                            item.ID = null;
                            item.WDOTID = null;
                        }
                        foreach (var item in wseds)
                        {
                            item.ID = null;
                            item.WDOTID = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // SetError.NewError logs the context name, the full exception text and its message
                // before the message box is shown.
                SetError.NewError("InitializeWDotDetails", $"{ex?.ToString()}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the combo's popup on any left click, not just on its drop-down button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is DevExpress.Xpf.Editors.ComboBoxEdit boxEdit)
                boxEdit.IsPopupOpen = true;

        }
        /// <summary>
        /// Shows the print preview of the WSED grid view, owned by the parent window.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvWSEDRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", $"{ex?.ToString()}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Collects every validation message first and saves only if none was added, so the user
        /// sees every problem at once. The DataSet sent holds four tables in order: the type
        /// header, WSED, WMS2BO and WDOTRULES. On success the ID returned becomes the type's ID and
        /// the whole view is reloaded.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            int result = 0;
            // Counts how many of the three merge options are checked; more than one is rejected.
            int countMerge = 0;
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    // Single-row header table; every column is untyped, so values are stored as
                    // strings or null.
                    DataTable dt = new DataTable();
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
                    dt.Columns.Add("MergeWDocs");
                    dt.Columns.Add("SyncToBO");
                    dt.Columns.Add("ACTIVE");
                    dt.Columns.Add("isCancelType");
                    dt.Columns.Add("isCancelAllowed");
                    dt.Columns.Add("isLotTracking");
                    dt.Columns.Add("SkipShelfCheck");
                    dt.Columns.Add("isDefaultShelfAllowed");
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
                    var dtr = dt.NewRow();
                    // Code, description, print description, TTC, TTS, type and WMS type are
                    // required; TTS2 and the cancel target are not checked.
                    if (string.IsNullOrEmpty(teCode.Text))
                    {
                        message += "Δηλώστε Κωδικό στο παραστατικό!" + Environment.NewLine;
                    }
                    if (string.IsNullOrEmpty(teNotes.Text))
                    {
                        message += "Δηλώστε Περιγραφή στο παραστατικό!" + Environment.NewLine;
                    }
                    if (string.IsNullOrEmpty(tePNotes.Text))
                    {
                        message += "Δηλώστε Εκτυπώμενη Περιγραφή στον τύπο!" + Environment.NewLine;
                    }
                    if (cbTTC.EditValue == null)
                    {
                        message += "Δηλώστε τύπο κίνησης συναλλασσομένου στον τύπο!" + Environment.NewLine;
                    }
                    if (cbTTS.EditValue == null)
                    {
                        message += "Δηλώστε τύπο κίνησης ειδών στον τύπο!" + Environment.NewLine;
                    }
                    if (cbTypes.EditValue == null)
                    {
                        message += "Δηλώστε κύκλωμα στον τύπο!" + Environment.NewLine;
                    }
                    if (cbWMSTypes.EditValue == null)
                    {
                        message += "Δηλώστε Εισαγ/Εξαγ στον τύπο!" + Environment.NewLine;
                    }
                    // Example: MergeByBranch and MergeWDocs both checked give countMerge 2 and a
                    // validation message; a single checked option passes.
                    if (ceMergeByBranch.IsChecked == true)
                    {
                        countMerge++;
                    }
                    if (ceMergeByWorkflow.IsChecked == true)
                    {
                        countMerge++;
                    }
                    if (ceMergeDoc.IsChecked == true)
                    {
                        countMerge++;
                    }
                    if (countMerge > 1)
                    {
                        message += "Διαλέξτε μέχρι ΕΝΑΝ τρόπο για συγχώνευση των παραστατικών προς το ERP!" + Environment.NewLine;
                    }

                    // A null ID marks a type that has not been saved yet, which is the case for
                    // new types and for copies.
                    dtr["ID"] = SelectedWDot == null ? null : SelectedWDot.ID;
                    dtr["CODE"] = string.IsNullOrEmpty(teCode.Text) ? null : teCode.Text;
                    dtr["NOTES"] = string.IsNullOrEmpty(teNotes.Text) ? null : teNotes.Text;
                    dtr["PrintNOTES"] = string.IsNullOrEmpty(tePNotes.Text) ? null : tePNotes.Text;
                    dtr["TTCID"] = (cbTTC.EditValue == null) ? null : cbTTC.EditValue.ToString();
                    dtr["TTSID"] = (cbTTS.EditValue == null) ? null : cbTTS.EditValue.ToString();
                    dtr["TTSID2"] = (cbTTS2.EditValue == null) ? null : cbTTS2.EditValue.ToString();
                    dtr["TYPE"] = (cbTypes.EditValue == null) ? null : cbTypes.EditValue.ToString();
                    dtr["WMSTYPE"] = (cbWMSTypes.EditValue == null) ? null : cbWMSTypes.EditValue.ToString();
                    // IsChecked is a nullable bool, so ToString gives "True" or "False", or an
                    // empty string when the box holds no value.
                    dtr["StrictPicking"] = ceStrictPicking.IsChecked.ToString();
                    dtr["SyncToBO"] = ceSyncToBO.IsChecked.ToString();
                    dtr["MergeLines"] = ceMergeLines.IsChecked.ToString();
                    dtr["MergeWDocs"] = ceMergeDoc.IsChecked.ToString();
                    dtr["ACTIVE"] = ceActive.IsChecked.ToString();
                    dtr["isCancelType"] = ceIsCancelType.IsChecked.ToString();
                    dtr["isCancelAllowed"] = ceIsCancelAllowed.IsChecked.ToString();
                    // Both a missing selection and the fixed "-1" entry are stored as a null
                    // CancelWDOTID.
                    dtr["CancelWDOTID"] = cbCancelWDotID.EditValue == null || cbCancelWDotID.EditValue.ToString() == "-1" ? null : cbCancelWDotID.EditValue.ToString();
                    dtr["ToPkg"] = cePkg.IsChecked.ToString();
                    dtr["isLotTracking"] = ceIsLotTracking.IsChecked.ToString();
                    dtr["SkipShelfCheck"] = ceSkipShelfCheck.IsChecked.ToString();
                    dtr["isDefaultShelfAllowed"] = ceisDefaultShelfAllowed.IsChecked.ToString();
                    dtr["CheckShelfBalance"] = ceCheckShelfBalance.IsChecked.ToString();
                    dtr["AnylizeSetItemsFromBO"] = ceAnylizeSetItemsFromBO.IsChecked.ToString();
                    dtr["TrackSets"] = ceTrackSets.IsChecked.ToString();
                    dtr["WaitPkg"] = ceWaitPkg.IsChecked.ToString();
                    dtr["isSNTracking"] = ceIsSNTracking.IsChecked.ToString();
                    dtr["ISFORQUALITYCHECK"] = ceISFORQUALITYCHECK.IsChecked.ToString();
                    dtr["MergeByBranch"] = ceMergeByBranch.IsChecked.ToString();
                    dtr["MergeByWorkflow"] = ceMergeByWorkflow.IsChecked.ToString();
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);
                    // The WSED table is built even when validation has already failed, but it is
                    // sent only when no message was added.
                    DataTable dt2 = new DataTable();
                    dt2.Columns.Add("ID");
                    dt2.Columns.Add("WDOTID");
                    dt2.Columns.Add("WSERID");
                    dt2.Columns.Add("BODOTID");
                    dt2.Columns.Add("BOSERID");
                    dt2.Columns.Add("BODOTTYPE");
                    dt2.Columns.Add("PrintForm");
                    dt2.Columns.Add("PrinterNicknameID");
                    dt2.Columns.Add("PrintCopies");
                    dt2.Columns.Add("ACTIVE");
                    // At least one WSED row is required, whether active or not.
                    if (wseds.Count == 0)
                        message += "Όρίστε τουλάχιστον μία σειρά για αποθήκευση!" + Environment.NewLine;
                    foreach (var sed in wseds)
                    {
                        // With sync to the ERP turned on, each active row needs an ERP document
                        // type; an empty value or the "-" left by blank columns fails. The first
                        // failing row adds the message and stops the loop, so later rows are not
                        // added to the table.
                        if (ceSyncToBO.IsChecked.Value)//control if we mark wdot sync to erp
                        {
                            if (((string.IsNullOrEmpty(sed.BODOTID) || sed.BODOTID == "-") && sed.ACTIVE))
                            {
                                message += $"Δηλώστε τύπο παραστατικού και σειρές ERP σε όλες τις αντιστοιχίες εφόσον επιθυμείτε την δημιουργία παραστατικού στο ERP!";
                                break;
                            }
                        }
                        var dtr2 = dt2.NewRow();
                        // Empty strings become null so the server receives DBNull and not "" for
                        // missing values.
                        dtr2["ID"] = (string.IsNullOrEmpty(sed.ID) ? (object)null : (object)sed.ID);
                        dtr2["WDOTID"] = (string.IsNullOrEmpty(sed.WDOTID) ? (object)null : (object)sed.WDOTID);
                        dtr2["WSERID"] = (string.IsNullOrEmpty(sed.WSERID) ? (object)null : (object)sed.WSERID);
                        // Removes the two-character "type-" prefix from the composite key, for
                        // example "0-abc" becomes "abc"; the type itself is sent separately in
                        // BODOTTYPE. Empty and "-" become null.
                        dtr2["BODOTID"] = !string.IsNullOrEmpty(sed.BODOTID) && sed.BODOTID != "-" ? sed.BODOTID.Remove(0,2) : null;
                        dtr2["BOSERID"] = string.IsNullOrEmpty(sed.BOSERID) ? (object)null : (object)sed.BOSERID;
                        dtr2["BODOTTYPE"] = string.IsNullOrEmpty(sed.BODOTTYPE) ? (object)null : (object)sed.BODOTTYPE;
                        dtr2["PrintForm"] = string.IsNullOrEmpty(sed.PrintForm) ? (object)null : (object)sed.PrintForm;
                        dtr2["PrinterNicknameID"] = string.IsNullOrEmpty(sed.PrinterNicknameID) ? (object)null : (object)sed.PrinterNicknameID;
                        // The string form of an int is never empty, so this stores PrintCopies
                        // itself.
                        dtr2["PrintCopies"] = string.IsNullOrEmpty(sed.PrintCopies.ToString()) ? 0 : sed.PrintCopies;
                        dtr2["ACTIVE"] = sed.ACTIVE;
                        dt2.Rows.Add(dtr2);
                    }
                    ds.Tables.Add(dt2);
                    DataTable dt3 = new DataTable();//wms2bo
                    dt3.Columns.Add("ID");
                    dt3.Columns.Add("WDOTID");
                    dt3.Columns.Add("PICKINGWDOTID");
                    dt3.Columns.Add("HEADER_LINES");
                    dt3.Columns.Add("QuantityToSave");
                    dt3.Columns.Add("StatusToSave");
                    dt3.Columns.Add("WMSRULE");
                    dt3.Columns.Add("NOTES");
                    dt3.Columns.Add("ACTIVE");
                    // Set by the first flow rule row that lacks a required field; the loop stops
                    // there.
                    bool nullinputfound = false;
                    foreach (var item in WMS2BOList)
                    {
                        // A row needs its rule text, its next type and its header/lines choice
                        // before it can be sent.
                        if (!string.IsNullOrEmpty(item.WMSRULE) && !string.IsNullOrEmpty(item.PICKINGWDOTID) && !string.IsNullOrEmpty(item.WMSRULE) && !string.IsNullOrEmpty(item.HEADER_LINES))
                        {
                            var dtr2 = dt3.NewRow();
                            dtr2["ID"] = string.IsNullOrEmpty(item.ID) ? (object)null : (object)item.ID;
                            dtr2["WDOTID"] = string.IsNullOrEmpty(item.WDOTID) ? (object)null : (object)item.WDOTID;
                            dtr2["PICKINGWDOTID"] = string.IsNullOrEmpty(item.PICKINGWDOTID) ? (object)null : (object)item.PICKINGWDOTID;
                            dtr2["HEADER_LINES"] = string.IsNullOrEmpty(item.HEADER_LINES) ? (object)null : (object)item.HEADER_LINES;
                            dtr2["StatusToSave"] = string.IsNullOrEmpty(item.StatusToSave) ? (object)null : (object)item.StatusToSave;
                            dtr2["QuantityToSave"] = string.IsNullOrEmpty(item.QuantityToSave) ? (object)null : (object)item.QuantityToSave;
                            dtr2["WMSRULE"] = string.IsNullOrEmpty(item.WMSRULE) ? (object)null : (object)item.WMSRULE;
                            dtr2["NOTES"] = string.IsNullOrEmpty(item.NOTES) ? (object)null : (object)item.NOTES;
                            // The string form of a bool is never empty, so this stores ACTIVE
                            // itself.
                            dtr2["ACTIVE"] = !string.IsNullOrEmpty(item.ACTIVE.ToString()) && item.ACTIVE;
                            dt3.Rows.Add(dtr2);
                        }
                        else
                        {
                            nullinputfound = true;
                            break;
                        }
                    }
                    // The message names the three required flow rule fields.
                    if (nullinputfound)
                        message += "Τα πεδία : Κανόνας,Επόμενος Τύπος,Header/Γραμμές είναι υποχρεωτικά στους κανόνες ροής!";
                    ds.Tables.Add(dt3);
                    DataTable dt4 = new DataTable();//wdotrules
                    dt4.Columns.Add("ID");
                    dt4.Columns.Add("WDOTID");
                    dt4.Columns.Add("MESSAGE");
                    dt4.Columns.Add("HEADER_LINES");
                    dt4.Columns.Add("MESSAGE_TYPE");
                    dt4.Columns.Add("WMSRULE");
                    dt4.Columns.Add("NOTES");
                    dt4.Columns.Add("ACTIVE");
                    // Same pattern as the flow rules: the first incomplete rule stops the loop and
                    // adds one message.
                    bool nullInputFound = false;
                    foreach (var item in WDotRulesList)
                    {
                        // A rule needs its rule text, its message, its message type and its
                        // header/lines choice.
                        if (!string.IsNullOrEmpty(item.WMSRULE) && !string.IsNullOrEmpty(item.MESSAGE) && !string.IsNullOrEmpty(item.MESSAGE_TYPE) && !string.IsNullOrEmpty(item.HEADER_LINES))
                        {
                            var dtr3 = dt4.NewRow();
                            dtr3["ID"] = string.IsNullOrEmpty(item.ID) ? (object)null : (object)item.ID;
                            dtr3["WDOTID"] = string.IsNullOrEmpty(item.WDOTID) ? (object)null : (object)item.WDOTID;
                            dtr3["MESSAGE"] = string.IsNullOrEmpty(item.MESSAGE) ? (object)null : (object)item.MESSAGE;
                            dtr3["MESSAGE_TYPE"] = string.IsNullOrEmpty(item.MESSAGE_TYPE) ? (object)null : (object)item.MESSAGE_TYPE;
                            dtr3["HEADER_LINES"] = string.IsNullOrEmpty(item.HEADER_LINES) ? (object)null : (object)item.HEADER_LINES;
                            dtr3["WMSRULE"] = string.IsNullOrEmpty(item.WMSRULE) ? (object)null : (object)item.WMSRULE;
                            dtr3["NOTES"] = string.IsNullOrEmpty(item.NOTES) ? (object)null : (object)item.NOTES;
                            dtr3["ACTIVE"] = !string.IsNullOrEmpty(item.ACTIVE.ToString()) && item.ACTIVE == true;
                            dt4.Rows.Add(dtr3);
                        }
                        else
                        {
                            nullInputFound = true;
                            break;
                        }
                    }
                    if (nullInputFound)
                        message += "Τα πεδία : Κανόνας,Μήνυμα,Τύπος Μηνύματος,Header/Γραμμές είναι υποχρεωτικά στους κανόνες επικαιροποίησης!";
                    ds.Tables.Add(dt4);
                    // Only an empty message list leads to the server call; otherwise every
                    // collected message is shown together and nothing is sent.
                    if (string.IsNullOrEmpty(message))
                    {
                        // SaveWDotSettings returns an int; a nonzero value is read as success and
                        // used as the type's ID, and zero as failure.
                        result = await request.SaveWDotSettings(ds);
                        // Keeps the current ID before SelectedWDot is replaced with a new object
                        // built from the controls.
                        string WDOTID = SelectedWDot == null ? null : SelectedWDot.ID;
                        // Rebuilds the selected type from the controls so the reload shows what
                        // was saved; a check box with no value gives an empty string and so false.
                        SelectedWDot =
                            new WDotSettings.WDot()
                            {
                                ID = WDOTID,
                                CODE = string.IsNullOrEmpty(teCode.Text) ? null : teCode.Text,
                                NOTES = string.IsNullOrEmpty(teNotes.Text) ? null : teNotes.Text,
                                PrintNOTES = string.IsNullOrEmpty(tePNotes.Text) ? null : tePNotes.Text,
                                TTCID = (cbTTC.EditValue == null) ? null : cbTTC.EditValue.ToString(),
                                TTSID = (cbTTS.EditValue == null) ? null : cbTTS.EditValue.ToString(),
                                TTSID2 = (cbTTS2.EditValue == null) ? null : cbTTS2.EditValue.ToString(),
                                TYPE = (cbTypes.EditValue == null) ? null : cbTypes.EditValue.ToString(),
                                WMSTYPE = (cbWMSTypes.EditValue == null) ? null : cbWMSTypes.EditValue.ToString(),
                                StrictPicking = string.IsNullOrEmpty(ceStrictPicking.IsChecked.ToString()) ? false : bool.Parse(ceStrictPicking.IsChecked.ToString()),
                                SyncToBO = string.IsNullOrEmpty(ceSyncToBO.IsChecked.ToString()) ? false : bool.Parse(ceSyncToBO.IsChecked.ToString()),
                                MergeLines = string.IsNullOrEmpty(ceMergeLines.IsChecked.ToString()) ? false : bool.Parse(ceMergeLines.IsChecked.ToString()),
                                MergeWDocs = string.IsNullOrEmpty(ceMergeDoc.IsChecked.ToString()) ? false : bool.Parse(ceMergeDoc.IsChecked.ToString()),
                                ACTIVE = string.IsNullOrEmpty(ceActive.IsChecked.ToString()) ? false : bool.Parse(ceActive.IsChecked.ToString()),
                                isCancelType = string.IsNullOrEmpty(ceIsCancelType.IsChecked.ToString()) ? false : bool.Parse(ceIsCancelType.IsChecked.ToString()),
                                isCancelAllowed = string.IsNullOrEmpty(ceIsCancelAllowed.IsChecked.ToString()) ? false : bool.Parse(ceIsCancelAllowed.IsChecked.ToString()),
                                isLotTracking = string.IsNullOrEmpty(ceIsLotTracking.IsChecked.ToString()) ? false : bool.Parse(ceIsLotTracking.IsChecked.ToString()),
                                SkipShelfCheck = string.IsNullOrEmpty(ceSkipShelfCheck.IsChecked.ToString()) ? false : bool.Parse(ceSkipShelfCheck.IsChecked.ToString()),
                                isDefaultShelfAllowed = string.IsNullOrEmpty(ceisDefaultShelfAllowed.IsChecked.ToString()) ? false : bool.Parse(ceisDefaultShelfAllowed.IsChecked.ToString()),
                                CheckShelfBalance = string.IsNullOrEmpty(ceCheckShelfBalance.IsChecked.ToString()) ? false : bool.Parse(ceCheckShelfBalance.IsChecked.ToString()),
                                AnylizeSetItemsFromBO = string.IsNullOrEmpty(ceAnylizeSetItemsFromBO.IsChecked.ToString()) ? false : bool.Parse(ceAnylizeSetItemsFromBO.IsChecked.ToString()),
                                TrackSets = string.IsNullOrEmpty(ceTrackSets.IsChecked.ToString()) ? false : bool.Parse(ceTrackSets.IsChecked.ToString()),
                                WaitPkg = string.IsNullOrEmpty(ceWaitPkg.IsChecked.ToString()) ? false : bool.Parse(ceWaitPkg.IsChecked.ToString()),
                                CancelWDOTID = (cbCancelWDotID.EditValue == null || cbCancelWDotID.EditValue.ToString() == "-1") ? null : cbCancelWDotID.EditValue.ToString(),
                                ToPkg = string.IsNullOrEmpty(cePkg.IsChecked.ToString()) ? false : bool.Parse(cePkg.IsChecked.ToString()),
                                isSNTracking = string.IsNullOrEmpty(ceIsSNTracking.IsChecked.ToString()) ? false : bool.Parse(ceIsSNTracking.IsChecked.ToString()),
                                ISFORQUALITYCHECK = string.IsNullOrEmpty(ceISFORQUALITYCHECK.IsChecked.ToString()) ? false : bool.Parse(ceISFORQUALITYCHECK.IsChecked.ToString()),
                                MergeByBranch = string.IsNullOrEmpty(ceMergeByBranch.IsChecked.ToString()) ? false : bool.Parse(ceMergeByBranch.IsChecked.ToString()),
                                MergeByWorkflow = string.IsNullOrEmpty(ceMergeByWorkflow.IsChecked.ToString()) ? false : bool.Parse(ceMergeByWorkflow.IsChecked.ToString()),
                            };
                        // The ID is set before the reload because Set uses SelectedWDot.ID to
                        // query the child rows. fromCopy must be cleared first, or the reload
                        // would clear the IDs and code of the saved copy again. wDotSettings.Set
                        // refreshes the owning list.
                        if (result != 0)
                        {
                            DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            SelectedWDot.ID = result.ToString();
                            fromCopy = false;
                            wDotSettings.Set();
                            Set();
                        }
                        else
                        {
                            DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // Unlike Set, failures here are written to the console and shown, but not
                    // passed to SetError.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
        }
        /// <summary>
        /// Reloads the WSED rows in place into the existing wseds collection, so the grid bound to
        /// it sees the change without being rebound. It copies BODOTID and BOSERID as stored and
        /// leaves BODOTTYPE unset, unlike Set.
        /// </summary>
        private async void RefreshSED()
        {
            try
            {
                // Clearing comes first, so the list stays empty when there is no selected type or
                // no ID.
                wseds.Clear();
                if (SelectedWDot != null)
                {
                    //wser
                    if (!string.IsNullOrEmpty(SelectedWDot.ID))
                    {
                        dsWSED = await request.FillMobileCombobox("*", $"WSED where wdotid={SelectedWDot.ID}");
                        foreach (DataRow row in dsWSED.Tables[0].Rows)
                        {
                            wseds.Add(new WSED()
                            {
                                ID = row["ID"].ToString(),
                                WDOTID = row["WDOTID"].ToString(),
                                WSERID = row["WSERID"].ToString(),
                                PrintForm = row["PrintForm"].ToString(),
                                PrinterNicknameID = row["PrinterNicknameID"].ToString(),
                                PrintCopies = string.IsNullOrEmpty(row["PrintCopies"].ToString()) ? 0 : int.Parse(row["PrintCopies"].ToString()),
                                ACTIVE = bool.Parse(row["ACTIVE"].ToString()),
                                BODOTID = row["BODOTID"].ToString(),
                                BOSERID = row["BOSERID"].ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RefreshSedWDotDetails", $"{ex?.ToString()}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Seeds a new WSED row with the current type's ID and marks it active. When the type
        /// exists but has no ID, as in copy mode, the cells are left as they are; when there is no
        /// type at all, WDOTID is set to an empty string.
        /// </summary>
        private void GrvWSEDRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            //WDOTID Feed
            if (SelectedWDot != null)
            {
                if (!string.IsNullOrEmpty(SelectedWDot.ID))
                {
                    gcWSED.SetCellValue(e.RowHandle, "WDOTID", SelectedWDot.ID);
                    gcWSED.SetCellValue(e.RowHandle, "ACTIVE", true);
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                gcWSED.SetCellValue(e.RowHandle, "WDOTID", "");
                gcWSED.SetCellValue(e.RowHandle, "ACTIVE", true);
            }
        }
        /// <summary>
        /// Runs when a cell editor opens and replaces that combo's ItemsSource with choices that
        /// depend on the row. Any exception, such as a row with no BODOTTYPE, is caught and
        /// ignored, and the editor keeps its earlier list.
        /// </summary>
        private void GrvWSEDRows_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {
                TableView view = (TableView)sender;
                string TextProperty = DataControlBase.CurrentColumnProperty.Name;
                if (view.FocusedColumn.FieldName == "WSERID")
                {
                    // The active editor is cast to ComboBoxEdit, so the columns handled here must
                    // use combo editors.
                    var editor = (DevExpress.Xpf.Editors.ComboBoxEdit)view.ActiveEditor;
                    WSED selectedWSED = gcWSED.SelectedItem as WSED;
                    // Keeps only series that no WSED row uses yet, for example with series a, b, c
                    // and rows using a and b only c remains; the selected row's own series is then
                    // added back so its value can still show.
                    List<Model> wsersLeft = Wsers.Where(p => !wseds.Any(p2 => p2.WSERID == p.ID)).ToList();
                    ObservableCollection<Model> sources = new ObservableCollection<Model>();
                    foreach (var item in wsersLeft)
                    {
                        sources.Add(item);
                    }
                    if(selectedWSED != null)
                    if (!string.IsNullOrEmpty(selectedWSED.WSERID))
                        sources.Add(Wsers.Where(x => x.ID == selectedWSED.WSERID).FirstOrDefault());

                    editor.ItemsSource = sources;
                    editor.DisplayMember = "Description";
                    editor.ValueMember = "ID";
                }

                // Lists only ERP documents whose key starts with the row's type, for example
                // BODOTTYPE "2" keeps "2-x" and drops "0-y".
                if (view.FocusedColumn.FieldName == "BODOTID")
                {
                    var editor = (DevExpress.Xpf.Editors.ComboBoxEdit)view.ActiveEditor;
                    WSED selectedWSED = view.FocusedRow as WSED;
                    List<Model> sources = BODots.Where(x => (x.ID.ToUpper()).Substring(0, 1) == selectedWSED.BODOTTYPE.ToUpper()).ToList();
                    ObservableCollection<Model> @add = new ObservableCollection<Model>();
                    foreach (var modelItem in sources)
                    {
                        add.Add(modelItem);
                    }
                    editor.ItemsSource = add;
                    editor.DisplayMember = "Description";
                    editor.ValueMember = "ID";
                }

                // Series are matched by DOTID against the row's ERP document key; how depends on
                // the back office branch used in Set.
                if (view.FocusedColumn.FieldName == "BOSERID")
                {
                    var editor = (DevExpress.Xpf.Editors.ComboBoxEdit)view.ActiveEditor;
                    WSED selectedWSED = view.FocusedRow as WSED;
                    List<SERModel> sources = new List<SERModel>();
                    // In the Z_ branch both sides have the form "type-id" and are compared as they
                    // are; in the other branch the two-character prefix is removed first, for
                    // example "0-abc" becomes "ABC" after uppercasing.
                    if (BackOfficeType == 2 || BackOfficeType == 4)
                        sources = BOSers.Where(x => x.DOTID.ToUpper() == (selectedWSED.BODOTID.ToUpper())).ToList();
                    else
                        sources = BOSers.Where(x => x.DOTID.ToUpper() == (selectedWSED.BODOTID.ToUpper().Remove(0,2))).ToList();
                    ObservableCollection<SERModel> @add = new ObservableCollection<SERModel>();
                    foreach (var modelItem in sources)
                    {
                        add.Add(modelItem);
                    }
                    editor.ItemsSource = add;
                    editor.DisplayMember = "Description";
                    editor.ValueMember = "ID";
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Ctrl+Delete removes the selected rows that have no ID, meaning rows not yet saved; saved
        /// rows stay in the grid.
        /// </summary>
        private void GrvWSEDRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) // If ctrl key was pressed
                {
                    if (Keyboard.IsKeyDown(Key.Delete))//handling hotkeys
                    {
                        TableView view = sender as TableView;
                        if (view.Grid.SelectedItems.Count > 0)
                        {
                            List<int> sources = new List<int>(view.Grid.GetSelectedRowHandles());
                            // Handles are processed from highest to lowest so deleting one row
                            // does not shift the handles of rows still waiting.
                            var orderedEnumerable = sources.OrderByDescending(i => i);
                            // BeginDataUpdate and EndDataUpdate wrap the deletions so the grid
                            // refreshes once at the end.
                            view.Grid.BeginDataUpdate();
                            foreach (int item in orderedEnumerable)
                            {
                                // The row handle is resolved to its WSED through the grid.
                                if (view.Grid.GetRow(item) is WSED row && string.IsNullOrEmpty(row.ID))
                                {
                                    view.DeleteRow(item);
                                }
                            }
                            view.Grid.EndDataUpdate();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //WMS2BO
        public class WMS2BOModel
        {
            /// <summary>
            /// One WMS2BO flow rule row; a null or empty ID marks a row not saved yet, and
            /// HEADER_LINES "1" or "2" selects the variable list in SelectWMSRULEClick.
            /// </summary>
            public string ID { get; set; }
            public string WDOTID { get; set; }
            public string WMSRULE { get; set; }
            public string PICKINGWDOTID { get; set; }
            public string HEADER_LINES { get; set; }
            /// <summary>
            /// Holds the ID of a statuses entry, "0" to "2", chosen through cbStatusToSave.
            /// </summary>
            public string StatusToSave { get; set; }
            /// <summary>
            /// Text chosen in EditRuleWindow from the quantity variable list built in
            /// SelectQuantityToSaveClick.
            /// </summary>
            public string QuantityToSave { get; set; }
            public string NOTES { get; set; }
            public bool ACTIVE { get; set; }
        }
        /// <summary>
        /// Shows the rule syntax help text: the allowed operators, the spacing rule, the variables
        /// written with @ and the # prefix for SQL functions. The text matches InfoButton_Click.
        /// </summary>
        private void InfoButton_Click2(object sender, RoutedEventArgs e)
        {
            string message = "Επιτρεπτοί τελεστές: > , < , = , <> , ( , ) , + , - , * , / , and , or  " + Environment.NewLine + Environment.NewLine +
                    "Ο κάθε τελεστής και η κάθε μεταβλητή στον κανόνα πρέπει να έχουν αυστηρά ένα κενό μεταξύ τους. Οι επιτρεπτές μεταβλητές οι οποίες θα γραφονται στον κανόνα με το σύμβολο @ από μπροστά είναι οι εξής:" + Environment.NewLine + Environment.NewLine + "Μεταβλητές Header:" + Environment.NewLine + "ID, Type, TypeDescription, Device, Payment, ShippingMethodID, CustomerID, AddressID, SupplierID, SupAddressID, Date, ExecutionDate, Time, SellerID, SerID, SerNumber, isMail, isPrint, Notes, TotalValue, Discount, DiscountPercentage, Email1, Email2, Lines, Description, Source, FirstInvoiceID, CounterID, WarehouseID, DeliveryWarehouseID, CountNum, Status, String0, String1, String2, String3, String4, String5, String6, Number0, Number1, Number2, Number3, Number4, Number5, Number6, Date0, Date1, Date2, bool0, bool1, bool2, bool3, bool4, bool5, BOCODE, myCustomer, mySupplier, myWarehouse, deliveryWarehouse, myUser" + Environment.NewLine + Environment.NewLine + "Μεταβλητές Γραμμών:" + Environment.NewLine + "ID, myWMSInvoice, myItem, Quantity, QuantityB, PQuantity, PQuantityB, PreviousQuantity, PreviousQuantityB, myShelf, myShelf2, BRCID, WSTOID, WSTOID2, ShelfID, ItemID" + Environment.NewLine + Environment.NewLine + "Για να καλέσω Function SQL βάζω το σύμβολο # από μπροστά από το όνομα της.Αν η function δέχεται μεταβλητές τις δηλώνω με τον ίδιο τρόπο όπως παραπάνω.";
            DXMessageBox.Show(message, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        /// <summary>
        /// Same seeding as GrvWSEDRows_InitNewRow, applied to the WMS2BO grid.
        /// </summary>
        private void GrvRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            //WDOTID Feed
            if (SelectedWDot != null)
            {
                if (!string.IsNullOrEmpty(SelectedWDot.ID))
                {
                    gcWMS2BO.SetCellValue(e.RowHandle, "WDOTID", SelectedWDot.ID);
                    gcWMS2BO.SetCellValue(e.RowHandle, "ACTIVE", true);
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                gcWMS2BO.SetCellValue(e.RowHandle, "WDOTID", "");
                gcWMS2BO.SetCellValue(e.RowHandle, "ACTIVE", true);
            }
        }
        /// <summary>
        /// Same Ctrl+Delete handling as the WSED grid, for unsaved WMS2BO rows.
        /// </summary>
        private void GrvRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) // If ctrl key was pressed
                {
                    if (Keyboard.IsKeyDown(Key.Delete))//handling hotkeys
                    {
                        TableView view = sender as TableView;
                        if (view.Grid.SelectedItems.Count > 0)
                        {
                            List<int> sources = new List<int>(view.Grid.GetSelectedRowHandles());
                            var orderedEnumerable = sources.OrderByDescending(i => i);
                            view.Grid.BeginDataUpdate();
                            foreach (int item in orderedEnumerable)
                            {
                                // The row handle is resolved to its row through the grid.
                                if (view.Grid.GetRow(item) is WMS2BOModel row && string.IsNullOrEmpty(row.ID))
                                {
                                    view.DeleteRow(item);
                                }
                            }
                            view.Grid.EndDataUpdate();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Fixed "1"/"2" choices bound to both header/lines combos.
        /// </summary>
        private ObservableCollection<Model> Header_Lines;
        private ObservableCollection<Model> MessageTypes;
        /// <summary>
        /// All WDOT types, shared by the next-type and rule combos.
        /// </summary>
        private ObservableCollection<Model> WDots;
        /// <summary>
        /// Bound to gcWMS2BO; Set replaces it on each load, and copy mode clears the IDs of its
        /// rows.
        /// </summary>
        private ObservableCollection<WMS2BOModel> WMS2BOList;
        /// <summary>
        /// Shows the same help text as InfoButton_Click2.
        /// </summary>
        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            string message = "Επιτρεπτοί τελεστές: > , < , = , <> , ( , ) , + , - , * , / , and , or  " + Environment.NewLine + Environment.NewLine +
                    "Ο κάθε τελεστής και η κάθε μεταβλητή στον κανόνα πρέπει να έχουν αυστηρά ένα κενό μεταξύ τους. Οι επιτρεπτές μεταβλητές οι οποίες θα γραφονται στον κανόνα με το σύμβολο @ από μπροστά είναι οι εξής:" + Environment.NewLine + Environment.NewLine + "Μεταβλητές Header:" + Environment.NewLine + "ID, Type, TypeDescription, Device, Payment, ShippingMethodID, CustomerID, AddressID, SupplierID, SupAddressID, Date, ExecutionDate, Time, SellerID, SerID, SerNumber, isMail, isPrint, Notes, TotalValue, Discount, DiscountPercentage, Email1, Email2, Lines, Description, Source, FirstInvoiceID, CounterID, WarehouseID, DeliveryWarehouseID, CountNum, Status, String0, String1, String2, String3, String4, String5, String6, Number0, Number1, Number2, Number3, Number4, Number5, Number6, Date0, Date1, Date2, bool0, bool1, bool2, bool3, bool4, bool5, BOCODE, myCustomer, mySupplier, myWarehouse, deliveryWarehouse, myUser" + Environment.NewLine + Environment.NewLine + "Μεταβλητές Γραμμών:" + Environment.NewLine + "ID, myWMSInvoice, myItem, Quantity, QuantityB, PQuantity, PQuantityB, PreviousQuantity, PreviousQuantityB, myShelf, myShelf2, BRCID, WSTOID, WSTOID2, ShelfID, ItemID" + Environment.NewLine + Environment.NewLine + "Για να καλέσω Function SQL βάζω το σύμβολο # από μπροστά από το όνομα της.Αν η function δέχεται μεταβλητές τις δηλώνω με τον ίδιο τρόπο όπως παραπάνω.";
            DXMessageBox.Show(message, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        //WDotRules
        public class WDotRuleModel
        {
            /// <summary>
            /// One WDOTRULES row; a null or empty ID marks a row not saved yet, and MESSAGE_TYPE
            /// holds "0" or "1" from MessageTypes.
            /// </summary>
            public string ID { get; set; }
            public string WDOTID { get; set; }
            public string WMSRULE { get; set; }
            public string MESSAGE { get; set; }
            public string MESSAGE_TYPE { get; set; }
            public string HEADER_LINES { get; set; }
            public string NOTES { get; set; }
            public bool ACTIVE { get; set; }
        }
        /// <summary>
        /// Bound to gcWDotRules and replaced on each Set call.
        /// </summary>
        private ObservableCollection<WDotRuleModel> WDotRulesList;
        /// <summary>
        /// Raw query results kept from the last Set call.
        /// </summary>
        DataSet dsWDotRules;
        DataSet dsWMS2BO;
        DataSet dsWDot;
        /// <summary>
        /// Same Ctrl+Delete handling, for unsaved rule rows.
        /// </summary>
        private void GrvWDotRulesRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) // If ctrl key was pressed
                {
                    if (Keyboard.IsKeyDown(Key.Delete))//handling hotkeys
                    {
                        TableView view = sender as TableView;
                        if (view.Grid.SelectedItems.Count > 0)
                        {
                            List<int> sources = new List<int>(view.Grid.GetSelectedRowHandles());
                            var orderedEnumerable = sources.OrderByDescending(i => i);
                            view.Grid.BeginDataUpdate();
                            foreach (int item in orderedEnumerable)
                            {
                                // The row handle is resolved to its row through the grid.
                                if (view.Grid.GetRow(item) is WDotRuleModel row && string.IsNullOrEmpty(row.ID))
                                {
                                    view.DeleteRow(item);
                                }
                            }
                            view.Grid.EndDataUpdate();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Same seeding as the other grids, applied to the rules grid.
        /// </summary>
        private void GrvWDotRulesRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            //WDOTID Feed
            if (SelectedWDot != null)
            {
                if (!string.IsNullOrEmpty(SelectedWDot.ID))
                {
                    gcWDotRules.SetCellValue(e.RowHandle, "WDOTID", SelectedWDot.ID);
                    gcWDotRules.SetCellValue(e.RowHandle, "ACTIVE", true);
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                gcWDotRules.SetCellValue(e.RowHandle, "WDOTID", "");
                gcWDotRules.SetCellValue(e.RowHandle, "ACTIVE", true);
            }
        }
        /// <summary>
        /// Changes the TTS section header text when the cancel-type box is checked and restores it
        /// otherwise; the text is bold in both cases.
        /// </summary>
        private void CeIsCancelType_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (ceIsCancelType.IsChecked == true && ceIsCancelType.IsChecked != false)
                {
                    TTSheader.Text = "Τύποι Κίνησης που θα ακυρωθούν";
                    TTSheader.FontWeight = System.Windows.FontWeights.Bold;
                }
                else
                {
                    TTSheader.Text = "Τύποι Κίνησης";
                    TTSheader.FontWeight = System.Windows.FontWeights.Bold;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the rule editor for the selected flow rule. Header rules ("1") and line rules
        /// ("2") get different @ variable lists, and a row with neither shows a warning. Nothing
        /// happens when no row is selected.
        /// </summary>
        private void SelectWMSRULEClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var wms2boRow = gcWMS2BO.SelectedItem as WMS2BOModel;
                if (wms2boRow != null)
                {
                    if (wms2boRow.HEADER_LINES == "1")
                    {
                        // Header variables: the ID is the token inserted into the rule and the
                        // Description is the label shown.
                        ObservableCollection<Model> models = new ObservableCollection<Model>();
                        models.Add(new Model()
                        {
                            ID = "@ID",
                            Description = "ID Παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Type",
                            Description = "Τύπος Παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Device",
                            Description = "Μοναδικός Κωδικός Συσκευής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Payment",
                            Description = "Τρόπος Πληρωμής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ShippingMethodID",
                            Description = "Τρόπος Μεταφοράς "
                        });
                        models.Add(new Model()
                        {
                            ID = "@CustomerID",
                            Description = "Πελάτης"
                        });
                        models.Add(new Model()
                        {
                            ID = "@AddressID",
                            Description = "Διεύθυνση Πελάτη"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SupplierID",
                            Description = "Προμηθευτής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SupAddressID",
                            Description = "Διεύθυνση Προμηθευτή"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date",
                            Description = "Ημερομηνία που ανοίχτηκε το παραστατικό"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ExecutionDate",
                            Description = "Ημερομηνία εκτέλεσης"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Time",
                            Description = "Ώρα που ανοίχτηκε το παραστατικό"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SellerID",
                            Description = "Πωλητής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SerID",
                            Description = "Σειρά"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SerNumber",
                            Description = "Αριθμός Σειράς"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Notes",
                            Description = "Σημειώσεις παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@TotalValue",
                            Description = "Συνολική Αξία παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Discount",
                            Description = "Συνολική Έκπτωση παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@DiscountPercentage",
                            Description = "Συνολικό ποσοστό έκπτωσης παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Description",
                            Description = "Ό,τι γράψει στο πεδίο εντολή απογραφής στο module απογραφή"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Source",
                            Description = "Source Παραστατικού (0=Απογραφή,1 = Αποστολή Ενδοδιακίνησης, 2 = Μετακίνηση Ραφιού, 3 = Παραλαβή, 4 = Εκτέλεση, 5 = Τυφλή Παραλαβή, 6 = Τυφλή Εκτέλεση, 7 = Κυκλική Απογραφή)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@FirstInvoiceID",
                            Description = "ID εντολής που σκαναρίστηκε"
                        });
                        models.Add(new Model()
                        {
                            ID = "@CounterID",
                            Description = "Καταμετρητής (Απογραφή)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@WarehouseID",
                            Description = "Αποθήκη"
                        });
                        models.Add(new Model()
                        {
                            ID = "@DeliveryWarehouseID",
                            Description = "Αποθήκη 2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@CountNum",
                            Description = "Αριθμός Καταμέτρησης (Απογραφή)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Status",
                            Description = "Το στάδιο του παραστατικού μας (0 = Αρχικό, 1 = Επεξεργασμένο, 2 = Οριστικό)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String0",
                            Description = "String0"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String1",
                            Description = "String1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String2",
                            Description = "String2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String3",
                            Description = "String3"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String4",
                            Description = "String4"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String5",
                            Description = "String5"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String6",
                            Description = "String6"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number0",
                            Description = "Number0"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number1",
                            Description = "Number1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number2",
                            Description = "Number2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number3",
                            Description = "Number3"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number4",
                            Description = "Number4"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number5",
                            Description = "Number5"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number6",
                            Description = "Number6"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date0",
                            Description = "Date0"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date1",
                            Description = "Date1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date2",
                            Description = "Date2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool0",
                            Description = "bool0"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool1",
                            Description = "bool1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool2",
                            Description = "bool2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool3",
                            Description = "bool3"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool4",
                            Description = "bool4"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool5",
                            Description = "bool5"
                        });
                        models.Add(new Model()
                        {
                            ID = "@BOCODE",
                            Description = "Αριθμός παραστατικού(ERP) που σκαναρίστηκε"
                        });
                        models.Add(new Model()
                        {
                            ID = "@CreatedUsername",
                            Description = "Username που δημιουργεί το παραστατικό"
                        });
                        // Passes the current rule text, the variables, the row, this view and the
                        // name of the field to edit; the dialog is modal.
                        EditRuleWindow editRuleWindow = new EditRuleWindow(wms2boRow.WMSRULE, models, wms2boRow, this, "WMSRULE");
                        editRuleWindow.ShowDialog();
                    }
                    else if (wms2boRow.HEADER_LINES == "2")
                    {
                        // Line-level variables for rules evaluated per line.
                        ObservableCollection<Model> models = new ObservableCollection<Model>();
                        models.Add(new Model()
                        {
                            ID = "@Quantity",
                            Description = "Ποσότητα (ζητούμενη σε εντολές και παραλαβές)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@QuantityB",
                            Description = "Ποσότητα Β"
                        });
                        models.Add(new Model()
                        {
                            ID = "@PQuantity",
                            Description = "Συλλεγμένη Ποσότητα"
                        });
                        models.Add(new Model()
                        {
                            ID = "@PQuantityB",
                            Description = "Συλλεγμένη Ποσότητα Β"
                        });
                        models.Add(new Model()
                        {
                            ID = "@PreviousQuantity",
                            Description = "Προηγούμενη Συλλεγμένη Ποσότητα (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@PreviousQuantityB",
                            Description = "Προηγούμενη Συλλεγμένη Ποσότητα Β (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Price",
                            Description = "Τιμή"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Discount",
                            Description = "Έκπτωση Γραμμής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@BRCID",
                            Description = "ID Barcode που σκαναρίστηκε"
                        });
                        models.Add(new Model()
                        {
                            ID = "@WSTOID",
                            Description = "ID WSTO"
                        });
                        models.Add(new Model()
                        {
                            ID = "@WSTOID2",
                            Description = "ID WSTO2 (μετακίνηση ραφιού)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SetItemID",
                            Description = "ID set"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date",
                            Description = "Ημερομηνία γραμμής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Time",
                            Description = "Ώρα γραμμής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ItemID",
                            Description = "Είδος"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ShelfID",
                            Description = "Ράφι 1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ISREJECTED",
                            Description = "Απορρίφθηκε"
                        });
                        EditRuleWindow editRuleWindow = new EditRuleWindow(wms2boRow.WMSRULE, models, wms2boRow, this, "WMSRULE");
                        editRuleWindow.ShowDialog();
                    }
                    else
                    {
                        // Shown when HEADER_LINES is empty or has a value other than "1" or "2".
                        DXMessageBox.Show("Επιλέξτε αν ο κανόνας αφορά το Header ή τις γραμμές!", "Προειδοποίηση!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectWMSRULEClick", $"{ex?.ToString()}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the rule editor for the selected flow rule's QuantityToSave, offering only the six
        /// quantity variables, whatever HEADER_LINES holds.
        /// </summary>
        private void SelectQuantityToSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var wms2boRow = gcWMS2BO.SelectedItem as WMS2BOModel;
                if (wms2boRow != null)
                {
                    ObservableCollection<Model> models = new ObservableCollection<Model>();
                    models.Add(new Model()
                    {
                        ID = "@Quantity",
                        Description = "Ποσότητα (ζητούμενη σε εντολές και παραλαβές)"
                    });
                    models.Add(new Model()
                    {
                        ID = "@QuantityB",
                        Description = "Ποσότητα Β"
                    });
                    models.Add(new Model()
                    {
                        ID = "@PQuantity",
                        Description = "Συλλεγμένη Ποσότητα"
                    });
                    models.Add(new Model()
                    {
                        ID = "@PQuantityB",
                        Description = "Συλλεγμένη Ποσότητα Β"
                    });
                    models.Add(new Model()
                    {
                        ID = "@PreviousQuantity",
                        Description = "Προηγούμενη Συλλεγμένη Ποσότητα (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)"
                    });
                    models.Add(new Model()
                    {
                        ID = "@PreviousQuantityB",
                        Description = "Προηγούμενη Συλλεγμένη Ποσότητα Β (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)"
                    });
                    // The field name "QuantityToSave" is passed so the editor targets that
                    // property and not WMSRULE.
                    EditRuleWindow editRuleWindow = new EditRuleWindow(wms2boRow.QuantityToSave, models, wms2boRow, this, "QuantityToSave");
                    editRuleWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectQuantityToSaveClick", $"{ex?.ToString()}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Same flow as SelectWMSRULEClick, but for the selected row of the rules grid.
        /// </summary>
        private void SelectWDotRuleClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var wdotrule = gcWDotRules.SelectedItem as WDotRuleModel;
                if (wdotrule != null)
                {
                    // The header variable list matches the one in SelectWMSRULEClick.
                    if (wdotrule.HEADER_LINES == "1")
                    {
                        ObservableCollection<Model> models = new ObservableCollection<Model>();
                        models.Add(new Model()
                        {
                            ID = "@ID",
                            Description = "ID Παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Type",
                            Description = "Τύπος Παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Device",
                            Description = "Μοναδικός Κωδικός Συσκευής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Payment",
                            Description = "Τρόπος Πληρωμής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ShippingMethodID",
                            Description = "Τρόπος Μεταφοράς "
                        });
                        models.Add(new Model()
                        {
                            ID = "@CustomerID",
                            Description = "Πελάτης"
                        });
                        models.Add(new Model()
                        {
                            ID = "@AddressID",
                            Description = "Διεύθυνση Πελάτη"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SupplierID",
                            Description = "Προμηθευτής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SupAddressID",
                            Description = "Διεύθυνση Προμηθευτή"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date",
                            Description = "Ημερομηνία που ανοίχτηκε το παραστατικό"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ExecutionDate",
                            Description = "Ημερομηνία εκτέλεσης"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Time",
                            Description = "Ώρα που ανοίχτηκε το παραστατικό"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SellerID",
                            Description = "Πωλητής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SerID",
                            Description = "Σειρά"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SerNumber",
                            Description = "Αριθμός Σειράς"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Notes",
                            Description = "Σημειώσεις παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@TotalValue",
                            Description = "Συνολική Αξία παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Discount",
                            Description = "Συνολική Έκπτωση παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@DiscountPercentage",
                            Description = "Συνολικό ποσοστό έκπτωσης παραστατικού"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Description",
                            Description = "Ό,τι γράψει στο πεδίο εντολή απογραφής στο module απογραφή"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Source",
                            Description = "Source Παραστατικού (0=Απογραφή,1 = Αποστολή Ενδοδιακίνησης, 2 = Μετακίνηση Ραφιού, 3 = Παραλαβή, 4 = Εκτέλεση, 5 = Τυφλή Παραλαβή, 6 = Τυφλή Εκτέλεση, 7 = Κυκλική Απογραφή)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@FirstInvoiceID",
                            Description = "ID εντολής που σκαναρίστηκε"
                        });
                        models.Add(new Model()
                        {
                            ID = "@CounterID",
                            Description = "Καταμετρητής (Απογραφή)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@WarehouseID",
                            Description = "Αποθήκη"
                        });
                        models.Add(new Model()
                        {
                            ID = "@DeliveryWarehouseID",
                            Description = "Αποθήκη 2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@CountNum",
                            Description = "Αριθμός Καταμέτρησης (Απογραφή)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Status",
                            Description = "Το στάδιο του παραστατικού μας (0 = Αρχικό, 1 = Επεξεργασμένο, 2 = Οριστικό)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String0",
                            Description = "String0"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String1",
                            Description = "String1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String2",
                            Description = "String2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String3",
                            Description = "String3"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String4",
                            Description = "String4"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String5",
                            Description = "String5"
                        });
                        models.Add(new Model()
                        {
                            ID = "@String6",
                            Description = "String6"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number0",
                            Description = "Number0"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number1",
                            Description = "Number1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number2",
                            Description = "Number2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number3",
                            Description = "Number3"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number4",
                            Description = "Number4"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number5",
                            Description = "Number5"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Number6",
                            Description = "Number6"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date0",
                            Description = "Date0"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date1",
                            Description = "Date1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date2",
                            Description = "Date2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool0",
                            Description = "bool0"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool1",
                            Description = "bool1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool2",
                            Description = "bool2"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool3",
                            Description = "bool3"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool4",
                            Description = "bool4"
                        });
                        models.Add(new Model()
                        {
                            ID = "@bool5",
                            Description = "bool5"
                        });
                        models.Add(new Model()
                        {
                            ID = "@BOCODE",
                            Description = "Αριθμός παραστατικού(ERP) που σκαναρίστηκε"
                        });
                        models.Add(new Model()
                        {
                            ID = "@CreatedUsername",
                            Description = "Username που δημιουργεί το παραστατικό"
                        });
                        // Uses the EditRuleWindow overload without a field name.
                        EditRuleWindow editRuleWindow = new EditRuleWindow(wdotrule.WMSRULE, models, wdotrule, this);
                        editRuleWindow.ShowDialog();
                    }
                    else if (wdotrule.HEADER_LINES == "2")
                    {
                        // Line-level variables, the same list as for flow rules.
                        ObservableCollection<Model> models = new ObservableCollection<Model>();
                        models.Add(new Model()
                        {
                            ID = "@Quantity",
                            Description = "Ποσότητα (ζητούμενη σε εντολές και παραλαβές)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@QuantityB",
                            Description = "Ποσότητα Β"
                        });
                        models.Add(new Model()
                        {
                            ID = "@PQuantity",
                            Description = "Συλλεγμένη Ποσότητα"
                        });
                        models.Add(new Model()
                        {
                            ID = "@PQuantityB",
                            Description = "Συλλεγμένη Ποσότητα Β"
                        });
                        models.Add(new Model()
                        {
                            ID = "@PreviousQuantity",
                            Description = "Προηγούμενη Συλλεγμένη Ποσότητα (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@PreviousQuantityB",
                            Description = "Προηγούμενη Συλλεγμένη Ποσότητα Β (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Price",
                            Description = "Τιμή"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Discount",
                            Description = "Έκπτωση Γραμμής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@BRCID",
                            Description = "ID Barcode που σκαναρίστηκε"
                        });
                        models.Add(new Model()
                        {
                            ID = "@WSTOID",
                            Description = "ID WSTO"
                        });
                        models.Add(new Model()
                        {
                            ID = "@WSTOID2",
                            Description = "ID WSTO2 (μετακίνηση ραφιού)"
                        });
                        models.Add(new Model()
                        {
                            ID = "@SetItemID",
                            Description = "ID set"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Date",
                            Description = "Ημερομηνία γραμμής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@Time",
                            Description = "Ώρα γραμμής"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ItemID",
                            Description = "Είδος"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ShelfID",
                            Description = "Ράφι 1"
                        });
                        models.Add(new Model()
                        {
                            ID = "@ISREJECTED",
                            Description = "Απορρίφθηκε"
                        });

                        EditRuleWindow editRuleWindow = new EditRuleWindow(wdotrule.WMSRULE, models, wdotrule, this);
                        editRuleWindow.ShowDialog();
                    }
                    else
                    {
                        // Shown when the rule has no valid header/lines choice.
                        DXMessageBox.Show("Επιλέξτε αν ο κανόνας αφορά το Header ή τις γραμμές!", "Προειδοποίηση!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectWDotRuleClick", $"{ex?.ToString()}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens a copy of the current type in a new tab, only for a type that already has an ID
        /// and only after the user answers Yes. Exceptions are caught and ignored.
        /// </summary>
        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a saved type, one with a non-empty ID, can be copied.
                if (!string.IsNullOrEmpty(SelectedWDot.ID))
                {
                    MessageBoxResult result = DXMessageBox.Show("Αντιγραφή Τύπου;","Αντιγραφή τύπου παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Information);
                    if (result == MessageBoxResult.Yes)
                    {
                        // Activator.CreateInstance gets four arguments, so it calls the copy-mode
                        // constructor; the final true is its fromCopy.
                        Type type = typeof(WDotDetails);
                        // The new view receives SelectedWDot.Copy() and this view's wDotSettings,
                        // and is added as a tab titled for a new document type.
                        parentWindow.Tabs.Add(
                        new TabModel("Νέος τύπος παραστατικού: ", DevExpress.Utils.DefaultBoolean.True,
                            (UserControl)Activator.CreateInstance(type, parentWindow, SelectedWDot.Copy(), this.wDotSettings,true), "1"));
                        // Selects the tab just added, which is the last one in the collection.
                        parentWindow.tbcMain.SelectedItem = parentWindow.Tabs.Last();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The owning settings list; the save calls its Set after a successful save.
        /// </summary>
        WDotSettings wDotSettings;
        /// <summary>
        /// True only while a copy has not been saved; Set reads it to clear IDs, and a successful
        /// save resets it.
        /// </summary>
        bool fromCopy;

    }
}
