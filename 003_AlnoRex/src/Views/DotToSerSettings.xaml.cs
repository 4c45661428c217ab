/*
 * Edits the LinkDeviceBOSer rows in a grid whose combo columns show descriptions for stored IDs,
 * and writes the whole grid back in one call. Set fills the nine combo sources from lookup
 * queries, then loads every row into DotToSerList. Refresh and a successful save both call Set
 * again, which replaces the list and drops unsaved edits. SaveButton_Click copies each model into
 * a DataTable named with the database columns. A service answer of 1 means success.
 */
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRex.Views
{
    /// <summary>
    /// Default values per device and document type (table LinkDeviceBOSer): the series, warehouse,
    /// payment methods and accounts a device uses for a document type. InvoiceTypeDetails edits the
    /// same rows for one document type; this screen edits them for all, and saves them through the
    /// service's SaveDotToSer route.
    /// </summary>
    public partial class DotToSerSettings : UserControl
    {
        /// <summary>
        /// Created anew by each Set. SaveButton_Click uses the instance from the latest Set.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Replaced by every Set. The save reads whatever it holds at that moment.
        /// </summary>
        public ObservableCollection<DotToSerModel> DotToSerList { get; set; }

        public DotToSerSettings()
        {
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    request = new RestRequests();
                    // Document types, payment methods and accounts are limited to active rows,
                    // while devices, series and warehouses are listed in full. A row pointing at
                    // an inactive entry finds no combo item to show.
                    Fill(cbDot, await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "DOT where active=1"));
                    Fill(cbMob, await request.FillMobileCombobox("MOBID as ID, Description", "MbDevice"));
                    Fill(cbSer, await request.FillMobileCombobox("ID,CODE as Description", "SER"));
                    Fill(cbWar, await request.FillMobileCombobox("ID,Code+' '+ Notes as Description", "War"));
                    // One query feeds both payment combos, and the accounts query feeds the three
                    // account combos.
                    DataSet dsPay = await request.FillMobileCombobox("ID,Code+' '+ Notes as Description", "PAY where active=1");
                    Fill(cbCashPay, dsPay);
                    Fill(cbCardPay, dsPay);
                    DataSet dsAccounts = await request.FillMobileCombobox("ID,Code+' '+ Description as Description", "mbfinaccount where active=1");
                    Fill(cbCash, dsAccounts);
                    Fill(cbCard, dsAccounts);
                    Fill(cbCheck, dsAccounts);

                    DotToSerList = new ObservableCollection<DotToSerModel>();
                    // These are the same ten columns the save writes back.
                    DataSet dsDotToSer = await request.FillMobileCombobox("ID,DOTID,SERID,MOBID,FAccIDCash,FAccIDCheck,FAccIDCard,WARID,CashPayID,CardPayID", "LinkDeviceBOSer");
                    foreach (DataRow row in dsDotToSer.Tables[0].Rows)
                    {
                        // DBNull.ToString() gives an empty string, so an unset column arrives as
                        // "" rather than null.
                        DotToSerList.Add(new DotToSerModel()
                        {
                            ID = row["ID"].ToString(),
                            DOTID = row["DOTID"].ToString(),
                            SERID = row["SERID"].ToString(),
                            MOBID = row["MOBID"].ToString(),
                            CASHID = row["FAccIDCash"].ToString(),
                            CHECKID = row["FAccIDCheck"].ToString(),
                            CARDID = row["FAccIDCard"].ToString(),
                            WARID = row["WARID"].ToString(),
                            CashPayID = row["CashPayID"].ToString(),
                            CardPayID = row["CardPayID"].ToString()
                        });
                    }
                    gcDotToSer.ItemsSource = DotToSerList;
                    // Column widths are fitted after binding so they match the loaded content.
                    grvRows.BestFitColumns();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("DotToSerSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Lists the ID/Description rows of a lookup query in a grid column's combo box.
        /// </summary>
        private static void Fill(ComboBoxEditSettings comboBox, DataSet ds)
        {
            // IDs become strings to share the type of the DotToSerModel properties the columns
            // hold, so stored values match combo items.
            comboBox.ItemsSource = ds.Tables[0].AsEnumerable()
                .Select(r => new { ID = r["ID"].ToString(), Description = r["Description"].ToString() })
                .ToList();
            comboBox.DisplayMember = "Description";
            comboBox.ValueMember = "ID";
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the lookups and rows from the database and discards any unsaved edits in the
            // grid.
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // The try sits inside the using, so the wait cursor stays while a result message is
            // open.
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    // Columns added without a type are string columns.
                    dt.Columns.Add("ID");
                    dt.Columns.Add("DOTID");
                    dt.Columns.Add("SERID");
                    dt.Columns.Add("MOBID");
                    dt.Columns.Add("FAccIDCash");
                    dt.Columns.Add("FAccIDCheck");
                    dt.Columns.Add("FAccIDCard");
                    dt.Columns.Add("WARID");
                    dt.Columns.Add("CashPayID");
                    dt.Columns.Add("CardPayID");
                    foreach (DotToSerModel row in DotToSerList)
                    {
                        DataRow dtr = dt.NewRow();
                        // Rows added in the grid have no ID yet and go out as an empty string.
                        dtr["ID"] = string.IsNullOrEmpty(row.ID) ? string.Empty : row.ID;
                        dtr["DOTID"] = row.DOTID;
                        dtr["SERID"] = row.SERID;
                        dtr["MOBID"] = row.MOBID;
                        dtr["FAccIDCash"] = row.CASHID;
                        dtr["FAccIDCheck"] = row.CHECKID;
                        dtr["FAccIDCard"] = row.CARDID;
                        dtr["WARID"] = row.WARID;
                        dtr["CashPayID"] = row.CashPayID;
                        dtr["CardPayID"] = row.CardPayID;
                        dt.Rows.Add(dtr);
                    }
                    ds.Tables.Add(dt);

                    // The whole list is sent, not only changed rows. Any result other than 1
                    // counts as failure and keeps the edits on screen.
                    int result = await request.SaveDotToSer(ds);
                    if (result == 1)
                    {
                        DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        // Reloads the saved rows from the table.
                        Set();
                    }
                    else
                        DXMessageBox.Show("Οι αλλαγές δεν αποθηκεύτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // Failures here are written to the console rather than to SetError.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// One LinkDeviceBOSer row; the account and payment IDs keep the names the grid columns use.
        /// </summary>
        public class DotToSerModel
        {
            public string ID { get; set; }
            public string DOTID { get; set; }
            public string SERID { get; set; }
            public string MOBID { get; set; }
            /// <summary>
            /// CASHID, CHECKID and CARDID carry the FAccIDCash, FAccIDCheck and FAccIDCard columns,
            /// both when loading and when saving.
            /// </summary>
            public string CASHID { get; set; }
            public string CHECKID { get; set; }
            public string CARDID { get; set; }
            public string WARID { get; set; }
            public string CashPayID { get; set; }
            public string CardPayID { get; set; }
        }
    }
}
