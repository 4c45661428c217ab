/*
 * Filter dialog for an Invoices window. Set loads the active wdot rows and the warehouses into
 * multi-select combo boxes, and two of the boxes share one warehouse table. Either the search
 * button or Enter in a text field turns each box's selected IDs into a comma-separated string.
 * That string goes to the parent's Search along with the text fields, the parent's current view
 * and the parent's user name, and then the dialog closes.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using AlnoRexWMS.Views;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Data;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for InvoicesFilter.xaml
    /// </summary>
    public partial class InvoicesFilter : ThemedWindow
    {
        /// <summary>
        /// Invoices window that receives the filter; its cbViews and its own parentWindow's
        /// currentUser are read when searching.
        /// </summary>
        Invoices parentWindow;
        RestRequests request;
        /// <summary>
        /// Datasets whose first tables feed the combo boxes; the loaded rows stay in these fields.
        /// </summary>
        DataSet dsDots, dsWars;

        public InvoicesFilter(Invoices parentWindow)
        {
            request = new RestRequests();
            this.parentWindow = parentWindow;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        public async void Set()
        {
            try
            {
                // Wait cursor is held across both server loads and released when the block ends,
                // even on an exception.
                using (new WaitCursor())
                {
                    // DESCRIPTION is produced by the query itself as CODE, " - ", NOTES, for
                    // example "W1 - Main".
                    dsDots = await request.FillMobileCombobox("ID,CODE + ' - ' + NOTES AS DESCRIPTION", "wdot where active=1");
                    cbDots.ItemsSource = dsDots.Tables[0];
                    cbDots.ValueMember = "ID";
                    cbDots.DisplayMember = "DESCRIPTION";
                    dsWars = await request.FillMobileCombobox("ID,CODE + ' - ' + NOTES AS DESCRIPTION", "war where active=1 order by code");
                    cbWars.ItemsSource = dsWars.Tables[0];
                    cbWars.ValueMember = "ID";
                    cbWars.DisplayMember = "DESCRIPTION";
                    // cbWars and cbWars2 list the same rows, but their selections are sent
                    // separately, as warid and war2id.
                    cbWars2.ItemsSource = dsWars.Tables[0];
                    cbWars2.ValueMember = "ID";
                    cbWars2.DisplayMember = "DESCRIPTION";
                }
            }
            catch (Exception ex)
            {
                // Error is logged with a context name and the full exception text before the
                // message is shown.
                SetError.NewError("InitializeFilters", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            string dSql = "";

            // Column 0 of each selected row (ID) is appended with a trailing comma, which is then
            // removed: IDs 3 and 7 give "3,7", and no selection gives "".
            foreach (DataRowView row in cbDots.SelectedItems)
            {
                dSql += row[0].ToString() + ",";
            }
            if (!string.IsNullOrEmpty(dSql))
                dSql = dSql.Remove(dSql.Length - 1);

            string warid="";

            foreach (DataRowView row in cbWars.SelectedItems)
            {
                warid += row[0].ToString() + ",";
            }
            if (!string.IsNullOrEmpty(warid))
                warid = warid.Remove(warid.Length - 1);

            string war2id = "";

            foreach (DataRowView row in cbWars2.SelectedItems)
            {
                war2id += row[0].ToString() + ",";
            }
            if (!string.IsNullOrEmpty(war2id))
                war2id = war2id.Remove(war2id.Length - 1);


            // Empty strings fill the unused argument slots in a fixed order; the view argument is
            // "" when the parent has no view chosen.
            parentWindow.Search(dSql, teCusName.Text, teCusCode.Text, "", teSupName.Text, teSupCode.Text, "", teDateFrom.Text, teDateTo.Text, warid, war2id, "", "",parentWindow.cbViews.EditValue == null ? "" : parentWindow.cbViews.EditValue.ToString(),parentWindow.parentWindow.currentUser.Username);
          
            Close();
           
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit edit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (edit != null) edit.IsPopupOpen = true;
        }

        /// <summary>
        /// Enter repeats the exact steps of BtnSearch_Click, so any change to the Search arguments
        /// must be made in both places; other keys are ignored.
        /// </summary>
        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {

                string dSql = "";

                foreach (DataRowView row in cbDots.SelectedItems)
                {
                    dSql += row[0].ToString() + ",";
                }
                if (!string.IsNullOrEmpty(dSql))
                    dSql = dSql.Remove(dSql.Length - 1);

                string warid = "";

                foreach (DataRowView row in cbWars.SelectedItems)
                {
                    warid += row[0].ToString() + ",";
                }
                if (!string.IsNullOrEmpty(warid))
                    warid = warid.Remove(warid.Length - 1);


                string war2id = "";

                foreach (DataRowView row in cbWars2.SelectedItems)
                {
                    war2id += row[0].ToString() + ",";
                }
                if (!string.IsNullOrEmpty(war2id))
                    war2id = war2id.Remove(war2id.Length - 1);

                // Same argument order as the button handler.
                parentWindow.Search(dSql, teCusName.Text, teCusCode.Text, "", teSupName.Text, teSupCode.Text, "", teDateFrom.Text, teDateTo.Text, warid, war2id, "", "", parentWindow.cbViews.EditValue == null ? "" : parentWindow.cbViews.EditValue.ToString(), parentWindow.parentWindow.currentUser.Username);

                Close();
            }
        }
    }
}
