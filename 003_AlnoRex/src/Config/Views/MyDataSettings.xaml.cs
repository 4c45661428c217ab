/*
 * Settings screen that loads active DOT rows into an editable grid and two AADE code lists into
 * combo boxes, then saves the edited grid back. The constructor creates the shared RestRequests
 * instance and both observable collections, makes the control its own data context, and starts
 * Set, which fills everything asynchronously. SaveButton_Click sends a copy of the grid's
 * DataTable through SaveMyDataSettings and calls Set again when the server answers 1. Load and
 * save failures are shown in a DevExpress message box, printed to the console and reported through
 * SetError.NewError.
 */
using DevExpress.Xpf.Core;
using AlnoRex.Functions;
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRex.Config.Views
{
    /// <summary>
    ///     Interaction logic for MyDataSettings.xaml
    /// </summary>
    public partial class MyDataSettings : UserControl
    {
        public MyDataSettings()
        {
            InitializeComponent();
            request = new RestRequests();
            // With the control as its own DataContext, bindings in the view resolve against
            // properties such as AADEDOTS and AADECLASSES.
            DataContext = this;
            AADEDOTS = new ObservableCollection<Model>();
            AADECLASSES = new ObservableCollection<Model>();
            // Set is not awaited, so the constructor does not wait for the data to load.
            Set();
        }

        public RestRequests request { get; set; }
        /// <summary>
        /// Holds the last loaded DOT result; its first table becomes the grid's source, which
        /// SaveButton_Click later copies.
        /// </summary>
        System.Data.DataSet dsDot { get; set; }

        public ObservableCollection<Model> AADEDOTS { get; set; }
        public ObservableCollection<Model> AADECLASSES { get; set; }

        /// <summary>
        /// Runs three queries one after another: active DOT rows with their AADE link columns for
        /// the grid, then the AADEDOT and AADECLASSIFICATION lists for the combo boxes. Both
        /// collections are cleared first, so a second call after a save or refresh replaces the
        /// items rather than appending to them.
        /// </summary>
        private async void Set()
        {
            try
            {
                dsDot = new System.Data.DataSet();
                AADEDOTS.Clear();
                AADECLASSES.Clear();
                // The arguments read as a SQL column list and a table clause. DESCRIPTION joins
                // CODE and NOTES with ' - ', so CODE 10 with NOTES Fuel reads '10 - Fuel'.
                dsDot = await request.FillMobileCombobox("ID,CODE + ' - ' + NOTES AS DESCRIPTION,AADEDOTID,AADECLASSIFICATIONID,AADECLASSFROMLINES",
                                                         "DOT WHERE ACTIVE=1 ORDER BY CODE");

                System.Data.DataSet dsAADEDOTS = await request.FillMobileCombobox("ID,CODE + ' - ' + DESCRIPTION AS DESCRIPTION","AADEDOT ORDER BY CODE");
                System.Data.DataSet dsAADECLASSES = await request.FillMobileCombobox("ID,CODE + ' - ' + DESCRIPTION AS DESCRIPTION","AADECLASSIFICATION ORDER BY CODE");



                // The grid edits this DataTable directly, and SaveButton_Click reads it back from
                // ItemsSource, so the source must stay a DataTable.
                gcDots.ItemsSource = dsDot.Tables[0];
                foreach (System.Data.DataRow row in dsAADEDOTS.Tables[0].Rows)
                {
                    // long.Parse throws on an empty or non-numeric ID. That stops the rest of the
                    // load and goes to the catch block.
                    AADEDOTS.Add(new Model
                    {
                        ID = long.Parse(row["ID"].ToString()),
                        Description = row["DESCRIPTION"].ToString()
                    });
                }

                foreach (System.Data.DataRow row in dsAADECLASSES.Tables[0].Rows)
                {
                    AADECLASSES.Add(new Model
                    {
                        ID = long.Parse(row["ID"].ToString()),
                        Description = row["DESCRIPTION"].ToString()
                    });
                }

                // The combo's value is the numeric ID, while Description is the text the user
                // sees.
                cbAADEDOT.ItemsSource = AADEDOTS;
                cbAADEDOT.ValueMember = "ID";
                cbAADEDOT.DisplayMember = "Description";


                cbAADECLASS.ItemsSource = AADECLASSES;
                cbAADECLASS.ValueMember = "ID";
                cbAADECLASS.DisplayMember = "Description";

            }
            catch (Exception ex)
            {
                // ex?.ToString() shows the full exception text, including the stack trace.
                DXMessageBox.Show(ex?.ToString() ?? "", "Initialize MyDataSettings");
                Console.WriteLine(ex);
                SetError.NewError("Initialize MyDataSettings", ex, ex.Message);
            }
        }

        /// <summary>
        /// Row shape shared by both lookup lists: a numeric key plus the 'CODE - DESCRIPTION' text.
        /// </summary>
        public class Model
        {
            public long ID { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// The grid's table is copied because a DataTable can belong to only one DataSet, and the
        /// original still belongs to dsDot. A result of 1 counts as success and triggers a reload;
        /// any other value shows the failure message.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {

            try
            {

                System.Data.DataSet ds = new System.Data.DataSet();
                // If ItemsSource is not a DataTable, for example before Set has assigned it, dt is
                // null and Copy throws into the catch block.
                System.Data.DataTable dt = gcDots.ItemsSource as System.Data.DataTable;
                ds.Tables.Add(dt.Copy());

                int result = await request.SaveMyDataSettings(ds);
                if (result == 1)
                {
                    DXMessageBox.Show("Οι Ρυθμίσεις Αποθηκεύτηκαν", "Επιτυχία", MessageBoxButton.OK,
                        MessageBoxImage.Information);
                    Set();
                }
                else
                {
                    DXMessageBox.Show("Οι Ρυθμίσεις Δεν Αποθηκεύτηκαν", "Αποτυχία", MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message ?? "", "Set Printer");
                Console.WriteLine(ex);
                SetError.NewError("Save MydataSettings", ex, ex.Message);
            }

        }

        /// <summary>
        /// Re-runs the full load. Unsaved grid edits are lost because ItemsSource is replaced with
        /// a fresh table.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Sets IsPopupOpen on any left-button press over the editor, so one click opens the list.
        /// The null-conditional call ignores senders that are not a ComboBoxEdit.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (sender as DevExpress.Xpf.Editors.ComboBoxEdit)?.SetValue(DevExpress.Xpf.Editors.ComboBoxEdit.IsPopupOpenProperty,
                    true);
        }
    }
}
