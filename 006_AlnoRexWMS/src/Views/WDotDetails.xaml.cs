/*
 * A user control that edits one WMS document type (a WDOT record) along with its three child
 * grids: series mappings (WSED), flow rules (WMS2BO) and update rules (WDOTRULES). Set runs from
 * both constructors and again after a successful save. It loads every lookup list and the existing
 * rows through RestRequests, fills the editors and binds the grids. SaveButton_Click checks the
 * editors and rows, packs them into a four-table DataSet and sends it with SaveWDotSettings. Grid
 * handlers seed new rows, narrow drop-downs while a cell is edited and remove unsaved rows on
 * Ctrl+Delete; the rule buttons open EditRuleWindow, and the copy button opens a second instance
 * in copy mode. Several lookup lists are static, so every open instance shares them and each run
 * of Set replaces them.
 */
using DevExpress.Xpf.Printing;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for WDotDetails.xaml
    /// </summary>
    public partial class WDotDetails : UserControl
    {
        /// <summary>
        /// One row of the series grid gcWSED. It links this type (WDOTID) to a series (WSERID), to
        /// print settings and to a back-office document type and document. BODOTID is held in
        /// memory as "type-id", for example "0-15", which matches the IDs in BODots;
        /// SaveButton_Click strips that prefix again before sending.
        /// </summary>
        public class WSED
        {
            public string ID { get; set; }
            public string WDOTID { get; set; }
            public string WSERID { get; set; }
            public string PrintForm { get; set; }
            public string PrinterNicknameID { get; set; }
            /// <summary>
            /// Composite value built by Set as BODOTTYPE + "-" + BODOTID. When both database parts
            /// are empty it is the bare "-", and the save checks treat that the same as not set.
            /// </summary>
            public string BODOTID { get; set; }
            public string BOSERID { get; set; }
            /// <summary>
            /// Back-office type character. The BODOTID editor keeps only those BODots entries whose
            /// ID starts with this character.
            /// </summary>
            public string BODOTTYPE { get; set; }
            /// <summary>
            /// Read as 0 when the database value is empty; any other value goes through int.Parse.
            /// </summary>
            public int PrintCopies { get; set; }
            /// <summary>
            /// Parsed with bool.Parse when loaded, so an empty database value throws and ends Set
            /// through its outer catch.
            /// </summary>
            public Boolean ACTIVE { get; set; }
        }

        /// <summary>
        /// Back-office series entry offered by the BOSERID editor. For back-office kinds 0, 1 and
        /// 3, DOTID holds the plain document id. For kinds 2 and 4 it holds "DOTTYPE-DOTID".
        /// GrvWSEDRows_ShownEditor compares it with the row's BODOTID according to which form is in
        /// use.
        /// </summary>
        public class SERModel
        {
            public string ID { get; set; }
            public string Description { get; set; }
            public string DOTID { get; set; }
        }
        /// <summary>
        /// Flow-rule row of gcWMS2BO. WMSRULE is the rule expression, PICKINGWDOTID the next
        /// document type, HEADER_LINES "1" for header or "2" for lines, and QuantityToSave a second
        /// expression edited in EditRuleWindow. A save is refused while any row lacks WMSRULE,
        /// PICKINGWDOTID or HEADER_LINES.
        /// </summary>
        public class WMS2BOModel
        {
            public string ID { get; set; }
            public string WDOTID { get; set; }
            public string WMSRULE { get; set; }
            public string PICKINGWDOTID { get; set; }
            public string HEADER_LINES { get; set; }
            public string StatusToSave { get; set; }
            public string QuantityToSave { get; set; }
            public string NOTES { get; set; }
            public Boolean ACTIVE { get; set; }
        }

        /// <summary>
        /// Update-rule row of gcWDotRules: a rule expression with a MESSAGE and a MESSAGE_TYPE, "0"
        /// prohibitive or "1" warning, as listed in MessageTypes. The save requires WMSRULE,
        /// MESSAGE, MESSAGE_TYPE and HEADER_LINES on every row.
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
            public Boolean ACTIVE { get; set; }
        }

        /// <summary>
        /// Owning window. It is the owner of the print preview and the host of the tab that
        /// CopyButton_Click opens.
        /// </summary>
        MainWindow parentWindow;
        /// <summary>
        /// These backing fields are static, so their lists are shared by every WDotDetails
        /// instance, and each run of Set on any instance replaces them.
        /// </summary>
        private static ObservableCollection<Model> _Wsers;
        private static ObservableCollection<Model> _PrintForms;
        private static ObservableCollection<Model> _Printers;
        private static ObservableCollection<Model> _BODots;
        private static ObservableCollection<SERModel> _BOSers;
        /// <summary>
        /// Series rows of the edited type; this is the instance collection that gcWSED is bound to.
        /// </summary>
        ObservableCollection<WSED> _wseds;      

        /// <summary>
        /// Public accessors over the shared static lists. Setting one through any instance changes
        /// it for all instances.
        /// </summary>
        public static ObservableCollection<Model> Wsers { get => _Wsers; set => _Wsers = value; }
        public static ObservableCollection<Model> PrintForms { get => _PrintForms; set => _PrintForms = value; }
        public static ObservableCollection<Model> Printers { get => _Printers; set => _Printers = value; }
        public static ObservableCollection<Model> BODots { get => _BODots; set => _BODots = value; }
        public static ObservableCollection<SERModel> BOSers { get => _BOSers; set => _BOSers = value; }
        /// <summary>
        /// Instance accessor for the series rows. Set assigns a new collection through it, and
        /// RefreshSED clears and refills the existing one.
        /// </summary>
        public ObservableCollection<WSED> wseds { get => _wseds; set => _wseds = value; }

        /// <summary>
        /// Instance lookup lists rebuilt by every Set. Types and statuses are fixed lists; the
        /// others come from the mobile database.
        /// </summary>
        public ObservableCollection<Model> Types;
        public ObservableCollection<Model> WMSTypes;
        public ObservableCollection<Model> TTC;
        public ObservableCollection<Model> TTS;
        public ObservableCollection<Model> statuses;
        public ObservableCollection<Model> WMSCancelDots;

        /// <summary>
        /// Raw DataSets returned by the lookup queries. They are only read while Set converts their
        /// rows into Model lists.
        /// </summary>
        DataSet dsWSER;
        DataSet dsWSED;
        DataSet dsWCancelDots;
        /// <summary>
        /// Back-office kind read from the connection settings. It decides which views Set queries
        /// for BODots and BOSers, and how the BOSERID filter compares ids.
        /// </summary>
        int BackOfficeType;
        /// <summary>
        /// REST client shared by every query and by the save; each run of Set creates a new one.
        /// </summary>
        RestRequests request;

        /// <summary>
        /// The type being edited, or null for a brand-new type. After a save call it is replaced by
        /// an object built from the editors, and on success it carries the returned ID.
        /// </summary>
        WDotSettings.WDot SelectedWDot;

        DataSet dsWMS2BO;
        /// <summary>
        /// Flow rules bound to gcWMS2BO; replaced by a new collection on each Set.
        /// </summary>
        ObservableCollection<WMS2BOModel> WMS2BOList;

        DataSet dsWDot;
        /// <summary>
        /// Every WDOT type ordered by code. It backs the next-type picker and the two WDOT columns.
        /// </summary>
        ObservableCollection<Model> WDots;
        /// <summary>
        /// Fixed choice between "1" (header) and "2" (lines). The rule buttons compare against
        /// these IDs to choose the variable list.
        /// </summary>
        ObservableCollection<Model> Header_Lines;
        /// <summary>
        /// Owning list view. Its Set is called after a successful save, and it is handed on to
        /// copies.
        /// </summary>
        WDotSettings wDotSettings;

        DataSet dsWDotRules;
        /// <summary>
        /// Update rules bound to gcWDotRules.
        /// </summary>
        ObservableCollection<WDotRuleModel> WDotRulesList;
        /// <summary>
        /// Fixed message kinds used by the update rules.
        /// </summary>
        ObservableCollection<Model> MessageTypes;

        /// <summary>
        /// True when this view was opened by CopyButton_Click. Set then clears the IDs and code
        /// taken from the source type. A successful save sets it back to false.
        /// </summary>
        Boolean fromCopy;
        /// <summary>
        /// Opens an existing type, or a new one when SelectedWDot is null, in normal mode. The
        /// fields are assigned before InitializeComponent. Set runs after it, because Set writes to
        /// named controls that exist only once InitializeComponent has run. Set is async void, so
        /// the constructor returns while loading is still going on.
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

        /// <summary>
        /// Same steps as the other constructor, but with copy mode chosen by the caller.
        /// CopyButton_Click reaches this overload through Activator.CreateInstance with four
        /// arguments.
        /// </summary>
        public WDotDetails(MainWindow parentWindow, WDotSettings.WDot SelectedWDot, WDotSettings wDotSettings, Boolean fromCopy)
        {
            this.SelectedWDot = SelectedWDot;
            this.parentWindow = parentWindow;
            this.wDotSettings = wDotSettings;
            this.fromCopy = fromCopy;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        /// <summary>
        /// Loads everything the view shows, in a fixed order. First the fixed lists, then the
        /// lookup lists from the mobile database and the back-office lists, then the editors'
        /// values, then the three child grids, and last the copy-mode reset. Child rows are
        /// gathered into new local collections and only then assigned and bound, so a rerun after a
        /// save swaps in fresh collections instead of adding to the bound ones. Any exception
        /// outside the back-office block ends the load, is logged and is shown.
        /// </summary>
        public async void Set()
        {
            try
            {
                // A fresh client and fresh lists on every call. The static properties now refer to
                // these new objects for every instance.
                request = new RestRequests();
                dsWSER = new DataSet();
                // The local series collection is filled below and published only after the editors
                // are set.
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
                // Fixed document circuits: 0 sales, 2 items, 4 purchases. cbTypes and cbBOTypes
                // both use this list.
                Types.Add(new Model { ID = "0", Description = "Πωλήσεων" });
                Types.Add(new Model { ID = "2", Description = "Ειδών" });
                Types.Add(new Model { ID = "4", Description = "Αγορών" });
                // Fixed document stages: 0 initial, 1 processed, 2 final. They are offered for a
                // flow rule's StatusToSave.
                statuses.Add(new Model { ID = "0", Description = "Αρχικό Στάδιο" });
                statuses.Add(new Model { ID = "1", Description = "Επεξεργασμένο" });
                statuses.Add(new Model { ID = "2", Description = "Οριστικό" });
                dsWMS2BO = new DataSet();
                var newWMS2BOList = new ObservableCollection<WMS2BOModel>();
                WDots = new ObservableCollection<Model>();
                dsWDot = new DataSet();
                Header_Lines = new ObservableCollection<Model>();
                dsWDotRules = new DataSet();
                var newWDotRulesList = new ObservableCollection<WDotRuleModel>();
                MessageTypes = new ObservableCollection<Model>();
                // The rule buttons offer header variables for "1" and line variables for "2".
                Header_Lines.Add(new Model { ID = "1", Description = "Header" });
                Header_Lines.Add(new Model { ID = "2", Description = "Γραμμές" });
                // "0" is a prohibitive message and "1" a warning.
                MessageTypes.Add(new Model { ID = "0", Description = "Απαγορευτικό" });
                MessageTypes.Add(new Model { ID = "1", Description = "Προειδοποιητικό" });
                // The checkbox wording follows the PalletModule setting: pallet wording when it
                // equals "Pallet", container wording for any other value. The tooltip repeats the
                // same choice.
                ceAddItemInPallet.Content = Properties.Settings.Default.PalletModule == "Pallet" ? "Επιτρέπεται προσθήκη ειδών σε Παλέτα" : "Επιτρέπεται προσθήκη ειδών σε Περιέκτη";
                ceAddItemInPallet.ToolTip = Properties.Settings.Default.PalletModule == "Pallet" ? "Επιτρέπεται προσθήκη ειδών σε Παλέτα" : "Επιτρέπεται προσθήκη ειδών σε Περιέκτη";
                // Every awaited query below runs inside this WaitCursor scope, which is disposed
                // when the block ends, also when an exception leaves it.
                using (var waitCursor = new WaitCursor())
                {
                    //TTS
                    DataSet dsTTS = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTS");
                    // Each lookup row becomes a Model whose ID is lower-cased and whose
                    // Description is the "code - notes" text built by the query. The lookups below
                    // all follow this pattern.
                    foreach (DataRow row in dsTTS.Tables[0].Rows)
                    {
                        TTS.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }
                    //WSER
                    dsWSER = await request.FillMobileCombobox("ID,Code+ ' - ' +Prints as Description", "WSER");
                    // Wsers feeds the WSERID column, where GrvWSEDRows_ShownEditor hides series
                    // that other rows already use.
                    Wsers = new ObservableCollection<Model>();
                    foreach (DataRow row in dsWSER.Tables[0].Rows)
                    {
                        Wsers.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }
                    //TTC
                    DataSet dsTTC = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTC");
                    foreach (DataRow row in dsTTC.Tables[0].Rows)
                    {
                        TTC.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }
                    //Printers
                    DataSet dsPrinterNickNames = await request.FillMobileCombobox("printersnicknames.ID,PrinterNickname+' - ' + bra.Description as Description", "printersnicknames inner join bra on bra.id=printersnicknames.braid");
                    // Printer nicknames joined with their branch and shown as "nickname - branch".
                    foreach (DataRow row in dsPrinterNickNames.Tables[0].Rows)
                    {
                        Printers.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }
                    //WMSTYPES
                    DataSet dsWMSTypes = await request.FillMobileCombobox("ID,Code+ ' - ' +Description as Description", "WMSDotType where active=1");
                    // Only active WMS document types are offered for the import/export choice.
                    foreach (DataRow row in dsWMSTypes.Tables[0].Rows)
                    {
                        WMSTypes.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }
                    //CrystalReports
                    string[] filePaths = await request.GetServiceFiles(@"CrystalReports\");
                    ObservableCollection<string> filenames = new ObservableCollection<string>();
                    foreach (string file in filePaths)
                    {
                        PrintForms.Add(new Model { Description = System.IO.Path.GetFileName(file) });
                    }
                    //DotCancelation
                    dsWCancelDots = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "WDOT where active=1 and isCancelType=1");
                    // Sentinel entry "-1", listed first: a reverse movement without creating a
                    // document. The save writes it as a null CancelWDOTID.
                    WMSCancelDots.Add(new Model { ID = "-1", Description = "Αντίστροφη κίνηση χωρίς δημιουργία παραστατικού" });
                    // Then only the active WDOT types flagged as cancellation types.
                    foreach (DataRow row in dsWCancelDots.Tables[0].Rows)
                    {
                        WMSCancelDots.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }

                    // Item sources are bound only after every list is filled. The TTS list serves
                    // both cbTTS and cbTTS2.
                    cbTTS.ItemsSource = TTS;
                    cbTTS.DisplayMember = "Description";
                    cbTTS.ValueMember = "ID";

                    cbTTC.ItemsSource = TTC;
                    cbTTC.DisplayMember = "Description";
                    cbTTC.ValueMember = "ID";

                    cbTTS2.ItemsSource = TTS;
                    cbTTS2.DisplayMember = "Description";
                    cbTTS2.ValueMember = "ID";

                    // Circuit editor on the fixed 0/2/4 list.
                    cbTypes.ItemsSource = Types;
                    cbTypes.DisplayMember = "Description";
                    cbTypes.ValueMember = "ID";

                    cbWMSTypes.ItemsSource = WMSTypes;
                    cbWMSTypes.DisplayMember = "Description";
                    cbWMSTypes.ValueMember = "ID";

                    // Stage list for the flow rules' StatusToSave.
                    cbStatusToSave.ItemsSource = statuses;
                    cbStatusToSave.DisplayMember = "Description";
                    cbStatusToSave.ValueMember = "ID";

                    // Cancellation-type editor, with "-1" as its first choice.
                    cbCancelWDotID.ItemsSource = WMSCancelDots;
                    cbCancelWDotID.DisplayMember = "Description";
                    cbCancelWDotID.ValueMember = "ID";

                    //GetTypes
                    BackOfficeType = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                    // BackOfficeType comes from the first row of the BackOfficeType table in the
                    // connection settings, and int.Parse throws on a non-numeric value, ending
                    // Set. Kinds 0, 1 and 3 read the ORGVW_ views. Any kind outside 0 to 4 leaves
                    // BODots and BOSers as they were, because both are static and are not reset at
                    // the top of Set.
                    if (BackOfficeType == 0 || BackOfficeType == 3 || BackOfficeType == 1)
                    {
                        // Rebuilt before querying. A failure inside the try below is swallowed,
                        // leaving the lists filled up to the failing row, and Set goes on with the
                        // rest.
                        BODots = new ObservableCollection<Model>();
                        BOSers = new ObservableCollection<SERModel>();
                        /////////////////////////////////GetBODot
                        try
                        {
                            DataSet dsBODot = await request.FillBackOfficeCombobox("BOID AS ID,DESCRIPTION,DOTTYPE", "ORGVW_DOT ORDER BY DESCRIPTION");
                            foreach (DataRow row in dsBODot.Tables[0].Rows)
                            {
                                // BODots IDs take the form "DOTTYPE-id" with the id lower-cased;
                                // DOTTYPE 0 and id "A1" give "0-a1". WSED.BODOTID is built the
                                // same way so that the editor can select it.
                                BODots.Add(new Model { ID = (row["DOTTYPE"].ToString() + "-" + row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                            }
                            /////////////////////////////////GetBOSer
                            DataSet dsBOSer = await request.FillBackOfficeCombobox("SERID AS ID,SERDESCRIPTION AS DESCRIPTION,DOTID", "ORGVW_SED ORDER BY SERDESCRIPTION");
                            foreach (System.Data.DataRow row in dsBOSer.Tables[0].Rows)
                            {
                                // Here DOTID is the plain document id, so the BOSERID filter
                                // removes the two-character prefix from the row's BODOTID before
                                // comparing.
                                BOSers.Add(new SERModel { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString(), DOTID = row["DOTID"].ToString() });
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    else if(BackOfficeType == 2 || BackOfficeType == 4)
                    {
                        // Kinds 2 and 4 read the Z_ views, whose series rows also carry DOTTYPE.
                        BODots = new ObservableCollection<Model>();
                        BOSers = new ObservableCollection<SERModel>();
                        /////////////////////////////////GetBODot
                        try
                        {
                            DataSet dsBODot = await request.FillBackOfficeCombobox("BOID AS ID,DESCRIPTION,DOTTYPE", "Z_ORGVW_DOT ORDER BY DESCRIPTION");
                            foreach (DataRow row in dsBODot.Tables[0].Rows)
                            {
                                BODots.Add(new Model { ID = (row["DOTTYPE"].ToString() + "-" + row["ID"].ToString().ToLower()), Description = row["Description"].ToString() });
                            }
                            /////////////////////////////////GetBOSer
                            DataSet dsBOSer = await request.FillBackOfficeCombobox("SERID AS ID,SERDESCRIPTION AS DESCRIPTION,DOTID,DOTTYPE", "Z_ORGVW_SED ORDER BY SERDESCRIPTION");
                            foreach (System.Data.DataRow row in dsBOSer.Tables[0].Rows)
                            {
                                // DOTID gets the same "DOTTYPE-DOTID" shape as BODOTID, so for
                                // these kinds the filter compares the whole value.
                                BOSers.Add(new SERModel { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString(), DOTID = row["DOTTYPE"].ToString() + "-" + row["DOTID"].ToString() });
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    // A non-null SelectedWDot means an existing type, or a copy; its values are
                    // pushed into the editors.
                    if (SelectedWDot != null)
                    {
                        //GetWSED
                        if (!String.IsNullOrEmpty(SelectedWDot.ID))
                        {
                            // Series rows are read only when the type has an ID. A copy still has
                            // the source ID at this point, because Set clears it only at the end,
                            // so the source's rows are what get loaded.
                            dsWSED = await request.FillMobileCombobox("*", "WSED where wdotid=" + SelectedWDot.ID);
                            foreach (DataRow row in dsWSED.Tables[0].Rows)
                            {
                                // PrintCopies falls back to 0 on an empty value, and ACTIVE goes
                                // through bool.Parse. BODOTID is rebuilt as "BODOTTYPE-BODOTID":
                                // "2" and "77" give "2-77", and two empty values give "-".
                                newWseds.Add(new WSED
                                {
                                    ID = row["ID"].ToString(),
                                    WDOTID = row["WDOTID"].ToString(),
                                    WSERID = row["WSERID"].ToString(),
                                    PrintForm = row["PrintForm"].ToString(),
                                    PrinterNicknameID = row["PrinterNicknameID"].ToString(),
                                    PrintCopies = String.IsNullOrEmpty(row["PrintCopies"].ToString()) ? 0 : int.Parse(row["PrintCopies"].ToString()),
                                    ACTIVE = bool.Parse(row["ACTIVE"].ToString()),
                                    BODOTID = row["BODOTTYPE"].ToString() + "-" + row["BODOTID"].ToString(),
                                    BOSERID = row["BOSERID"].ToString(),
                                    BODOTTYPE = row["BODOTTYPE"].ToString()
                                });
                            }
                        }
                        // Assigning EditValue selects the lookup entry whose ID equals the stored
                        // value.
                        cbTTC.EditValue = SelectedWDot.TTCID;
                        cbTTS.EditValue = SelectedWDot.TTSID;
                        cbTTS2.EditValue = SelectedWDot.TTSID2;
                        cbTypes.EditValue = SelectedWDot.TYPE;
                        cbWMSTypes.EditValue = SelectedWDot.WMSTYPE;
                        // The checkboxes take the stored flags one by one. Each one must also
                        // appear in the header table and in the object rebuilt in
                        // SaveButton_Click.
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
                        // A null CancelWDOTID leaves the editor empty rather than on the "-1"
                        // entry.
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
                        ceAddItemInPallet.IsChecked = SelectedWDot.AddItemInPallet;
                        // Fills the extra-field caption boxes from
                        // SelectedWDot.ExtraFieldsHeaders. It runs only for an existing type and
                        // needs the controls already created.
                        SetHeaders();

                    }
                    else
                    {
                        // A new type starts active, and every other checkbox keeps its initial
                        // state.
                        ceActive.IsChecked = true;
                    }

                    //BODot
                    cbBOTypes.ItemsSource = Types;
                    // cbBOTypes offers the same fixed 0/2/4 list as the circuit editor.
                    cbBOTypes.DisplayMember = "Description";
                    cbBOTypes.ValueMember = "ID";
                    // Only now is the local series collection published and bound; a rerun of Set
                    // swaps in a new one.
                    wseds = newWseds;
                    gcWSED.ItemsSource = wseds;
                    //RuleFlow
                    if (SelectedWDot != null)
                    {
                        // Flow rules of the type, each with its next type, status, quantity
                        // expression and header/lines choice.
                        dsWMS2BO = await request.FillMobileCombobox("*", "WMS2BO where wdotid=" + SelectedWDot.ID);
                        foreach (DataRow row in dsWMS2BO.Tables[0].Rows)
                        {
                            newWMS2BOList.Add(new WMS2BOModel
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
                    // Every WDOT type, active or not, ordered by code. Unlike the other lookups it
                    // is read whether or not a type is selected.
                    dsWDot = await request.FillMobileCombobox("ID,CODE+' - '+ NOTES AS DESCRIPTION", "WDOT ORDER BY CODE");
                    foreach (DataRow row in dsWDot.Tables[0].Rows)
                    {
                        WDots.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }

                    // The header/lines choice and the WDOT list are bound for the flow-rule grid;
                    // the update-rule grid gets its own editors further down.
                    cbHeader_Lines2.ItemsSource = Header_Lines;
                    cbHeader_Lines2.DisplayMember = "Description";
                    cbHeader_Lines2.ValueMember = "ID";
                    cbPickingWDot.ItemsSource = WDots;
                    cbPickingWDot.DisplayMember = "Description";
                    cbPickingWDot.ValueMember = "ID";
                    cbWDot2.ItemsSource = WDots;
                    cbWDot2.DisplayMember = "Description";
                    cbWDot2.ValueMember = "ID";
                    // Published after the lookups, as with the series grid.
                    WMS2BOList = newWMS2BOList;
                    gcWMS2BO.ItemsSource = WMS2BOList;

                    //RuleUpdate
                    if (SelectedWDot != null)
                    {
                        // Update rules of the type, each with its message and message kind.
                        dsWDotRules = await request.FillMobileCombobox("*", "WDOTRULES where wdotid=" + SelectedWDot.ID);
                        foreach (DataRow row in dsWDotRules.Tables[0].Rows)
                        {
                            newWDotRulesList.Add(new WDotRuleModel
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
                    // Published last of the three grids.
                    WDotRulesList = newWDotRulesList;
                    gcWDotRules.ItemsSource = WDotRulesList;

                    // Copy mode turns the loaded source data into unsaved data. It clears the
                    // header ID and code and every row's ID and WDOTID. The empty code then fails
                    // the code check in SaveButton_Click until a new code is typed.
                    if(fromCopy)
                    {
                        SelectedWDot.ID = null;
                        SelectedWDot.CODE = "";
                        teCode.Text = "";
                        // With their IDs cleared, the copied rows can also be removed with
                        // Ctrl+Delete, which keeps rows that have an ID.
                        foreach (WMS2BOModel w2b in WMS2BOList)
                        {
                            w2b.ID = null;
                            w2b.WDOTID = null;
                        }
                        foreach (WDotRuleModel wdr in WDotRulesList)
                        {
                            wdr.ID = null;
                            wdr.WDOTID = null;
                        }
                        foreach(WSED sed in wseds)
                        {
                            sed.ID = null;
                            sed.WDOTID = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs under the InitializeWDotDetails tag and shows the message. Whatever was
                // loaded before the failure stays in place.
                SetError.NewError("InitializeWDotDetails", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        
        /// <summary>
        /// Opens the combo's drop-down on any left click, not only on its button. Senders that are
        /// not a ComboBoxEdit are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if(comboBoxEdit != null)
            {
                comboBoxEdit.IsPopupOpen = true;
            } 
        }
        /// <summary>
        /// Print preview of the series grid view, owned by the parent window. Failures are logged
        /// and shown.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvWSEDRows.ShowPrintPreviewDialog(this.parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Checks collect every problem into one message before anything is sent, so the user sees
        /// all of them at once. The request is a DataSet of four tables in this order: the type
        /// header (one row), series rows, flow rules and update rules. Only an empty message leads
        /// to SaveWDotSettings, and a non-zero result is taken as the saved type's ID.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            String message = String.Empty;
            int result = 0;
            // Counts the checked merge modes; at most one of branch, workflow and document merge
            // may be on. With branch and document merge both checked the count is 2, which adds
            // the merge message.
            int countMerge = 0;
            using (var waitCursor = new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();

                    // Header table holding one row of editor values. Its columns are untyped, so
                    // checkbox flags go in as strings.
                    DataTable dt = new DataTable();
                    //WDOT columns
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
                    dt.Columns.Add("AddItemInPallet");
                    dt.Columns.Add("ExtraFieldsHeaders");

                    DataRow dtr = dt.NewRow();
                    //CheckValues
                    if (String.IsNullOrEmpty(teCode.Text))
                    {
                        // Required: code, description, printed description, both movement types,
                        // circuit and import/export type. The second TTS editor is optional.
                        message += "Δηλώστε Κωδικό στο παραστατικό!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(teNotes.Text))
                    {
                        message += "Δηλώστε Περιγραφή στο παραστατικό!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(tePNotes.Text))
                    {
                        message += "Δηλώστε Εκτυπώμενη Περιγραφή στον τύπο!" + Environment.NewLine;
                    }
                    if(cbTTC.EditValue == null)
                    {
                        message += "Δηλώστε τύπο κίνησης συναλλασσομένου στον τύπο!" + Environment.NewLine;
                    }
                    if(cbTTS.EditValue == null)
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
                    if(ceMergeByBranch.IsChecked == true)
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
                    // Zero or one checked merge mode passes.
                    if (countMerge > 1)
                    {
                        message += "Διαλέξτε μέχρι ΕΝΑΝ τρόπο για συγχώνευση των παραστατικών προς το ERP!" + Environment.NewLine;
                    }
                    //end
                    var ExtraFieldsHeaders = GetHeaders();

                    // Null for a new type, and for a copy, whose Set cleared the ID.
                    dtr["ID"] = SelectedWDot == null ? null : SelectedWDot.ID;
                    // Empty text boxes go in as null rather than as empty strings.
                    dtr["CODE"] = String.IsNullOrEmpty(teCode.Text) ? null : teCode.Text;
                    dtr["NOTES"] = String.IsNullOrEmpty(teNotes.Text) ? null : teNotes.Text;
                    dtr["PrintNOTES"] = String.IsNullOrEmpty(tePNotes.Text) ? null : tePNotes.Text;
                    // Combo values go in as strings, or null when nothing is chosen.
                    dtr["TTCID"] = cbTTC.EditValue == null ? null : cbTTC.EditValue.ToString();
                    dtr["TTSID"] = cbTTS.EditValue == null ? null : cbTTS.EditValue.ToString();
                    dtr["TTSID2"] = cbTTS2.EditValue == null ? null : cbTTS2.EditValue.ToString();
                    dtr["TYPE"] = cbTypes.EditValue == null ? null : cbTypes.EditValue.ToString();
                    dtr["WMSTYPE"] = cbWMSTypes.EditValue == null ? null : cbWMSTypes.EditValue.ToString();
                    // A nullable bool's ToString gives "True" or "False", and an empty string for
                    // an undecided checkbox.
                    dtr["StrictPicking"] = ceStrictPicking.IsChecked.ToString();
                    dtr["SyncToBO"] = ceSyncToBO.IsChecked.ToString();
                    dtr["MergeLines"] = ceMergeLines.IsChecked.ToString();
                    dtr["MergeWDocs"] = ceMergeDoc.IsChecked.ToString();
                    dtr["ACTIVE"] = ceActive.IsChecked.ToString();
                    dtr["isCancelType"] = ceIsCancelType.IsChecked.ToString();
                    dtr["isCancelAllowed"] = ceIsCancelAllowed.IsChecked.ToString();
                    // The "-1" entry and an empty editor both save as null.
                    dtr["CancelWDOTID"] = (cbCancelWDotID.EditValue != null && cbCancelWDotID.EditValue.ToString() != "-1") ? cbCancelWDotID.EditValue.ToString() : null;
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
                    dtr["AddItemInPallet"] = ceAddItemInPallet.IsChecked.ToString();
                    // The 35-slot ';'-joined string from GetHeaders, or null if building it
                    // failed.
                    dtr["ExtraFieldsHeaders"] = ExtraFieldsHeaders;
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);

                    // Series table, one row per WSED in wseds.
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

                    // At least one series row is required.
                    if (wseds.Count == 0)
                        message += "Όρίστε τουλάχιστον μία σειρά για αποθήκευση!" + Environment.NewLine;

                    foreach (WSED sed in wseds)
                    {
                        // With back-office sync on, every active row needs a back-office type and
                        // document. The loop stops at the first offending row without adding it,
                        // which does no harm because the message then blocks the send. Inactive
                        // rows are not checked.
                        if (ceSyncToBO.IsChecked == true)
                        {
                            if ((String.IsNullOrEmpty(sed.BODOTID) || sed.BODOTID == "-") && sed.ACTIVE)
                            {
                                message += @"Δηλώστε τύπο παραστατικού και σειρές ERP σε όλες τις αντιστοιχίες εφόσον επιθυμείτε την δημιουργία παραστατικού στο ERP!";
                                break;
                            }
                        }

                        DataRow dtr2 = dt2.NewRow();

                        // Empty strings become null in each text field.
                        dtr2["ID"] = String.IsNullOrEmpty(sed.ID) ? null : sed.ID;
                        dtr2["WDOTID"] = String.IsNullOrEmpty(sed.WDOTID) ? null : sed.WDOTID;
                        dtr2["WSERID"] = String.IsNullOrEmpty(sed.WSERID) ? null : sed.WSERID;
                        // Strips the two-character "type-" prefix: "4-123" becomes "123". The type
                        // itself travels separately in BODOTTYPE. An empty value or the bare "-"
                        // gives null.
                        dtr2["BODOTID"] = !String.IsNullOrEmpty(sed.BODOTID) && sed.BODOTID != "-"? sed.BODOTID.Remove(0, 2) : null;
                        dtr2["BOSERID"] = String.IsNullOrEmpty(sed.BOSERID) ? null : sed.BOSERID;
                        dtr2["BODOTTYPE"] = String.IsNullOrEmpty(sed.BODOTTYPE) ? null : sed.BODOTTYPE;
                        dtr2["PrintForm"] = String.IsNullOrEmpty(sed.PrintForm) ? null : sed.PrintForm;
                        dtr2["PrinterNicknameID"] = String.IsNullOrEmpty(sed.PrinterNicknameID) ? null : sed.PrinterNicknameID;
                        dtr2["PrintCopies"] = String.IsNullOrEmpty(sed.PrintCopies.ToString()) ? 0 : sed.PrintCopies;
                        dtr2["ACTIVE"] = sed.ACTIVE;
                        dt2.Rows.Add(dtr2);

                    }

                    // Added second, after the header table.
                    ds.Tables.Add(dt2);

                    // Flow-rule table.
                    DataTable dt3 = new DataTable();
                    dt3.Columns.Add("ID");
                    dt3.Columns.Add("WDOTID");
                    dt3.Columns.Add("PICKINGWDOTID");
                    dt3.Columns.Add("HEADER_LINES");
                    dt3.Columns.Add("QuantityToSave");
                    dt3.Columns.Add("StatusToSave");
                    dt3.Columns.Add("WMSRULE");
                    dt3.Columns.Add("NOTES");
                    dt3.Columns.Add("ACTIVE");

                    // Set by the first flow rule that lacks its rule, next type or header/lines
                    // value. The loop stops there, and the resulting message blocks the send, so
                    // the rows left out do not matter.
                    Boolean nullinputfound = false;
                    foreach (WMS2BOModel item in WMS2BOList)
                    {
                        if (String.IsNullOrEmpty(item.WMSRULE) || String.IsNullOrEmpty(item.PICKINGWDOTID) || String.IsNullOrEmpty(item.HEADER_LINES)|| String.IsNullOrEmpty(item.WMSRULE))
                        {
                            nullinputfound = true;
                            break;
                        }
                        else
                        {
                            DataRow dtr2 = dt3.NewRow();

                            dtr2["ID"] = String.IsNullOrEmpty(item.ID) ? null : item.ID;
                            dtr2["WDOTID"] = String.IsNullOrEmpty(item.WDOTID) ? null : item.WDOTID;
                            dtr2["PICKINGWDOTID"] = String.IsNullOrEmpty(item.PICKINGWDOTID) ? null : item.PICKINGWDOTID;
                            dtr2["HEADER_LINES"] = String.IsNullOrEmpty(item.HEADER_LINES) ? null : item.HEADER_LINES;
                            dtr2["StatusToSave"] = String.IsNullOrEmpty(item.StatusToSave) ? null : item.StatusToSave;
                            dtr2["QuantityToSave"] = String.IsNullOrEmpty(item.QuantityToSave) ? null : item.QuantityToSave;
                            dtr2["WMSRULE"] = String.IsNullOrEmpty(item.WMSRULE) ? null : item.WMSRULE;
                            dtr2["NOTES"] = String.IsNullOrEmpty(item.NOTES) ? null : item.NOTES;
                            // A bool's ToString is never empty, so this stores ACTIVE unchanged.
                            dtr2["ACTIVE"] = !String.IsNullOrEmpty(item.ACTIVE.ToString()) && item.ACTIVE ;
                            dt3.Rows.Add(dtr2);
                        }
                    }
                    if (nullinputfound)
                        message += @"Τα πεδία : Κανόνας,Επόμενος Τύπος,Header/Γραμμές είναι υποχρεωτικά στους κανόνες ροής!";

                    // Added third.
                    ds.Tables.Add(dt3);

                    // Update-rule table.
                    DataTable dt4 = new DataTable();
                    dt4.Columns.Add("ID");
                    dt4.Columns.Add("WDOTID");
                    dt4.Columns.Add("MESSAGE");
                    dt4.Columns.Add("HEADER_LINES");
                    dt4.Columns.Add("MESSAGE_TYPE");
                    dt4.Columns.Add("WMSRULE");
                    dt4.Columns.Add("NOTES");
                    dt4.Columns.Add("ACTIVE");

                    // Same stop-at-first check as the flow rules, with the message and message
                    // kind also required.
                    Boolean nullInputFound = false;
                    foreach (WDotRuleModel item in WDotRulesList)
                    {
                        if (String.IsNullOrEmpty(item.WMSRULE) || String.IsNullOrEmpty(item.MESSAGE) || String.IsNullOrEmpty(item.MESSAGE_TYPE)||String.IsNullOrEmpty(item.HEADER_LINES))
                        {
                            nullInputFound = true;
                            break;
                        }
                        else
                        {
                            DataRow dtr3 = dt4.NewRow();

                            dtr3["ID"] = String.IsNullOrEmpty(item.ID) ? null : item.ID;
                            dtr3["WDOTID"] = String.IsNullOrEmpty(item.WDOTID) ? null : item.WDOTID;
                            dtr3["MESSAGE"] = String.IsNullOrEmpty(item.MESSAGE) ? null : item.MESSAGE;
                            dtr3["MESSAGE_TYPE"] = String.IsNullOrEmpty(item.MESSAGE_TYPE) ? null : item.MESSAGE_TYPE;
                            dtr3["HEADER_LINES"] = String.IsNullOrEmpty(item.HEADER_LINES) ? null : item.HEADER_LINES;
                            dtr3["WMSRULE"] = String.IsNullOrEmpty(item.WMSRULE) ? null : item.WMSRULE;
                            dtr3["NOTES"] = String.IsNullOrEmpty(item.NOTES) ? null : item.NOTES;
                            dtr3["ACTIVE"] = !String.IsNullOrEmpty(item.ACTIVE.ToString()) && item.ACTIVE;
                            dt4.Rows.Add(dtr3);

                        }
                    }
                    if (nullInputFound)
                        message += @"Τα πεδία : Κανόνας,Μήνυμα,Τύπος Μηνύματος,Header/Γραμμές είναι υποχρεωτικά στους κανόνες επικαιροποίησης!";

                    // Added fourth, completing the header, series, flow and update order.
                    ds.Tables.Add(dt4);

                    // Nothing is sent while any check has failed.
                    if (String.IsNullOrEmpty(message))
                    {
                        // The server answers with an int: 0 means failure, and any other value
                        // becomes the type's ID below.
                        result = await request.SaveWDotSettings(ds);
                        
                        // SelectedWDot is rebuilt from the editors right after the call, before
                        // the result is checked, and keeps the old ID here. Each flag goes through
                        // Boolean.Parse of the checkbox text, and an undecided checkbox (empty
                        // text) is read as false.
                        SelectedWDot = new WDotSettings.WDot
                        {
                            ID = SelectedWDot == null ? null : SelectedWDot.ID,
                            CODE = String.IsNullOrEmpty(teCode.Text) ? null : teCode.Text,
                            NOTES = String.IsNullOrEmpty(teNotes.Text) ? null : teNotes.Text,
                            PrintNOTES = String.IsNullOrEmpty(tePNotes.Text) ? null : tePNotes.Text,
                            TTCID = cbTTC.EditValue == null ? null : cbTTC.EditValue.ToString(),
                            TTSID = cbTTS.EditValue == null ? null : cbTTS.EditValue.ToString(),
                            TTSID2 = cbTTS2.EditValue == null ? null : cbTTS2.EditValue.ToString(),
                            TYPE = cbTypes.EditValue == null ? null : cbTypes.EditValue.ToString(),
                            WMSTYPE = cbWMSTypes.EditValue == null ? null : cbWMSTypes.EditValue.ToString(),
                            StrictPicking = !String.IsNullOrEmpty(ceStrictPicking.IsChecked.ToString()) ? Boolean.Parse(ceStrictPicking.IsChecked.ToString()) : false,
                            SyncToBO = !String.IsNullOrEmpty(ceSyncToBO.IsChecked.ToString()) ? Boolean.Parse(ceSyncToBO.IsChecked.ToString()) : false,
                            MergeLines = !String.IsNullOrEmpty(ceMergeLines.IsChecked.ToString()) ? Boolean.Parse(ceMergeLines.IsChecked.ToString()) : false,
                            MergeWDocs = !String.IsNullOrEmpty(ceMergeDoc.IsChecked.ToString()) ? Boolean.Parse(ceMergeDoc.IsChecked.ToString()) : false,
                            ACTIVE = !String.IsNullOrEmpty(ceActive.IsChecked.ToString()) ? Boolean.Parse(ceActive.IsChecked.ToString()) : false,
                            isCancelType = !String.IsNullOrEmpty(ceIsCancelType.IsChecked.ToString()) ? Boolean.Parse(ceIsCancelType.IsChecked.ToString()) : false,
                            isCancelAllowed = !String.IsNullOrEmpty(ceIsCancelAllowed.IsChecked.ToString()) ? Boolean.Parse(ceIsCancelAllowed.IsChecked.ToString()) : false,
                            CancelWDOTID = ((cbCancelWDotID.EditValue != null && cbCancelWDotID.EditValue.ToString() != "-1")) ? cbCancelWDotID.EditValue.ToString() : null,
                            ToPkg = !String.IsNullOrEmpty(cePkg.IsChecked.ToString()) ? Boolean.Parse(cePkg.IsChecked.ToString()) : false,
                            isLotTracking = !String.IsNullOrEmpty(ceIsLotTracking.IsChecked.ToString()) ? Boolean.Parse(ceIsLotTracking.IsChecked.ToString()) : false,
                            SkipShelfCheck = !String.IsNullOrEmpty(ceSkipShelfCheck.IsChecked.ToString()) ? Boolean.Parse(ceSkipShelfCheck.IsChecked.ToString()) : false,
                            isDefaultShelfAllowed = !String.IsNullOrEmpty(ceisDefaultShelfAllowed.IsChecked.ToString()) ? Boolean.Parse(ceisDefaultShelfAllowed.IsChecked.ToString()) : false,
                            CheckShelfBalance = !String.IsNullOrEmpty(ceCheckShelfBalance.IsChecked.ToString()) ? Boolean.Parse(ceCheckShelfBalance.IsChecked.ToString()) : false,
                            AnylizeSetItemsFromBO = !String.IsNullOrEmpty(ceAnylizeSetItemsFromBO.IsChecked.ToString()) ? Boolean.Parse(ceAnylizeSetItemsFromBO.IsChecked.ToString()) : false,
                            TrackSets = !String.IsNullOrEmpty(ceTrackSets.IsChecked.ToString()) ? Boolean.Parse(ceTrackSets.IsChecked.ToString()) : false,
                            WaitPkg = !String.IsNullOrEmpty(ceWaitPkg.IsChecked.ToString()) ? Boolean.Parse(ceWaitPkg.IsChecked.ToString()) : false,
                            isSNTracking = !String.IsNullOrEmpty(ceIsSNTracking.IsChecked.ToString()) ? Boolean.Parse(ceIsSNTracking.IsChecked.ToString()) : false,
                            ISFORQUALITYCHECK = !String.IsNullOrEmpty(ceISFORQUALITYCHECK.IsChecked.ToString()) ? Boolean.Parse(ceISFORQUALITYCHECK.IsChecked.ToString()) : false,
                            MergeByBranch = !String.IsNullOrEmpty(ceMergeByBranch.IsChecked.ToString()) ? Boolean.Parse(ceMergeByBranch.IsChecked.ToString()) : false,
                            MergeByWorkflow = !String.IsNullOrEmpty(ceMergeByWorkflow.IsChecked.ToString()) ? Boolean.Parse(ceMergeByWorkflow.IsChecked.ToString()) : false,
                            AddItemInPallet = !String.IsNullOrEmpty(ceAddItemInPallet.IsChecked.ToString()) ? Boolean.Parse(ceAddItemInPallet.IsChecked.ToString()) : false,
                            ExtraFieldsHeaders = ExtraFieldsHeaders
                        };

                        // On success the returned ID is stored, copy mode ends, the owning list
                        // refreshes and Set reloads this view from the database. A result of 57
                        // sets ID "57", and Set then reads the rows with wdotid=57.
                        if (result != 0)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            SelectedWDot.ID = result.ToString();
                            fromCopy = false;
                            wDotSettings.Set();
                            // Reloads with the new ID, so the grids now hold the saved rows with
                            // their IDs.
                            Set();
                        }
                        else
                        {
                            // On failure the rebuilt SelectedWDot keeps its previous ID, and the
                            // editors stay as they are.
                            DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // Errors here go to the console and a message box, not to SetError.
                    Console.WriteLine(ex);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Reloads the series rows of the current type into the existing wseds collection, clearing
        /// it first, so the grid bound to it sees the change without being rebound. With no type or
        /// no ID, the collection is just emptied.
        /// </summary>
        private async void RefreshSED()
        {
            try
            {
                wseds.Clear();
                if (SelectedWDot != null)
                {
                    //GetWSED
                    if (!String.IsNullOrEmpty(SelectedWDot.ID))
                    {
                        // Same WSED query as in Set.
                        dsWSED = await request.FillMobileCombobox("*", "WSED where wdotid=" + SelectedWDot.ID);
                        foreach (DataRow row in dsWSED.Tables[0].Rows)
                        {
                            wseds.Add(new WSED
                            {
                                ID = row["ID"].ToString(),
                                WDOTID = row["WDOTID"].ToString(),
                                WSERID = row["WSERID"].ToString(),
                                PrintForm = row["PrintForm"].ToString(),
                                PrinterNicknameID = row["PrinterNicknameID"].ToString(),
                                PrintCopies = String.IsNullOrEmpty(row["PrintCopies"].ToString()) ? 0 : int.Parse(row["PrintCopies"].ToString()),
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
                // Logged under the RefreshSedWDotDetails tag.
                SetError.NewError("RefreshSedWDotDetails", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Seeds a new series row. For a saved type, WDOTID becomes the type's ID and ACTIVE true.
        /// For a new type (SelectedWDot null), WDOTID is empty, which the save turns into null, and
        /// ACTIVE is true. A type object with no ID, as in copy mode, gets neither value, so ACTIVE
        /// keeps bool's default false.
        /// </summary>
        private void GrvWSEDRows_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            if (SelectedWDot != null)
            {
                if (!String.IsNullOrEmpty(SelectedWDot.ID))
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
        /// Narrows the drop-down of the cell being edited. Each branch builds a new list and gives
        /// it only to the active editor, so the shared lookup lists stay whole. Any exception, such
        /// as a row with no BODOTTYPE, is swallowed, and the editor keeps the list it had.
        /// </summary>
        private void GrvWSEDRows_ShownEditor(object sender, DevExpress.Xpf.Grid.EditorEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.TableView view = (DevExpress.Xpf.Grid.TableView)sender;
                String header = DevExpress.Xpf.Grid.DataControlBase.CurrentColumnProperty.Name;
                // Branches are chosen by the focused column's field name.
                if (view.FocusedColumn.FieldName == "WSERID")
                {
                    DevExpress.Xpf.Editors.ComboBoxEdit editor = (DevExpress.Xpf.Editors.ComboBoxEdit)view.ActiveEditor;
                    WSED selectedWSED = gcWSED.SelectedItem as WSED;
                    // Offers only the series that no row uses yet, then adds back the current
                    // row's own series so its value still shows. With rows on series a and b,
                    // editing the row on a offers every unused series plus a.
                    var wsers = Wsers.Where(p => !wseds.Any(p2 => p2.WSERID == p.ID)).ToList();

                    ObservableCollection<Model> tempProductionOrders = new ObservableCollection<Model>();
                    foreach (Model po in wsers)
                    {
                        tempProductionOrders.Add(po);
                    }
                    if (selectedWSED != null && !string.IsNullOrEmpty(selectedWSED.WSERID))
                        tempProductionOrders.Add(Wsers.Where(x => x.ID == selectedWSED.WSERID).FirstOrDefault());
                    editor.ItemsSource = tempProductionOrders;
                    editor.DisplayMember = "Description";
                    editor.ValueMember = "ID";
                }
                if (view.FocusedColumn.FieldName == "BODOTID")
                {
                    DevExpress.Xpf.Editors.ComboBoxEdit editor = (DevExpress.Xpf.Editors.ComboBoxEdit)view.ActiveEditor;
                    WSED selectedWSED = view.FocusedRow as WSED;
                    // Keeps the back-office types whose ID starts with the row's BODOTTYPE,
                    // compared in upper case. With BODOTTYPE "2", "2-a1" stays and "0-a1" is
                    // dropped. Only the first character of the ID is compared.
                    var bodot = BODots.Where(x => x.ID.ToUpper().Substring(0,1) == selectedWSED.BODOTTYPE.ToUpper()).ToList();

                    ObservableCollection<Model> tempProductionOrders = new ObservableCollection<Model>();
                    foreach (Model po in bodot)
                    {
                        tempProductionOrders.Add(po);
                    }
                    editor.ItemsSource = tempProductionOrders;
                    editor.DisplayMember = "Description";
                    editor.ValueMember = "ID";
                }
                if (view.FocusedColumn.FieldName == "BOSERID")
                {
                    DevExpress.Xpf.Editors.ComboBoxEdit editor = (DevExpress.Xpf.Editors.ComboBoxEdit)view.ActiveEditor;
                    WSED selectedWSED = view.FocusedRow as WSED;
                    List<SERModel> boser = new List<SERModel>();
                    // Kinds 2 and 4 store DOTID as "type-id", so the whole BODOTID is compared.
                    // The other kinds store the plain id, so the two-character prefix is removed
                    // first: "0-15" compares as "15".
                    if (BackOfficeType == 2 || BackOfficeType == 4)
                        boser = BOSers.Where(x => x.DOTID.ToUpper() == selectedWSED.BODOTID.ToUpper()).ToList();
                    else
                        boser = BOSers.Where(x => x.DOTID.ToUpper() == selectedWSED.BODOTID.ToUpper().Remove(0, 2)).ToList();

                    ObservableCollection<SERModel> tempProductionOrders = new ObservableCollection<SERModel>();
                    foreach (SERModel po in boser)
                    {
                        tempProductionOrders.Add(po);
                    }
                    editor.ItemsSource = tempProductionOrders;
                    editor.DisplayMember = "Description";
                    editor.ValueMember = "ID";
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Ctrl+Delete removes the selected series rows that have no ID yet. Handles are processed
        /// from highest to lowest so that a deletion cannot move a handle still waiting. The
        /// deletions sit between BeginDataUpdate and EndDataUpdate so the grid refreshes once.
        /// </summary>
        private void GrvWSEDRows_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Both the modifier and the Delete key are read from Keyboard's current state
                // rather than from the event's key.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        DevExpress.Xpf.Grid.TableView view = sender as DevExpress.Xpf.Grid.TableView;
                        if (view.Grid.SelectedItems.Count != 0)
                        {
                            // The selected handles are copied into a list before any row is
                            // removed.
                            var selectedRowHandlers = new List<int>(view.Grid.GetSelectedRowHandles());
                            var rowHandlers = selectedRowHandlers.OrderByDescending(i => i);
                            view.Grid.BeginDataUpdate();
                            foreach (int rowHandle in rowHandlers)
                            {
                                // The row handle is resolved to its WSED through the grid, so
                                // sorting and filtering do not change which row is checked. Only
                                // rows without an ID, not yet saved, are removed; saved rows stay.
                                if (view.Grid.GetRow(rowHandle) is WSED row && String.IsNullOrEmpty(row.ID))
                                {
                                    view.DeleteRow(rowHandle);
                                }
                            }
                            view.Grid.EndDataUpdate();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure is only shown, and rows already removed stay removed.
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Shows the rule-syntax help. It covers the allowed operators and exactly one space
        /// between every operator and variable. Header and line variables are written with a
        /// leading @, and SQL functions are called with a leading # and take variables the same
        /// way. InfoButton_Click shows the same text.
        /// </summary>
        private void InfoButton_Click2(object sender, RoutedEventArgs e)
        {
            String message = "Επιτρεπτοί τελεστές: > , < , = , <> , ( , ) , + , - , * , / , and , or  "+Environment.NewLine+Environment.NewLine+ "Ο κάθε τελεστής και η κάθε μεταβλητή στον κανόνα πρέπει να έχουν αυστηρά ένα κενό μεταξύ τους. "+
"Οι επιτρεπτές μεταβλητές οι οποίες θα γραφονται στον κανόνα με το σύμβολο @ από μπροστά είναι οι εξής:"+Environment.NewLine+Environment.NewLine+ 
"Μεταβλητές Header:"+Environment.NewLine+ 
"ID, Type, TypeDescription, Device, Payment, ShippingMethodID, CustomerID, AddressID, SupplierID, SupAddressID, Date, ExecutionDate, Time, SellerID, SerID, SerNumber, isMail, isPrint, Notes, "+
"TotalValue, Discount, DiscountPercentage, Email1, Email2, Lines, Description, Source, FirstInvoiceID, CounterID, WarehouseID, DeliveryWarehouseID, CountNum, Status, String0, String1, String2, "+
"String3, String4, String5, String6, Number0, Number1, Number2, Number3, Number4, Number5, Number6, Date0, Date1, Date2, bool0, bool1, bool2, bool3, bool4, bool5, BOCODE, myCustomer, mySupplier, myWarehouse, deliveryWarehouse, myUser"+Environment.NewLine+Environment.NewLine+ 
"Μεταβλητές Γραμμών:"+Environment.NewLine+ 
"ID, myWMSInvoice, myItem, Quantity, QuantityB, PQuantity, PQuantityB, PreviousQuantity, PreviousQuantityB, myShelf, myShelf2, BRCID, WSTOID, WSTOID2, ShelfID, ItemID"+Environment.NewLine+Environment.NewLine+ 
"Για να καλέσω Function SQL βάζω το σύμβολο # από μπροστά από το όνομα της." +
"Αν η function δέχεται μεταβλητές τις δηλώνω με τον ίδιο τρόπο όπως παραπάνω.";
            DevExpress.Xpf.Core.DXMessageBox.Show(message, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        /// <summary>
        /// Seeds new flow-rule rows the same way as the series grid. A saved type gives its ID and
        /// ACTIVE true, a new type gives an empty WDOTID and ACTIVE true, and a type object without
        /// an ID sets nothing.
        /// </summary>
        private void GrvRows_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            if (SelectedWDot != null)
            {
                if (!String.IsNullOrEmpty(SelectedWDot.ID))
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
        /// Ctrl+Delete for the flow-rule grid, with the same descending order, batched update and
        /// ID check as the series grid.
        /// </summary>
        private void GrvRows_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        DevExpress.Xpf.Grid.TableView view = sender as DevExpress.Xpf.Grid.TableView;
                        if (view.Grid.SelectedItems.Count != 0)
                        {
                            var selectedRowHandlers = new List<int>(view.Grid.GetSelectedRowHandles());
                            var rowHandlers = selectedRowHandlers.OrderByDescending(i => i);
                            view.Grid.BeginDataUpdate();
                            foreach (int rowHandle in rowHandlers)
                            {
                                // As in the series grid, the handle is resolved through the grid.
                                // Only rows without an ID are removed.
                                if (view.Grid.GetRow(rowHandle) is WMS2BOModel row && String.IsNullOrEmpty(row.ID))
                                {
                                    view.DeleteRow(rowHandle);
                                }
                            }
                            view.Grid.EndDataUpdate();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Same help text as InfoButton_Click2.
        /// </summary>
        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            String message = "Επιτρεπτοί τελεστές: > , < , = , <> , ( , ) , + , - , * , / , and , or  " + Environment.NewLine + Environment.NewLine + "Ο κάθε τελεστής και η κάθε μεταβλητή στον κανόνα πρέπει να έχουν αυστηρά ένα κενό μεταξύ τους. " +
"Οι επιτρεπτές μεταβλητές οι οποίες θα γραφονται στον κανόνα με το σύμβολο @ από μπροστά είναι οι εξής:" + Environment.NewLine + Environment.NewLine +
"Μεταβλητές Header:" + Environment.NewLine +
"ID, Type, TypeDescription, Device, Payment, ShippingMethodID, CustomerID, AddressID, SupplierID, SupAddressID, Date, ExecutionDate, Time, SellerID, SerID, SerNumber, isMail, isPrint, Notes, " +
"TotalValue, Discount, DiscountPercentage, Email1, Email2, Lines, Description, Source, FirstInvoiceID, CounterID, WarehouseID, DeliveryWarehouseID, CountNum, Status, String0, String1, String2, " +
"String3, String4, String5, String6, Number0, Number1, Number2, Number3, Number4, Number5, Number6, Date0, Date1, Date2, bool0, bool1, bool2, bool3, bool4, bool5, BOCODE, myCustomer, mySupplier, myWarehouse, deliveryWarehouse, myUser" + Environment.NewLine + Environment.NewLine +
"Μεταβλητές Γραμμών:" + Environment.NewLine +
"ID, myWMSInvoice, myItem, Quantity, QuantityB, PQuantity, PQuantityB, PreviousQuantity, PreviousQuantityB, myShelf, myShelf2, BRCID, WSTOID, WSTOID2, ShelfID, ItemID" + Environment.NewLine + Environment.NewLine +
"Για να καλέσω Function SQL βάζω το σύμβολο # από μπροστά από το όνομα της." +
"Αν η function δέχεται μεταβλητές τις δηλώνω με τον ίδιο τρόπο όπως παραπάνω.";
            DevExpress.Xpf.Core.DXMessageBox.Show(message, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        /// <summary>
        /// Ctrl+Delete for the update-rule grid, following the series grid's scheme.
        /// </summary>
        private void GrvWDotRulesRows_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        DevExpress.Xpf.Grid.TableView view = sender as DevExpress.Xpf.Grid.TableView;
                        if (view.Grid.SelectedItems.Count != 0)
                        {
                            var selectedRowHandlers = new List<int>(view.Grid.GetSelectedRowHandles());
                            var rowHandlers = selectedRowHandlers.OrderByDescending(i => i);
                            view.Grid.BeginDataUpdate();
                            foreach (int rowHandle in rowHandlers)
                            {
                                // The handle is resolved through the grid. Only rows without an
                                // ID are removed.
                                if (view.Grid.GetRow(rowHandle) is WDotRuleModel row && String.IsNullOrEmpty(row.ID))
                                {
                                    view.DeleteRow(rowHandle);
                                }
                            }
                            view.Grid.EndDataUpdate();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Seeds new update-rule rows in the same three cases as the other grids.
        /// </summary>
        private void GrvWDotRulesRows_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            if (SelectedWDot != null)
            {
                if (!String.IsNullOrEmpty(SelectedWDot.ID))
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
        /// Retitles the movement-types header. With cancel type checked it names the movement types
        /// that will be cancelled; otherwise it names plain movement types. Bold either way.
        /// </summary>
        private void CeIsCancelType_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (ceIsCancelType.IsChecked == true)
                {
                    TTSheader.Text = "Τύποι Κίνησης που θα ακυρωθούν";
                    TTSheader.FontWeight = FontWeights.Bold;
                }
                else
                {
                    TTSheader.Text = "Τύποι Κίνησης";
                    TTSheader.FontWeight = FontWeights.Bold;
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the rule editor for the selected flow rule. HEADER_LINES "1" offers header
        /// variables and "2" line variables; any other value, empty included, only warns.
        /// EditRuleWindow gets the current rule text, the variable list, the row, this view and the
        /// field name "WMSRULE". It is shown modally, so this handler returns only after it closes.
        /// </summary>
        private void SelectWMSRULEClick(object sender, RoutedEventArgs e)
        {
            try
            {
                WMS2BOModel selectedWMSRULE = gcWMS2BO.SelectedItem as WMS2BOModel;
                // With no row selected, the click does nothing.
                if (selectedWMSRULE != null)
                {
                    if (selectedWMSRULE.HEADER_LINES == "1")
                    {
                        // Header variables: each ID is the @-token for the rule, and Description
                        // its meaning.
                        ObservableCollection<Model> Codes = new ObservableCollection<Model>();
                        Codes.Add(new Model { ID = "@ID", Description = "ID Παραστατικού" });
                        Codes.Add(new Model { ID = "@Type", Description = "Τύπος Παραστατικού" });
                        Codes.Add(new Model { ID = "@Device", Description = "Μοναδικός Κωδικός Συσκευής" });
                        Codes.Add(new Model { ID = "@Payment", Description = "Τρόπος Πληρωμής" });
                        Codes.Add(new Model { ID = "@ShippingMethodID", Description = "Τρόπος Μεταφοράς " });
                        Codes.Add(new Model { ID = "@CustomerID", Description = "Πελάτης" });
                        Codes.Add(new Model { ID = "@AddressID", Description = "Διεύθυνση Πελάτη" });
                        Codes.Add(new Model { ID = "@SupplierID", Description = "Προμηθευτής" });
                        Codes.Add(new Model { ID = "@SupAddressID", Description = "Διεύθυνση Προμηθευτή" });
                        Codes.Add(new Model { ID = "@Date", Description = "Ημερομηνία που ανοίχτηκε το παραστατικό" });
                        Codes.Add(new Model { ID = "@ExecutionDate", Description = "Ημερομηνία εκτέλεσης" });
                        Codes.Add(new Model { ID = "@Time", Description = "Ώρα που ανοίχτηκε το παραστατικό" });
                        Codes.Add(new Model { ID = "@SellerID", Description = "Πωλητής" });
                        Codes.Add(new Model { ID = "@SerID", Description = "Σειρά" });
                        Codes.Add(new Model { ID = "@SerNumber", Description = "Αριθμός Σειράς" });
                        Codes.Add(new Model { ID = "@Notes", Description = "Σημειώσεις παραστατικού" });
                        Codes.Add(new Model { ID = "@TotalValue", Description = "Συνολική Αξία παραστατικού" });
                        Codes.Add(new Model { ID = "@Discount", Description = "Συνολική Έκπτωση παραστατικού" });
                        Codes.Add(new Model { ID = "@DiscountPercentage", Description = "Συνολικό ποσοστό έκπτωσης παραστατικού" });
                        Codes.Add(new Model { ID = "@Description", Description = "Ό,τι γράψει στο πεδίο εντολή απογραφής στο module απογραφή" });
                        // The description lists the source codes, from 0 for stocktaking to 7 for
                        // cyclic counting.
                        Codes.Add(new Model { ID = "@Source", Description = "Source Παραστατικού " +
                            "(0=Απογραφή,1 = Αποστολή Ενδοδιακίνησης, 2 = Μετακίνηση Ραφιού," +
                            " 3 = Παραλαβή, 4 = Εκτέλεση, 5 = Τυφλή Παραλαβή, 6 = Τυφλή Εκτέλεση, 7 = Κυκλική Απογραφή)" });
                        Codes.Add(new Model { ID = "@FirstInvoiceID", Description = "ID εντολής που σκαναρίστηκε" });
                        Codes.Add(new Model { ID = "@CounterID", Description = "Καταμετρητής (Απογραφή)" });
                        Codes.Add(new Model { ID = "@WarehouseID", Description = "Αποθήκη" });
                        Codes.Add(new Model { ID = "@DeliveryWarehouseID", Description = "Αποθήκη 2" });
                        Codes.Add(new Model { ID = "@CountNum", Description = "Αριθμός Καταμέτρησης (Απογραφή)" });
                        Codes.Add(new Model { ID = "@Status", Description = "Το στάδιο του παραστατικού μας (0 = Αρχικό, 1 = Επεξεργασμένο, 2 = Οριστικό)" });
                        Codes.Add(new Model { ID = "@String0", Description = "String0" });
                        Codes.Add(new Model { ID = "@String1", Description = "String1" });
                        Codes.Add(new Model { ID = "@String2", Description = "String2" });
                        Codes.Add(new Model { ID = "@String3", Description = "String3" });
                        Codes.Add(new Model { ID = "@String4", Description = "String4" });
                        Codes.Add(new Model { ID = "@String5", Description = "String5" });
                        Codes.Add(new Model { ID = "@String6", Description = "String6" });
                        Codes.Add(new Model { ID = "@Number0", Description = "Number0" });
                        Codes.Add(new Model { ID = "@Number1", Description = "Number1" });
                        Codes.Add(new Model { ID = "@Number2", Description = "Number2" });
                        Codes.Add(new Model { ID = "@Number3", Description = "Number3" });
                        Codes.Add(new Model { ID = "@Number4", Description = "Number4" });
                        Codes.Add(new Model { ID = "@Number5", Description = "Number5" });
                        Codes.Add(new Model { ID = "@Number6", Description = "Number6" });
                        Codes.Add(new Model { ID = "@Date0", Description = "Date0" });
                        Codes.Add(new Model { ID = "@Date1", Description = "Date1" });
                        Codes.Add(new Model { ID = "@Date2", Description = "Date2" });
                        Codes.Add(new Model { ID = "@bool0", Description = "bool0" });
                        Codes.Add(new Model { ID = "@bool1", Description = "bool1" });
                        Codes.Add(new Model { ID = "@bool2", Description = "bool2" });
                        Codes.Add(new Model { ID = "@bool3", Description = "bool3" });
                        Codes.Add(new Model { ID = "@bool4", Description = "bool4" });
                        Codes.Add(new Model { ID = "@bool5", Description = "bool5" });
                        Codes.Add(new Model { ID = "@BOCODE", Description = "Αριθμός παραστατικού(ERP) που σκαναρίστηκε" });
                        Codes.Add(new Model { ID = "@CreatedUsername", Description = "Username που δημιουργεί το παραστατικό" });


                        EditRuleWindow editRuleWindow = new EditRuleWindow(selectedWMSRULE.WMSRULE, Codes, selectedWMSRULE, this, "WMSRULE");
                        editRuleWindow.ShowDialog();
                    }
                    else if (selectedWMSRULE.HEADER_LINES == "2")
                    {
                        // Line variables, covering the quantities, price, barcode, storage ids,
                        // item and shelf.
                        ObservableCollection<Model> Codes = new ObservableCollection<Model>();
                        Codes.Add(new Model { ID = "@Quantity", Description = "Ποσότητα (ζητούμενη σε εντολές και παραλαβές)" });
                        Codes.Add(new Model { ID = "@QuantityB", Description = "Ποσότητα Β" });
                        Codes.Add(new Model { ID = "@PQuantity", Description = "Συλλεγμένη Ποσότητα" });
                        Codes.Add(new Model { ID = "@PQuantityB", Description = "Συλλεγμένη Ποσότητα Β" });
                        Codes.Add(new Model { ID = "@PreviousQuantity", Description = "Προηγούμενη Συλλεγμένη Ποσότητα (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)" });
                        Codes.Add(new Model { ID = "@PreviousQuantityB", Description = "Προηγούμενη Συλλεγμένη Ποσότητα Β (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)" });
                        Codes.Add(new Model { ID = "@Price", Description = "Τιμή" });
                        Codes.Add(new Model { ID = "@Discount", Description = "Έκπτωση Γραμμής" });
                        Codes.Add(new Model { ID = "@BRCID", Description = "ID Barcode που σκαναρίστηκε" });
                        Codes.Add(new Model { ID = "@WSTOID", Description = "ID WSTO" });
                        Codes.Add(new Model { ID = "@WSTOID2", Description = "ID WSTO2 (μετακίνηση ραφιού)" });
                        Codes.Add(new Model { ID = "@SetItemID", Description = "ID set" });
                        Codes.Add(new Model { ID = "@Date", Description = "Ημερομηνία γραμμής" });
                        Codes.Add(new Model { ID = "@Time", Description = "Ώρα γραμμής" });
                        Codes.Add(new Model { ID = "@ItemID", Description = "Είδος" });
                        Codes.Add(new Model { ID = "@ShelfID", Description = "Ράφι 1" });
                        Codes.Add(new Model { ID = "@ISREJECTED", Description = "Απορρίφθηκε" });
                        EditRuleWindow editRuleWindow = new EditRuleWindow(selectedWMSRULE.WMSRULE, Codes, selectedWMSRULE, this, "WMSRULE");
                        editRuleWindow.ShowDialog();
                    }
                    else
                    {
                        // Shown when the row has no header/lines choice.
                        DevExpress.Xpf.Core.DXMessageBox.Show("Επιλέξτε αν ο κανόνας αφορά το Header ή τις γραμμές!", "Προειδοποίηση!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectWMSRULEClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Edits the QuantityToSave expression of the selected flow rule. Only the six quantity
        /// variables are offered, whatever HEADER_LINES holds. The field name passed is
        /// "QuantityToSave".
        /// </summary>
        private void SelectQuantityToSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                WMS2BOModel selectedWMSRULE = gcWMS2BO.SelectedItem as WMS2BOModel;
                if (selectedWMSRULE != null)
                {                    
                     ObservableCollection<Model> Codes = new ObservableCollection<Model>();
                     Codes.Add(new Model { ID = "@Quantity", Description = "Ποσότητα (ζητούμενη σε εντολές και παραλαβές)" });
                     Codes.Add(new Model { ID = "@QuantityB", Description = "Ποσότητα Β" });
                     Codes.Add(new Model { ID = "@PQuantity", Description = "Συλλεγμένη Ποσότητα" });
                     Codes.Add(new Model { ID = "@PQuantityB", Description = "Συλλεγμένη Ποσότητα Β" });
                     Codes.Add(new Model { ID = "@PreviousQuantity", Description = "Προηγούμενη Συλλεγμένη Ποσότητα (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)" });
                     Codes.Add(new Model { ID = "@PreviousQuantityB", Description = "Προηγούμενη Συλλεγμένη Ποσότητα Β (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)" });                    
                     EditRuleWindow editRuleWindow = new EditRuleWindow(selectedWMSRULE.QuantityToSave, Codes, selectedWMSRULE, this, "QuantityToSave");
                     editRuleWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectQuantityToSaveClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Rule editor for the selected update rule, with the same header and line variable lists
        /// as SelectWMSRULEClick. It uses the EditRuleWindow constructor that takes no field name.
        /// </summary>
        private void SelectWDotRuleClick(object sender, RoutedEventArgs e)
        {
            try
            {
                WDotRuleModel selectedWMSRULE = gcWDotRules.SelectedItem as WDotRuleModel;
                if (selectedWMSRULE != null)
                {
                    if (selectedWMSRULE.HEADER_LINES == "1")
                    {
                        ObservableCollection<Model> Codes = new ObservableCollection<Model>();
                        Codes.Add(new Model { ID = "@ID", Description = "ID Παραστατικού" });
                        Codes.Add(new Model { ID = "@Type", Description = "Τύπος Παραστατικού" });
                        Codes.Add(new Model { ID = "@Device", Description = "Μοναδικός Κωδικός Συσκευής" });
                        Codes.Add(new Model { ID = "@Payment", Description = "Τρόπος Πληρωμής" });
                        Codes.Add(new Model { ID = "@ShippingMethodID", Description = "Τρόπος Μεταφοράς " });
                        Codes.Add(new Model { ID = "@CustomerID", Description = "Πελάτης" });
                        Codes.Add(new Model { ID = "@AddressID", Description = "Διεύθυνση Πελάτη" });
                        Codes.Add(new Model { ID = "@SupplierID", Description = "Προμηθευτής" });
                        Codes.Add(new Model { ID = "@SupAddressID", Description = "Διεύθυνση Προμηθευτή" });
                        Codes.Add(new Model { ID = "@Date", Description = "Ημερομηνία που ανοίχτηκε το παραστατικό" });
                        Codes.Add(new Model { ID = "@ExecutionDate", Description = "Ημερομηνία εκτέλεσης" });
                        Codes.Add(new Model { ID = "@Time", Description = "Ώρα που ανοίχτηκε το παραστατικό" });
                        Codes.Add(new Model { ID = "@SellerID", Description = "Πωλητής" });
                        Codes.Add(new Model { ID = "@SerID", Description = "Σειρά" });
                        Codes.Add(new Model { ID = "@SerNumber", Description = "Αριθμός Σειράς" });
                        Codes.Add(new Model { ID = "@Notes", Description = "Σημειώσεις παραστατικού" });
                        Codes.Add(new Model { ID = "@TotalValue", Description = "Συνολική Αξία παραστατικού" });
                        Codes.Add(new Model { ID = "@Discount", Description = "Συνολική Έκπτωση παραστατικού" });
                        Codes.Add(new Model { ID = "@DiscountPercentage", Description = "Συνολικό ποσοστό έκπτωσης παραστατικού" });
                        Codes.Add(new Model { ID = "@Description", Description = "Ό,τι γράψει στο πεδίο εντολή απογραφής στο module απογραφή" });
                        Codes.Add(new Model { ID = "@Source", Description = "Source Παραστατικού " +
                            "(0=Απογραφή,1 = Αποστολή Ενδοδιακίνησης, 2 = Μετακίνηση Ραφιού," +
                            " 3 = Παραλαβή, 4 = Εκτέλεση, 5 = Τυφλή Παραλαβή, 6 = Τυφλή Εκτέλεση, 7 = Κυκλική Απογραφή)" });
                        Codes.Add(new Model { ID = "@FirstInvoiceID", Description = "ID εντολής που σκαναρίστηκε" });
                        Codes.Add(new Model { ID = "@CounterID", Description = "Καταμετρητής (Απογραφή)" });
                        Codes.Add(new Model { ID = "@WarehouseID", Description = "Αποθήκη" });
                        Codes.Add(new Model { ID = "@DeliveryWarehouseID", Description = "Αποθήκη 2" });
                        Codes.Add(new Model { ID = "@CountNum", Description = "Αριθμός Καταμέτρησης (Απογραφή)" });
                        Codes.Add(new Model { ID = "@Status", Description = "Το στάδιο του παραστατικού μας (0 = Αρχικό, 1 = Επεξεργασμένο, 2 = Οριστικό)" });
                        Codes.Add(new Model { ID = "@String0", Description = "String0" });
                        Codes.Add(new Model { ID = "@String1", Description = "String1" });
                        Codes.Add(new Model { ID = "@String2", Description = "String2" });
                        Codes.Add(new Model { ID = "@String3", Description = "String3" });
                        Codes.Add(new Model { ID = "@String4", Description = "String4" });
                        Codes.Add(new Model { ID = "@String5", Description = "String5" });
                        Codes.Add(new Model { ID = "@String6", Description = "String6" });
                        Codes.Add(new Model { ID = "@Number0", Description = "Number0" });
                        Codes.Add(new Model { ID = "@Number1", Description = "Number1" });
                        Codes.Add(new Model { ID = "@Number2", Description = "Number2" });
                        Codes.Add(new Model { ID = "@Number3", Description = "Number3" });
                        Codes.Add(new Model { ID = "@Number4", Description = "Number4" });
                        Codes.Add(new Model { ID = "@Number5", Description = "Number5" });
                        Codes.Add(new Model { ID = "@Number6", Description = "Number6" });
                        Codes.Add(new Model { ID = "@Date0", Description = "Date0" });
                        Codes.Add(new Model { ID = "@Date1", Description = "Date1" });
                        Codes.Add(new Model { ID = "@Date2", Description = "Date2" });
                        Codes.Add(new Model { ID = "@bool0", Description = "bool0" });
                        Codes.Add(new Model { ID = "@bool1", Description = "bool1" });
                        Codes.Add(new Model { ID = "@bool2", Description = "bool2" });
                        Codes.Add(new Model { ID = "@bool3", Description = "bool3" });
                        Codes.Add(new Model { ID = "@bool4", Description = "bool4" });
                        Codes.Add(new Model { ID = "@bool5", Description = "bool5" });
                        Codes.Add(new Model { ID = "@BOCODE", Description = "Αριθμός παραστατικού(ERP) που σκαναρίστηκε" });
                        Codes.Add(new Model { ID = "@CreatedUsername", Description = "Username που δημιουργεί το παραστατικό" });


                        EditRuleWindow editRuleWindow = new EditRuleWindow(selectedWMSRULE.WMSRULE, Codes, selectedWMSRULE, this);
                        editRuleWindow.ShowDialog();
                    }
                    else if (selectedWMSRULE.HEADER_LINES == "2")
                    {
                        ObservableCollection<Model> Codes = new ObservableCollection<Model>();
                        Codes.Add(new Model { ID = "@Quantity", Description = "Ποσότητα (ζητούμενη σε εντολές και παραλαβές)" });
                        Codes.Add(new Model { ID = "@QuantityB", Description = "Ποσότητα Β" });
                        Codes.Add(new Model { ID = "@PQuantity", Description = "Συλλεγμένη Ποσότητα" });
                        Codes.Add(new Model { ID = "@PQuantityB", Description = "Συλλεγμένη Ποσότητα Β" });
                        Codes.Add(new Model { ID = "@PreviousQuantity", Description = "Προηγούμενη Συλλεγμένη Ποσότητα (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)" });
                        Codes.Add(new Model { ID = "@PreviousQuantityB", Description = "Προηγούμενη Συλλεγμένη Ποσότητα Β (για ένα παραστατικό που εκτελέστηκε παραπάνω από 1 φορές)" });
                        Codes.Add(new Model { ID = "@Price", Description = "Τιμή" });
                        Codes.Add(new Model { ID = "@Discount", Description = "Έκπτωση Γραμμής" });
                        Codes.Add(new Model { ID = "@BRCID", Description = "ID Barcode που σκαναρίστηκε" });
                        Codes.Add(new Model { ID = "@WSTOID", Description = "ID WSTO" });
                        Codes.Add(new Model { ID = "@WSTOID2", Description = "ID WSTO2 (μετακίνηση ραφιού)" });
                        Codes.Add(new Model { ID = "@SetItemID", Description = "ID set" });
                        Codes.Add(new Model { ID = "@Date", Description = "Ημερομηνία γραμμής" });
                        Codes.Add(new Model { ID = "@Time", Description = "Ώρα γραμμής" });
                        Codes.Add(new Model { ID = "@ItemID", Description = "Είδος" });
                        Codes.Add(new Model { ID = "@ShelfID", Description = "Ράφι 1" });
                        Codes.Add(new Model { ID = "@ISREJECTED", Description = "Απορρίφθηκε" });
                        EditRuleWindow editRuleWindow = new EditRuleWindow(selectedWMSRULE.WMSRULE, Codes, selectedWMSRULE, this);
                        editRuleWindow.ShowDialog();
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Επιλέξτε αν ο κανόνας αφορά το Header ή τις γραμμές!", "Προειδοποίηση!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectWDotRuleClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens a copy of a saved type in a new tab after a Yes/No confirmation. For a type that
        /// has no ID the click does nothing, and any exception is swallowed.
        /// </summary>
        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(SelectedWDot.ID))
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αντιγραφή Τύπου;", "Αντιγραφή τύπου παραστατικού",
                        MessageBoxButton.YesNo, MessageBoxImage.Information);
                    if (result == MessageBoxResult.Yes)
                    {
                        // Activator picks the four-argument constructor. The new view therefore
                        // starts with fromCopy true, and its Set clears the IDs and code on the
                        // object returned by Copy.
                        var newWDOT = Activator.CreateInstance(typeof(WDotDetails), parentWindow, SelectedWDot.Copy(), wDotSettings, true) as UserControl;
                        // The tab is added to the parent window's Tabs and selected at once.
                        AlnoRexWMS.Models.TabModel newTab = new AlnoRexWMS.Models.TabModel("Νέος τύπος παραστατικού: ", DevExpress.Utils.DefaultBoolean.True, newWDOT, "1");
                        parentWindow.Tabs.Add(newTab);
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Joins the 35 extra-field captions with ';' in a fixed order: seven String, seven
        /// Numeric, three Date and six Bool fields, then three each of the String, Numeric, Date
        /// and Bool "L" fields. SetHeaders reads the positions back in the same order, so the two
        /// lists must change together. A ';' typed into a caption becomes an extra slot on reload
        /// and moves every later caption along by one.
        /// </summary>
        public string GetHeaders()
        {
            try
            {
                String ExtraFieldsHeaders = teString0.Text + ";" + teString1.Text + ";" + teString2.Text + ";" + teString3.Text + ";" + teString4.Text + ";" + teString5.Text + ";" + teString6.Text + ";" +
                teNumeric0.Text + ";" + teNumeric1.Text + ";" + teNumeric2.Text + ";" + teNumeric3.Text + ";" + teNumeric4.Text + ";" + teNumeric5.Text + ";" + teNumeric6.Text + ";" +
                teDate0.Text + ";" + teDate1.Text + ";" + teDate2.Text + ";" + ceBool0.Text + ";" + ceBool1.Text + ";" + ceBool2.Text + ";" + ceBool3.Text + ";" + ceBool4.Text + ";" + ceBool5.Text + ";" +
                teString0L.Text + ";" + teString1L.Text + ";" + teString2L.Text + ";" + teNumeric0L.Text + ";" + teNumeric1L.Text + ";" + teNumeric2L.Text + ";" + teDate0L.Text + ";" + teDate1L.Text + ";" + teDate2L.Text + ";" +
                ceBool0L.Text + ";" + ceBool1L.Text + ";" + ceBool2L.Text;

                return ExtraFieldsHeaders;
            }
            catch (Exception)
            {

                // Null reaches the header table's ExtraFieldsHeaders column as is.
                return null;
            }
            
        }
        /// <summary>
        /// Inverse of GetHeaders: splits SelectedWDot.ExtraFieldsHeaders on ';' and writes slot i
        /// into the i-th caption box.
        /// </summary>
        public void SetHeaders()
        {
            try
            {
                // A null ExtraFieldsHeaders makes Split throw, and the catch then leaves every
                // caption box as it was.
                String[] ExtraFieldsHeadersArray = SelectedWDot.ExtraFieldsHeaders.Split(';');

                // Slots 0 to 6 are the String captions. Missing trailing slots become empty, so a
                // shorter string still loads: "A;B" sets teString0 to A and teString1 to B and
                // clears the rest.
                teString0.Text = ExtraFieldsHeadersArray.Length > 0 ? ExtraFieldsHeadersArray[0] : String.Empty;
                teString1.Text = ExtraFieldsHeadersArray.Length > 1 ? ExtraFieldsHeadersArray[1] : String.Empty;
                teString2.Text = ExtraFieldsHeadersArray.Length > 2 ? ExtraFieldsHeadersArray[2] : String.Empty;
                teString3.Text = ExtraFieldsHeadersArray.Length > 3 ? ExtraFieldsHeadersArray[3] : String.Empty;
                teString4.Text = ExtraFieldsHeadersArray.Length > 4 ? ExtraFieldsHeadersArray[4] : String.Empty;
                teString5.Text = ExtraFieldsHeadersArray.Length > 5 ? ExtraFieldsHeadersArray[5] : String.Empty;
                teString6.Text = ExtraFieldsHeadersArray.Length > 6 ? ExtraFieldsHeadersArray[6] : String.Empty;

                // Slots 7 to 13: Numeric captions.
                teNumeric0.Text = ExtraFieldsHeadersArray.Length > 7 ? ExtraFieldsHeadersArray[7] : String.Empty;
                teNumeric1.Text = ExtraFieldsHeadersArray.Length > 8 ? ExtraFieldsHeadersArray[8] : String.Empty;
                teNumeric2.Text = ExtraFieldsHeadersArray.Length > 9 ? ExtraFieldsHeadersArray[9] : String.Empty;
                teNumeric3.Text = ExtraFieldsHeadersArray.Length > 10 ? ExtraFieldsHeadersArray[10] : String.Empty;
                teNumeric4.Text = ExtraFieldsHeadersArray.Length > 11 ? ExtraFieldsHeadersArray[11] : String.Empty;
                teNumeric5.Text = ExtraFieldsHeadersArray.Length > 12 ? ExtraFieldsHeadersArray[12] : String.Empty;
                teNumeric6.Text = ExtraFieldsHeadersArray.Length > 13 ? ExtraFieldsHeadersArray[13] : String.Empty;

                // Slots 14 to 16: Date captions.
                teDate0.Text = ExtraFieldsHeadersArray.Length > 14 ? ExtraFieldsHeadersArray[14] : String.Empty;
                teDate1.Text = ExtraFieldsHeadersArray.Length > 15 ? ExtraFieldsHeadersArray[15] : String.Empty;
                teDate2.Text = ExtraFieldsHeadersArray.Length > 16 ? ExtraFieldsHeadersArray[16] : String.Empty;

                // Slots 17 to 22: Bool captions.
                ceBool0.Text = ExtraFieldsHeadersArray.Length > 17 ? ExtraFieldsHeadersArray[17] : String.Empty;
                ceBool1.Text = ExtraFieldsHeadersArray.Length > 18 ? ExtraFieldsHeadersArray[18] : String.Empty;
                ceBool2.Text = ExtraFieldsHeadersArray.Length > 19 ? ExtraFieldsHeadersArray[19] : String.Empty;
                ceBool3.Text = ExtraFieldsHeadersArray.Length > 20 ? ExtraFieldsHeadersArray[20] : String.Empty;
                ceBool4.Text = ExtraFieldsHeadersArray.Length > 21 ? ExtraFieldsHeadersArray[21] : String.Empty;
                ceBool5.Text = ExtraFieldsHeadersArray.Length > 22 ? ExtraFieldsHeadersArray[22] : String.Empty;


                // Slots 23 to 25: String "L" captions.
                teString0L.Text = ExtraFieldsHeadersArray.Length > 23 ? ExtraFieldsHeadersArray[23] : String.Empty;
                teString1L.Text = ExtraFieldsHeadersArray.Length > 24 ? ExtraFieldsHeadersArray[24] : String.Empty;
                teString2L.Text = ExtraFieldsHeadersArray.Length > 25 ? ExtraFieldsHeadersArray[25] : String.Empty;

                // Slots 26 to 28: Numeric "L" captions.
                teNumeric0L.Text = ExtraFieldsHeadersArray.Length > 26 ? ExtraFieldsHeadersArray[26] : String.Empty;
                teNumeric1L.Text = ExtraFieldsHeadersArray.Length > 27 ? ExtraFieldsHeadersArray[27] : String.Empty;
                teNumeric2L.Text = ExtraFieldsHeadersArray.Length > 28 ? ExtraFieldsHeadersArray[28] : String.Empty;

                // Slots 29 to 31: Date "L" captions.
                teDate0L.Text = ExtraFieldsHeadersArray.Length > 29 ? ExtraFieldsHeadersArray[29] : String.Empty;
                teDate1L.Text = ExtraFieldsHeadersArray.Length > 30 ? ExtraFieldsHeadersArray[30] : String.Empty;
                teDate2L.Text = ExtraFieldsHeadersArray.Length > 31 ? ExtraFieldsHeadersArray[31] : String.Empty;

                // Slots 32 to 34: Bool "L" captions, the last three of the 35.
                ceBool0L.Text = ExtraFieldsHeadersArray.Length > 32 ? ExtraFieldsHeadersArray[32] : String.Empty;
                ceBool1L.Text = ExtraFieldsHeadersArray.Length > 33 ? ExtraFieldsHeadersArray[33] : String.Empty;
                ceBool2L.Text = ExtraFieldsHeadersArray.Length > 34 ? ExtraFieldsHeadersArray[34] : String.Empty;
            }
            catch (Exception)
            {

            }
        }
    }
}
