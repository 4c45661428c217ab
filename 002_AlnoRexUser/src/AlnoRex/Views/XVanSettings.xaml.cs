/*
 * Loads a fixed set of named mobile-device settings and the active payment types from a REST
 * service into the editors of this settings panel, and writes them back as name/value rows. The
 * constructor calls Set, which builds the payment list, fetches the settings table and copies each
 * named Value1 into a text box, a check box or the multi-select payment combo. Refresh calls Set
 * again. Save reads the same thirteen names back from the controls into a two-column DataTable and
 * sends them in one call. The RestRequests instance created in Set is shared with Save, and check
 * box values round-trip as "True"/"False" text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlnoRexUser.Entities;
using AlnoRexWMS.Models;
using AlnoRexUser.Functions;
using AlnoRexUser;
using Models = AlnoRexUser.Entities.Model;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for XVanSettings.xaml
    /// </summary>
    public partial class XVanRestSettings : UserControl
    {
        /// <summary>
        /// Backing list for the payment combo. Set replaces it with a new collection on every load,
        /// and the setter raises no change notice, so Set points the combo at the new instance
        /// directly.
        /// </summary>
        private ObservableCollection<Models> _Payments;
        public ObservableCollection<Models> Payments
        {
            get { return _Payments; }
            set { _Payments = value; }
        }

        RestRequests request;
        /// <summary>
        /// Last settings table fetched by Set; it is only read inside Set.
        /// </summary>
        DataSet dsSettings;
        public MainWindow parentWindow;

        public XVanRestSettings(String Code, MainWindow parentWindow, string Type)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();
            // Makes this control the binding source for its own XAML, so bindings there can reach
            // public members such as Payments.
            this.DataContext = this;
            // Set is async void and is not awaited, so the constructor returns before the data
            // arrives. Set assigns request before its first await, so request is already non-null
            // when the constructor returns and Save can use it.
            Set();
        }

        /// <summary>
        /// Errors from either fetch, from reading table 0 or from Boolean.Parse are all caught
        /// below. A failure stops the remaining controls from being filled and leaves cbPayments
        /// without its new item source.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                using (var a = new WaitCursor())
                {
                    Payments = new ObservableCollection<Models>();
                    // The query text builds a Description column from CODE and NOTES, so each
                    // returned row has ID and Description, which the loop below copies into Models
                    // items.
                    var dsPayments = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Pay where active=1");
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");

                    foreach (DataRow row in dsPayments.Tables[0].Rows)
                    {
                        Payments.Add(
                            new Models()
                            {
                                ID = row["ID"].ToString(),
                                Description = row["Description"].ToString()
                            });
                    }

                    // Each setting is found by matching Name and taking the first Value1, so if a
                    // name appears twice only the first row counts. A missing or empty value shows
                    // "0" here.
                    teLinesPerPage.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVanFormLinesPerPage").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "0" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVanFormLinesPerPage").Select(r => r.Field<string>("Value1")).FirstOrDefault().ToString();
                    // A missing or empty value leaves the box unchecked. Otherwise Boolean.Parse
                    // needs "True" or "False" in any case, which is what Save writes; any other
                    // text throws and ends the load in the catch. The && short-circuits, so Parse
                    // never receives null.
                    ceShowAllXvanItems.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShowAllXvanItems").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShowAllXvanItems").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    ceScanSummaryReport.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ScanSummaryReport").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ScanSummaryReport").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    ceXVANCreatePrintFormInDevice.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVANCreatePrintFormInDevice").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVANCreatePrintFormInDevice").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    ceShowXVANCheckoutFragment.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShowXVANCheckoutFragment").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShowXVANCheckoutFragment").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    chbXVanCheckSummaryBalance.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVanCheckSummaryBalance").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVanCheckSummaryBalance").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    chbTradePolicyEnabled.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TradePolicyEnabled").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TradePolicyEnabled").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    chbCalcSurCharges.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CalcSurCharges").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CalcSurCharges").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    chbSaveItemsCustomer.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SaveItemsCustomer").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SaveItemsCustomer").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    ceXVANDotMatrixPrinter.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVANDotMatrixPrinter").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVANDotMatrixPrinter").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    // The stored value is a comma-separated ID list: "3,7" becomes { "3", "7" },
                    // matched against the string ID used as ValueMember below. An empty value
                    // clears the selection.
                    cbPayments.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVANPaymentsThatShowCollections").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "XVANPaymentsThatShowCollections").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(new char[] { ',' });

                    teAADEQRCodeSize.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AADEQRCodeSize").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "0" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AADEQRCodeSize").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // Unlike the two numeric fields, a missing value here defaults to empty text.
                    teAADETalriRel.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AADETalriRel").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AADETalriRel").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // The item source is assigned after the selection values on every run of Set,
                    // so a reload binds the combo to the freshly built Payments.
                    cbPayments.ItemsSource = Payments;
                    cbPayments.DisplayMember = "Description";
                    cbPayments.ValueMember = "ID";
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to SetError under this context name, and only the
                // message is shown to the user.
                SetError.NewError("InitializeRestXVANSettings", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads everything from the service and discards unsaved edits in the controls.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Sends all thirteen settings in one DataTable with Name and Value1 columns, using the
        /// same names Set reads. Text editors are saved from their Text, so the saved value is
        /// whatever was typed, with no number check.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (var a = new WaitCursor())
            {
                try
                {
                    // A fresh table is built on every save, so rows from an earlier save are never
                    // resent.
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");

                    DataRow dtr = dt.NewRow();
                    dtr["Name"] = "XVanFormLinesPerPage";
                    dtr["Value1"] = teLinesPerPage.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "AADEQRCodeSize";
                    dtr["Value1"] = teAADEQRCodeSize.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "AADETalriRel";
                    dtr["Value1"] = teAADETalriRel.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowAllXvanItems";
                    // IsChecked is a nullable bool: true and false give "True" and "False", while
                    // an indeterminate state gives empty text, which Set later reads as unchecked.
                    dtr["Value1"] = ceShowAllXvanItems.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ScanSummaryReport";
                    dtr["Value1"] = ceScanSummaryReport.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "XVANCreatePrintFormInDevice";
                    dtr["Value1"] = ceXVANCreatePrintFormInDevice.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "XVanCheckSummaryBalance";
                    dtr["Value1"] = chbXVanCheckSummaryBalance.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowXVANCheckoutFragment";
                    dtr["Value1"] = ceShowXVANCheckoutFragment.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SaveItemsCustomer";
                    dtr["Value1"] = chbSaveItemsCustomer.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "XVANPaymentsThatShowCollections";
                    var value = "";
                    // Joins the IDs of the selected payments. IDs 3 and 7 give "3,7," and the
                    // trailing comma is removed below to give "3,7". No selection saves empty
                    // text.
                    foreach (Models model in cbPayments.SelectedItems)
                    {
                        value = value + model.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(value))
                        value = value.Remove(value.Length - 1);
                    dtr["Value1"] = value;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "XVANDotMatrixPrinter";
                    dtr["Value1"] = ceXVANDotMatrixPrinter.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "TradePolicyEnabled";
                    dtr["Value1"] = chbTradePolicyEnabled.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "CalcSurCharges";
                    dtr["Value1"] = chbCalcSurCharges.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    ds.Tables.Add(dt);
                    // Only a result of 1 counts as success; any other value shows the failure
                    // message.
                    var result = await request.SaveMBSettings(ds);
                    if (result == 1)
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // Unlike Set, errors here are written to the console and shown, but not passed
                    // to SetError.
                    Console.WriteLine(ex);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
