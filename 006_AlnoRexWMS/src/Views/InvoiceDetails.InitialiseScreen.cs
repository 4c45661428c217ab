/*
 * Drives part of a document-details screen: four handlers open print previews of different grids,
 * a setup routine shows or hides party, site and other field controls and configures the item grid
 * for the selected document type, and further handlers control grid editing and open related
 * documents. Changing the selection in cbDot re-runs InitialiseScreen. That routine works in
 * stages: visibility by Type, then grid columns and buttons by WMSTypeCode, then overrides for
 * codes "06" and "10", then the lot and serial columns, and finally RefreshLayout. It reads the
 * shared fields invoice and showQuantityB. The double-click handler opens another InvoiceDetails
 * as a tab in parentWindow, reusing a tab that already has the same title.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using System.Windows.Markup;
using AlnoRexWMS.Functions;
using DevExpress.XtraPrinting;
using AlnoRexWMS.Windows;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Models;


namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Opens the print preview of grvWDodTo, owned by parentWindow. Any exception is logged
        /// through SetError.NewError and shown in a message box. The next three handlers follow the
        /// same pattern, each for a different grid view.
        /// </summary>
        private void Export_ItemClick2(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvWDodTo.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Same preview-and-report pattern, applied to grvRowsDetails.
        /// </summary>
        private void Export_ItemClick3(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRowsDetails.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Same preview-and-report pattern, applied to grvWDodFrom.
        /// </summary>
        private void Export_ItemClick4(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvWDodFrom.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Same preview-and-report pattern, applied to grvRowsDetails2.
        /// </summary>
        private void Export_ItemClick5(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRowsDetails2.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Re-runs the whole screen setup so that controls and grid columns follow the type just
        /// chosen in cbDot.
        /// </summary>
        private void CbDot_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            InitialiseScreen();
        }
        /// <summary>
        /// Later stages overwrite what earlier stages set. A control that no stage touches for the
        /// current type keeps the state left by the previous call, so the result can depend on
        /// which type was selected before.
        /// </summary>
        public void InitialiseScreen()
        {
            try
            {
                // The `as` cast yields null both when nothing is selected and when the item is not
                // an InvoiceType, so both cases take the hide-all branch below.
                InvoiceType selectedType = cbDot.SelectedItem as InvoiceType;

                // Hides every party, site and related control and clears the party texts and site
                // lists. The early return skips the grid setup, so columns, buttons and lbUser
                // state stay as the last successful call left them.
                if (selectedType == null)
                {
                    lbSup.Visibility = Visibility.Hidden;
                    liTeSup.Visibility = Visibility.Hidden;
                    liTeCus.Visibility = Visibility.Hidden;
                    lbCus.Visibility = Visibility.Hidden;
                    btSearchCus.Visibility = Visibility.Hidden;
                    btSearchSup.Visibility = Visibility.Hidden;
                    lbSite.Visibility = Visibility.Hidden;
                    lbSupSite.Visibility = Visibility.Hidden;
                    licbCusSites.Visibility = Visibility.Hidden;
                    licbSupSites.Visibility = Visibility.Hidden;
                    lbSlm.Visibility = Visibility.Hidden;
                    lbUser.Visibility = Visibility.Hidden;
                    licbUser.Visibility = Visibility.Hidden;
                    licbSlm.Visibility = Visibility.Hidden;
                    lbWar2.Visibility = Visibility.Hidden;
                    licbWar2.Visibility = Visibility.Hidden;
                    lbDep2.Visibility = Visibility.Hidden;
                    licbDep2.Visibility = Visibility.Hidden;
                    lbShip.Visibility = Visibility.Hidden;
                    licbShip.Visibility = Visibility.Hidden;
                    lbPay.Visibility = Visibility.Hidden;
                    licbPay.Visibility = Visibility.Hidden;
                    // Clears the texts and site item sources so that a party or site chosen under
                    // an earlier type does not remain attached to the form.
                    teCus.Text = "";
                    teSup.Text = "";
                    cbSupSites.ItemsSource = null;
                    cbCusSites.ItemsSource = null;
                    return;
                }
                // Type "0" shows the customer-side controls and hides the supplier side. It clears
                // the supplier text and site list so that no supplier value is left behind. lbUser
                // and licbUser are not set here; the WMSTypeCode stage sets them.
                if (selectedType.Type == "0")
                {
                    lbSup.Visibility = Visibility.Hidden;
                    liTeSup.Visibility = Visibility.Hidden;
                    liTeCus.Visibility = Visibility.Visible;
                    lbCus.Visibility = Visibility.Visible;
                    btSearchCus.Visibility = Visibility.Visible;
                    btSearchSup.Visibility = Visibility.Hidden;
                    lbSite.Visibility = Visibility.Visible;
                    lbSupSite.Visibility = Visibility.Hidden;
                    licbCusSites.Visibility = Visibility.Visible;
                    licbSupSites.Visibility = Visibility.Hidden;

                    lbSlm.Visibility = Visibility.Visible;
                    licbSlm.Visibility = Visibility.Visible;
                    lbWar2.Visibility = Visibility.Hidden;
                    licbWar2.Visibility = Visibility.Hidden;
                    lbDep2.Visibility = Visibility.Hidden;
                    licbDep2.Visibility = Visibility.Hidden;
                    lbShip.Visibility = Visibility.Visible;
                    licbShip.Visibility = Visibility.Visible;
                    lbPay.Visibility = Visibility.Visible;
                    licbPay.Visibility = Visibility.Visible;

                    teSup.Text = "";
                    cbSupSites.ItemsSource = null;

                }
                else if (selectedType.Type == "4")
                {
                    // Type "4" mirrors the "0" branch for the supplier side. lbSite is made
                    // visible together with lbSupSite, and the customer text and site list are
                    // cleared.
                    lbSup.Visibility = Visibility.Visible;
                    liTeSup.Visibility = Visibility.Visible;
                    liTeCus.Visibility = Visibility.Hidden;
                    lbCus.Visibility = Visibility.Hidden;
                    btSearchCus.Visibility = Visibility.Hidden;
                    btSearchSup.Visibility = Visibility.Visible;
                    lbSite.Visibility = Visibility.Visible;
                    lbSupSite.Visibility = Visibility.Visible;
                    licbSupSites.Visibility = Visibility.Visible;
                    licbCusSites.Visibility = Visibility.Hidden;

                    lbSlm.Visibility = Visibility.Visible;
                    licbSlm.Visibility = Visibility.Visible;
                    lbWar2.Visibility = Visibility.Hidden;
                    licbWar2.Visibility = Visibility.Hidden;
                    lbDep2.Visibility = Visibility.Hidden;
                    licbDep2.Visibility = Visibility.Hidden;
                    lbShip.Visibility = Visibility.Hidden;
                    licbShip.Visibility = Visibility.Hidden;
                    lbPay.Visibility = Visibility.Visible;
                    licbPay.Visibility = Visibility.Visible;

                    teCus.Text = "";
                    cbCusSites.ItemsSource = null;

                }
                else if (selectedType.Type == "2")
                {
                    // Type "2" hides every party and site control and clears both parties. It
                    // shows the lbWar2/licbWar2 and lbDep2/licbDep2 pairs instead. A Type matching
                    // none of the three branches leaves all of these controls as they were and
                    // continues to the grid setup.
                    lbSup.Visibility = Visibility.Hidden;
                    liTeSup.Visibility = Visibility.Hidden;
                    liTeCus.Visibility = Visibility.Hidden;
                    lbCus.Visibility = Visibility.Hidden;
                    btSearchCus.Visibility = Visibility.Hidden;
                    btSearchSup.Visibility = Visibility.Hidden;
                    lbSite.Visibility = Visibility.Hidden;
                    lbSupSite.Visibility = Visibility.Hidden;
                    licbCusSites.Visibility = Visibility.Hidden;
                    licbSupSites.Visibility = Visibility.Hidden;

                    lbSlm.Visibility = Visibility.Visible;
                    licbSlm.Visibility = Visibility.Visible;
                    lbWar2.Visibility = Visibility.Visible;
                    licbWar2.Visibility = Visibility.Visible;
                    lbDep2.Visibility = Visibility.Visible;
                    licbDep2.Visibility = Visibility.Visible;
                    lbShip.Visibility = Visibility.Hidden;
                    licbShip.Visibility = Visibility.Hidden;
                    lbPay.Visibility = Visibility.Hidden;
                    licbPay.Visibility = Visibility.Hidden;

                    teCus.Text = "";
                    teSup.Text = "";
                    cbSupSites.ItemsSource = null;
                    cbCusSites.ItemsSource = null;

                }
                // Resets the grid to a fixed baseline on every call: sorting is cleared, all
                // columns are shown, and the four columns that only some WMS codes need are
                // hidden. The transformation and merge buttons start disabled, and the code
                // branches below turn on only what their type needs.
                gcItems.ClearSorting();

                foreach (GridColumn col in gcItems.Columns)
                {
                    col.Visible = true;
                }
                gcItems.Columns["PQuantity"].Visible = false;
                gcItems.Columns["PQuantityB"].Visible = false;
                gcItems.Columns["myShelf.ID"].Visible = false;
                gcItems.Columns["myShelf2.ID"].Visible = false;

                btnTransformation.IsEnabled = false;
                btnMerge.IsEnabled = false;

                // QuantityB follows the showQuantityB field for every type that gets this far.
                gcItems.Columns["QuantityB"].Visible = showQuantityB;
                // Codes "01", "06" and "07" hide the column named "Ποιοτικά Χαρακτηριστικά" and
                // show PQuantity. PQuantityB follows showQuantityB. Produced lines and
                // transformation are enabled, but merge is enabled only when invoice.Status is
                // "2".
                if (selectedType.WMSTypeCode == "01" || selectedType.WMSTypeCode == "06" || selectedType.WMSTypeCode == "07")
                {
                    lbUser.Visibility = Visibility.Visible;
                    licbUser.Visibility = Visibility.Visible;
                    gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].Visible = false;
                    bbQualityCheck.IsEnabled = false;
                    bbProducedLines.IsEnabled = true;
                    gcItems.Columns["PQuantity"].Visible = true;
                    gcItems.Columns["PQuantityB"].Visible = showQuantityB;
                    btnTransformation.IsEnabled = true;

                    if (invoice.Status == "2")
                        btnMerge.IsEnabled = true;

                    // Only for a saved invoice whose Status is not "0". The rule colours a whole
                    // row when Difference is not 0: a row with Difference 0 stays plain, one with
                    // -3 gets the red fill.
                    if (invoice.Status != "0" && !invoice.isNew)
                    {
                        FormatCondition formatCondition5 = new FormatCondition();
                        formatCondition5.ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.NotEqual;
                        formatCondition5.ApplyToRow = true;
                        formatCondition5.Value1 = 0;
                        formatCondition5.FieldName = "Difference";
                        formatCondition5.PredefinedFormatName = "LightRedFillWithDarkRedText";
                        FormatCondition rule = formatCondition5;
                        grvRows.FormatConditions.Add(rule);
                    }
                }
                else if (selectedType.WMSTypeCode == "02" ||
                    selectedType.WMSTypeCode == "03" ||
                    selectedType.WMSTypeCode == "04" ||
                    selectedType.WMSTypeDescr == "Παραλαβή" ||
                    selectedType.WMSTypeCode == "08" ||
                    selectedType.WMSTypeCode == "09")
                {
                    // Matched by any of these codes, or by WMSTypeDescr equal to "Παραλαβή"
                    // whatever the code. This branch shows the column named "Ποιοτικά
                    // Χαρακτηριστικά" and the myShelf.ID column, enables the quality check and
                    // disables produced lines.
                    lbUser.Visibility = Visibility.Hidden;
                    licbUser.Visibility = Visibility.Hidden;
                    gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].Visible = true;
                    bbQualityCheck.IsEnabled = true;
                    bbProducedLines.IsEnabled = false;
                    gcItems.Columns["myShelf.ID"].Visible = true;

                    // Under the same saved, non-"0" status condition, highlights whole rows whose
                    // ISREJECTED value equals true.
                    if (invoice.Status != "0" && !invoice.isNew)
                    {
                        FormatCondition formatCondition6 = new FormatCondition();
                        formatCondition6.ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal;
                        formatCondition6.ApplyToRow = true;
                        formatCondition6.Value1 = true;
                        formatCondition6.FieldName = "ISREJECTED";
                        formatCondition6.PredefinedFormatName = "LightRedFillWithDarkRedText";
                        FormatCondition rule = formatCondition6;
                        grvRows.FormatConditions.Add(rule);
                    }
                }
                else if (selectedType.WMSTypeCode == "05")
                {
                    // Code "05" shows both shelf columns and enables neither the quality check nor
                    // produced lines. A code matched by no branch here, such as "10", leaves
                    // lbUser, licbUser, the "Ποιοτικά Χαρακτηριστικά" column and both bar buttons
                    // as the previous call set them.
                    lbUser.Visibility = Visibility.Hidden;
                    licbUser.Visibility = Visibility.Hidden;
                    gcItems.Columns["Ποιοτικά Χαρακτηριστικά"].Visible = false;
                    bbQualityCheck.IsEnabled = false;
                    bbProducedLines.IsEnabled = false;
                    gcItems.Columns["myShelf.ID"].Visible = true;
                    gcItems.Columns["myShelf2.ID"].Visible = true;
                }
                // Runs after the Type stage, so for codes "06" and "10" it shows both the supplier
                // and customer controls even where the Type branch hid them. It does not restore
                // texts or site lists that the Type branch cleared.
                if (selectedType.WMSTypeCode == "06" || selectedType.WMSTypeCode == "10")
                {
                    lbSup.Visibility = Visibility.Visible;
                    lbSupSite.Visibility = Visibility.Visible;
                    liTeSup.Visibility = Visibility.Visible;
                    licbSupSites.Visibility = Visibility.Visible;
                    liTeCus.Visibility = Visibility.Visible;
                    lbCus.Visibility = Visibility.Visible;
                    licbCusSites.Visibility = Visibility.Visible;
                    btSearchCus.Visibility = Visibility.Visible;
                    btSearchSup.Visibility = Visibility.Visible;

                }
                // The lot column is shown only when the type tracks lots and its code is not "01",
                // "06" or "07". For example, isLotTracking true with code "02" shows it, and the
                // same flag with code "06" hides it.
                if (selectedType.isLotTracking && selectedType.WMSTypeCode != "01" && selectedType.WMSTypeCode != "06" && selectedType.WMSTypeCode != "07")
                {
                    gcItems.Columns["LotCode"].Visible = true;
                }
                else
                {
                    gcItems.Columns["LotCode"].Visible = false;
                }
                // Same rule as the lot column, driven by isSNTracking and applied to the SNCode
                // column.
                if (selectedType.isSNTracking && selectedType.WMSTypeCode != "01" && selectedType.WMSTypeCode != "06" && selectedType.WMSTypeCode != "07")
                {
                    gcItems.Columns["SNCode"].Visible = true;
                }
                else
                {
                    gcItems.Columns["SNCode"].Visible = false;
                }
                // Called last, after all visibility and column changes.
                RefreshLayout();
            }
            catch (Exception ex)
            {
                // An exception stops setup partway, so changes already applied stay in place. The
                // error is logged and shown.
                SetError.NewError("InitialiseScreen", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void MenuItem_ShowProducedLines_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The `as` cast yields null for a row that is not an Item, and then reading
                // myItem.ID throws. That exception is caught below and reported like any other.
                Entities.Item myItem = grvRows.Grid.GetRow(grvRows.FocusedRowHandle) as Item;
                DetailedLinesWindow myWnd = new DetailedLinesWindow(myItem.ID, parentWindow);
                // The window is modal, so this handler does not return until the dialog closes.
                myWnd.ShowDialog();

            }
            catch (Exception ex)
            {
                SetError.NewError("MenuItem_ShowProducedLines_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// When an editor opens in grvRows, this decides whether the user may change the value. The
        /// shelf and pallet combos lock once the row's Item has a non-empty ID. The Code and
        /// Description editors lock once the row has myItem set. The casts of ActiveEditor expect a
        /// ComboBoxEdit and a TextEdit respectively. Any exception here is only written to the
        /// console, and the editor keeps its current enabled state.
        /// </summary>
        private void GrvRows_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {

                TableView tv = (TableView)sender;
                string currentColumn = DataControlBase.CurrentColumnProperty.Name;

                if (
                    tv.FocusedColumn.FieldName == "myShelf.ID" ||
                    tv.FocusedColumn.FieldName == "myShelf2.ID" ||
                    tv.FocusedColumn.FieldName == "myShelf.PalletID" ||
                    tv.FocusedColumn.FieldName == "myShelf2.PalletID"
                    )
                {
                    ComboBoxEdit comboBoxEdit = (ComboBoxEdit)tv.ActiveEditor;
                    Item myItem = tv.FocusedRow as Item;
                    if (!string.IsNullOrEmpty(myItem.ID))
                    {
                        comboBoxEdit.IsEnabled = false;
                    }
                    else
                    {
                        comboBoxEdit.IsEnabled = true;
                    }
                }
                else if (tv.FocusedColumn.FieldName == "Code" || tv.FocusedColumn.FieldName == "Description")
                {
                    TextEdit textEdit = (TextEdit)tv.ActiveEditor;
                    // When FocusedRow is null, this fresh Item is tested instead, so its myItem
                    // decides the branch rather than a null row throwing.
                    Item myCurrentItem = new Item();
                    if (tv.FocusedRow != null)
                    {
                        myCurrentItem = tv.FocusedRow as Item;
                    }
                    if (myCurrentItem.myItem != null)
                    {
                        textEdit.IsEnabled = false;
                    }
                    else
                    {
                        textEdit.IsEnabled = true;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

        }

        /// <summary>
        /// Sets e.Handled when a new row starts while the focused column is neither Code nor
        /// Description. Errors are only written to the console.
        /// </summary>
        private void GrvRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {

                TableView tv = (TableView)sender;
                string currentColumn = DataControlBase.CurrentColumnProperty.Name;

                if (tv.FocusedColumn.FieldName != "Code" && tv.FocusedColumn.FieldName != "Description")
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {


                // Reads the selection of gcWDocTo rather than the row double-clicked in grvRows.
                // If nothing there is selected, or the item is not a DataRowView, the next line
                // throws and the catch below reports it.
                DataRowView row = gcWDocTo.SelectedItem as DataRowView;

                string myDocId = row.Row["ID"].ToString();

                // The new screen is built by reflection, so the constructor is chosen at run time
                // by the argument types. It gets invoicesWindow as an extra argument only when
                // that field is set. If no constructor matches, the exception reaches the catch
                // below.
                Type myType = typeof(InvoiceDetails);
                object myInstance;

                if (invoicesWindow == null)
                    myInstance = Activator.CreateInstance(myType, "DOD_FROM_DOC", myDocId, parentWindow, "1");
                else
                    myInstance = Activator.CreateInstance(myType, "DOD_FROM_DOC", myDocId, parentWindow, "1", invoicesWindow);

                // The title "Παραστατικό:" plus the ID is also the key for finding an existing
                // tab. For ID 1234 the title is "Παραστατικό:1234", so the title format and the
                // lookup below must stay the same.
                TabModel myDocTab = new TabModel("Παραστατικό:" + myDocId, DevExpress.Utils.DefaultBoolean.True, myInstance as UserControl, "1");

                bool wasnew = false;
                // Looks for a tab that already has this title. When one is found, wasnew is set
                // true and that tab replaces the newly built one, so the reflected instance is
                // dropped and the document never appears in two tabs.
                foreach (var tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Παραστατικό:" + myDocId)
                    {
                        myDocTab = tab;
                        wasnew = true;
                        break;
                    }
                }

                if (wasnew)
                {
                    parentWindow.tbcMain.SelectedItem = myDocTab;
                }
                else
                {
                    // No matching tab exists, so the new tab is added and then selected.
                    parentWindow.Tabs.Add(myDocTab);
                    parentWindow.tbcMain.SelectedItem = myDocTab;
                }



            }
            catch (Exception ex)
            {
                // Failures here are logged under the name "OpenDetailsBrowser" and shown to the
                // user.
                SetError.NewError("OpenDetailsBrowser", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
