/*
 * Provides a window for picking replacement items: it fills area and supplier filter combos from
 * the server, runs a filtered item search into a grid, and hands the selected rows back to the
 * owning ReplacementDetails. The constructor starts Set once the controls exist; Search can be run
 * by the button or by Enter in a text editor. Both methods share the request client, and Search
 * stores its result in dsItems. OK passes the grid selection to AddItems and then closes the
 * window.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWMS.Windows;

/// <summary>
/// Interaction logic for AddReplacementItems.xaml
/// </summary>
public partial class AddReplacementItems : ThemedWindow
{
    /// <summary>
    /// One REST client, created in the constructor and used by both Set and Search.
    /// </summary>
    private readonly RestRequests request;
    /// <summary>
    /// Holds the latest search result. A null value marks a failed load and triggers the error box.
    /// </summary>
    private DataSet dsItems;
    private readonly ReplacementDetails replacementDetails;

    public AddReplacementItems(ReplacementDetails replacementDetails)
    {
        this.replacementDetails = replacementDetails;
        request = new RestRequests();
        InitializeComponent();
        // Set is async void and is not awaited, so the window appears before the combos are
        // filled.
        Set();
    }

    /// <summary>
    /// Each combo is bound only when its query returns at least one row. Otherwise it stays empty,
    /// and any exception is only written to the console.
    /// </summary>
    public async void Set()
    {
        try
        {
            //Areas
            DataSet dsAreas = await request.FillMobileCombobox(
                "ID,Code+ ' - ' +Description as Description",
                "Area where active=1 order by code");

            if (dsAreas != null && dsAreas.Tables[0].Rows.Count > 0)
            {
                cbArea.ItemsSource = dsAreas.Tables[0].AsDataView();
                cbArea.DisplayMember = "Description";
                cbArea.ValueMember = "ID";
            }

            //Supplier
            DataSet dsSuppliers = await request.FillMobileCombobox(
                "Code,Code+ ' - ' +Name as Description",
                "MBSupplier where active=1 order by code");

            if (dsSuppliers != null && dsSuppliers.Tables[0].Rows.Count > 0)
            {
                cbSupplier.ItemsSource = dsSuppliers.Tables[0].AsDataView();
                cbSupplier.DisplayMember = "Description";
                cbSupplier.ValueMember = "Code";
            }

            // Sets the default balance range to 0 through 0.
            teBalanceFrom.Text = "0";
            teBalanceTo.Text = "0";
        }
        catch(Exception ex)
        {
            Console.WriteLine(ex);
        }
    }

    public async void Search()
    {
        try
        {
            using (WaitCursor wait = new WaitCursor())
            {
                dsItems = new DataSet();

                // Decimal points become commas in the balance bounds, so "2.5" is sent as "2,5". A
                // combo with no selection sends an empty string.
                dsItems = await request.SearchReplacementItems(teCode.Text, teDescr.Text,
                    teBalanceFrom.Text.Replace('.', ','), teBalanceTo.Text.Replace('.', ','),
                    cbSupplier.EditValue == null ? "" : cbSupplier.EditValue.ToString(),
                    cbArea.EditValue == null ? "" : cbArea.EditValue.ToString()
                );

                if (dsItems != null)
                {
                    gcItems.ItemsSource = dsItems.Tables[0];

                    // Hides every column whose caption contains "ID", for example "ItemID" as well
                    // as "ID".
                    for (int i = 0; i < gcItems.Columns.Count; i++)
                    {
                        if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                    }

                    grvRows.BestFitColumns();
                }

            }

            // Checked after the wait cursor is disposed, so the error box shows with the normal
            // cursor.
            if (dsItems == null)
            {
                MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        catch (Exception ex)
        {
            SetError.NewError("InitializeAddReplacementItems", ex?.ToString() ?? "", ex.Message);
            DXMessageBox.Show(ex.Message, "Σφάλμα!", 
                MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    private void searchClick(object sender, RoutedEventArgs e)
    {
        Search();
    }

    /// <summary>
    /// The balance bounds keep their values, and the search is not rerun.
    /// </summary>
    private void ClearFilterClick(object sender, RoutedEventArgs e)
    {
        teCode.Text = "";
        teDescr.Text = "";
        cbSupplier.SelectedIndex = -1;
        cbArea.SelectedIndex = -1;
    }

    private void CancelClick(object sender, RoutedEventArgs e)
    {
        Close();
    }

    private void OKClick(object sender, RoutedEventArgs e)
    {
        ObservableCollection<DataRowView> itemList = new ObservableCollection<DataRowView>();
        foreach (DataRowView r in gcItems.SelectedItems)
        {
            itemList.Add(r);
        }

        // With no selection the window stays open, so the user can pick an item and press OK
        // again.
        if (itemList.Count == 0)
        {
            DXMessageBox.Show("Παρακαλώ επιλέξτε Είδος!", 
                "Σφάλμα!",
                MessageBoxButton.OK, MessageBoxImage.Error);
            return;
        }

        replacementDetails.AddItems(itemList);
        Close();
    }

    private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            Search();
        }
    }

    /// <summary>
    /// Opens the dropdown on any left click, not just a click on the arrow.
    /// </summary>
    private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (sender is DevExpress.Xpf.Editors.ComboBoxEdit edit) edit.IsPopupOpen = true;
    }
}
