/*
 * Creates a department from a code, a description and an active warehouse chosen in a combo box.
 * Set loads the warehouses into cbWar, each with its ID and a code-dash-notes text. The save
 * handler validates the three inputs, packs them into a one-row DataSet and sends it with
 * SaveDepartment. On a positive result it asks the departments browser that opened this window to
 * open the new department, then closes.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;

namespace AlnoRexWorkflows.Windows
{
    public partial class CreateDepartment : ThemedWindow
    {
        private RestRequests request;
        private ObservableCollection<Model> WARS { get; set; }
        /// <summary>
        /// The browser that opened this window; it receives the new department's ID after a
        /// successful save.
        /// </summary>
        Views.DepartmentsBrowser departmentsBrowser;
        public CreateDepartment(Views.DepartmentsBrowser departmentsBrowser)
        {
            InitializeComponent();
            this.departmentsBrowser = departmentsBrowser;
            // Lets XAML bindings resolve against this window's own properties.
            DataContext = this;
            request = new RestRequests();
            Set();

        }
        #region Methods
        public async void Set()
        {
            try
            {
                WARS = new ObservableCollection<Model>();
                DataSet dsWar = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "WAR where active=1 order by Code");
                // Assumes the first table exists; a null result raises an exception that the catch
                // turns into a message box.
                foreach (DataRow row in dsWar.Tables[0].Rows)
                {
                    WARS.Add(new Model
                    {
                        ID = row["ID"].ToString().ToUpper(),
                        Description = row["Description"].ToString(),
                    }); ;
                }
                cbWar.ItemsSource = WARS;
                cbWar.DisplayMember = "Description";
                cbWar.ValueMember = "ID";
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        #endregion
        #region Events
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            int result = 0;
            // The wait-cursor scope spans the awaited save and every message box, and ends only
            // when the handler's work is done.
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("DESCRIPTION");
                    dt.Columns.Add("WARID");

                    DataRow dtr = dt.NewRow();
                    if (string.IsNullOrEmpty(teCode.Text))
                    {
                        message += "Δηλώστε Κωδικό!" + Environment.NewLine;
                    }
                    if (string.IsNullOrEmpty(teDescr.Text))
                    {
                        message += "Δηλώστε Περιγραφή!" + Environment.NewLine;
                    }
                    // The warehouse passes validation if either an item is selected or the edit
                    // value is non-empty.
                    if (cbWar.SelectedIndex == -1 && string.IsNullOrEmpty(cbWar.EditValue?.ToString()))
                    {
                        message += "Δηλώστε Αποθήκη!" + Environment.NewLine;
                    }
                    // The row carries an empty ID and nulls for blank fields. It is built even
                    // when validation fails, but it is sent only if no message has accumulated.
                    dtr["ID"] = "";
                    dtr["CODE"] = string.IsNullOrEmpty(teCode.Text) ? null : teCode.Text;
                    dtr["DESCRIPTION"] = string.IsNullOrEmpty(teDescr.Text) ? null : teDescr.Text;
                    dtr["WARID"] = string.IsNullOrEmpty(cbWar.EditValue?.ToString()) ? null : cbWar.EditValue.ToString();

                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);

                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SaveDepartment(ds);
                        // A positive result is taken as the new department's ID, so 42 opens
                        // department "42" in the browser; zero or less shows a failure.
                        if (result > 0)
                        {
                            DXMessageBox.Show("Το τμήμα δημιουργήθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            departmentsBrowser.OpenDepartment(result.ToString());
                            this.Close();

                        }
                        else
                            DXMessageBox.Show("Το τμήμα δεν δημιουργήθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
        }
        #endregion
    }
}
