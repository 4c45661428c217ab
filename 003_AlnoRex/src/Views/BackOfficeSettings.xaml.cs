/*
 * A WPF settings panel that fills a set of combo boxes with lookup lists fetched from a REST
 * service and preselects the IDs stored in the first row of the shared ReadXml.Galaxy table. Set
 * does the loading both at construction and on refresh, and SaveButton_Click copies the chosen IDs
 * and the customer code mask back into that same row before writing the table out through
 * WriteXml.WriteGalaxy. The remaining handlers start server-side synchronisations through the
 * RestRequests instance that Set creates. They treat a result of 0 as "not started" and any other
 * value as "started".
 */
using DevExpress.Xpf.Core;
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for BackOfficeSettings.xaml
    /// </summary>
    public partial class BackOfficeSettings : UserControl
    {
        
        /// <summary>
        /// Set assigns False to this on every load; nothing else in this control reads it.
        /// </summary>
        public DevExpress.Utils.DefaultBoolean ShowClose { get; set; }
        public BackOfficeSettings()
        {
            InitializeComponent();
            // Set is async void and is not awaited, so the constructor returns once Set reaches
            // its first await, and the combo boxes are filled later when the request completes.
            Set();
        }

        /// <summary>
        /// Each Set call replaces this with a new instance. It is assigned before Set's first
        /// await, so it exists after construction unless reading the back-office type threw first.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Read from the BackOffice column of the first BackOfficeType row. SaveButton_Click uses
        /// the values "0" and "1" to decide the fallback for an unselected category.
        /// </summary>
        string backoffycetype;

        public async void Set()
        {
            try
            {
                // The wait cursor stays up across the await and is released when the bindings
                // finish or an exception leaves the block.
                using (var wait = new WaitCursor())
                {
                    // This throws if the table is missing or has no rows; the catch below reports
                    // the error.
                    backoffycetype = ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString();
                    ShowClose = DevExpress.Utils.DefaultBoolean.False;

                    request = new RestRequests();
                    // This is the same table instance that SaveButton_Click edits, and every read
                    // here uses Rows[0], so it needs at least one row.
                    DataTable backofficeSettings = ReadXml.Galaxy;
                    DataSet ds = await request.GetBackOfficeSettingsComboboxes();

                    // A blank row with a DBNull ID is put at index 0 so the user can pick "no
                    // value". Selecting it makes SelectedValue DBNull rather than null, and its
                    // ToString gives "" when saving.
                    DataRow r_company = ds.Tables["Company"].NewRow();
                    r_company["ID"] = DBNull.Value;
                    r_company["DESCRIPTION"] = string.Empty;
                    ds.Tables["Company"].Rows.InsertAt(r_company, 0);
                    cbCompany.ItemsSource = ds.Tables["Company"].AsDataView();
                    cbCompany.DisplayMemberPath = "DESCRIPTION";
                    cbCompany.SelectedValuePath = "ID";
                    // An empty stored ID leaves the selection as it is; otherwise the stored text
                    // is used as the selected value.
                    if (!string.IsNullOrEmpty(backofficeSettings.Rows[0]["CompanyID"].ToString()))
                        cbCompany.SelectedValue = backofficeSettings.Rows[0]["CompanyID"].ToString();

                    DataRow r_companySite = ds.Tables["CompanySite"].NewRow();
                    r_companySite["ID"] = DBNull.Value;
                    r_companySite["DESCRIPTION"] = string.Empty;
                    ds.Tables["CompanySite"].Rows.InsertAt(r_companySite, 0);
                    cbCompanySite.ItemsSource = ds.Tables["CompanySite"].AsDataView();
                    cbCompanySite.DisplayMemberPath = "DESCRIPTION";
                    cbCompanySite.SelectedValuePath = "ID";
                    if (!string.IsNullOrEmpty(backofficeSettings.Rows[0]["SiteID"].ToString()))
                        cbCompanySite.SelectedValue = backofficeSettings.Rows[0]["SiteID"].ToString();

                    DataRow r_currency = ds.Tables["Currency"].NewRow();
                    r_currency["ID"] = DBNull.Value;
                    r_currency["DESCRIPTION"] = string.Empty;
                    ds.Tables["Currency"].Rows.InsertAt(r_currency, 0);
                    cbCurrency.ItemsSource = ds.Tables["Currency"].AsDataView();
                    cbCurrency.DisplayMemberPath = "DESCRIPTION";
                    cbCurrency.SelectedValuePath = "ID";
                    if (!string.IsNullOrEmpty(backofficeSettings.Rows[0]["CurrencyID"].ToString()))
                        cbCurrency.SelectedValue = backofficeSettings.Rows[0]["CurrencyID"].ToString();

                    DataRow r_barcodetype = ds.Tables["BarcodeType"].NewRow();
                    r_barcodetype["ID"] = DBNull.Value;
                    r_barcodetype["DESCRIPTION"] = string.Empty;
                    ds.Tables["BarcodeType"].Rows.InsertAt(r_barcodetype, 0);
                    cbBarcodeType.ItemsSource = ds.Tables["BarcodeType"].AsDataView();
                    cbBarcodeType.DisplayMemberPath = "DESCRIPTION";
                    cbBarcodeType.SelectedValuePath = "ID";
                    if (!string.IsNullOrEmpty(backofficeSettings.Rows[0]["BarcodeTypeID"].ToString()))
                        cbBarcodeType.SelectedValue = backofficeSettings.Rows[0]["BarcodeTypeID"].ToString();

                    DataRow r_salespayterm = ds.Tables["SalesPayTerm"].NewRow();
                    r_salespayterm["ID"] = DBNull.Value;
                    r_salespayterm["DESCRIPTION"] = string.Empty;
                    ds.Tables["SalesPayTerm"].Rows.InsertAt(r_salespayterm, 0);
                    cbSalesPayTerm.ItemsSource = ds.Tables["SalesPayTerm"].AsDataView();
                    cbSalesPayTerm.DisplayMemberPath = "DESCRIPTION";
                    cbSalesPayTerm.SelectedValuePath = "ID";
                    if (!string.IsNullOrEmpty(backofficeSettings.Rows[0]["SalesPayTermID"].ToString()))
                        cbSalesPayTerm.SelectedValue = backofficeSettings.Rows[0]["SalesPayTermID"].ToString();

                    DataRow r_salesuser = ds.Tables["SalesUser"].NewRow();
                    r_salesuser["ID"] = DBNull.Value;
                    r_salesuser["DESCRIPTION"] = string.Empty;
                    ds.Tables["SalesUser"].Rows.InsertAt(r_salesuser, 0);
                    cbSalesUser.ItemsSource = ds.Tables["SalesUser"].AsDataView();
                    cbSalesUser.DisplayMemberPath = "DESCRIPTION";
                    cbSalesUser.SelectedValuePath = "ID";
                    if (!string.IsNullOrEmpty(backofficeSettings.Rows[0]["SalesUserID"].ToString()))
                        cbSalesUser.SelectedValue = backofficeSettings.Rows[0]["SalesUserID"].ToString();

                    DataRow r_mtrl_category = ds.Tables["Category"].NewRow();
                    r_mtrl_category["ID"] = DBNull.Value;
                    r_mtrl_category["DESCRIPTION"] = string.Empty;
                    ds.Tables["Category"].Rows.InsertAt(r_mtrl_category, 0);
                    cbCategory.ItemsSource = ds.Tables["Category"].AsDataView();
                    cbCategory.DisplayMemberPath = "DESCRIPTION";
                    cbCategory.SelectedValuePath = "ID";
                    if (!string.IsNullOrEmpty(backofficeSettings.Rows[0]["CategoryID"].ToString()))
                        cbCategory.SelectedValue = backofficeSettings.Rows[0]["CategoryID"].ToString();

                    DataRow r_cus_category = ds.Tables["CusCategory"].NewRow();
                    r_cus_category["ID"] = DBNull.Value;
                    r_cus_category["DESCRIPTION"] = string.Empty;
                    ds.Tables["CusCategory"].Rows.InsertAt(r_cus_category, 0);
                    cbCusCategory.ItemsSource = ds.Tables["CusCategory"].AsDataView();
                    cbCusCategory.DisplayMemberPath = "DESCRIPTION";
                    cbCusCategory.SelectedValuePath = "ID";
                    if (!string.IsNullOrEmpty(backofficeSettings.Rows[0]["CusCategoryID"].ToString()))
                        cbCusCategory.SelectedValue = backofficeSettings.Rows[0]["CusCategoryID"].ToString();

                    // Unlike the lists above, this one gets no blank row. The stored-ID column is
                    // checked first because the Galaxy table may not have it until a save adds it.
                    cbOikonomikiIerarxia.ItemsSource = ds.Tables["OikonomikesIerarxies"].AsDataView();
                    cbOikonomikiIerarxia.DisplayMemberPath = "DESCRIPTION";
                    cbOikonomikiIerarxia.SelectedValuePath = "ID";
                    if (backofficeSettings.Columns.Contains("OikonomikiIerarxiaID") && !string.IsNullOrEmpty(backofficeSettings.Rows[0]["OikonomikiIerarxiaID"].ToString()))
                        cbOikonomikiIerarxia.SelectedValue = backofficeSettings.Rows[0]["OikonomikiIerarxiaID"].ToString();

                    // The column is added to the shared in-memory table so that the read below
                    // does not throw. A freshly added column holds DBNull, which shows as an empty
                    // text box.
                    if (!backofficeSettings.Columns.Contains("CodeMaskNewCustomer"))
                        backofficeSettings.Columns.Add("CodeMaskNewCustomer", typeof(string));
                    teNewCusMask.Text = backofficeSettings.Rows[0]["CodeMaskNewCustomer"].ToString();
                }
            }
            catch (Exception ex)
            {
                // The full exception text is logged under a fixed key, and only the message is
                // shown to the user.
                SetError.NewError("InitializeBackOfficeSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Rerunning Set fetches the lookup lists again, rebinds every combo box from the
            // stored settings and replaces the request object.
            Set();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Changes go into the in-memory row that Set reads, so a later refresh sees them
                // even if the write below fails.
                DataTable g_app = ReadXml.Galaxy;
                DataRow galaxy  = g_app.Rows[0];
           
                // When nothing is selected, SelectedValue is null and "" is stored. When the blank
                // first row is selected, SelectedValue is DBNull, whose ToString is also "".
                galaxy["CompanyID"]     = cbCompany.SelectedValue           == null ? "" : cbCompany.SelectedValue.ToString();
                galaxy["SiteID"]        = cbCompanySite.SelectedValue       == null ? "" :cbCompanySite.SelectedValue.ToString();
                galaxy["CurrencyID"]    = cbCurrency.SelectedValue          == null ? "": cbCurrency.SelectedValue.ToString();
                galaxy["BarcodeTypeID"] = cbBarcodeType.SelectedValue       == null ? "": cbBarcodeType.SelectedValue.ToString();
                galaxy["SalesPayTermID"] = cbSalesPayTerm.SelectedValue     == null ? "":cbSalesPayTerm.SelectedValue.ToString();
                galaxy["SalesUserID"]   = cbSalesUser.SelectedValue         == null ? "": cbSalesUser.SelectedValue.ToString();
                // The Guid fallback applies only when SelectedValue is null. For example, with
                // backoffycetype "1" and no selection, Guid.Empty's text is stored; with "2" and
                // no selection, "" is stored. Choosing the blank row gives DBNull, which is not
                // null, so "" is stored whatever the type.
                galaxy["CategoryID"]    = cbCategory.SelectedValue          != null ? cbCategory.SelectedValue.ToString() : backoffycetype == "0" || backoffycetype == "1" ? Guid.Empty.ToString() : "";
                galaxy["CusCategoryID"] = cbCusCategory.SelectedValue       != null ? cbCusCategory.SelectedValue.ToString() : backoffycetype == "0" || backoffycetype == "1" ? Guid.Empty.ToString() : "";

                // Both columns are added before assignment because writing to an unknown column
                // name through the DataRow indexer throws.
                if (!g_app.Columns.Contains("CodeMaskNewCustomer"))
                    g_app.Columns.Add("CodeMaskNewCustomer", typeof(string));
                galaxy["CodeMaskNewCustomer"]   = teNewCusMask.Text.Trim();

                if (!g_app.Columns.Contains("OikonomikiIerarxiaID"))
                    g_app.Columns.Add("OikonomikiIerarxiaID", typeof(string));
                galaxy["OikonomikiIerarxiaID"] = cbOikonomikiIerarxia.SelectedValue == null ? "" : cbOikonomikiIerarxia.SelectedValue.ToString();

                // The whole table is handed to the writer, not just the fields changed here.
                WriteXml.WriteGalaxy(g_app);
                DXMessageBox.Show("Οι Ρυθμίσεις Αποθηκεύτηκαν", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                
            }
            catch (Exception ex)
            {
                // On failure the full exception text is shown and logged; the in-memory row keeps
                // whatever fields were set before the throw.
                DXMessageBox.Show(ex?.ToString() ?? "", "Set BackOffice XML");
                SetError.NewError("Set BackOffice XML", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }

        private async void ManualSyncItemButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The currently selected category ID is sent, or "" when there is no selection. A
                // blank-row selection sends DBNull's text, which is also "".
                int result = await request.ManualItemSync(cbCategory.SelectedValue == null ? "" : cbCategory.SelectedValue.ToString() );
                if(result == 0)
                    DXMessageBox.Show("Τα είδη δεν ξεκίνησαν να συγχρονίζονται!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                else
                    DXMessageBox.Show("Τα είδη ξεκίνησαν να συγχρονίζονται!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex?.ToString() ?? "", "ManualSyncItemButton_Click");
            }
        }
        /// <summary>
        /// This mirrors the item sync but sends the customer-category selection to
        /// ManualCustomerSync.
        /// </summary>
        private async void ManualSyncCusButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int result = await request.ManualCustomerSync(cbCusCategory.SelectedValue == null ? "" : cbCusCategory.SelectedValue.ToString());
                if (result == 0)
                    DXMessageBox.Show("Οι πελάτες δεν ξεκίνησαν να συγχρονίζονται!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                else
                    DXMessageBox.Show("Οι πελάτες ξεκίνησαν να συγχρονίζονται!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex?.ToString() ?? "", "ManualSyncCusButton_Click");
            }
        }

        /// <summary>
        /// Each send button passes its own fixed code to ManualSync: 0 for this button, 1 for
        /// SyncNewItem, 2 for SyncComInvoice, 3 for SyncItemInvoice and 4 for SyncComPurInvoice.
        /// </summary>
        private void SyncNewCus_Click(object sender, RoutedEventArgs e)
        {
            ManualSync(0);
        }
        private void SyncNewItem_Click(object sender, RoutedEventArgs e)
        {
            ManualSync(1);
        }
        private void SyncComInvoice_Click(object sender, RoutedEventArgs e)
        {
            ManualSync(2);
        }
        private void SyncItemInvoice_Click(object sender, RoutedEventArgs e)
        {
            ManualSync(3);
        }
        private void SyncComPurInvoice_Click(object sender, RoutedEventArgs e)
        {
            ManualSync(4);
        }

        /// <summary>
        /// This is public async void, so callers cannot await it. Errors, including a null request,
        /// end in the catch block below.
        /// </summary>
        public async void ManualSync(int button)
        {
            try
            {
                int result = await request.ManualSendSync(button);
                if (result == 0)
                    DXMessageBox.Show("Η αποστολή δεν ξεκίνησε!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                else
                    DXMessageBox.Show("Η αποστολή ξεκίνησε!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                // The caption carries the button code so the failing send can be told apart from
                // the others.
                DXMessageBox.Show(ex?.ToString() ?? "", "ManualSendSync " + button);
            }
        }

        /// <summary>
        /// This needs no selection from the form, unlike the item and customer syncs; it only
        /// checks whether ManualTradePoliciesSync returned 0.
        /// </summary>
        private async void GetTradePolicies(object sender, RoutedEventArgs e)
        {
            try
            {
                int result = await request.ManualTradePoliciesSync();
                if (result == 0)
                    DXMessageBox.Show("Οι τιμές των πελατών δεν ξεκίνησαν να συγχρονίζονται!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                else
                    DXMessageBox.Show("Οι τιμές των πελατών ξεκίνησαν να συγχρονίζονται!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                // The caption reuses the item-sync handler's name, so this error shows the same
                // caption as a failed item sync.
                DXMessageBox.Show(ex?.ToString() ?? "", "ManualSyncItemButton_Click");
            }
        }

    }
}
