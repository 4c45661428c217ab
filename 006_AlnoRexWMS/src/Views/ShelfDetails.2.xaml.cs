/*
 * Shows and edits one shelf. The constructor stores the shelf id and the host window, binds the
 * control to itself and calls Set. Set loads the shelf row, fills the warehouse and area combo
 * boxes, and fills the stock grid for that shelf. SaveButton_Click checks the fields, packs them
 * into a one-row DataTable and sends it through SaveShelves, then calls Set again only when the
 * save returns 1. InfoButton_Click opens or focuses an item tab in the host window for the
 * selected grid row, and PrintClick opens a modal print window for this shelf.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for ShelfDetails.xaml
    /// </summary>
    public partial class ShelfDetails : UserControl
    {
        /// <summary>
        /// Shelf id as text. It is placed as-is into the filter strings in Set and into the ID
        /// column of the save row, so it has to hold a plain numeric id.
        /// </summary>
        public string shelfID;
        DataSet dsShelfDetails;
        DataSet dsWsto;
        RestRequests request;
        /// <summary>
        /// Reached from XAML through DataContext = this. Each call to Set builds a new collection
        /// instead of clearing the old one.
        /// </summary>
        public ObservableCollection<Model> Warehouses { get; set; }
        public ObservableCollection<Model> Areas { get; set; }
        /// <summary>
        /// Host window. InfoButton_Click changes its Tabs, tbcMain and CurrentTab, and passes it on
        /// to each new ItemsDetails view.
        /// </summary>
        MainWindow parentWindow;
        public ShelfDetails(string shelfID, MainWindow parentWindow)
        {
            this.shelfID = shelfID;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            this.DataContext = this;
            // Runs after InitializeComponent because Set writes straight into the named editors
            // and the grid. It is not awaited, so the constructor returns before any data has
            // loaded.
            Set();
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or see its errors. Any exception, such
        /// as reading Rows[0] from an empty result, ends in the message box in the catch.
        /// </summary>
        public async void Set()
        {
            try
            {
                // WaitCursor is disposed only when the block ends. The busy cursor stays up across
                // all four awaited loads, or until one of them throws.
                using (new WaitCursor())
                {
                    dsShelfDetails = new DataSet();
                    dsShelfDetails = await request.FillMobileCombobox("*", "Shelf where ID=" + shelfID);



                    // Every field reads row 0 of the first table. A DBNull value becomes an empty
                    // string through ToString.
                    teCode.Text = dsShelfDetails.Tables[0].Rows[0]["Code"].ToString();
                    teDescr.Text = dsShelfDetails.Tables[0].Rows[0]["Notes"].ToString();
                    teWidth.Text = dsShelfDetails.Tables[0].Rows[0]["Width"].ToString();
                    teHeight.Text = dsShelfDetails.Tables[0].Rows[0]["Height"].ToString();
                    teDepth.Text = dsShelfDetails.Tables[0].Rows[0]["Depth"].ToString();
                    teDistanceFromZeroPoint.Text = dsShelfDetails.Tables[0].Rows[0]["DistanceFromZeroPoint"].ToString();
                    teMaxWeight.Text = dsShelfDetails.Tables[0].Rows[0]["MaxWeight"].ToString();
                    // SintelestisOrofou is shown as a whole number. An empty value becomes "0";
                    // otherwise the text is parsed as a double and rounded by Convert.ToInt64 to
                    // the nearest even value at .5, so 2.5 shows as 2 and 3.5 as 4.
                    teSintelestisOrofou.Text = string.IsNullOrEmpty(dsShelfDetails.Tables[0].Rows[0]["SintelestisOrofou"].ToString()) ? "0" : Convert.ToInt64(double.Parse(dsShelfDetails.Tables[0].Rows[0]["SintelestisOrofou"].ToString())).ToString();



                    // Each warehouse entry keeps ID as its value and CODE and NOTES joined by a
                    // space as its text. If the query returns null, the combo box is left as it
                    // was.
                    DataSet ds = await request.FillMobileCombobox("ID,CODE,NOTES", "WAR where active=1 order by code");
                    if (ds != null)
                    {
                        Warehouses = new ObservableCollection<Model>();
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            Warehouses.Add(new Model { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["NOTES"].ToString() });
                        }
                        cbWar.ItemsSource = Warehouses;
                        cbWar.ValueMember = "ID";
                        cbWar.DisplayMember = "Description";
                        // Set after ItemsSource and ValueMember so the WarID string can match one
                        // of the Model ID strings.
                        cbWar.EditValue = dsShelfDetails.Tables[0].Rows[0]["WarID"].ToString();

                    }
                    // Same pattern for areas: DESCRIPTION takes the place of NOTES, and the
                    // shelf's AreaID is selected.
                    DataSet dsArea = await request.FillMobileCombobox("ID,CODE,DESCRIPTION", "AREA where active=1 order by code");
                    if (dsArea != null)
                    {
                        Areas = new ObservableCollection<Model>();
                        foreach (DataRow row in dsArea.Tables[0].Rows)
                        {
                            Areas.Add(new Model { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["DESCRIPTION"].ToString() });
                        }
                        cbArea.ItemsSource = Areas;
                        cbArea.ValueMember = "ID";
                        cbArea.DisplayMember = "Description";
                        cbArea.EditValue = dsShelfDetails.Tables[0].Rows[0]["AreaID"].ToString();

                    }
                    dsWsto = new DataSet();
                    // Lists the stock lines on this shelf, each joined to its item, an optional
                    // lot and an optional serial number. The balance is IDEBIT-ICREDIT, sorted
                    // from largest to smallest.
                    dsWsto = await request.FillMobileCombobox("sto.ID,sto.code as 'ΚΩΔΙΚΟΣ ΕΙΔΟΥΣ',sto.notes as 'ΠΕΡΙΓΡΑΦΗ ΕΙΔΟΥΣ',LOT.CODE as 'ΠΑΡΤΙΔΑ',sn.code as 'S/N',IDEBIT-ICREDIT as ΥΠΟΛΟΙΠΟ", "wst inner join wsto on wsto.id=wst.WSTOID inner join sto on sto.id=wsto.stoid left join lot on lot.id=wst.LOTID left join serialnumber sn on sn.id=wst.SNID where wsto.active=1 and sto.active=1 and sto.deleted=0 and shelfID=" + shelfID + "  order by ΥΠΟΛΟΙΠΟ desc");
                    gcWsto.ItemsSource = dsWsto.Tables[0];
                    // ID stays in the bound table because InfoButton_Click reads it from the
                    // selected row, but it is hidden from view.
                    gcWsto.Columns["ID"].Visible = false;



                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the drop-down on any left press, so one click shows the list. A sender that is not
        /// a ComboBoxEdit is ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBoxEdit cb = sender as ComboBoxEdit;
            if (cb != null) cb.IsPopupOpen = true;
        }

        /// <summary>
        /// All check messages are collected first, so the user sees every problem at once, and the
        /// save runs only when no message was added. result starts at 0 and is read in the finally
        /// block, so Set reloads the form only after a save that returned 1.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            int result=0;
            string message = string.Empty;
            try
            {
                using (new WaitCursor())
                {
                    try
                    {
                        if (string.IsNullOrEmpty(teCode.Text))
                        {
                            message += "Δηλώστε Κωδικό!" + Environment.NewLine;
                        }
                        // SelectedIndex of -1 means no warehouse is chosen.
                        if (cbWar.SelectedIndex==-1)
                        {
                            message += "Δηλώστε Αποθήκη!";
                        }
                        // The area-warehouse link is checked only when both combo boxes have a
                        // value. With an empty area, no check is made.
                        if (cbWar.EditValue != null && !string.IsNullOrEmpty(cbWar.EditValue.ToString()) && (cbArea.EditValue != null && !string.IsNullOrEmpty(cbArea.EditValue.ToString())))
                        {
                            DataSet DsCount = await request.FillMobileCombobox("count(*)", "LinkAreaWar where warid=" + cbWar.EditValue.ToString() + "and areaid=" + cbArea.EditValue.ToString() + " and active=1");
                            // If the count query returns no table or no row, the check is skipped
                            // instead of adding a message.
                            if (DsCount!=null && DsCount.Tables.Count>0 && DsCount.Tables[0].Rows.Count>0)
                            {
                                int count = int.Parse(DsCount.Tables[0].Rows[0][0].ToString());
                                if (count<1)
                                {
                                    message += "Η περιοχή που επιλέξατε δεν ανήκει στην αποθήκη!" + Environment.NewLine;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(message))
                        {
                            // The save payload is a single row in a new table. Its ID column
                            // carries the id of the shelf loaded into this view.
                            DataSet dsShelves = new DataSet();
                            DataTable dt = new DataTable();
                            dt.Columns.Add("ID");
                            dt.Columns.Add("CODE");
                            dt.Columns.Add("NOTES");
                            dt.Columns.Add("WARID");
                            dt.Columns.Add("AREAID");
                            dt.Columns.Add("WIDTH");
                            dt.Columns.Add("DEPTH");
                            dt.Columns.Add("HEIGHT");
                            dt.Columns.Add("DistanceFromZeroPoint");
                            dt.Columns.Add("MaxWeight");
                            dt.Columns.Add("SintelestisOrofou");
                            DataRow dtr = dt.NewRow();
                            dtr["ID"] = shelfID;
                            dtr["CODE"] = teCode.Text;
                            // An empty description or an empty combo value is stored as null, not
                            // as an empty string.
                            dtr["NOTES"] = string.IsNullOrEmpty(teDescr.Text) ? null : teDescr.Text;
                            dtr["WARID"] = cbWar.EditValue==null? null : cbWar.EditValue.ToString();
                            dtr["AREAID"] = cbArea.EditValue==null? null : cbArea.EditValue.ToString();
                            // Numeric fields: empty text becomes 0. Otherwise commas become dots
                            // and the text is parsed with the invariant culture, so "12,5" and
                            // "12.5" both give 12.5. A value like "1,234.5" turns into "1.234.5",
                            // fails to parse and is reported by the inner catch.
                            dtr["WIDTH"] = string.IsNullOrEmpty(teWidth.Text.ToString()) ? 0 : decimal.Parse(teWidth.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                            dtr["DEPTH"] = string.IsNullOrEmpty(teDepth.Text.ToString()) ? 0 : decimal.Parse(teDepth.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                            dtr["HEIGHT"] = string.IsNullOrEmpty(teHeight.Text.ToString()) ? 0 : decimal.Parse(teHeight.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                            dtr["DistanceFromZeroPoint"] = string.IsNullOrEmpty(teDistanceFromZeroPoint.Text.ToString()) ? 0 : decimal.Parse(teDistanceFromZeroPoint.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                            dtr["MaxWeight"] = string.IsNullOrEmpty(teMaxWeight.Text.ToString()) ? 0 : decimal.Parse(teMaxWeight.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                            dtr["SintelestisOrofou"] = string.IsNullOrEmpty(teSintelestisOrofou.Text.ToString()) ? 0 : decimal.Parse(teSintelestisOrofou.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                            dt.Rows.Add(dtr);
                            dsShelves.Tables.Add(dt);


                            // Only a return value of exactly 1 counts as success. Any other value
                            // shows the failure message.
                            result = await request.SaveShelves(dsShelves);
                            if (result==1)
                            {
                                DXMessageBox.Show("Το ράφι αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);

                            }
                            else
                            DXMessageBox.Show("Το ράφι δεν αποθηκέυτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                            DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);

                    }
                    catch (Exception ex)
                    {
                        // The inner catch handles the error, so the finally block still runs with
                        // result unchanged.
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            finally
            {
                // Reloads from the server after a successful save, so the form and the stock grid
                // show the stored values. Set is started without being awaited.
                if (result==1)
                Set();
            }
        }

        /// <summary>
        /// Opens the item detail view for the selected stock row. If no row is selected, row is
        /// null and the indexer throws, which ends in the catch.
        /// </summary>
        private async void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView row = gcWsto.SelectedItem as DataRowView;
                string itemID = row["ID"].ToString();

                string Type = "0";
                Type TabType = typeof(ItemsDetails);
                // ItemsDetails is created through Activator with the item id and the host window
                // as constructor arguments. This happens before the tab search, so an instance is
                // built even when an existing tab is reused.
                var instance = Activator.CreateInstance(TabType, itemID, parentWindow);

                TabModel tab = new TabModel("Είδος:" + itemID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, Type);
                bool found = false;
                // Tabs are matched by title text alone. When one matches, it takes the place of
                // the newly built tab, and the new instance is dropped.
                foreach (TabModel tabmodel in parentWindow.Tabs)
                {
                    if (tabmodel.Title == "Είδος:" + itemID)
                    {
                        tab = tabmodel;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
                else
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
            }
            catch (Exception ex)
            {

                // Logs the error through SetError under OpenDetailsBrowser, with the full
                // exception text and the message, then shows the message.
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
            // Opens a modal print window for this shelf under the "Shelves" key. ShowDialog blocks
            // until that window closes.
            PrintWindow printWindow= new PrintWindow("Shelves", shelfID);
            printWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
    }
}
