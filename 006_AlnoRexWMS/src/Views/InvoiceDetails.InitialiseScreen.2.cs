/*
 * Event handlers and screen setup for the invoice details user control, one part of the partial
 * InvoiceDetails class. Clicks on print and export items open modal preview or print windows, and
 * failures are logged through Functions.SetError and shown in a DXMessageBox. Changing the
 * document-type combo calls InitialiseScreen, which shows or hides header controls, grid columns
 * and buttons from the selected InvoiceType and from the loaded invoice's Status and isNew flag.
 * Grid editor events lock some cells of rows that already hold data. A row double-click opens the
 * chosen related document in a tab of parentWindow, or focuses its tab if one is already open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Services;
using RenvoRa_SQL_Connector;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Windows;
using System.Windows.Threading;
using ConsumeRest;
using AlnoRexWMS.Views.BarCodeClasses;
using static AlnoRexWMS.Entities.MyVatInfo;
using DevExpress.XtraPrinting.Export;
using DevExpress.CodeParser;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Opens a modal PrintWindow for the current document, passing the fixed string "Invoices"
        /// and this control's ID, and waits until it closes.
        /// </summary>
        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                PrintWindow window = new PrintWindow("Invoices", ID);
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                // Logs the full exception text and the short message under the tag "PrintError",
                // then shows the message in a modal error box.
                Functions.SetError.NewError("PrintError", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Opens the combo box's popup on the first left click anywhere on the editor instead of
        /// only on its button; the sender is checked with as so that other sources are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var editor = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (editor != null)
                editor.IsPopupOpen = true;
        }

        /// <summary>
        /// Shows the DevExpress print preview for grvRows, owned by parentWindow; the preview's own
        /// buttons handle printing and export.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Same pattern as Export_ItemClick, but for grvWDodTo; this handler and the next three all
        /// log errors under the tag "ExportButton_Click".
        /// </summary>
        private void Export_ItemClick2(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvWDodTo.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Print preview for grvRowsDetails.
        /// </summary>
        private void Export_ItemClick3(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRowsDetails.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Print preview for grvWDodFrom.
        /// </summary>
        private void Export_ItemClick4(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvWDodFrom.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Print preview for grvRowsDetails2.
        /// </summary>
        private void Export_ItemClick5(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRowsDetails2.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Any change of document type rebuilds the screen layout to match it.
        /// </summary>
        private void CbDot_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            InitialiseScreen();
        }
        
        /// <summary>
        /// Sets visibility, enablement and row highlighting from cbDot.SelectedItem; it can run
        /// many times, so each pass first resets the shared columns and buttons and then enables
        /// only what the current type needs.
        /// </summary>
        public void InitialiseScreen()
        {
            try
            {
                // When the selection is not an InvoiceType, as gives null and the next branch
                // treats it as no type chosen.
                InvoiceType validation = cbDot.SelectedItem as InvoiceType;
                // With no type, every party, site, salesman, warehouse, shipping and payment
                // control is hidden and the party texts and site lists are cleared; the early
                // return leaves the grid columns and buttons below as they were.
                if (validation == null)
                {
                    lbSup.Visibility = Visibility.Collapsed;
                    liTeSup.Visibility = Visibility.Collapsed;
                    liTeCus.Visibility = Visibility.Collapsed;
                    lbCus.Visibility = Visibility.Collapsed;
                    btSearchCusSup.Visibility = Visibility.Collapsed;
                    lbSite.Visibility = Visibility.Collapsed;
                    licbCusSites.Visibility = Visibility.Collapsed;
                    licbSupSites.Visibility = Visibility.Collapsed;
                    lbSlm.Visibility = Visibility.Collapsed;
                    licbSlm.Visibility = Visibility.Collapsed;
                    lbWar2.Visibility = Visibility.Collapsed;
                    licbWar2.Visibility = Visibility.Collapsed;
                    lbDep2.Visibility = Visibility.Collapsed;
                    licbDep2.Visibility = Visibility.Collapsed;
                    lbShip.Visibility = Visibility.Collapsed;
                    licbShip.Visibility = Visibility.Collapsed;
                    lbPay.Visibility = Visibility.Collapsed;
                    licbPay.Visibility = Visibility.Collapsed;
                    teCus.Text = "";
                    teSup.Text = "";
                    cbSupSites.ItemsSource = null;
                    cbCusSites.ItemsSource = null;
                    return;
                }
                else
                {
                    // Type "0" shows the Cus text field and the CusSites combo and clears any Sup
                    // value, so a leftover supplier and its sites are not kept.
                    if (validation.Type == "0")
                    {
                        lbSup.Visibility = Visibility.Collapsed;
                        liTeSup.Visibility = Visibility.Collapsed;
                        liTeCus.Visibility = Visibility.Visible;
                        lbCus.Visibility = Visibility.Visible;
                        btSearchCusSup.Visibility = Visibility.Visible;
                        lbSite.Visibility = Visibility.Visible;
                        licbCusSites.Visibility = Visibility.Visible;
                        licbSupSites.Visibility = Visibility.Collapsed;
                        lbSlm.Visibility = Visibility.Visible;
                        licbSlm.Visibility = Visibility.Visible;
                        lbWar2.Visibility = Visibility.Collapsed;
                        licbWar2.Visibility = Visibility.Collapsed;
                        lbDep2.Visibility = Visibility.Collapsed;
                        licbDep2.Visibility = Visibility.Collapsed;
                        lbShip.Visibility = Visibility.Visible;
                        licbShip.Visibility = Visibility.Visible;
                        lbPay.Visibility = Visibility.Visible;
                        licbPay.Visibility = Visibility.Visible;
                        teSup.Text = "";
                        cbSupSites.ItemsSource = null;
                    }
                    else if (validation.Type == "4")
                    {
                        // Type "4" is the reverse of "0": it shows the Sup text field and the
                        // SupSites combo, hides shipping, and clears the Cus value and sites.
                        lbSup.Visibility = Visibility.Visible;
                        liTeSup.Visibility = Visibility.Visible;
                        liTeCus.Visibility = Visibility.Collapsed;
                        lbCus.Visibility = Visibility.Collapsed;
                        btSearchCusSup.Visibility = Visibility.Visible;
                        lbSite.Visibility = Visibility.Visible;
                        licbSupSites.Visibility = Visibility.Visible;
                        licbCusSites.Visibility = Visibility.Collapsed;
                        lbSlm.Visibility = Visibility.Visible;
                        licbSlm.Visibility = Visibility.Visible;
                        lbWar2.Visibility = Visibility.Collapsed;
                        licbWar2.Visibility = Visibility.Collapsed;
                        lbDep2.Visibility = Visibility.Collapsed;
                        licbDep2.Visibility = Visibility.Collapsed;
                        lbShip.Visibility = Visibility.Collapsed;
                        licbShip.Visibility = Visibility.Collapsed;
                        lbPay.Visibility = Visibility.Visible;
                        licbPay.Visibility = Visibility.Visible;
                        teCus.Text = "";
                        cbCusSites.ItemsSource = null;
                    }
                    else if (validation.Type == "2")
                    {
                        // Type "2" hides every party and site control and clears both parties, but
                        // shows the second warehouse and department pickers; any other Type value
                        // leaves the header controls as the previous call set them.
                        lbSup.Visibility = Visibility.Collapsed;
                        liTeSup.Visibility = Visibility.Collapsed;
                        liTeCus.Visibility = Visibility.Collapsed;
                        lbCus.Visibility = Visibility.Collapsed;
                        btSearchCusSup.Visibility = Visibility.Collapsed;
                        lbSite.Visibility = Visibility.Collapsed;
                        licbCusSites.Visibility = Visibility.Collapsed;
                        licbSupSites.Visibility = Visibility.Collapsed;
                        lbSlm.Visibility = Visibility.Visible;
                        licbSlm.Visibility = Visibility.Visible;
                        lbWar2.Visibility = Visibility.Visible;
                        licbWar2.Visibility = Visibility.Visible;
                        lbDep2.Visibility = Visibility.Visible;
                        licbDep2.Visibility = Visibility.Visible;
                        lbShip.Visibility = Visibility.Collapsed;
                        licbShip.Visibility = Visibility.Collapsed;
                        lbPay.Visibility = Visibility.Collapsed;
                        licbPay.Visibility = Visibility.Collapsed;
                        teCus.Text = "";
                        teSup.Text = "";
                        cbSupSites.ItemsSource = null;
                        cbCusSites.ItemsSource = null;
                    }
                }
                //Vevaioy oti krybontai opoiesdipote sthles kai oti delinontai opoiesdipote alles
                gcItems.Columns["PQuantity"].Visible = false;
                // These four columns and the two buttons are hidden or disabled before the
                // WMSTypeCode checks, so switching from one type to another never leaves them
                // showing from the earlier type.
                gcItems.Columns["PQuantityB"].Visible = false;
                gcItems.Columns["myShelf.ID"].Visible = false;
                gcItems.Columns["myShelf2.ID"].Visible = false;

                btnTransformation.IsEnabled = false;
                btnMerge.IsEnabled = false;

                // QuantityB follows the showQuantityB field whatever the type; PQuantityB follows
                // it too, but only inside the "01", "06" and "07" branch.
                gcItems.Columns["QuantityB"].Visible = showQuantityB;

                // Codes "01", "06" and "07" show planned quantities, enable produced lines and
                // transformation, and hide the column named "Ποιοτικά Χαρακτηριστικά" along with
                // the quality check button.
                if (validation.WMSTypeCode == "01" || validation.WMSTypeCode == "06" || validation.WMSTypeCode == "07")
                {
                    gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].Visible = false;
                    bbQualityCheck.IsEnabled = false;
                    bbProducedLines.IsEnabled = true;
                    gcItems.Columns["PQuantity"].Visible = true;
                    gcItems.Columns["PQuantityB"].Visible = showQuantityB;
                    btnTransformation.IsEnabled = true;
                    // Merge is enabled only when the invoice Status is "2"; otherwise it stays
                    // disabled from the reset above.
                    if(invoice.Status == "2")
                        btnMerge.IsEnabled = true;
                    // For an invoice that is saved and has a Status other than "0", whole rows
                    // with a non-zero Difference are highlighted; for example Difference 3 or -1
                    // turns the row red and 0 leaves it plain. Each call that reaches this point
                    // adds one more condition to grvRows.FormatConditions.
                    if(invoice.Status != "0" && !invoice.isNew)
                    {
                        DevExpress.Xpf.Grid.FormatCondition cd = new DevExpress.Xpf.Grid.FormatCondition();
                        cd.ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.NotEqual;
                        cd.ApplyToRow = true;
                        cd.Value1 = 0;
                        cd.FieldName = "Difference";
                        cd.PredefinedFormatName = "LightRedFillWithDarkRedText";
                        grvRows.FormatConditions.Add(cd);
                    }
                }
                else if (validation.WMSTypeCode == "02" || validation.WMSTypeCode == "03" || validation.WMSTypeCode == "04" || validation.WMSTypeDescr == "Παραλαβή" || validation.WMSTypeCode == "08" || validation.WMSTypeCode == "09")
                {
                    // This branch matches on the codes listed or on the description text
                    // "Παραλαβή" alone, whatever the code; it shows the quality column and the
                    // first shelf column and enables the quality check.
                    gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].Visible = true;
                    bbQualityCheck.IsEnabled = true;
                    bbProducedLines.IsEnabled = false;
                    gcItems.Columns["myShelf.ID"].Visible = true;
                    // For saved invoices whose Status is not "0", rows whose ISREJECTED field
                    // equals true are filled red.
                    if (invoice.Status != "0" && !invoice.isNew)
                    {
                        DevExpress.Xpf.Grid.FormatCondition cd = new DevExpress.Xpf.Grid.FormatCondition();
                        cd.ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal;
                        cd.ApplyToRow = true;
                        cd.Value1 = true;
                        cd.FieldName = "ISREJECTED";
                        cd.PredefinedFormatName = "LightRedFillWithDarkRedText";
                        grvRows.FormatConditions.Add(cd);
                    }
                }
                else if (validation.WMSTypeCode == "05")
                {
                    // Code "05" shows both shelf columns and disables the quality check and
                    // produced lines. For a code that matches no branch, the quality column and
                    // these two buttons keep the state from the previous call.
                    gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].Visible = false;
                    bbQualityCheck.IsEnabled = false;
                    bbProducedLines.IsEnabled = false;
                    gcItems.Columns["myShelf.ID"].Visible = true;
                    gcItems.Columns["myShelf2.ID"].Visible = true;
                }

                //LOT KAI SN
                if (validation.isLotTracking && validation.WMSTypeCode != "01" && validation.WMSTypeCode != "06" && validation.WMSTypeCode != "07")
                {
                    // Lot and serial columns show only when the type tracks them and the code is
                    // not "01", "06" or "07"; for example a lot-tracked type with code "02" shows
                    // LotCode, while the same type with code "06" hides it.
                    gcItems.Columns["LotCode"].Visible = true;
                }
                else
                {
                    gcItems.Columns["LotCode"].Visible = false;
                }
                if (validation.isSNTracking && validation.WMSTypeCode != "01" && validation.WMSTypeCode != "06" && validation.WMSTypeCode != "07")
                {
                    gcItems.Columns["SNCode"].Visible = true;
                }
                else
                {
                    gcItems.Columns["SNCode"].Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the setup, such as a column name that the grid does not resolve,
                // is logged under "InitialiseScreen" and shown to the user. Visibility changes
                // made before the failure are kept.
                Functions.SetError.NewError("InitialiseScreen", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Opens DetailedLinesWindow modally for the focused grid row's ID. With no focused Item
        /// row, row is null and the exception reaches the catch and the error box.
        /// </summary>
        private void MenuItem_ShowProducedLines_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Item row = grvRows.Grid.GetRow(grvRows.FocusedRowHandle) as Item;
                DetailedLinesWindow window = new DetailedLinesWindow(row.ID, parentWindow);
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("MenuItem_ShowProducedLines_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Runs each time a grid cell editor opens and decides whether that editor may be edited,
        /// based on the focused column and row.
        /// </summary>
        private void GrvRows_ShownEditor(object sender, DevExpress.Xpf.Grid.EditorEventArgs e)
        {
            try
            {
                TableView view = (TableView)sender;
                var columnName = DevExpress.Xpf.Grid.DataControlBase.CurrentColumnProperty.Name;
                // Shelf combos are disabled once the row has a non-empty ID, so a shelf can be
                // picked only while the row's ID is null or empty.
                if (view.FocusedColumn.FieldName == "myShelf.ID" || view.FocusedColumn.FieldName == "myShelf2.ID")
                {
                    DevExpress.Xpf.Editors.ComboBoxEdit cmb = (DevExpress.Xpf.Editors.ComboBoxEdit)view.ActiveEditor;
                    Item itm = view.FocusedRow as Item;
                    if (!string.IsNullOrEmpty(itm.ID))
                    {
                        cmb.IsEnabled = false;
                    }
                    else
                    {
                        cmb.IsEnabled = true;
                    }
                }
                else if(view.FocusedColumn.FieldName == "Code" || view.FocusedColumn.FieldName == "Description")
                {
                    // Code and Description stay editable only while the row has no myItem; a null
                    // FocusedRow falls back to a fresh Item rather than failing.
                    DevExpress.Xpf.Editors.TextEdit edit = (DevExpress.Xpf.Editors.TextEdit)view.ActiveEditor;
                    Item itm = new Item();
                    if(view.FocusedRow != null)
                        itm = view.FocusedRow as Item;
                    if(itm.myItem != null)
                    {
                        edit.IsEnabled = false;
                    }
                    else
                    {
                        edit.IsEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only written to the console, with no message to the user, so a
                // failed cast leaves the editor in its default state.
                Console.WriteLine(ex);
            }
        }


        /// <summary>
        /// Marks the new-row event as handled unless the focused column is Code or Description, so
        /// that new rows begin only from those two columns.
        /// </summary>
        private void GrvRows_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            try
            {
                TableView view = (TableView)sender;
                var columnName = DevExpress.Xpf.Grid.DataControlBase.CurrentColumnProperty.Name;
                if(view.FocusedColumn.FieldName != "Code" && view.FocusedColumn.FieldName != "Description")
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // As in GrvRows_ShownEditor, failures are only written to the console.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Despite its name, this handler reads the selected row of gcWDocTo rather than grvRows,
        /// and uses that DataRowView's ID column as the document to open.
        /// </summary>
        private void grvRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                var item = gcWDocTo.SelectedItem as DataRowView;
                var wDodID = item.Row["ID"].ToString();
                // The tab is built before the duplicate search. If a tab with the same title is
                // found, the new InvoiceDetails is discarded and the existing tab is used instead.
                TabModel tab;
                // invoicesWindow is passed on only when this control has one, so the opened detail
                // keeps the same link back to the invoice list.
                if (invoicesWindow != null)
                {
                    tab = new TabModel("Παραστατικό:" + wDodID, DevExpress.Utils.DefaultBoolean.True, new InvoiceDetails("DOD_FROM_DOC", wDodID, parentWindow, "1", invoicesWindow), "1");
                }
                else
                {
                    tab = new TabModel("Παραστατικό:" + wDodID, DevExpress.Utils.DefaultBoolean.True, new InvoiceDetails("DOD_FROM_DOC", wDodID, parentWindow, "1"), "1");
                }
                bool exists = false;
                // Tabs are matched by title text alone, so the prefix plus ID acts as the key; two
                // documents with the same ID string share one tab.
                foreach (TabModel item2 in parentWindow.Tabs)
                {
                    if (item2.Title == "Παραστατικό:" + wDodID)
                    {
                        tab = item2;
                        exists = true;
                        break;
                    }
                }
                // An existing tab is only brought to the front, while a new one is added to
                // parentWindow.Tabs first and then selected.
                if (exists)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                }
                else
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                }
            }
            catch (Exception ex)
            {
                // A null selection or a missing ID column ends here, logged under
                // "OpenDetailsBrowser" and shown to the user.
                Functions.SetError.NewError("OpenDetailsBrowser", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

    }
}
