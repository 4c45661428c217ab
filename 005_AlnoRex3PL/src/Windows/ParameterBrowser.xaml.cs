/*
 * Shows the rows of a lookup query in a grid and returns the chosen row's value to the window that
 * opened it. The query text is not passed in: Set reads the "Parameters" service data, takes the
 * entry whose CODE matches TableCode, and runs its VALUE as a subquery. Either a PrintParameters
 * or a PrintWindow opens it. A double-click or OK sends the selected row's ValueName column,
 * together with SelectCode, to that window's PickValue, then closes.
 */
using DevExpress.Xpf.Grid;
using AlnoRex3PL.Functions;
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace AlnoRex3PL.Windows
{
    /// <summary>
    /// Interaction logic for ParameterBrowser.xaml
    /// </summary>
    public partial class ParameterBrowser
    {
        DataSet dsItems;
        /// <summary>
        /// Exactly one of these two is set, by whichever constructor ran; the other stays null.
        /// </summary>
        PrintParameters parentWindow = null;
        PrintWindow printWindow = null;

        /// <summary>
        /// Handed back unchanged to PickValue alongside the picked value.
        /// </summary>
        private string SelectCode;
        string TableCode;
        /// <summary>
        /// Name of the column whose value is returned from the selected row.
        /// </summary>
        string ValueName;
        RestRequests request;

        public ParameterBrowser(PrintParameters parentWindow, string SelectCode, string TableCode, string ValueName)
        {
            this.parentWindow = parentWindow;
            this.SelectCode = SelectCode;
            this.TableCode = TableCode;
            this.request = new RestRequests();
            this.ValueName = ValueName;
            InitializeComponent();
            Set();
        }
        public ParameterBrowser(PrintWindow printWindow, string SelectCode, string TableCode, string ValueName)
        {
            this.printWindow = printWindow;
            this.SelectCode = SelectCode;
            this.TableCode = TableCode;
            this.request = new RestRequests();
            this.ValueName = ValueName;
            InitializeComponent();
            Set();
        }

        public async void Set()
        {

            try
            {
                using (new AlnoRexWMS.Models.WaitCursor())
                {
                    dsItems = new DataSet();
                    var parameters = await request.GetServiceXml("Parameters");

                    string select = "";
                    // Tables[1] of the parameter data holds CODE and VALUE columns; the match on
                    // TableCode ignores case and the first matching row is used.
                    var tempRow = parameters.Tables[1].AsEnumerable().Where(p => p.Field<string>("CODE").Equals(TableCode, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                    if (tempRow != null)
                    {
                        select = tempRow["VALUE"].ToString();
                    }
                    if (!string.IsNullOrEmpty(select))
                    {
                        // The stored SELECT is wrapped in parentheses and given an alias so it can
                        // serve as the FROM text under SELECT *.
                        dsItems = await request.FillMobileCombobox("*", "(" + select + ") TESTTESTTEST");
                    }
                    // With no matching code, dsItems stays the empty DataSet created above, which
                    // has no tables, so Tables[0] throws and the catch shows the exception
                    // message.
                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        // Sizes the columns to their content, since the columns come from whatever
                        // the stored query returns.
                        grvRows.BestFitColumns();
                    }
                }

                if (dsItems == null)
                {
                    var messageResult = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;

                // Returns the value to whichever caller window was set; the window closes
                // afterwards even if neither is set.
                if (parentWindow != null)
                    parentWindow.PickValue(row[ValueName].ToString(), SelectCode);
                else
                    if (printWindow != null)
                    printWindow.PickValue(row[ValueName].ToString(), SelectCode);

                Close();
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void OKClick(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;
                // Unlike the double-click path, OK checks for a missing selection and keeps the
                // window open.
                if (row == null)
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("Παρακαλώ επιλέξτε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    if (parentWindow != null)
                        parentWindow.PickValue(row[ValueName].ToString(), SelectCode);
                    else
                        if (printWindow != null)
                        printWindow.PickValue(row[ValueName].ToString(), SelectCode);

                    Close();
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
