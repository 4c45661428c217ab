/*
 * Lets the user define a shelf by picking a warehouse and an area from combo boxes, filling in a
 * code, notes and measurements, and sending the data to the server. Set runs from the constructor
 * without being awaited, so both lists fill after the window is already built. BtnSave_Click
 * collects every validation message first and checks on the server that the chosen area is
 * actively linked to the chosen warehouse. It then packs the inputs into a one-row DataTable for
 * SaveShelves, and closes the window only when the call returns 1.
 */
#pragma warning disable CS0105 // Using directive appeared previously in this namespace
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for CreateShelf.xaml
    /// </summary>
    public partial class CreateShelf : ThemedWindow
    {
        /// <summary>
        /// Single request object shared by Set and BtnSave_Click for every server call.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Items bound to cbWar: ID holds the row ID as a string and Description holds the Notes
        /// text.
        /// </summary>
        public ObservableCollection<Model> Wars;
        public ObservableCollection<Model> Areas { get; set; }

        public CreateShelf()
        {
            InitializeComponent();
            request = new RestRequests();
            Set();
        }

        /// <summary>
        /// Because this is async void, any exception must be caught inside the method, since
        /// nothing can observe it from the caller.
        /// </summary>
        public async void Set()
        {
            try
            {
                Wars = new ObservableCollection<Model>();
                DataSet dsWar = new DataSet();
                dsWar = await request.FillMobileCombobox("ID,Notes", "War where active=1");
                // A null result or a missing first table throws here, and the catch block shows
                // the error.
                foreach (DataRow row in dsWar.Tables[0].Rows)
                {
                    Wars.Add(new Model { ID = row["ID"].ToString(), Description = row["Notes"].ToString() });
                }
                cbWar.ItemsSource = Wars;
                cbWar.DisplayMember = "Description";
                cbWar.ValueMember = "ID";
                // Area items display CODE and DESCRIPTION joined by one space, for example "A1
                // Ramp", and are sorted by code on the server side.
                DataSet dsArea = await request.FillMobileCombobox("ID,CODE,DESCRIPTION", "AREA where active=1 order by code");
                // When the area query returns null, Areas stays null and cbArea gets no item
                // source.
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
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the drop-down on any left click, not only on the arrow button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var edit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (edit != null) edit.IsPopupOpen = true;
        }

        /// <summary>
        /// Validation problems are appended one per line, so every problem appears in a single
        /// message box, and saving happens only when the message is empty.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                if (string.IsNullOrEmpty(teCode.Text))
                    message += "Παρακαλώ Συμπληρώστε Κωδικό!" + Environment.NewLine;
                // A warehouse is required, but an area is not, so a shelf can be saved with AREAID
                // set to null.
                if (cbWar.EditValue == null || string.IsNullOrEmpty(cbWar.EditValue.ToString()))
                    message += "Παρακαλώ Συμπληρώστε Αποθήκη!" + Environment.NewLine;
                // The link check runs only when both a warehouse and an area are chosen; if the
                // count query returns no table or no rows, the check is skipped.
                if (cbWar.EditValue != null && !string.IsNullOrEmpty(cbWar.EditValue.ToString()) && cbArea.EditValue != null && !string.IsNullOrEmpty(cbArea.EditValue.ToString()))
                {
                    DataSet DsCount = await request.FillMobileCombobox("count(*)", "LinkAreaWar where warid=" + cbWar.EditValue.ToString() + " and areaid=" + cbArea.EditValue.ToString() + " and active=1");
                    if (DsCount != null && DsCount.Tables.Count > 0 && DsCount.Tables[0].Rows.Count > 0)
                    {
                        // Any value that is not an integer makes int.Parse throw, and the outer
                        // catch reports it.
                        int count = int.Parse(DsCount.Tables[0].Rows[0][0].ToString());
                        if (count < 1)
                        {
                            message += "Η περιοχή που επιλέξατε δεν ανήκει στην αποθήκη!" + Environment.NewLine;
                        }
                    }
                }
                if (string.IsNullOrEmpty(message))
                {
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
                    // ID is sent as an empty string.
                    dtr["ID"] = "";
                    dtr["CODE"] = teCode.Text;
                    dtr["NOTES"] = string.IsNullOrEmpty(teDescr.Text) ? null : teDescr.Text;
                    dtr["WARID"] = cbWar.EditValue == null ? null : cbWar.EditValue.ToString();
                    dtr["AREAID"] = cbArea.EditValue == null ? null : cbArea.EditValue.ToString();
                    // Each measurement becomes 0 when empty; otherwise commas become dots before
                    // an invariant parse, so "12,5" and "12.5" both give 12.5, while "1.234,5"
                    // turns into "1.234.5" and throws into the catch block.
                    dtr["WIDTH"] = string.IsNullOrEmpty(teWidth.Text.ToString()) ? 0 : decimal.Parse(teWidth.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    dtr["DEPTH"] = string.IsNullOrEmpty(teDepth.Text.ToString()) ? 0 : decimal.Parse(teDepth.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    dtr["HEIGHT"] = string.IsNullOrEmpty(teHeight.Text.ToString()) ? 0 : decimal.Parse(teHeight.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    dtr["DistanceFromZeroPoint"] = string.IsNullOrEmpty(teDistanceFromZeroPoint.Text.ToString()) ? 0 : decimal.Parse(teDistanceFromZeroPoint.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    dtr["MaxWeight"] = string.IsNullOrEmpty(teMaxWeight.Text.ToString()) ? 0 : decimal.Parse(teMaxWeight.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    dtr["SintelestisOrofou"] = string.IsNullOrEmpty(teSintelestisOrofou.Text.ToString()) ? 0 : decimal.Parse(teSintelestisOrofou.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    dt.Rows.Add(dtr);
                    dsShelves.Tables.Add(dt);
                    // Only a result of 1 counts as success; any other value shows a failure
                    // message and leaves the window open, so the input can be changed and saved
                    // again.
                    int result = await request.SaveShelves(dsShelves);
                    if (result == 1)
                    {
                        DXMessageBox.Show("Το ράφι δημιουργήθηκε", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else
                    {
                        DXMessageBox.Show("Το ράφι δεν δημιουργήθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
