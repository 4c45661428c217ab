/*
 * Builds and edits the line items of an invoice editor and keeps its totals and discounts in step.
 * AddItem and AddSet turn search results, set definitions or imported rows into Item objects with
 * default quantities and the current date and time. They append these to the shared lines
 * collection, then clear the grid focus, refresh gcItems and call TotalChanged. TotalChanged
 * recomputes invoice.TotalValue from every line. The discount key handlers and the grid row and
 * key events go through TotalChanged as well. The buttons remove a line, open an item tab, print
 * labels, or cancel or delete the whole invoice after a server-side check through request.
 */
using DevExpress.Xpf.Grid;
using LicenceTalleno;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Builds Item lines from rows in one of three ways. Mode 1 uses the first search-result
        /// row, read by its named columns, and replaces the focused line. Mode 2 looks up each
        /// row's code in the database and appends one line per row. Any other mode reads imported
        /// rows by position: column 0 is the code, column 1 the quantity and column 2, if present,
        /// a shelf code. The method is async void, so callers cannot await it and all errors are
        /// handled inside.
        /// </summary>
        public async void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {
            try
            {
                // Mode 1 reads only rows[0], so any further rows in the collection are ignored.
                if (mode == 1)
                {
                    var focusedRow = gcItems.GetFocusedRow();
                    Item focusedItem = focusedRow as Item;
                    // IndexOf gives -1 when nothing is focused or the focused row is not in lines,
                    // such as the grid's new-item row; the new line is then appended instead of
                    // replacing one.
                    int index = lines.IndexOf(focusedItem);
                    // Each column is read through ToString: an empty value becomes 0 or "", and
                    // boolean columns are false when empty, otherwise bool.Parse. Discount copies
                    // the invoice-wide percentage so TotalChanged applies it to this line, and
                    // Quantity starts at 1.
                    Item item = new Item
                    {
                        ID = null,
                        myItem = new MyItem
                        {
                            ID = (string.IsNullOrEmpty(rows[0]["ID"].ToString())) ? "" : rows[0]["ID"].ToString()
                        },
                        Balance = (string.IsNullOrEmpty(rows[0]["Υπόλοιπο"].ToString())) ? 0 : float.Parse(rows[0]["Υπόλοιπο"].ToString()),
                        Code = (string.IsNullOrEmpty(rows[0]["Κωδικός"].ToString())) ? "" : rows[0]["Κωδικός"].ToString(),
                        Description = (string.IsNullOrEmpty(rows[0]["Περιγραφή"].ToString())) ? "" : rows[0]["Περιγραφή"].ToString(),
                        Price = (string.IsNullOrEmpty(rows[0]["Τιμή"].ToString())) ? 0 : float.Parse(rows[0]["Τιμή"].ToString()),
                        Discount = float.Parse(invoice.DiscountPercentage.ToString()),
                        myShelf = new MyShelf(),
                        myShelf2 = new MyShelf(),
                        DiscountA = (string.IsNullOrEmpty(rows[0]["Έκπτωση Είδους"].ToString())) ? 0 : float.Parse(rows[0]["Έκπτωση Είδους"].ToString()),
                        Quantity = 1,
                        QuantityB = 0,
                        PQuantity = 0,
                        PQuantityB = 0,
                        PreviousQuantity = 0,
                        PreviousQuantityB = 0,
                        Company = "",
                        CompanyItem = "",
                        Active = (!string.IsNullOrEmpty(rows[0]["Ενεργός Κωδικός"].ToString()) && bool.Parse(rows[0]["Ενεργός Κωδικός"].ToString())) ? true : false,
                        Date = DateTime.Now.ToString("yyyy-MM-dd"),
                        Time = DateTime.Now.ToString("HH:mm:ss"),
                        isLotTracking = (!string.IsNullOrEmpty(rows[0]["isLotTracking"].ToString()) && bool.Parse(rows[0]["isLotTracking"].ToString())) ? true : false,
                        PPEHID = (string.IsNullOrEmpty(rows[0]["PPEHID"].ToString())) ? "" : rows[0]["PPEHID"].ToString(),
                        isSNTracking = (!string.IsNullOrEmpty(rows[0]["isSNTracking"].ToString()) && bool.Parse(rows[0]["isSNTracking"].ToString())) ? true : false,
                        ItemNature = (string.IsNullOrEmpty(rows[0]["ItemNature"].ToString())) ? "" : rows[0]["ItemNature"].ToString(),
                    };
                    // Writing at the found index keeps the replaced line in the same grid
                    // position.
                    if (index == -1)
                        lines.Add(item);
                    else
                        lines[index] = item;

                }
                else if (mode == 2)
                {
                    bool found = false;
                    foreach (DataRowView row in rows)
                    {
                        // Looks up the item's ID, its balance through dbo.GetBalanceSto, price,
                        // line discount, flags and nature by exact code. Single quotes are doubled
                        // so a code like O'K becomes O''K inside the SQL literal. Only
                        // Tables[0].Rows[0] is read, so the first matching row is used.
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row["Κωδικός"].ToString().Replace("'", "''") + "' ");
                        if (!found)
                        {
                            // Code comes from the input row, while every other value comes from
                            // the database row found for that code.
                            Item item = new Item
                            {
                                ID = null,
                                myItem = new MyItem
                                {
                                    ID = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString())) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString()
                                },
                                Balance = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString())) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                                Code = (string.IsNullOrEmpty(row.Row["Κωδικός"].ToString())) ? "" : row.Row["Κωδικός"].ToString(),
                                Description = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString())) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                                Price = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString())) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString()),
                                Discount = float.Parse(invoice.DiscountPercentage.ToString()),
                                myShelf = new MyShelf(),
                                myShelf2 = new MyShelf(),
                                DiscountA = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString())) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                                Quantity = 1,
                                QuantityB = 0,
                                PQuantity = 0,
                                PQuantityB = 0,
                                PreviousQuantity = 0,
                                PreviousQuantityB = 0,
                                Company = "",
                                CompanyItem = "",
                                Active = (!string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString())) ? true : false,
                                Date = DateTime.Now.ToString("yyyy-MM-dd"),
                                Time = DateTime.Now.ToString("HH:mm:ss"),
                                isLotTracking = (!string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString())) ? true : false,
                                PPEHID = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString())) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                                isSNTracking = (!string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString())) ? true : false,
                                ItemNature = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString())) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                            };
                            lines.Add(item);
                        }
                    }
                }
                else
                {
                    // Imported rows are read by column position, not by column name.
                    foreach (DataRowView row in rows)
                    {
                        bool found = false;
                        // The shelf objects are created anew for every row, so a row without a
                        // shelf code gets an empty MyShelf and not the previous row's shelf.
                        DataSet dsShelf = new DataSet();
                        MyShelf myshelf = new MyShelf();
                        // The lookup is the same as in mode 2, but the code comes from column 0.
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row[0].ToString().Replace("'", "''") + "'");
                        // The shelf column is optional: tables with only code and quantity columns
                        // skip the shelf lookup.
                        if (row.Row.Table.Columns.Count > 2)
                        {
                            if (!string.IsNullOrEmpty(row.Row[2].ToString()))
                            {
                                string shelfcode = row.Row[2].ToString();
                                // Carriage returns are stripped so a shelf code ending in \r still
                                // matches the stored code exactly.
                                dsShelf = await request.FillMobileCombobox("ID,Code", "shelf where code='" + shelfcode.Replace("\r", "").Replace("'", "''") + "'");
                                // When no shelf matches, myshelf stays empty and the line is still
                                // added below.
                                if(dsShelf != null && dsShelf.Tables.Count > 0 && dsShelf.Tables[0].Rows.Count > 0)
                                {
                                    myshelf.ID = dsShelf.Tables[0].Rows[0][0].ToString();
                                    myshelf.Code = dsShelf.Tables[0].Rows[0][1].ToString();
                                }
                            }
                        }
                        // An unknown item code shows a warning for that code and skips only that
                        // row; the loop goes on with the next row.
                        if (dsItem == null || dsItem.Tables[0].Rows.Count == 0)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Προσοχή" + Environment.NewLine + "Το είδος:" + row.Row[0].ToString() + " δεν βρέθηκε.", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        else
                        {
                            if (!found)
                            {
                                float Price = 0;
                                Price = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString())) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString());
                                

                                // Unlike mode 2, this line takes the looked-up shelf and the
                                // quantity from column 1. float.Parse uses the current culture, so
                                // the quantity text must use its decimal separator.
                                Item item = new Item
                                {
                                    ID = null,
                                    myItem = new MyItem
                                    {
                                        ID = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString())) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString()
                                    },
                                    Balance = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString())) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                                    Code = (string.IsNullOrEmpty(row.Row[0].ToString())) ? "" : row.Row[0].ToString(),
                                    Description = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString())) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                                    Price = Price,
                                    Discount = float.Parse(invoice.DiscountPercentage.ToString()),
                                    myShelf = myshelf,
                                    myShelf2 = new MyShelf(),
                                    DiscountA = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString())) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                                    Quantity = float.Parse(row.Row[1].ToString()),
                                    QuantityB = 0,
                                    PQuantity = 0,
                                    PQuantityB = 0,
                                    PreviousQuantity = 0,
                                    PreviousQuantityB = 0,
                                    Company = "",
                                    CompanyItem = "",
                                    Active = (!string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString())) ? true : false,
                                    Date = DateTime.Now.ToString("yyyy-MM-dd"),
                                    Time = DateTime.Now.ToString("HH:mm:ss"),
                                    isLotTracking = (!string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString())) ? true : false,
                                    PPEHID = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString())) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                                    isSNTracking = (!string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString())) ? true : false,
                                    ItemNature = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString())) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                                };
                                lines.Add(item);
                            }
                        }

                    }

                }
                // This inner try writes refresh failures only to the console, so they never show
                // the AddItem error dialog. Lines already added stay in lines.
                try
                {
                    // Focus is cleared and the grid is redrawn from lines. The total is then
                    // recomputed so invoice.TotalValue includes the new lines.
                    grvRows.FocusedRow = null;
                    gcItems.RefreshData();
                    TotalChanged();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text and message under "AddItem", then shows the
                // message. Lines appended before the failure remain in lines.
                SetError.NewError("AddItem", ex?.ToString(),ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Appends one Item per active component of the set identified by SetID. Each line carries
        /// the set's ID, code and notes in SetItemID, SetCode and SetNotes. An empty or null SetID
        /// adds nothing but still refreshes the grid and total.
        /// </summary>
        public async void AddSet(string SetID)
        {
            try
            {
                if (!string.IsNullOrEmpty(SetID))
                {
                    bool found = false;
                    // setsto links a set to its components. The first join to sto gives each
                    // component's data, and the second join, as sto2, gives the set's own ID, code
                    // and notes. Only setsto rows with active=1 are returned, and Quantity is the
                    // component quantity per set.
                    DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Code,sto.Notes as Description,sto.Price,sto.DiscA,sto.Active,sto.isLotTracking,sto.isSNTracking,ItemNature.Description as ItemNature,Quantity,sto2.ID as SETID,sto2.Code As SETCODE,sto2.Notes as SETNOTES,sto.PPEHID", "setsto inner join sto on sto.id=setsto.stoid inner join sto sto2 on sto2.id=setsto.setID left join ItemNature on ItemNature.ID=sto.ItemnatureID where setsto.active=1 and setid='" + SetID.Replace("'", "''") + "'");
                    foreach (DataRow row in dsItem.Tables[0].Rows)
                    {
                        // Built like AddItem's lines, except that Quantity comes from the set row
                        // and myShelf2 is not assigned. myShelf2 therefore keeps whatever Item
                        // gives it by default.
                        Item item = new Item
                        {
                            ID = null,
                            myItem = new MyItem
                            {
                                ID = (string.IsNullOrEmpty(row["ID"].ToString())) ? "" : row["ID"].ToString()
                            },
                            Balance = (string.IsNullOrEmpty(row["Balance"].ToString())) ? 0 : float.Parse(row["Balance"].ToString()),
                            Code = (string.IsNullOrEmpty(row["Code"].ToString())) ? "" : row["Code"].ToString(),
                            Description = (string.IsNullOrEmpty(row["Description"].ToString())) ? "" : row["Description"].ToString(),
                            Price = (string.IsNullOrEmpty(row["Price"].ToString())) ? 0 : float.Parse(row["Price"].ToString()),
                            Discount = float.Parse(invoice.DiscountPercentage.ToString()),
                            myShelf = new MyShelf(),
                            DiscountA = (string.IsNullOrEmpty(row["DiscA"].ToString())) ? 0 : float.Parse(row["DiscA"].ToString()),
                            Quantity = float.Parse(row["Quantity"].ToString()),
                            QuantityB = 0,
                            PQuantity = 0,
                            PQuantityB = 0,
                            PreviousQuantity = 0,
                            PreviousQuantityB = 0,
                            Company = "",
                            CompanyItem = "",
                            Active = (!string.IsNullOrEmpty(row["Active"].ToString()) && bool.Parse(row["Active"].ToString())) ? true : false,
                            Date = DateTime.Now.ToString("yyyy-MM-dd"),
                            Time = DateTime.Now.ToString("HH:mm:ss"),
                            isLotTracking = (!string.IsNullOrEmpty(row["isLotTracking"].ToString()) && bool.Parse(row["isLotTracking"].ToString())) ? true : false,
                            isSNTracking = (!string.IsNullOrEmpty(row["isSNTracking"].ToString()) && bool.Parse(row["isSNTracking"].ToString())) ? true : false,
                            ItemNature = (string.IsNullOrEmpty(row["ItemNature"].ToString())) ? "" : row["ItemNature"].ToString(),
                            PPEHID = (string.IsNullOrEmpty(row["PPEHID"].ToString())) ? "" : row["PPEHID"].ToString(),
                            SetItemID = (string.IsNullOrEmpty(row["SETID"].ToString())) ? "" : row["SETID"].ToString(),
                            SetCode = (string.IsNullOrEmpty(row["SETCODE"].ToString())) ? "" : row["SETCODE"].ToString(),
                            SetNotes = (string.IsNullOrEmpty(row["SETNOTES"].ToString())) ? "" : row["SETNOTES"].ToString(),

                        };
                        lines.Add(item);

                    }

                }
                // Same refresh sequence as in AddItem, with failures only written to the console.
                try
                {
                    grvRows.FocusedRow = null;
                    gcItems.RefreshData();
                    TotalChanged();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("AddSet", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Recomputes the invoice total as the sum of each line's net value. The line's own
        /// discount DiscountA is taken first, then the invoice-level percentage Discount is applied
        /// on top.
        /// </summary>
        public void TotalChanged()
        {
            try
            {
                float value = 0;
                foreach (Item item in lines)
                {

                    // Example: Quantity 2, Price 10, DiscountA 5 and Discount 10 gives 20 -
                    // 20*5/100 = 19, then 19 * (100-10)/100 = 17.1.
                    value += ((item.Quantity * item.Price) - (item.Quantity * item.Price * item.DiscountA / 100)) * ((100 - item.Discount) / 100);
                }
                // The float sum goes through its string form into decimal. It is stored only once
                // teTotal exists.
                if (teTotal != null)
                    invoice.TotalValue = decimal.Parse(value.ToString());
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Total Calc Error" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }


        }
        /// <summary>
        /// A committed new-item row with no chosen catalog item (myItem null) is removed from
        /// lines. Edits committed to any existing row are reverted with CancelRowChanges, so
        /// existing lines cannot be changed in the grid. The total is recomputed in both cases.
        /// </summary>
        private void GrvRows_RowUpdated(object sender, RowEventArgs e)
        {
            if (this.gcItems.View.FocusedRowHandle == GridControl.NewItemRowHandle)
            {
                Item newItem = e.Row as Item;
                if (newItem.myItem == null)
                {
                    lines.Remove(newItem);
                }
            }
            else
            {
                var view = (TableView)sender;
                view.CancelRowChanges();
            }
            TotalChanged();
        }
        /// <summary>
        /// Handles keys in the lines grid. On a line with no chosen item, keys are swallowed
        /// outside the Code and Description columns. With AllowEdit, Return in the new-item row
        /// searches by the typed text. Exactly one hit replaces the line through AddItem mode 1;
        /// otherwise the SearchItems dialog opens prefilled. Return with no focused line opens an
        /// empty search only when BOID is empty.
        /// </summary>
        private async void GrvRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                var focusedRow = gcItems.GetFocusedRow();
                Item focusedItem = focusedRow as Item;
                if (focusedItem != null)
                {


                    var view = (TableView)sender;
                    var fieldName = DataControlBase.CurrentColumnProperty.Name;
                    // Setting Handled stops the grid from processing the key, so a blank line
                    // accepts input only in the Code and Description columns. The Return check
                    // below still runs.
                    if (focusedItem.myItem == null && view.FocusedColumn.FieldName != "Code" && view.FocusedColumn.FieldName != "Description")
                    {
                        e.Handled = true;
                    }
                    if (e.Key == Key.Return)
                    {

                        if (AllowEdit)
                        {
                            if (this.gcItems.View.FocusedRowHandle == GridControl.NewItemRowHandle && e.Key == Key.Return)
                            {
                                // Only the text of the focused column is sent; the other search
                                // term stays "".
                                string code = "", descr = "";
                                if (view.FocusedColumn.FieldName == "Code")
                                    code = (string.IsNullOrEmpty(focusedItem.Code)) ? "" : focusedItem.Code;
                                else if (view.FocusedColumn.FieldName == "Description")
                                    descr = (string.IsNullOrEmpty(focusedItem.Description)) ? "" : focusedItem.Description;
                                var ds = await request.SearchItems(code, descr, "", parentWindow.currentUser.Username, "", "");
                                if (ds != null)
                                {
                                    if (ds.Tables[0].Rows.Count == 1)
                                    {
                                        ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
                                        // IndexOf of Rows[0] is 0, so this takes the first row of
                                        // the table's default view.
                                        DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                                        rows.Add(drv);
                                        // AddItem mode 1 contains no await, so it finishes before
                                        // this call returns and TotalChanged below sees the
                                        // replaced line.
                                        AddItem(rows, 1);
                                    }
                                    else
                                    {
                                        // Zero or several hits open the search dialog with the
                                        // typed code or description, run the search and block in
                                        // ShowDialog until the dialog closes.
                                        SearchItems searchItems = new SearchItems(this);
                                        searchItems.teCode.Text = code;
                                        searchItems.teDescr.Text = descr;
                                        searchItems.Search();
                                        searchItems.ShowDialog();
                                    }
                                }
                                else
                                {
                                    // A null result opens the same prefilled search dialog.
                                    SearchItems searchItems = new SearchItems(this);
                                    searchItems.teCode.Text = code;
                                    searchItems.teDescr.Text = descr;
                                    searchItems.Search();
                                    searchItems.ShowDialog();
                                }
                            }
                            TotalChanged();
                        }
                    }
                }
                else if (e.Key == Key.Return)
                {
                    if (string.IsNullOrEmpty(this.BOID))
                    {
                        SearchItems searchItems = new SearchItems(this);
                        searchItems.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only written to the console; the user sees no message.
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Applies the percentage typed into the invoice discount field. Each line's Discount is
        /// set to 0 and the total recomputed to get the gross. invoice.Discount is then set to the
        /// percentage of that gross, the percentage is copied to every line and the net total
        /// recomputed. Example: gross 200 at 10% gives Discount 20 and a final total of 180.
        /// </summary>
        private void TeDiscPer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Percentages above 100 are capped at 100 so no line gets a negative factor (100 -
                // Discount).
                if (float.Parse(invoice.DiscountPercentage.ToString()) > 100)
                    invoice.DiscountPercentage = new decimal(100);
                foreach (Item item in lines)
                {
                    item.Discount = 0;
                }
                TotalChanged();
                // At this point TotalValue is the undiscounted gross, because every line's
                // Discount was just zeroed.
                invoice.Discount = decimal.Parse((float.Parse(invoice.DiscountPercentage.ToString()) * float.Parse(invoice.TotalValue.ToString()) / 100).ToString());
                foreach (Item item in lines)
                {
                    item.Discount = float.Parse(invoice.DiscountPercentage.ToString());
                }
                TotalChanged();
                gcItems.RefreshData();
            }
        }

        /// <summary>
        /// Applies the amount typed into the invoice discount field. Line discounts are zeroed and
        /// the gross recomputed, the amount is capped at the gross and converted to a percentage,
        /// which then goes to every line. Example: gross 250 and amount 25 give 10%, and the final
        /// total becomes 225.
        /// </summary>
        private void TeDisc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                foreach (Item item in lines)
                {
                    item.Discount = 0;
                }
                TotalChanged();
                if (float.Parse(invoice.Discount.ToString()) > float.Parse(invoice.TotalValue.ToString()))
                    invoice.Discount = invoice.TotalValue;
                // A zero gross gives a 0% discount and avoids dividing by zero.
                invoice.DiscountPercentage = invoice.TotalValue == 0 ? 0m : decimal.Parse((float.Parse(invoice.Discount.ToString()) / float.Parse(invoice.TotalValue.ToString()) * 100).ToString());
                foreach (Item item in lines)
                {
                    item.Discount = float.Parse(invoice.DiscountPercentage.ToString());
                }
                TotalChanged();
                gcItems.RefreshData();
            }
        }
        /// <summary>
        /// Removes the selected line after confirmation. This works only while AllowEdit is true
        /// and the invoice is not marked isSystem.
        /// </summary>
        private async void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (AllowEdit && !invoice.isSystem)
                {
                    MessageBoxResult resultQ = DevExpress.Xpf.Core.DXMessageBox.Show("Είστε σίγουροι;", "Διαγραφή Γραμμής Παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    if (resultQ == MessageBoxResult.Yes)
                    {
                        Item selectedItem = gcItems.SelectedItem as Item;
                        // result starts at 1 so a line never saved (empty ID) is removed locally
                        // without a server call.
                        int result = 1;
                        if (!string.IsNullOrEmpty(selectedItem.ID))
                        {
                            // A saved line is first removed on the server; only a return value of
                            // 1 lets the local removal go ahead.
                            result = await request.RemoveItemFromWDod(selectedItem.ID);
                        }
                        if (result == 1)
                        {
                            // After removal the total and grid are refreshed; any other server
                            // result shows a failure message and keeps the line.
                            lines.Remove(gcItems.SelectedItem as Item);
                            TotalChanged();
                            gcItems.RefreshData();
                        }
                        else
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Αποτυχία", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Opens an ItemsDetails tab for the selected line's item in the parent window, titled by
        /// the item's ID. An existing tab with the same title is selected instead of adding
        /// another.
        /// </summary>
        private async void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var inf = this;
                Item selectedItem = gcItems.SelectedItem as Item;
                string Type = "0";
                Type TabType = typeof(ItemsDetails);
                // ItemsDetails is created through Activator with the item ID and parentWindow as
                // constructor arguments.
                var instance = Activator.CreateInstance(TabType, new object[] { selectedItem.myItem.ID, parentWindow });
                TabModel tab = new TabModel("Είδος:"+selectedItem.myItem.ID,DevExpress.Utils.DefaultBoolean.True,(UserControl)instance, Type);
                bool found = false;
                // Open tabs are matched only by their title string, so the title format must stay
                // the same as the one used above.
                foreach (TabModel tabmodel in parentWindow.Tabs)
                {
                    if (tabmodel.Title == "Είδος:"+selectedItem.myItem.ID)
                    {
                        tab = tabmodel;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;

                }
                else
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Opens the label printing window for the selected line's item and blocks until it closes.
        /// Errors are logged under "OpenDetailsBrowser".
        /// </summary>
        private async void PrintItemButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Item selectedItem = gcItems.SelectedItem as Item;
                string itemID = selectedItem.myItem.ID;
                PrintInvoiceLineWindow printWindow = new PrintInvoiceLineWindow("Labels",itemID);
                printWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Asks for confirmation and then opens AuthenticateWindow with this control. The handler
        /// itself performs no cancellation; that is done by CancelWMSInvoice.
        /// </summary>
        private async void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να ακυρώσετε το παραστατικό;", "Ακύρωση παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    AuthenticateWindow authenticateWindow = new AuthenticateWindow(this);
                    authenticateWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CancelInvoice", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Cancels the invoice identified by ID on the server. The check returns "OK" or a reason
        /// to show; a null or empty reply does nothing. On a cancel result of 1, the current tab is
        /// closed.
        /// </summary>
        public async void CancelWMSInvoice()
        {
            try
            {
                
                string message = await request.CheckForCancelWMSInvoice(ID);
                if (!string.IsNullOrEmpty(message))
                {
                    if (message == "OK")
                    {
                        // The user's full name is passed with the cancellation request.
                        int result = await request.CancelWMSInvoice(ID, parentWindow.currentUser.FullName);
                        if (result == 1)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Το παραστατικό ακυρώθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            // Closes whichever tab is parentWindow.CurrentTab at that moment.
                            parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                        }
                        else
                            DevExpress.Xpf.Core.DXMessageBox.Show("Το παραστατικό δεν ακυρώθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Αδύνατη η ακυρώση!", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, with no message shown to the user.
                SetError.NewError("CancelInvoice", ex?.ToString(), ex.Message);
            }

        }
        /// <summary>
        /// Deletes the invoice after confirmation, following the same check-then-act flow as
        /// CancelWMSInvoice. The server check must return "OK", and a delete result of 1 closes the
        /// current tab.
        /// </summary>
        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να διαγράψετε το παραστατικό;", "Διαγραφή παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    string message = await request.CheckForDeleteWMSInvoice(ID);
                    if (!string.IsNullOrEmpty(message))
                    {
                        if (message == "OK")
                        {
                            int result2 = await request.DeleteWMSInvoice(ID, parentWindow.currentUser.FullName);
                            if (result2 == 1)
                            {
                                DevExpress.Xpf.Core.DXMessageBox.Show("Το παραστατικό διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                            }
                            else
                                DevExpress.Xpf.Core.DXMessageBox.Show("Το παραστατικό δεν διαγράφηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                            DevExpress.Xpf.Core.DXMessageBox.Show(message, "Αδύνατη η διαγραφή!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("DeleteInvoice", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
