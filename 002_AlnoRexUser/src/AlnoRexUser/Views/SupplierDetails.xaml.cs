/*
 * Shows one supplier in a tab of the main window. When the control is built, Set fills a combo
 * with purchase-invoice browser views, reads the supplier's header fields into the editors and
 * loads its sites into the gcAdr grid. A search uses the loaded supplier code, the typed dates and
 * the chosen view to fill gcItems with invoices. It then either restores a stored grid layout or
 * colours rows by SENT, and saves the chosen view for next time. Double-clicking an invoice opens
 * it in a tab of the parent window, or focuses the tab that already shows it.
 */
using AlnoRexWMS.Windows;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.IO;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using System.Data;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Models;
using AlnoRexUser.Windows;

using AlnoRexUser.Functions;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.LayoutControl;


namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for SupplierDetails.xaml
    /// </summary> 
    /// 

    public partial class SupplierDetails : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Supplier ID used in both supplier queries and passed to the print window.
        /// </summary>
        public string supID;
        /// <summary>
        /// One-row result of the supplier query; searchClick reads the supplier code from it, so it
        /// must be loaded first.
        /// </summary>
        private DataSet SupDetails;
        private DataSet SupSitesDetails;
        /// <summary>
        /// A single request helper shared by every query in this control.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Supplies the current user, the tab collection and the owner for print previews.
        /// </summary>
        private MainWindow parentWindow;
        private DataSet dsViews;

        /// <summary>
        /// InitializeComponent must run before Set, because Set writes to the named controls. Set
        /// is async void, so the constructor returns before any data arrives.
        /// </summary>
        public SupplierDetails(string supID, MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.supID = supID;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// The three queries run one after another, and the first exception stops the rest. For
        /// example, if the supplier query fails, the sites grid is not filled and only a message
        /// box is shown.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Users named "organ" or "admin" get every active PurInvoices view. Other users
                // get only views linked to their username through an active BRWToUser row. Single
                // quotes in the username are doubled so the value stays inside its SQL literal.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.Module='PurInvoices'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.Module='PurInvoices' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                // On a null result the combo keeps whatever source it had before.
                if (dsViews != null)
                {
                    cbViews.ItemsSource = dsViews.Tables[0];
                    cbViews.ValueMember = "ID";
                    cbViews.DisplayMember = "Description";
                }
                // A saved value that is not a number makes long.Parse throw, and the catch then
                // skips the supplier and site loads below.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPurInvoicesBrowserView))
                    cbViews.EditValue = long.Parse(Properties.Settings.Default.LastPurInvoicesBrowserView);

                // Columns are read through their aliases, such as ΚΩΔΙΚΟΣ and ONOMA. Rows[0] needs
                // at least one matching row; an unknown ID throws and ends in the error box.
                SupDetails = await request.FillMobileCombobox("ID,CODE as ΚΩΔΙΚΟΣ,NAME as ONOMA,TITLE,TAXCODE,TAXOFFICE,Active,NOTES,Country,Trade" ,"MBSupplier where ID='"+ (supID ?? "").Replace("'", "''") + "'");
                teCode.Text = SupDetails.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ"].ToString();
                teName.Text = SupDetails.Tables[0].Rows[0]["ONOMA"].ToString();
                teTitle.Text = SupDetails.Tables[0].Rows[0]["TITLE"].ToString();
                teAfm.Text = SupDetails.Tables[0].Rows[0]["TAXCODE"].ToString();
                teTaxOffice.Text = SupDetails.Tables[0].Rows[0]["TAXOFFICE"].ToString();
                teNotes.Text = SupDetails.Tables[0].Rows[0]["NOTES"].ToString();
                // DataTable column lookup ignores case, so "COUNTRY" finds the Country column.
                teCountry.Text = SupDetails.Tables[0].Rows[0]["COUNTRY"].ToString();
                teProfession.Text = SupDetails.Tables[0].Rows[0]["TRADE"].ToString();
                // bool.Parse accepts only text such as "True" or "False". A null database value
                // gives an empty string and throws.
                ceActive.IsChecked = bool.Parse(SupDetails.Tables[0].Rows[0]["ACTIVE"].ToString());

                // The left join keeps sites that have no country. Χώρα joins the country
                // description and code with a space, and isnull turns missing parts into blanks.
                SupSitesDetails = await request.FillMobileCombobox("MBSupplierSite.Code as ΚΩΔΙΚΟΣ,MBSupplierSite.Notes as ΚΑΤΑΣΤΗΜΑ,MBSupplierSite.address as ΔΙΕΥΘΥΝΣΗ,MBSupplierSite.StreetNumber as 'Αριθμός',MBSupplierSite.zip as ΤΚ,MBSupplierSite.city as ΠΟΛΗ,area as ΠΕΡΙΟΧΗ,tel as ΤΗΛΕΦΩΝΟ,tel1 as ΤΗΛΕΦΩΝΟ2,mob as ΚΙΝΗΤΟ,isnull(MBCountry.Description,'')+' '+isnull(MBCountry.Code,' ') as 'Χώρα',FAX,EMAIL,WEB,BranchNumber AS 'Αρ.Εγκατάστασης',active as ΕΝΕΡΓΟ","MBSupplierSite left join mbcountry on mbcountry.ID=MBCountryID where MBSupplierID = '" + (supID ?? "").Replace("'", "''") + "'");
                gcAdr.ItemsSource = SupSitesDetails.Tables[0].AsDataView();
            }

            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens a print preview of grvAdrRows, owned by the parent window. Failures are
                // logged under the tag "ExportButton_Click".
                grvAdrRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_ItemClick2(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Same as Export_ItemClick but for the invoice view grvRows, and it logs under the
                // same tag.
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            // Dates are passed as the raw editor text, and an unselected view becomes an empty
            // string.
            Search(SupDetails.Tables[0].Rows[0]["ΚΩΔΙΚΟΣ"].ToString(), teStartDate.Text, teEndtDate.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }

        public async void Search(string SupCode, string DateFrom, string DateTo, string BRWID, string USERNAME)
        {
            try
            {
                DataSet dsInvoices;
                // The wait cursor lasts until the using block ends, which includes the awaited
                // request.
                using (new WaitCursor())
                {
                    // Clearing the source first means old invoices are not shown while the new
                    // query runs.
                    gcItems.ItemsSource = null;
                    dsInvoices = new DataSet();
                    dsInvoices = await request.GetComInvoices("4", "","","","", SupCode, DateFrom, DateTo, "", "", BRWID, USERNAME);

                    if (dsInvoices != null)
                    {
                        gcItems.ItemsSource = dsInvoices.Tables[0];
                        // The match is case-sensitive and on a substring, so captions such as "ID"
                        // or "SUPID" are hidden, but "Id" is not.
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                            string FieldType = gcItems.Columns[i].FieldType.ToString();

                            if (FieldType == "System.DateTime")
                            {
                                gcItems.Columns[i].EditSettings = new TextEditSettings { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                            }
                        }


                        // Column widths are fitted before any stored layout is applied, so a
                        // restored layout can override them.
                        grvRows.BestFitColumns();

                        bool isGridLayoutAvailable = false;

                        // A second table with at least one row carries a saved layout as text in
                        // its Layout column.
                        if (dsInvoices.Tables.Count > 1 && dsInvoices.Tables[1].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsInvoices.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            // Rewinding is required; otherwise RestoreLayoutFromStream would read
                            // from the end of the stream and find nothing.
                            stream.Position = 0;

                            gcItems.RestoreLayoutFromStream(stream);
                            // If the layout leaves no visible columns, indexing throws and the
                            // catch reports it.
                            GridColumn firstColumn = grvRows.VisibleColumns[0]; //Get first visible column
                            gcItems.View.FocusedRowHandle = 0; // Focus first row        
                            grvRows.FocusedColumn = firstColumn;  // Focus first visible column

                            isGridLayoutAvailable = true;
                        }

                        // Without a stored layout, rows are coloured by SENT: false gives a red
                        // fill and true gives a green fill.
                        if (!isGridLayoutAvailable)
                        {
                            FormatCondition profitFormatCondition = new FormatCondition();
                            profitFormatCondition.ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal;
                            profitFormatCondition.ApplyToRow = true;
                            profitFormatCondition.Value1 = false;
                            profitFormatCondition.FieldName = "SENT";
                            profitFormatCondition.PredefinedFormatName = "LightRedFillWithDarkRedText";


                            FormatCondition afm = new FormatCondition();
                            afm.ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal;
                            afm.ApplyToRow = true;
                            afm.Value1 = true;
                            afm.FieldName = "SENT";
                            afm.PredefinedFormatName = "GreenFillWithDarkGreenText";

                            grvRows.FormatConditions.Add(profitFormatCondition);
                            grvRows.FormatConditions.Add(afm);
                        }


                        // The view is remembered only after a load that returned data.
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastPurInvoicesBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
                // A null result skips all grid setup above and is reported here instead.
                if (dsInvoices == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            // Opens the drop-down on the first left click, instead of waiting for the user to
            // click the button.
            if (comboBoxEdit != null) comboBoxEdit.IsPopupOpen = true;
        }

        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // With no selected row, dataRowView is null, so the next line throws and the error
                // is logged under "OpenDetailsBrowser".
                var dataRowView = gcItems.SelectedItem as DataRowView;
                var temp = dataRowView.Row["ID"].ToString();

                var vItem = new ComInvoicePurchasesDetails("DOD_FROM_DOC", temp, dataRowView, parentWindow, "1");
                var tempTab = new TabModel("Παραστατικό:" + temp, DevExpress.Utils.DefaultBoolean.True, vItem, "1");

                var tabSelected = false;
                // Tabs are matched by title, "Παραστατικό:" plus the row ID. This keeps one tab
                // per invoice: a match is only focused, and no second tab is added.
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Παραστατικό:" + temp)
                    {
                        tempTab = item;
                        tabSelected = true;
                        break;
                    }
                }
                if (tabSelected == true)
                {
                    parentWindow.tbcMain.SelectedItem = tempTab;
                }
                else
                {
                    parentWindow.Tabs.Add(tempTab);
                    parentWindow.tbcMain.SelectedItem = tempTab;
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the views, supplier fields and sites. The invoice grid is left as it was.
            Set();
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shows a modal print window for the "Suppliers" entity and this supplier's ID.
                // Errors are logged under "PrintError".
                PrintWindow host = new PrintWindow("Suppliers", supID);
                host.ShowDialog();
            }

            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
