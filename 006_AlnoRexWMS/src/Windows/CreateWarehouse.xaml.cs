/*
 * Collects the fields of a new warehouse and saves them as a one-row DataSet. Set fills a branch
 * list and a back-office warehouse list, choosing the back-office query by the BackOffice number
 * in the connection settings, binds both to combo boxes and checks the active flag. BtnSave_Click
 * validates code, description, branch and back-office warehouse, fills a single row from the
 * controls and calls SaveWarehouse only when no validation message was collected. A result of 1
 * closes the window; anything else, or an exception, shows a message and leaves it open.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using System;
using System.Data;
using System.Globalization;
using System.Collections.ObjectModel;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for CreateWarehouse.xaml
    /// </summary>
    public partial class CreateWarehouse : ThemedWindow
    {
        /// <summary>
        /// Created in the constructor and shared by Set and BtnSave_Click.
        /// </summary>
        private RestRequests request;

        /// <summary>
        /// Branch items bound to cbBra; replaced with a new collection on each Set call.
        /// </summary>
        private ObservableCollection<Model> BRAS
        {
            get;
            set;
        }
       
        /// <summary>
        /// Back-office warehouse items bound to cbBOWar; stays empty when the back-office type
        /// matches no branch below.
        /// </summary>
        private ObservableCollection<Model> BOWars
        {
            get;
            set;
        }
        public CreateWarehouse()
        {
            InitializeComponent();
            DataContext = this;         
            request = new RestRequests();
            Set();
        }

        public async void Set()
        {
            try
            {
                BRAS = new ObservableCollection<Model>();
                BOWars = new ObservableCollection<Model>();
                // Code and Description are joined with " - " into one column named Description, so
                // each entry reads "code - description".
                DataSet dsBRA = await request.FillMobileCombobox("ID,Code+ ' - ' +Description as Description", "BRA");
                foreach (DataRow row in dsBRA.Tables[0].Rows)
                {
                  
                    // IDs are upper-cased, so the value cbBra returns is always in upper case.
                    BRAS.Add(new Model() { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });
                    
                }
                DataSet dsBoWar = new DataSet();
                // Reads BackOffice from the first row of the BackOfficeType settings table; a
                // missing table or non-numeric value throws, and the catch runs before either
                // combo is bound.
                int backOfficeType = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                // Types 0 and 3 join strings with "+" and read orgvw_warehouse.
                if(backOfficeType == 0 || backOfficeType == 3)
                {
                    dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code+ ' - ' +NOTES as Description", "orgvw_warehouse order by code");
                    foreach (DataRow row in dsBoWar.Tables[0].Rows)
                    {

                        BOWars.Add(new Model() { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });

                    }
                }
                else if (backOfficeType == 2)
                {
                    // Type 2 joins strings with "||" instead of "+" and groups by boid, Code and
                    // NOTES, so each combination is listed once.
                    dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code ||' - '|| NOTES as Description", "z_orgvw_warehouse group by boid,Code,NOTES order by code");
                    foreach (DataRow row in dsBoWar.Tables[0].Rows)
                    {

                        BOWars.Add(new Model() { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });

                    }
                }
                else if (backOfficeType == 4)
                {
                    // Type 4 uses "+" like types 0 and 3 but reads z_orgvw_warehouse without
                    // grouping.
                    dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code+ ' - ' +NOTES as Description", "z_orgvw_warehouse order by code");
                    foreach (DataRow row in dsBoWar.Tables[0].Rows)
                    {

                        BOWars.Add(new Model() { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });

                    }
                }

                // Binding happens after both lists are filled; for any other back-office number
                // cbBOWar is bound to an empty list.
                cbBra.ItemsSource = BRAS;
                cbBra.DisplayMember = "Description";
                cbBra.ValueMember = "ID";
                cbBOWar.ItemsSource = BOWars;
                cbBOWar.DisplayMember = "Description";
                cbBOWar.ValueMember = "ID";
                // New warehouses start as active.
                ceActive.IsChecked = true;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit)
                comboBoxEdit.IsPopupOpen = true;
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            int result = 0;
            // The using block spans the awaited save and its message boxes, so the WaitCursor is
            // disposed only after all of them finish, even when the catch runs.
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    // The table is built by hand with eight named columns; SaveWarehouse receives
                    // it as the only table of ds.
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("NOTES");
                    dt.Columns.Add("BRAID");
                    dt.Columns.Add("DistanceFromZeroPoint");
                    dt.Columns.Add("M2");
                    dt.Columns.Add("BOID");
                    dt.Columns.Add("ACTIVE");
                    
                    // The row is filled even when validation fails, so a bad number below throws
                    // and shows the exception text instead of the validation list.
                    DataRow dtr = dt.NewRow();

                    if (string.IsNullOrEmpty(teCode.Text))
                    {
                        message += "Δηλώστε Κωδικό!" + Environment.NewLine;
                    }
                    if (string.IsNullOrEmpty(teDescr.Text))
                    {
                        message += "Δηλώστε Περιγραφή!" + Environment.NewLine;
                    }
                    // A combo counts as empty only when nothing is selected and its EditValue is
                    // also null or empty, so a typed value passes.
                    if (cbBra.SelectedIndex == -1 && string.IsNullOrEmpty(cbBra.EditValue?.ToString()))
                    {
                        message += "Δηλώστε Υποκατάστημα!" + Environment.NewLine;
                    }
                    if (cbBOWar.SelectedIndex == -1 && string.IsNullOrEmpty(cbBOWar.EditValue?.ToString()))
                    {
                        message += "Δηλώστε Αποθήκη ERP!" + Environment.NewLine;
                    }


                    // A new warehouse carries an empty ID.
                    dtr["ID"] = "";
                    // Empty text is written as null instead of an empty string; the same rule
                    // applies to NOTES, BRAID and BOID.
                    dtr["CODE"] = string.IsNullOrEmpty(teCode.Text) ? null : teCode.Text;
                    dtr["NOTES"] = string.IsNullOrEmpty(teDescr.Text) ? null : teDescr.Text;
                    dtr["BRAID"] = string.IsNullOrEmpty(cbBra.EditValue?.ToString()) ? null : cbBra.EditValue.ToString();
                    dtr["BOID"] = string.IsNullOrEmpty(cbBOWar.EditValue?.ToString()) ? null : cbBOWar.EditValue.ToString();
                    // Either separator is accepted. ',' is turned into '.' before parsing with the
                    // invariant culture, so "12,5" becomes "12.5" and reads as 12.5 whatever the
                    // machine's culture. Empty text stores 0; other non-numeric text throws and
                    // lands in the catch below.
                    dtr["DistanceFromZeroPoint"] = string.IsNullOrEmpty(teDistanceFromZeroPoint.Text.ToString())?0: decimal.Parse(teDistanceFromZeroPoint.Text.Replace(',','.'), CultureInfo.InvariantCulture);
                    // Same rule as the distance: "40,5" and "40.5" both read as 40.5, empty stores
                    // 0.
                    dtr["M2"] = string.IsNullOrEmpty(teM2.Text.ToString()) ? 0 : decimal.Parse(teM2.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    dtr["ACTIVE"] = ceActive.IsChecked;
                    dt.Rows.Add(dtr);
                    // ds ends up with one table holding exactly one row.
                    ds.Tables.Add(dt);

                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SaveWarehouse(ds);
                        // Any result other than 1 is treated as failure and the window stays open.
                        if(result == 1)
                        {
                            DXMessageBox.Show("Η αποθήκη δημιουργήθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            this.Close();
                        }
                        else
                            DXMessageBox.Show("Η αποθήκη δεν δημιουργήθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
                catch (Exception ex)
                {
                    // The full exception goes to the console; the user sees only its message.
                    Console.WriteLine(ex);
                   DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
