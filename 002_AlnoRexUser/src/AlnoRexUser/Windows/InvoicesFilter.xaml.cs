/*
 * Filter dialog for one of three owning views: it fills its dot and war pick lists from the
 * server, then sends the user's choices back to the owner's Search method and closes. The
 * constructor used decides which owner field is set and which inputs are hidden, and then starts
 * the asynchronous Set. Set picks the dot query from that owner, and both search triggers pick
 * which Search to call the same way. The owner fields are tested in a fixed order, so exactly one
 * of them is expected to be non-null.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexUser.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Windows
{
    /// <summary>
    /// Interaction logic for InvoicesFilter.xaml
    /// </summary>
    public partial class InvoicesFilter : ThemedWindow
    {
        /// <summary>
        /// Owner references: only the one passed to the constructor is assigned, and the others
        /// stay null for the life of the window.
        /// </summary>
        ComInvoices cominvoices;
        ComInvoicesPurchases comInvoicesPurchases;
        ItemInvoices itemInvoices;
        RestRequests request;
        /// <summary>
        /// The loaded data sets are kept in fields because their first tables stay bound as
        /// ItemsSource of the combos.
        /// </summary>
        DataSet dsDots, dsWars;

        /// <summary>
        /// Keeps the customer inputs and hides the supplier inputs and the second war list.
        /// </summary>
        public InvoicesFilter(ComInvoices cominvoices)
        {
            // The request helper must exist before Set runs, because Set uses it for both queries.
            request = new RestRequests();
            this.cominvoices = cominvoices;
            InitializeComponent();
            this.DataContext = this;

            lbSupCode.Visibility = Visibility.Collapsed;
            lbSupName.Visibility = Visibility.Collapsed;
            lbWar2.Visibility = Visibility.Collapsed;
            teSupCode.Visibility = Visibility.Collapsed;
            teSupName.Visibility = Visibility.Collapsed;
            cbWars2.Visibility = Visibility.Collapsed;
            Set();
        }

        /// <summary>
        /// Mirror of the first constructor: hides the customer inputs and the second war list, and
        /// keeps the supplier inputs.
        /// </summary>
        public InvoicesFilter(ComInvoicesPurchases comInvoicesPurchases)
        {
            request = new RestRequests();
            this.comInvoicesPurchases = comInvoicesPurchases;
            InitializeComponent();
            this.DataContext = this;

            lbCusName.Visibility = Visibility.Collapsed;
            lbCusCode.Visibility = Visibility.Collapsed;
            lbWar2.Visibility = Visibility.Collapsed;
            teCusCode.Visibility = Visibility.Collapsed;
            teCusName.Visibility = Visibility.Collapsed;
            cbWars2.Visibility = Visibility.Collapsed;
            Set();
        }

        /// <summary>
        /// Hides both customer and supplier inputs and keeps both war lists visible.
        /// </summary>
        public InvoicesFilter(ItemInvoices itemInvoices)
        {
            request = new RestRequests();
            this.itemInvoices = itemInvoices;
            InitializeComponent();
            this.DataContext = this;

            lbCusName.Visibility = Visibility.Collapsed;
            lbCusCode.Visibility = Visibility.Collapsed;
            lbSupCode.Visibility = Visibility.Collapsed;
            lbSupName.Visibility = Visibility.Collapsed;
            teCusCode.Visibility = Visibility.Collapsed;
            teCusName.Visibility = Visibility.Collapsed;
            teSupCode.Visibility = Visibility.Collapsed;
            teSupName.Visibility = Visibility.Collapsed;
            Set();
        }

        /// <summary>
        /// As async void, it returns to the constructor at the first await, so the window can show
        /// with empty combos until the server replies. Errors are caught here because no task
        /// exists for a caller to observe.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The wait cursor covers both requests, and disposal at the end of the using block
                // restores it even when a request throws.
                using (new WaitCursor())
                {
                    // The dot query differs only in its type condition: types 0 or 3, type 4, or
                    // type 2, depending on which owner is set.
                    if (cominvoices != null) dsDots = await request.FillMobileCombobox("ID,CODE + ' - ' + NOTES AS DESCRIPTION", "dot where active=1 and (type=0 or type=3)");
                    else if (comInvoicesPurchases != null) dsDots = await request.FillMobileCombobox("ID,CODE + ' - ' + NOTES AS DESCRIPTION", "dot where active=1 and type=4");
                    else if (itemInvoices != null) dsDots = await request.FillMobileCombobox("ID,CODE + ' - ' + NOTES AS DESCRIPTION", "dot where active=1 and type=2");


                    cbDots.ItemsSource = dsDots.Tables[0];
                    cbDots.ValueMember = "ID";
                    cbDots.DisplayMember = "DESCRIPTION";

                    // One war data set feeds both war combos, so both offer the same rows.
                    dsWars = await request.FillMobileCombobox("ID,CODE + ' - ' + NOTES AS DESCRIPTION", "war where active=1 order by code");
                    cbWars.ItemsSource = dsWars.Tables[0];
                    cbWars.ValueMember = "ID";
                    cbWars.DisplayMember = "DESCRIPTION";

                    cbWars2.ItemsSource = dsWars.Tables[0];
                    cbWars2.ValueMember = "ID";
                    cbWars2.DisplayMember = "DESCRIPTION";
                }
            }
            catch(Exception err)
            {
                // Logs the full exception text under a fixed tag, then shows only the message to
                // the user.
                SetError.NewError("InitializeFilters", err?.ToString() ?? "", err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            string dotCodes = "";
            // item[0] is the ID column, because both queries select ID first. For example, picking
            // IDs 3 and 7 builds "3,7,", and the trim below yields "3,7". With no selection the
            // string stays empty.
            foreach (DataRowView item in cbDots.SelectedItems)
            {
                dotCodes += item[0].ToString() + ",";
            }
            if (!string.IsNullOrEmpty(dotCodes)) dotCodes = dotCodes.Remove(dotCodes.Length - 1);

            string warsCodes = "";
            foreach (DataRowView item in cbWars.SelectedItems)
            {
                warsCodes += item[0].ToString() + ",";
            }
            if (!string.IsNullOrEmpty(warsCodes)) warsCodes = warsCodes.Remove(warsCodes.Length - 1);

            string wars2Codes = "";
            foreach (DataRowView item in cbWars2.SelectedItems)
            {
                wars2Codes += item[0].ToString() + ",";
            }
            if (!string.IsNullOrEmpty(wars2Codes)) wars2Codes = wars2Codes.Remove(wars2Codes.Length - 1);

            // Hidden text inputs are still read and passed. The owner's current view value becomes
            // an empty string when it is null, and the owner window's user name is passed last.
            if (cominvoices != null) cominvoices.Search(dotCodes, teCusName.Text, teCusCode.Text, teSupName.Text, teSupCode.Text, teDateFrom.Text, teDateTo.Text, warsCodes, wars2Codes, cominvoices.cbViews.EditValue == null ? "" : cominvoices.cbViews.EditValue.ToString(), cominvoices.parentWindow.currentUser.Username);
            else if (comInvoicesPurchases != null) comInvoicesPurchases.Search(dotCodes, teCusName.Text, teCusCode.Text, teSupName.Text, teSupCode.Text, teDateFrom.Text, teDateTo.Text, warsCodes, wars2Codes, comInvoicesPurchases.cbViews.EditValue == null ? "" : comInvoicesPurchases.cbViews.EditValue.ToString(), comInvoicesPurchases.parentWindow.currentUser.Username);
            else if (itemInvoices != null) itemInvoices.Search(dotCodes, teCusName.Text, teCusCode.Text, teSupName.Text, teSupCode.Text, teDateFrom.Text, teDateTo.Text, warsCodes, wars2Codes, itemInvoices.cbViews.EditValue == null ? "" : itemInvoices.cbViews.EditValue.ToString(), itemInvoices.parentWindow.currentUser.Username);
            // Closes only after the owner's Search call has returned.
            this.Close();
        }

        /// <summary>
        /// Opens the drop-down on any left press inside the combo, not just on its button. The
        /// event is not marked handled, so normal mouse handling still follows.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (item != null)
            {
                item.IsPopupOpen = true;
            }
        }

        /// <summary>
        /// Repeats the search button's logic when Return is pressed in a text input, so any change
        /// to the argument list has to be made in both handlers. Other keys pass through untouched.
        /// </summary>
        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                string dotCodes = "";
                foreach (DataRowView item in cbDots.SelectedItems)
                {
                    dotCodes += item[0].ToString() + ",";
                }
                if (!string.IsNullOrEmpty(dotCodes)) dotCodes = dotCodes.Remove(dotCodes.Length - 1);

                string warsCodes = "";
                foreach (DataRowView item in cbWars.SelectedItems)
                {
                    warsCodes += item[0].ToString() + ",";
                }
                if (!string.IsNullOrEmpty(warsCodes)) warsCodes = warsCodes.Remove(warsCodes.Length - 1);

                string wars2Codes = "";
                foreach (DataRowView item in cbWars2.SelectedItems)
                {
                    wars2Codes += item[0].ToString() + ",";
                }
                if (!string.IsNullOrEmpty(wars2Codes)) wars2Codes = wars2Codes.Remove(wars2Codes.Length - 1);

                if (cominvoices != null) cominvoices.Search(dotCodes, teCusName.Text, teCusCode.Text, teSupName.Text, teSupCode.Text, teDateFrom.Text, teDateTo.Text, warsCodes, wars2Codes, cominvoices.cbViews.EditValue == null ? "" : cominvoices.cbViews.EditValue.ToString(), cominvoices.parentWindow.currentUser.Username);
                else if (comInvoicesPurchases != null) comInvoicesPurchases.Search(dotCodes, teCusName.Text, teCusCode.Text, teSupName.Text, teSupCode.Text, teDateFrom.Text, teDateTo.Text, warsCodes, wars2Codes, comInvoicesPurchases.cbViews.EditValue == null ? "" : comInvoicesPurchases.cbViews.EditValue.ToString(), comInvoicesPurchases.parentWindow.currentUser.Username);
                else if (itemInvoices != null) itemInvoices.Search(dotCodes, teCusName.Text, teCusCode.Text, teSupName.Text, teSupCode.Text, teDateFrom.Text, teDateTo.Text, warsCodes, wars2Codes, itemInvoices.cbViews.EditValue == null ? "" : itemInvoices.cbViews.EditValue.ToString(), itemInvoices.parentWindow.currentUser.Username);
                // The window closes only on Return, after Search; other keys keep it open.
                this.Close();
            }
        }
    }
}
