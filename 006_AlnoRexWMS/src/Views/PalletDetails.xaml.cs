/*
 * Shows and edits one pallet record. Set loads settings, lookup values and the pallet row through
 * RestRequests, fills and relabels the form, and lists the items with a positive balance on the
 * pallet along with the browse views the current user may pick. Saving builds a one-row DataTable
 * from the form, sends it with SavePallets and calls Set again on success. Deactivation first asks
 * CheckForInactivePallet and calls InactivePallet only when the answer is "OK". A history search
 * fills a second grid, optionally with a stored layout, and the item and document actions open or
 * focus tabs in the parent MainWindow.
 */
using DevExpress.Xpf.Editors.Settings;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for Palletdetails.xaml
    /// </summary>
    public partial class PalletDetails : UserControl
    {
        /// <summary>
        /// Key of the shown pallet, kept as the caller passed it; it is parsed as a long wherever
        /// it enters SQL text, so a non-numeric key makes Set stop with the error shown in a
        /// message box.
        /// </summary>
        public string palletID;
        /// <summary>
        /// Set reads only Tables[0].Rows[0], so when the joins return several rows (one per wsto
        /// line) the first row supplies every field, including the shelf code.
        /// </summary>
        DataSet dsPalletDetails;
        /// <summary>
        /// Active lookup rows for all five lookup combos at once; Set splits them by the Identifier
        /// column, 0 to 4.
        /// </summary>
        DataSet dsPalletLookUp;
        /// <summary>
        /// Items on the pallet with their balance, bound to gcWsto.
        /// </summary>
        DataSet dsWsto;
        /// <summary>
        /// Browse views of module WDODPallet offered in cbViews; the selected ID is passed to
        /// SearchWDODPallet.
        /// </summary>
        DataSet dsViews;
        /// <summary>
        /// The single RestRequests instance used for every server call of this control.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Host window, used for the current user's name and full name, the tab collection and the
        /// tab control.
        /// </summary>
        MainWindow parentWindow;
        /// <summary>
        /// Name/Value1/Notes rows from MBDevGenSettings; Set looks up custom field labels in it by
        /// Name.
        /// </summary>
        DataSet dsSettings;

        /// <summary>
        /// Stores the key and host window before InitializeComponent and then starts Set. Because
        /// Set is async void, the constructor returns at Set's first await and the fields fill in
        /// later.
        /// </summary>
        public PalletDetails(string palletID, MainWindow parentWindow)
        {
            this.palletID = palletID;
            this.parentWindow = parentWindow;

            // Created before Set runs, since Set uses it straight away.
            request = new RestRequests();

            InitializeComponent();
            // Makes this control the binding source for its own XAML.
            DataContext = this;
            Set();
        }
        /// <summary>
        /// Loads or reloads everything shown. It is called from the constructor, after a successful
        /// save, after deactivation and by the refresh button. Any exception, including a missing
        /// pallet row, stops the remaining steps and is shown in a message box, so controls set
        /// before the failure keep their new values and the later ones keep the old.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The using block keeps the wait cursor across every await inside it and disposes
                // it even when an exception leaves the block.
                using (var waitCursor = new Models.WaitCursor())
                {
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");
                    // Only active lookup rows are loaded, so a stored LookUp value that points to
                    // an inactive row matches none of the listed items.
                    dsPalletLookUp = await request.FillMobileCombobox("ID,Value,Identifier", "PalletLookUp where Active=1");
                    dsPalletDetails = new DataSet();
                    // Normalised once and reused in the three pallet-specific queries below.
                    string palletKey = PalletIdForQuery();

                    // First attempt: only rows whose wsto line is active, limited to items whose
                    // itemnature identifier is 5; the shelf code comes from the joined shelf row.
                    dsPalletDetails = await request.FillMobileCombobox("pallet.*,shelf.code as SHELFCODE", "Pallet inner join wsto on wsto.palletid=pallet.id inner join sto on sto.id=wsto.stoid inner join itemnature on itemnature.id=sto.itemnatureid  inner join shelf on shelf.id=wsto.shelfid  where 1=1 and itemnature.identifier=5 and wsto.active=1 and pallet.ID=" + palletKey);
                    // Fallback for a null result, no table or no row: the same query without the
                    // wsto.active filter, so a pallet that has only inactive wsto lines still
                    // loads. If this also returns no row, the Rows[0] access below throws and the
                    // catch shows the error.
                    if (dsPalletDetails == null || dsPalletDetails.Tables.Count == 0 || dsPalletDetails.Tables[0].Rows.Count == 0)
                    {
                        dsPalletDetails = await request.FillMobileCombobox("pallet.*,shelf.code as SHELFCODE", "Pallet inner join wsto on wsto.palletid=pallet.id inner join sto on sto.id=wsto.stoid inner join itemnature on itemnature.id=sto.itemnatureid  inner join shelf on shelf.id=wsto.shelfid  where 1=1 and itemnature.identifier=5 and pallet.ID=" + palletKey);
                    }
                    //Filling Fields from Mobile Table
                    teCode.Text                         = dsPalletDetails.Tables[0].Rows[0]["Code"].ToString();
                    // ToString turns a database null into an empty string, so null columns show as
                    // empty boxes.
                    teDescr.Text                        = dsPalletDetails.Tables[0].Rows[0]["Notes"].ToString();
                    teWidth.Text                        = dsPalletDetails.Tables[0].Rows[0]["Width"].ToString();
                    teHeight.Text                       = dsPalletDetails.Tables[0].Rows[0]["Height"].ToString();
                    teDepth.Text                        = dsPalletDetails.Tables[0].Rows[0]["Depth"].ToString();
                    teWeight.Text                       = dsPalletDetails.Tables[0].Rows[0]["Weight"].ToString();
                    teVolume.Text                       = dsPalletDetails.Tables[0].Rows[0]["Volume"].ToString();
                    teShelf.Text                        = dsPalletDetails.Tables[0].Rows[0]["SHELFCODE"].ToString();
                    // The wording depends on whether the PalletModule setting equals "Pallet"; any
                    // other value picks the alternative form. The save and deactivation messages
                    // use the same switch.
                    lbActive.Label                      = Properties.Settings.Default.PalletModule == "Pallet" ? "Ενεργή" : "Ενεργός";
                    // Active is parsed without an empty check, so the column must hold text that
                    // bool.Parse accepts, such as True or False.
                    ceActive.IsChecked                  = bool.Parse(dsPalletDetails.Tables[0].Rows[0]["Active"].ToString());


                    //Lookup,String,Number,Bool
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp0Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (cbLookUp0.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp0Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // Every line in this block keeps the XAML label unless MBDevGenSettings has a
                    // row whose Name is Pallet<Kind><n>Label with a non-empty Value1, and the
                    // first matching row wins. For example, a row PalletString2Label with a Value1
                    // replaces the label of teString2's parent. Each editor must sit directly in a
                    // LayoutItem, otherwise the as-cast yields null and the assignment throws.
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp1Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (cbLookUp1.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp1Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp2Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (cbLookUp2.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp2Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp3Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (cbLookUp3.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp3Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp4Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (cbLookUp4.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletLookUp4Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // String fields teString0 to teString4 follow the same rule with the keys
                    // PalletString0Label to PalletString4Label.
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString0Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teString0.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString0Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString1Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teString1.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString1Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString2Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teString2.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString2Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString3Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teString3.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString3Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString4Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teString4.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletString4Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // Numeric fields use the keys PalletNumeric0Label to PalletNumeric4Label,
                    // though their data columns are named Number0 to Number4.
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric0Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teNumeric0.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric0Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric1Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teNumeric1.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric1Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric2Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teNumeric2.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric2Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric3Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teNumeric3.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric3Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric4Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (teNumeric4.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletNumeric4Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // Check boxes use the keys PalletBool0Label to PalletBool4Label.
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool0Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (bool0.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool0Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool1Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (bool1.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool1Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool2Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (bool2.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool2Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool3Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (bool3.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool3Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool4Label").Select(r => r.Field<string>("Value1")).FirstOrDefault())) (bool4.Parent as LayoutItem).Label = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletBool4Label").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    //Fill Lookup fields for CBox
                    cbLookUp0.ItemsSource = dsPalletLookUp.Tables[0].AsEnumerable().Where(r => r.Field<Int64>("Identifier") == 0).Select(r => new { ID = r["ID"].ToString(), Value = r["Value"].ToString() }).ToList();
                    // Each combo gets only the lookup rows whose Identifier equals its index,
                    // projected to ID and Value strings; a row with Identifier 3 appears only in
                    // cbLookUp3. Field<Int64> requires Identifier to arrive as a 64-bit integer,
                    // and a null Identifier throws.
                    cbLookUp1.ItemsSource = dsPalletLookUp.Tables[0].AsEnumerable().Where(r => r.Field<Int64>("Identifier") == 1).Select(r => new { ID = r["ID"].ToString(), Value = r["Value"].ToString() }).ToList();
                    cbLookUp2.ItemsSource = dsPalletLookUp.Tables[0].AsEnumerable().Where(r => r.Field<Int64>("Identifier") == 2).Select(r => new { ID = r["ID"].ToString(), Value = r["Value"].ToString() }).ToList();
                    cbLookUp3.ItemsSource = dsPalletLookUp.Tables[0].AsEnumerable().Where(r => r.Field<Int64>("Identifier") == 3).Select(r => new { ID = r["ID"].ToString(), Value = r["Value"].ToString() }).ToList();
                    cbLookUp4.ItemsSource = dsPalletLookUp.Tables[0].AsEnumerable().Where(r => r.Field<Int64>("Identifier") == 4).Select(r => new { ID = r["ID"].ToString(), Value = r["Value"].ToString() }).ToList();
                    // With ValueMember set to ID, EditValue holds the ID string. That is why the
                    // stored LookUpN values are assigned as strings below and saved back through
                    // EditValue.ToString().
                    cbLookUp0.ValueMember = "ID"; cbLookUp1.ValueMember = "ID"; cbLookUp2.ValueMember = "ID"; cbLookUp3.ValueMember = "ID"; cbLookUp4.ValueMember = "ID";
                    // The combos show the lookup's Value text while keeping its ID.
                    cbLookUp0.DisplayMember = "Value"; cbLookUp1.DisplayMember = "Value"; cbLookUp2.DisplayMember = "Value"; cbLookUp3.DisplayMember = "Value"; cbLookUp4.DisplayMember = "Value";

                    //Fill Pallet String,Number,Bool,LookUp Fields

                    teString0.Text = dsPalletDetails.Tables[0].Rows[0]["String0"].ToString();
                    // Text fields are copied as raw column text.
                    teString1.Text = dsPalletDetails.Tables[0].Rows[0]["String1"].ToString();
                    teString2.Text = dsPalletDetails.Tables[0].Rows[0]["String2"].ToString();
                    teString3.Text = dsPalletDetails.Tables[0].Rows[0]["String3"].ToString();
                    teString4.Text = dsPalletDetails.Tables[0].Rows[0]["String4"].ToString();
                    // Numeric fields are shown as the database's text form of the number, with no
                    // formatting applied.
                    teNumeric0.Text = dsPalletDetails.Tables[0].Rows[0]["Number0"].ToString();
                    teNumeric1.Text = dsPalletDetails.Tables[0].Rows[0]["Number1"].ToString();
                    teNumeric2.Text = dsPalletDetails.Tables[0].Rows[0]["Number2"].ToString();
                    teNumeric3.Text = dsPalletDetails.Tables[0].Rows[0]["Number3"].ToString();
                    teNumeric4.Text = dsPalletDetails.Tables[0].Rows[0]["Number4"].ToString();
                    // A null or empty BoolN column counts as unchecked; the && short-circuit keeps
                    // bool.Parse from ever seeing the empty string.
                    bool0.IsChecked = !string.IsNullOrEmpty(dsPalletDetails.Tables[0].Rows[0]["Bool0"].ToString()) && bool.Parse(dsPalletDetails.Tables[0].Rows[0]["Bool0"].ToString());
                    bool1.IsChecked = !string.IsNullOrEmpty(dsPalletDetails.Tables[0].Rows[0]["Bool1"].ToString()) && bool.Parse(dsPalletDetails.Tables[0].Rows[0]["Bool1"].ToString());
                    bool2.IsChecked = !string.IsNullOrEmpty(dsPalletDetails.Tables[0].Rows[0]["Bool2"].ToString()) && bool.Parse(dsPalletDetails.Tables[0].Rows[0]["Bool2"].ToString());
                    bool3.IsChecked = !string.IsNullOrEmpty(dsPalletDetails.Tables[0].Rows[0]["Bool3"].ToString()) && bool.Parse(dsPalletDetails.Tables[0].Rows[0]["Bool3"].ToString());
                    bool4.IsChecked = !string.IsNullOrEmpty(dsPalletDetails.Tables[0].Rows[0]["Bool4"].ToString()) && bool.Parse(dsPalletDetails.Tables[0].Rows[0]["Bool4"].ToString());
                    // A null LookUp column arrives here as an empty string rather than null.
                    cbLookUp0.EditValue = dsPalletDetails.Tables[0].Rows[0]["LookUp0"].ToString();
                    cbLookUp1.EditValue = dsPalletDetails.Tables[0].Rows[0]["LookUp1"].ToString();
                    cbLookUp2.EditValue = dsPalletDetails.Tables[0].Rows[0]["LookUp2"].ToString();
                    cbLookUp3.EditValue = dsPalletDetails.Tables[0].Rows[0]["LookUp3"].ToString();
                    cbLookUp4.EditValue = dsPalletDetails.Tables[0].Rows[0]["LookUp4"].ToString();

                    dsWsto = new DataSet();

                    // Lists the items still on the pallet: active sto and wsto rows not marked
                    // deleted whose IDEBIT minus ICREDIT is positive. The difference is returned
                    // as the balance column, sorted largest first, and the column aliases become
                    // the grid headers.
                    dsWsto = await request.FillMobileCombobox("sto.ID,sto.code as 'ΚΩΔΙΚΟΣ ΕΙΔΟΥΣ',sto.notes as 'ΠΕΡΙΓΡΑΦΗ ΕΙΔΟΥΣ',IDEBIT-ICREDIT as ΥΠΟΛΟΙΠΟ", "wst inner join wsto on wsto.id=wst.WSTOID inner join sto on sto.id=wsto.stoid where sto.active=1 and wsto.active=1 and wst.IDEBIT-wst.ICREDIT>0 and (sto.deleted=0 or sto.deleted is null) and palletID=" + palletKey + "  order by ΥΠΟΛΟΙΠΟ desc");
                    gcWsto.ItemsSource = dsWsto.Tables[0];
                    // ID stays in the data because InfoButton_Click reads it from the selected
                    // row; it is only hidden from view.
                    gcWsto.Columns["ID"].Visible = false;

                    // Two specific usernames see every active WDODPallet view, and any other user
                    // sees only views linked to them through active BRWToUser rows. The username
                    // is embedded with single quotes doubled, and a null username is treated as
                    // empty.
                    if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin") dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='WDODPallet'"); else dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='WDODPallet' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                    if (dsViews != null)
                    {
                        // The first table supplies the view rows, with ID as the value and
                        // Description as the displayed text.
                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";


                    }


                    // Deactivation is offered only while the pallet is active; an unset check box
                    // counts as inactive here.
                    if (!ceActive.IsChecked.GetValueOrDefault())
                    {
                        btnInactive.IsEnabled = false;
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors in Set are only shown, not passed to SetError.NewError as the handlers
                // below do.
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Parses palletID as a signed integer under invariant culture and prints it back, so only
        /// optional white space, an optional sign and digits pass. For example, " 0042" becomes
        /// "42". Any other text throws FormatException or OverflowException before a query string
        /// is built.
        /// </summary>
        private string PalletIdForQuery()
        {
            return long.Parse(palletID, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Validates the form, builds one pallet row, sends it, and calls Set again only when the
        /// server answered 1.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {

            // Stays 0 unless SavePallets returns; the finally block uses it to decide whether to
            // reload.
            int result = 0;
            string message = string.Empty;
            // Created outside the try and disposed in finally, so the wait cursor ends after a
            // validation failure, a failed save and an exception alike.
            var waitCursor = new Models.WaitCursor();

            try
            {


                // The code is the only required field; each message ends with a new line so that
                // further checks can append their own.
                if (string.IsNullOrEmpty(teCode.Text))
                {
                    message = message + "Δηλώστε Κωδικό!" + Environment.NewLine;

                }

                if (string.IsNullOrEmpty(message))
                {

                    DataSet dsPallets = new DataSet();

                    DataTable dt = new DataTable();

                    // Every column is of type string, so the decimals and booleans assigned below
                    // are stored as their string forms before the table goes to SavePallets.
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("NOTES");
                    dt.Columns.Add("WIDTH");
                    dt.Columns.Add("DEPTH");
                    dt.Columns.Add("HEIGHT");
                    dt.Columns.Add("WEIGHT");
                    dt.Columns.Add("VOLUME");

                    dt.Columns.Add("STRING0");
                    dt.Columns.Add("STRING1");
                    dt.Columns.Add("STRING2");
                    dt.Columns.Add("STRING3");
                    dt.Columns.Add("STRING4");
                    dt.Columns.Add("NUMBER0");
                    dt.Columns.Add("NUMBER1");
                    dt.Columns.Add("NUMBER2");
                    dt.Columns.Add("NUMBER3");
                    dt.Columns.Add("NUMBER4");
                    dt.Columns.Add("BOOL0");
                    dt.Columns.Add("BOOL1");
                    dt.Columns.Add("BOOL2");
                    dt.Columns.Add("BOOL3");
                    dt.Columns.Add("BOOL4");
                    dt.Columns.Add("LOOKUP0");
                    dt.Columns.Add("LOOKUP1");
                    dt.Columns.Add("LOOKUP2");
                    dt.Columns.Add("LOOKUP3");
                    dt.Columns.Add("LOOKUP4");

                    DataRow dtr = dt.NewRow();

                    // The original palletID text is sent, not the normalised form from
                    // PalletIdForQuery.
                    dtr["ID"] = palletID;
                    dtr["CODE"] = teCode.Text;
                    // An empty description is sent as null, whereas empty string fields below are
                    // sent as empty strings.
                    dtr["NOTES"] = string.IsNullOrEmpty(teDescr.Text) ? null : teDescr.Text;
                    // Empty dimensions become 0. Otherwise each '.' is replaced by ',' and
                    // decimal.Parse runs under the current culture, so "1.5" becomes "1,5", which
                    // reads as 1.5 where ',' is the decimal separator. Text that does not parse
                    // throws, the catch reports it and nothing is saved.
                    dtr["WIDTH"] = string.IsNullOrEmpty(teWidth.Text.ToString()) ? 0 : decimal.Parse(teWidth.Text.Replace('.', ','));
                    dtr["DEPTH"] = string.IsNullOrEmpty(teDepth.Text.ToString()) ? 0 : decimal.Parse(teDepth.Text.Replace('.', ','));
                    dtr["HEIGHT"] = string.IsNullOrEmpty(teHeight.Text.ToString()) ? 0 : decimal.Parse(teHeight.Text.Replace('.', ','));
                    dtr["WEIGHT"] = string.IsNullOrEmpty(teWeight.Text.ToString()) ? 0 : decimal.Parse(teWeight.Text.Replace('.', ','));
                    dtr["VOLUME"] = string.IsNullOrEmpty(teVolume.Text.ToString()) ? 0 : decimal.Parse(teVolume.Text.Replace('.', ','));
                    dtr["STRING0"] = string.IsNullOrEmpty(teString0.Text.ToString()) ? "" : teString0.Text;
                    dtr["STRING1"] = string.IsNullOrEmpty(teString1.Text.ToString()) ? "" : teString1.Text;
                    dtr["STRING2"] = string.IsNullOrEmpty(teString2.Text.ToString()) ? "" : teString2.Text;
                    dtr["STRING3"] = string.IsNullOrEmpty(teString3.Text.ToString()) ? "" : teString3.Text;
                    dtr["STRING4"] = string.IsNullOrEmpty(teString4.Text.ToString()) ? "" : teString4.Text;
                    // Numeric fields are passed as text without parsing; an empty box stays an
                    // empty string.
                    dtr["NUMBER0"] = string.IsNullOrEmpty(teNumeric0.Text.ToString()) ? "" : teNumeric0.Text;
                    dtr["NUMBER1"] = string.IsNullOrEmpty(teNumeric1.Text.ToString()) ? "" : teNumeric1.Text;
                    dtr["NUMBER2"] = string.IsNullOrEmpty(teNumeric2.Text.ToString()) ? "" : teNumeric2.Text;
                    dtr["NUMBER3"] = string.IsNullOrEmpty(teNumeric3.Text.ToString()) ? "" : teNumeric3.Text;
                    dtr["NUMBER4"] = string.IsNullOrEmpty(teNumeric4.Text.ToString()) ? "" : teNumeric4.Text;
                    // An indeterminate (null) check box is saved as false.
                    dtr["BOOL0"] = bool0.IsChecked.GetValueOrDefault();
                    dtr["BOOL1"] = bool1.IsChecked.GetValueOrDefault();
                    dtr["BOOL2"] = bool2.IsChecked.GetValueOrDefault();
                    dtr["BOOL3"] = bool3.IsChecked.GetValueOrDefault();
                    dtr["BOOL4"] = bool4.IsChecked.GetValueOrDefault();
                    // Lookups send the selected ID string, or null when the combo has no value.
                    dtr["LOOKUP0"] = cbLookUp0.EditValue == null ? null : cbLookUp0.EditValue.ToString();
                    dtr["LOOKUP1"] = cbLookUp1.EditValue == null ? null : cbLookUp1.EditValue.ToString();
                    dtr["LOOKUP2"] = cbLookUp2.EditValue == null ? null : cbLookUp2.EditValue.ToString();
                    dtr["LOOKUP3"] = cbLookUp3.EditValue == null ? null : cbLookUp3.EditValue.ToString();
                    dtr["LOOKUP4"] = cbLookUp4.EditValue == null ? null : cbLookUp4.EditValue.ToString();

                    dt.Rows.Add(dtr);

                    dsPallets.Tables.Add(dt);

                    // SavePallets returns an integer status, and only 1 counts as success; any
                    // other value shows the failure message.
                    result = await request.SavePallets(dsPallets);

                    if (result == 1)
                    {
                        DXMessageBox.Show((Properties.Settings.Default.PalletModule == "Pallet" ? "Η Παλέτα" : "Ο Περιέκτης") + " αποθηκέυτηκε!", "Επιτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else DXMessageBox.Show((Properties.Settings.Default.PalletModule == "Pallet" ? "Η Παλέτα" : "Ο Περιέκτης") + " δεν αποθηκέυτηκε!", "Αποτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning);

                }
                else DXMessageBox.Show(message, "Προσοχή!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);

            }

            catch (Exception ex)
            {
                // The exception is written to the console as well as shown to the user.
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Αποτυχία", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // The wait cursor is disposed before the reload because Set creates its own. The
                // reload runs only after a save that returned 1, and since Set is async void, this
                // handler does not wait for it.
                waitCursor.Dispose();
                if (result == 1) Set();
            }
        }
        /// <summary>
        /// Opens item details for the row selected in gcWsto, or focuses an existing tab with the
        /// same title. With no selection, currentRow is null, the indexer throws, and the error is
        /// logged and shown.
        /// </summary>
        private async void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView currentRow = gcWsto.SelectedItem as DataRowView;
                string itemID = currentRow["ID"].ToString();
                // Tab type passed to TabModel; this handler uses "0", while the document tab below
                // uses "1".
                string Type = "0";
                Type TabType = typeof(ItemsDetails);
                // ItemsDetails is created through reflection with (itemID, parentWindow), so it
                // needs a public constructor taking a string and a MainWindow. The instance is
                // built before the search for an existing tab, whether or not a new tab is then
                // added.
                var instance = Activator.CreateInstance(TabType, itemID, parentWindow);
                TabModel tab = new TabModel("Είδος:" + itemID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, Type);
                bool found = false;

                // Tabs are matched only by title text. For item 17, any tab whose title is the
                // same prefix followed by 17 counts as already open.
                foreach (TabModel tabmodel in parentWindow.Tabs)
                {
                    if (tabmodel.Title == "Είδος:" + itemID)
                    {
                        tab = tabmodel;
                        found = true;
                        break;
                    }
                }


                // An existing tab is reused and made both the selected and the current tab,
                // exactly as a new one is.
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
                else
                {
                    //Add new tab
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }

            }

            catch (Exception ex)
            {
                // Logged under the name OpenDetailsBrowser, the same name the document handler
                // uses.
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void searchWDODClick(object sender, RoutedEventArgs e)
        {
            try
            {

                // SearchWDODPallet handles its own errors, so this catch only sees exceptions
                // thrown before that method's first await.
                SearchWDODPallet();
            }

            catch (Exception ex)
            {
                SetError.NewError("searchWDODClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Loads the pallet's history for the chosen view and date range into gcWDOD. The server
        /// may return a second table whose first row holds a saved grid layout in its Layout
        /// column.
        /// </summary>
        public async void SearchWDODPallet()
        {
            try
            {

                // Dates are sent as month-day-year text. With no start date, a fixed early date is
                // used, and the end date always gets 23:59:59.000 appended so that the whole last
                // day is included.
                string DateFrom = string.IsNullOrEmpty(deFrom.EditText) ? "01-01-2021" : deFrom.DateTime.ToString("MM-dd-yyyy");
                string DateTo = string.IsNullOrEmpty(deTo.EditText) ? DateTime.Now.ToString("MM-dd-yyyy") + " 23:59:59.000" : deTo.DateTime.ToString("MM-dd-yyyy") + " 23:59:59.000";
                // An empty view ID is sent when none is selected; the raw palletID text is passed
                // here rather than the normalised form.
                DataSet ds = await request.SearchHistoryPallet(cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username, palletID, DateFrom, DateTo);

                gcWDOD.ItemsSource = ds.Tables[0];

                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    // The layout text is written to a memory stream, flushed because StreamWriter
                    // buffers, and rewound to position 0 so that RestoreLayoutFromStream reads
                    // from the start.
                    var stream = new MemoryStream();
                    var writer = new StreamWriter(stream);

                    writer.Write(ds.Tables[1].Rows[0]["Layout"].ToString());
                    writer.Flush();

                    stream.Position = 0;

                    gcWDOD.RestoreLayoutFromStream(stream);

                    // After a restore, focus goes to row 0 and the first visible column; a layout
                    // with no visible columns makes VisibleColumns[0] throw.
                    var firstColumn = this.grvWDOD.VisibleColumns[0];

                    gcWDOD.View.FocusedRowHandle = 0;
                    this.grvWDOD.FocusedColumn = firstColumn; ;

                }

                // Runs after any layout restore, so its settings win. DateTime columns get a
                // day/month/year display with time, and any column whose header caption contains
                // "ID" (case-sensitive) is hidden, so WDOCID stays in the data for the
                // double-click handler without being shown.
                for (int i = 0; i < gcWDOD.Columns.Count; i++)
                {
                    string FieldType = gcWDOD.Columns[i].FieldType.ToString();
                    if (FieldType == "System.DateTime")
                    {
                        GridColumn column = gcWDOD.Columns[i];
                        column.EditSettings = new TextEditSettings { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                    }

                    if (gcWDOD.Columns[i].HeaderCaption.ToString().Contains("ID")) gcWDOD.Columns[i].Visible = false;
                }


            }
            catch (Exception ex)
            {

                SetError.NewError("SearchWDODPallet", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the document of the selected history row in an InvoiceDetails tab, or focuses an
        /// existing tab with the same title. The row is taken from the grid's selection, not from
        /// the event arguments, and the data must contain a WDOCID column.
        /// </summary>
        private void grvWDOD_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {

                DataRowView currentRow = gcWDOD.SelectedItem as DataRowView;
                string documentID = currentRow.Row["WDOCID"].ToString();
                Type TabType = typeof(InvoiceDetails);

                // InvoiceDetails is created through reflection with a mode string, the document
                // ID, the host window and "1", so it needs a matching public constructor.
                var instance = Activator.CreateInstance(TabType, "DOD_FROM_DOC", documentID, parentWindow, "1");
                TabModel tab = new TabModel("Παραστατικό:" + documentID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, "1");
                bool found = false;

                foreach (TabModel tabmodel in parentWindow.Tabs)
                {

                    if (tabmodel.Title == "Παραστατικό:" + documentID)
                    {
                        tab = tabmodel;
                        found = true;
                        break;
                    }
                }


                // Unlike InfoButton_Click, this handler selects the tab but does not set
                // CurrentTab.
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                }
                else
                {
                    //Add new tab
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                }


            }

            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Reloads every field, list and label from the server through Set.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        /// <summary>
        /// Asks for confirmation, then asks the server whether the pallet may be deactivated. An
        /// answer of "OK" lets InactivePallet run with the user's full name, any other non-empty
        /// text is shown as the reason, and an empty or null answer does nothing.
        /// </summary>
        private async void Inactive_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult messageresult = DXMessageBox.Show(Properties.Settings.Default.PalletModule == "Pallet" ? "Είστε σίγουρος ότι θέλετε να κάνετε την παλέτα ανενεργή;" : "Είστε σίγουρος ότι θέλετε να κάνετε τον περιέκτη ανενεργό;", Properties.Settings.Default.PalletModule == "Pallet" ? "Ανενεργή" : "Ανενεργός", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Information);
                if (messageresult == MessageBoxResult.Yes)
                {
                    string message = await request.CheckForInactivePallet(palletID);

                    if (!string.IsNullOrEmpty(message))
                    {

                        if (message == "OK")
                        {

                            // Only a result of 1 counts as success; the reload through Set then
                            // sees the pallet as inactive and disables the deactivation button.
                            int result = await request.InactivePallet(palletID, parentWindow.currentUser.FullName);
                            if (result == 1)
                            {
                                DXMessageBox.Show(Properties.Settings.Default.PalletModule == "Pallet" ? "Η παλέτα έγινε ανενεργή!" : "Ο Περιέκτης έγινε ανενεργός!", "Επιτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                                Set();
                            }
                            else DXMessageBox.Show(Properties.Settings.Default.PalletModule == "Pallet" ? "Η παλέτα δεν έγινε ανενεργή!" : "Ο Περιέκτης δεν έγινε ανενεργός!", "Αποτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else DXMessageBox.Show(message, "Αδύνατη η διαγραφή!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in either server call are logged under Inactive_Click and shown to the
                // user.
                SetError.NewError("Inactive_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
