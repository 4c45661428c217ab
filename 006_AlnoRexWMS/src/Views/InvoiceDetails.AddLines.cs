/*
 * Adds lines to the invoice's lines collection shown in the gcItems grid, and opens a fresh
 * invoice tab. Lines come from three sources: rows picked or read from an import table (AddItem),
 * the components of an item set (AddSet), and the in-stock contents of a pallet (AddPallet). Each
 * source fetches item data through request.FillMobileCombobox, builds an Item whose Discount
 * copies the invoice's DiscountPercentage and whose secondary and previous quantities are zero,
 * and inserts it at index 0, so the newest line is on top. After inserting, each method clears the
 * focused row, refreshes the grid and calls TotalChanged. Failures are logged with
 * SetError.NewError and shown in a DXMessageBox.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Views
{
    public partial class InvoiceDetails : UserControl ,INotifyPropertyChanged
    {
        /// <summary>
        /// Opens a new, empty InvoiceDetails in a tab of parentWindow titled with the current time,
        /// or selects an existing tab with that exact title. ToLongTimeString has one-second
        /// resolution, so two clicks in the same second (both at 14:05:09, for example) give the
        /// same title, and the second click only reselects the first tab.
        /// </summary>
        private void newInvoiceClick(object sender, RoutedEventArgs e)
        {
            try
            {
                string newTitle = "Νέο παραστατικό: " + DateTime.Now.ToLongTimeString();
                // The new InvoiceDetails shares this control's parentWindow and invoicesWindow. It
                // is built before the search; when a tab with the same title exists, this TabModel
                // is replaced by that tab and is never added to Tabs.
                TabModel newtab = new TabModel(newTitle, DevExpress.Utils.DefaultBoolean.True, new InvoiceDetails(parentWindow, invoicesWindow), "1");
                bool found = false;
                foreach (TabModel t in parentWindow.Tabs)
                {
                    if (t.Title == newTitle)
                    {
                        newtab = t;
                        found = true;
                        break;
                    }
                }

                if (found)
                    parentWindow.tbcMain.SelectedItem = newtab;
                else
                {
                    parentWindow.Tabs.Add(newtab);
                    parentWindow.tbcMain.SelectedItem = newtab;
                }
            }
            catch (Exception ex)
            {
                // The error is logged under the tag OpenDetailsBrowser rather than this handler's
                // name, so that is the tag to search for in the log.
                SetError.NewError("OpenDetailsBrowser", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Inserts invoice lines for the given rows, with mode choosing the shape of the input.
        /// Mode 1 uses only rows[0] and its Κωδικός column. Mode 2 reads Κωδικός from every row.
        /// Any other mode treats rows as an import table keyed by CODE, with optional location,
        /// lot, serial, price and discount columns. Because it is async void, callers cannot await
        /// it: the lines appear once the lookups finish, and exceptions end in the catch below
        /// instead of reaching the caller.
        /// </summary>
        public async void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {
            try
            {
                if (mode == 1)
                {
                    // item is null when the focused grid row is not an Item.
                    var item = gcItems.GetFocusedRow() as Item;
                    // Only active, undeleted items with this exact code match. Single quotes are
                    // doubled, so a code like AB'1 becomes AB''1 in the SQL text. If nothing
                    // matches, Tables[0].Rows[0] below throws, and the outer catch shows the error
                    // with no line added.
                    var dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature,UNI.ABBR as UNINAME,UNI2.ABBR as UNINAME2", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID left join UNI on UNI.id=sto.UNIID left join UNI UNI2 on UNI2.ID=sto.UNIBID where sto.code='" + rows[0]["Κωδικός"].ToString().Replace("'", "''") + "' and sto.Active=1 and sto.deleted=0");

                    // index is taken before item is reassigned to the new line, so it is the
                    // position of the focused grid line in lines.
                    int index = lines.IndexOf(item);
                    // An empty catalogue field falls back to an empty string, 0 or false. A
                    // non-empty number goes through float.Parse with the current culture. Quantity
                    // starts at 1 and the other quantity fields at 0, shelves are empty MyShelf
                    // objects, and Date and Time record the moment of adding.
                    item = new Item() { ID = null, Code = string.IsNullOrEmpty(rows[0]["Κωδικός"].ToString()) ? "" : rows[0]["Κωδικός"].ToString(), myItem = new MyItem() { ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? ""  : dsItem.Tables[0].Rows[0]["ID"].ToString() }, Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()), UniName=string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["UNINAME"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["UNINAME"].ToString(), UniName2=string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["UNINAME2"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["UNINAME2"].ToString(),  Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(), Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString()), Discount = float.Parse(invoice.DiscountPercentage.ToString()), myShelf = new MyShelf(), myShelf2 = new MyShelf(), DiscountA = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0: float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()), Quantity = 1, QuantityB = 0, PQuantity = 0, PQuantityB = 0, PreviousQuantity = 0, PreviousQuantityB = 0, Company = "", CompanyItem = "", Active = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) ? bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()) : false, Date = DateTime.Now.ToString("yyyy-MM-dd"), Time = DateTime.Now.ToString("HH:mm:ss") ,isLotTracking= !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) ? bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) : false , PPEHID =string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),isSNTracking= !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) ? bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) : false ,ItemNature=string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString() };
                    if (index != -1)
                    {
                        // The focused line is removed before the insert only when the focus sits
                        // on the grid's auto-filter row. Otherwise the focused line stays, and the
                        // new line is added at the top.
                        if (gcItems.View.FocusedRowHandle == GridControl.AutoFilterRowHandle)
                            lines.RemoveAt(index);
                        lines.Insert(0, item);
                    }
                    else
                        lines.Insert(0, item);
                }
                else if (mode == 2)
                {
                    bool found = false;
                    // Each selected row gets its own lookup and its own line. Since every line is
                    // inserted at index 0, rows A then B leave B first and A second.
                    foreach (DataRowView row in rows)
                    {
                        var dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature,UNI.ABBR as UNINAME,UNI2.ABBR as UNINAME2", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID left join UNI on UNI.id=sto.UNIID left join UNI UNI2 on UNI2.ID=sto.UNIBID where sto.code='" + row.Row["Κωδικός"].ToString().Replace("'", "''") + "' and sto.Active=1 and sto.deleted=0");

                        var item = gcItems.GetFocusedRow() as Item;
                        int index = lines.IndexOf(item);
                        // While the focus is on the auto-filter row, the focused item is removed
                        // if it is still in lines. The check repeats for every row of the loop.
                        if (gcItems.View.FocusedRowHandle == GridControl.AutoFilterRowHandle)
                        {
                            if (index != -1)
                                lines.RemoveAt(index);
                        }
                        if (!found)
                        {
                            // Built the same way as the mode 1 line: Quantity 1, empty shelves,
                            // and catalogue price and discount.
                            lines.Insert(0, new Item() { ID = null, myItem = new MyItem() { ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "": dsItem.Tables[0].Rows[0]["ID"].ToString() }, Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()), UniName= string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["UNINAME"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["UNINAME"].ToString(), UniName2= string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["UNINAME2"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["UNINAME2"].ToString(), Code = string.IsNullOrEmpty(row.Row["Κωδικός"].ToString()) ? "" : row.Row["Κωδικός"].ToString(), Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(), Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString()), Discount = float.Parse(invoice.DiscountPercentage.ToString()), myShelf = new MyShelf(), myShelf2 = new MyShelf(), DiscountA = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()), Quantity = 1, QuantityB = 0, PQuantity = 0, PQuantityB = 0, PreviousQuantity = 0, PreviousQuantityB = 0, Company = "", CompanyItem = "", Active = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) ? bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()) : false, Date = DateTime.Now.ToString("yyyy-MM-dd"), Time = DateTime.Now.ToString("HH:mm:ss"), isLotTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) ? bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) : false, PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(), isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) ? bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) : false, ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString() });
                        }
                    }
                }
                else
                {
                    // Import path: each row is handled on its own. The locals below are reset for
                    // every row, so a lot, serial, shelf or pallet found for one row never carries
                    // into the next.
                    foreach (DataRowView row in rows)
                    {
                        bool found = false;
                        DataSet dsShelf = new DataSet();
                        DataSet dsShelf2 = new DataSet();
                        // Each row gets fresh MyShelf objects, so no two imported lines share
                        // shelf objects.
                        MyShelf myshelf = new MyShelf();
                        MyShelf myshelf2 = new MyShelf();

                        // Lot and serial values stay empty strings when their column is absent,
                        // blank or unmatched, and are copied into the Item as they are.
                        string LOTCODE = "";
                        string LOTID = "";
                        string SNCODE = "";
                        string SNID = "";

                        string PALLETID = "";

                        float Price = 0;
                        float DiscA = 0;

                        // CODE has no Contains check. An exception in any row (a missing CODE
                        // column, or an unparsable number further down) stops the loop in the
                        // outer catch, and the lines already inserted for earlier rows remain.
                        var dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature,UNI.ABBR as UNINAME,UNI2.ABBR as UNINAME2", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID left join UNI on UNI.id=sto.UNIID left join UNI UNI2 on UNI2.ID=sto.UNIBID where sto.code='" + row.Row["CODE"].ToString().Replace("'", "''") + "' and sto.Active=1 and sto.deleted=0");

                        // An item code that is not found, or is inactive or deleted, shows a
                        // warning with the row's CODE and skips only that row. The other
                        // rows are still imported.
                        if (dsItem == null || dsItem.Tables.Count == 0 || dsItem.Tables[0].Rows.Count == 0)
                        {
                            DXMessageBox.Show("Προσοχή" + Environment.NewLine + "Το είδος:" + row.Row["CODE"].ToString() + " δεν βρέθηκε.", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            continue;
                        }

                        // Each optional column is used only when the table has it and the cell is
                        // not empty. Shelf codes lose carriage returns and have their quotes
                        // doubled before the lookup. An unknown code leaves myshelf empty and
                        // shows no warning.
                        if (row.Row.Table.Columns.Contains("SHELF"))
                        {
                            if (!string.IsNullOrEmpty(row.Row["SHELF"].ToString()))
                            {
                                var shelfcode = row.Row["SHELF"].ToString();
                                dsShelf = await request.FillMobileCombobox("ID,Code", "shelf where code='" + shelfcode.Replace("\r", "").Replace("'", "''") + "'");
                                if (dsShelf != null && dsShelf.Tables.Count > 0 && dsShelf.Tables[0].Rows.Count > 0)
                                {
                                    myshelf.ID = dsShelf.Tables[0].Rows[0][0].ToString();
                                    myshelf.Code = dsShelf.Tables[0].Rows[0][1].ToString();
                                }
                            }
                        }
                        if (row.Row.Table.Columns.Contains("SHELF2"))
                        {
                            if (!string.IsNullOrEmpty(row.Row["SHELF2"].ToString()))
                            {
                                var shelfcode = row.Row["SHELF2"].ToString();
                                dsShelf2 = await request.FillMobileCombobox("ID,Code", "shelf where code='" + shelfcode.Replace("\r", "").Replace("'", "''") + "'");
                                if (dsShelf2 != null && dsShelf2.Tables.Count > 0 && dsShelf2.Tables[0].Rows.Count > 0)
                                {
                                    myshelf2.ID = dsShelf2.Tables[0].Rows[0][0].ToString();
                                    myshelf2.Code = dsShelf2.Tables[0].Rows[0][1].ToString();
                                }
                            }
                        }

                        if (row.Row.Table.Columns.Contains("LOT"))
                        {
                            if (!string.IsNullOrEmpty(row.Row["LOT"].ToString()))
                            {
                                var lotcode = row.Row["LOT"].ToString();
                                // Lots are searched only among active lots of this item, using
                                // column 0 of the item query (sto.ID). The same lot code under
                                // another item does not match.
                                var dsLot = await request.FillMobileCombobox("ID,Code", "lot where stoid=" + dsItem.Tables[0].Rows[0][0].ToString() + " and code='" + lotcode.Replace("\r", "").Replace("'", "''") + "' and active=1");
                                if (dsLot != null && dsLot.Tables.Count > 0 && dsLot.Tables[0].Rows.Count > 0)
                                {
                                    LOTID = dsLot.Tables[0].Rows[0][0].ToString();
                                    LOTCODE = dsLot.Tables[0].Rows[0][1].ToString();
                                }
                            }
                        }

                        if (row.Row.Table.Columns.Contains("SN"))
                        {
                            if (!string.IsNullOrEmpty(row.Row["SN"].ToString()))
                            {
                                var sncode = row.Row["SN"].ToString();
                                // Serial numbers follow the same rule as lots: they must be active
                                // and tied to this item's ID.
                                var dsSN = await request.FillMobileCombobox("ID,Code", "serialnumber where stoid=" + dsItem.Tables[0].Rows[0][0].ToString() + " and code='" + sncode.Replace("\r", "").Replace("'", "''") + "' and active=1");
                                if (dsSN != null && dsSN.Tables.Count > 0 && dsSN.Tables[0].Rows.Count > 0)
                                {
                                    SNID = dsSN.Tables[0].Rows[0][0].ToString();
                                    SNCODE = dsSN.Tables[0].Rows[0][1].ToString();
                                }
                            }
                        }

                        // PALLET and CONTAINER both look in the PALLET table, and both write
                        // myshelf.PalletID. CONTAINER is checked second, so when both columns
                        // resolve, the CONTAINER pallet wins.
                        if (row.Row.Table.Columns.Contains("PALLET"))
                        {
                            if (!string.IsNullOrEmpty(row.Row["PALLET"].ToString()))
                            {
                                var palletcode = row.Row["PALLET"].ToString();
                                var dsPallet = await request.FillMobileCombobox("ID,Code", "PALLET where code='" + palletcode.Replace("\r", "").Replace("'", "''") + "' and active=1");
                                if (dsPallet != null && dsPallet.Tables.Count > 0 && dsPallet.Tables[0].Rows.Count > 0)
                                {
                                    PALLETID = dsPallet.Tables[0].Rows[0][0].ToString();
                                    myshelf.PalletID = PALLETID;
                                }
                            }
                        }
                        if (row.Row.Table.Columns.Contains("CONTAINER"))
                        {
                            if (!string.IsNullOrEmpty(row.Row["CONTAINER"].ToString()))
                            {
                                var palletcode = row.Row["CONTAINER"].ToString();
                                var dsPallet = await request.FillMobileCombobox("ID,Code", "PALLET where code='" + palletcode.Replace("\r", "").Replace("'", "''") + "' and active=1");
                                if (dsPallet != null && dsPallet.Tables.Count > 0 && dsPallet.Tables[0].Rows.Count > 0)
                                {
                                    PALLETID = dsPallet.Tables[0].Rows[0][0].ToString();
                                    myshelf.PalletID = PALLETID;
                                }
                            }
                        }

                        // PALLET2 and CONTAINER2 do the same for the second location, myshelf2,
                        // and CONTAINER2 wins when both resolve. All four lookups share PALLETID,
                        // which keeps only the last match.
                        if (row.Row.Table.Columns.Contains("PALLET2"))
                        {
                            if (!string.IsNullOrEmpty(row.Row["PALLET2"].ToString()))
                            {
                                var palletcode = row.Row["PALLET2"].ToString();
                                var dsPallet = await request.FillMobileCombobox("ID,Code", "PALLET where code='" + palletcode.Replace("\r", "").Replace("'", "''") + "' and active=1");
                                if (dsPallet != null && dsPallet.Tables.Count > 0 && dsPallet.Tables[0].Rows.Count > 0)
                                {
                                    PALLETID = dsPallet.Tables[0].Rows[0][0].ToString();
                                    myshelf2.PalletID = PALLETID;
                                }
                            }
                        }
                        if (row.Row.Table.Columns.Contains("CONTAINER2"))
                        {
                            if (!string.IsNullOrEmpty(row.Row["CONTAINER2"].ToString()))
                            {
                                var palletcode = row.Row["CONTAINER2"].ToString();
                                var dsPallet = await request.FillMobileCombobox("ID,Code", "PALLET where code='" + palletcode.Replace("\r", "").Replace("'", "''") + "' and active=1");
                                if (dsPallet != null && dsPallet.Tables.Count > 0 && dsPallet.Tables[0].Rows.Count > 0)
                                {
                                    PALLETID = dsPallet.Tables[0].Rows[0][0].ToString();
                                    myshelf2.PalletID = PALLETID;
                                }
                            }
                        }
                        // A non-empty PRICE cell overrides the catalogue price and is parsed with
                        // the current culture. For example, 12.5 from the file is used even if the
                        // catalogue says 10. A value that does not parse throws and ends the
                        // import.
                        if (row.Row.Table.Columns.Contains("PRICE") && !string.IsNullOrEmpty(row.Row["PRICE"].ToString()))
                        {
                            Price = float.Parse(row.Row["PRICE"].ToString());
                        }
                        else
                            Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString());

                        // A non-empty DISCOUNT cell overrides the catalogue DiscA in the same way.
                        // It feeds DiscountA, not the document-level Discount.
                        if (row.Row.Table.Columns.Contains("DISCOUNT") && !string.IsNullOrEmpty(row.Row["DISCOUNT"].ToString()))
                        {
                            DiscA = float.Parse(row.Row["DISCOUNT"].ToString());
                        }
                        else
                            DiscA = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString());
                        if (!found)
                        {
                            // Code is taken from the CODE column that the lookup above used.
                            // QUANTITY is required and parsed with the current culture. Discount
                            // comes from the document, while DiscountA comes from DISCOUNT or the
                            // catalogue.
                            lines.Insert(0, new Item() { ID = null, myItem = new MyItem() { ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString() }, Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()), UniName= string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["UNINAME"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["UNINAME"].ToString(), UniName2= string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["UNINAME2"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["UNINAME2"].ToString() , Code = string.IsNullOrEmpty(row.Row["CODE"].ToString()) ? "" : row.Row["CODE"].ToString(), Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(), Price = Price, Discount = float.Parse(invoice.DiscountPercentage.ToString()), myShelf = myshelf, myShelf2 = myshelf2, DiscountA = DiscA, Quantity = float.Parse(row.Row["QUANTITY"].ToString()), QuantityB = 0, PQuantity = 0, PQuantityB = 0, PreviousQuantity = 0, PreviousQuantityB = 0, Company = "", CompanyItem = "", Active = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) ? bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()) : false, Date = DateTime.Now.ToString("yyyy-MM-dd"), Time = DateTime.Now.ToString("HH:mm:ss"), isLotTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) ? bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) : false, PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(), isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) ? bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) : false, ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(), LotCode = LOTCODE, LotID = LOTID, SNCode = SNCODE, SNID = SNID });
                        }
                    }
                }
                // Runs only when the branch above finished without an exception; otherwise control
                // jumps to the outer catch and skips this refresh. The focused row is cleared,
                // then the grid is refreshed, then TotalChanged is called. AddSet and AddPallet
                // repeat the same sequence.
                try
                {
                    this.grvRows.FocusedRow = null;
                    this.gcItems.RefreshData();
                    TotalChanged();
                }
                catch (Exception ex)
                {
                    // A failure during the refresh is only written to the console. The inserted
                    // lines stay, and the user sees no message.
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("AddItem", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Inserts one line per active component of the item set with this ID. Each line carries
        /// the set's own ID, code and notes in SetItemID, SetCode and SetNotes. An empty SetID
        /// inserts nothing, but the grid is still refreshed.
        /// </summary>
        public async void AddSet(string SetID)
        {
            try
            {

                if (!string.IsNullOrEmpty(SetID))
                {
                    // The ID is parsed as a long with the invariant culture and written back, so
                    // only a plain integer reaches the SQL text. " 42" becomes "42", while "4a"
                    // throws a FormatException that lands in the outer catch.
                    string setId = long.Parse(SetID, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    // setsto links each component (sto) to its set (sto2), and only active links
                    // are returned. A set with no active links yields an empty table and no lines.
                    var dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Code,sto.Notes as Description,sto.Price,sto.DiscA,sto.Active,sto.isLotTracking,sto.isSNTracking,ItemNature.Description as ItemNature,Quantity,sto2.ID as SETID,sto2.Code As SETCODE,sto2.Notes as SETNOTES,sto.PPEHID,UNI.ABBR as UNINAME,UNI2.ABBR as UNINAME2", "setsto inner join sto on sto.id=setsto.stoid inner join sto sto2 on sto2.id=setsto.setID left join ItemNature on ItemNature.ID=sto.ItemnatureID left join UNI on UNI.id=sto.UNIID left join UNI UNI2 on UNI2.ID=sto.UNIBID where setsto.active=1 and setid=" + setId);

                    foreach (DataRow row in dsItem.Tables[0].Rows)
                    {
                        // Quantity comes from the link row's Quantity and must be non-empty,
                        // unlike Price and DiscA, which fall back to 0. Only myShelf is set, to a
                        // new empty MyShelf. Lines are inserted at index 0 in query order, so the
                        // last component returned ends on top.
                        lines.Insert(0, new Item() { ID = null, myItem = new MyItem() { ID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString() }, Balance = string.IsNullOrEmpty(row["Balance"].ToString()) ? 0 : float.Parse(row["Balance"].ToString()), UniName= string.IsNullOrEmpty(row["UNINAME"].ToString()) ? "" : row["UNINAME"].ToString(), UniName2= string.IsNullOrEmpty(row["UNINAME2"].ToString()) ? "" : row["UNINAME2"].ToString(), Code = string.IsNullOrEmpty(row["Code"].ToString()) ? "" : row["Code"].ToString(), Description = string.IsNullOrEmpty(row["Description"].ToString()) ? "" : row["Description"].ToString(), Price = string.IsNullOrEmpty(row["Price"].ToString()) ? 0 : float.Parse(row["Price"].ToString()), Discount = float.Parse(invoice.DiscountPercentage.ToString()), myShelf = new MyShelf(), DiscountA = string.IsNullOrEmpty(row["DiscA"].ToString()) ? 0 : float.Parse(row["DiscA"].ToString()), Quantity = float.Parse(row["Quantity"].ToString()), QuantityB = 0, PQuantity = 0, PQuantityB = 0, PreviousQuantity = 0, PreviousQuantityB = 0, Company = "", CompanyItem = "", Active = !string.IsNullOrEmpty(row["Active"].ToString()) ? bool.Parse(row["Active"].ToString()) : false, Date = DateTime.Now.ToString("yyyy-MM-dd"), Time = DateTime.Now.ToString("HH:mm:ss"), isLotTracking = !string.IsNullOrEmpty(row["isLotTracking"].ToString()) ? bool.Parse(row["isLotTracking"].ToString()) : false, isSNTracking = !string.IsNullOrEmpty(row["isSNTracking"].ToString()) ? bool.Parse(row["isSNTracking"].ToString()) : false, ItemNature = string.IsNullOrEmpty(row["ItemNature"].ToString()) ? "" : row["ItemNature"].ToString(),PPEHID = string.IsNullOrEmpty(row["PPEHID"].ToString()) ? "" : row["PPEHID"].ToString() , SetItemID=string.IsNullOrEmpty(row["SETID"].ToString()) ? "" : row["SETID"].ToString(), SetCode = string.IsNullOrEmpty(row["SETCODE"].ToString()) ? "" : row["SETCODE"].ToString(), SetNotes = string.IsNullOrEmpty(row["SETNOTES"].ToString()) ? "" : row["SETNOTES"].ToString() });
                    }
                }
                try
                {
                    this.grvRows.FocusedRow = null;
                    this.gcItems.RefreshData();
                    TotalChanged();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("AddSet", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Inserts one line per stock row on the given pallet, using that row's whole remaining
        /// balance as the quantity. Like AddSet, it checks that the ID is an integer first, and it
        /// refreshes even when PalletID is empty.
        /// </summary>
        public async void AddPallet(string PalletID)
        {
            try
            {
                if (!string.IsNullOrEmpty(PalletID))
                {
                    string palletId = long.Parse(PalletID, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    // Stock rows come from wst, joined through wsto to the pallet, and only active
                    // wsto rows with IDEBIT minus ICREDIT above zero are kept. IDEBIT 10 with
                    // ICREDIT 4 gives Balance 6 and is listed, while 5 with 5 gives 0 and is left
                    // out. Balance here is this per-row stock, not dbo.GetBalanceSto as in AddItem
                    // and AddSet.
                    var dsItem = await request.FillMobileCombobox("shelfID,sto.ID,sto.Code,sto.Price,sto.Notes as Description,wst.IDEBIT-wst.ICREDIT as Balance,sto.Active,sto.DiscA,sto.isLotTracking,sto.isSnTracking,wst.LOTID,wst.SNID,ItemNature.Description as ItemNature,sto.PPEHID,UNI.ABBR as UNINAME,UNI2.ABBR as UNINAME2", "pallet inner join wsto on wsto.palletid=pallet.id inner join sto on sto.id=wsto.stoid inner join wst on wst.wstoid=wsto.id  left join itemnature on itemnature.id=sto.itemnatureid left join UNI on UNI.id=sto.UNIID left join UNI UNI2 on UNI2.ID=sto.UNIBID  where 1=1 and wsto.active=1 and wst.IDEBIT-wst.ICREDIT>0 and pallet.ID=" + palletId);

                    foreach (DataRow row in dsItem.Tables[0].Rows)
                    {
                        // Quantity equals Balance, so the line moves the full stock of that row.
                        // myShelf takes the row's shelfID and the PalletID string as passed in,
                        // not the normalized palletId. LotID and SNID come from the stock row, so
                        // one item held in two lots on the pallet yields two lines.
                        lines.Insert(0, new Item() { ID = null, myItem = new MyItem() { ID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString() }, Balance = string.IsNullOrEmpty(row["Balance"].ToString()) ? 0 : float.Parse(row["Balance"].ToString()), UniName=string.IsNullOrEmpty(row["UNINAME"].ToString()) ? "" : row["UNINAME"].ToString(), UniName2=string.IsNullOrEmpty(row["UNINAME2"].ToString()) ? "" : row["UNINAME2"].ToString(), Code = string.IsNullOrEmpty(row["Code"].ToString()) ? "" : row["Code"].ToString(), Description = string.IsNullOrEmpty(row["Description"].ToString()) ? "" : row["Description"].ToString(), Price = string.IsNullOrEmpty(row["Price"].ToString()) ? 0 : float.Parse(row["Price"].ToString()), Discount = float.Parse(invoice.DiscountPercentage.ToString()), myShelf = new MyShelf() { ID = row["shelfID"].ToString(), PalletID =PalletID } , DiscountA = string.IsNullOrEmpty(row["DiscA"].ToString()) ? 0 : float.Parse(row["DiscA"].ToString()), Quantity = float.Parse(row["Balance"].ToString()), QuantityB = 0, PQuantity = 0, PQuantityB = 0, PreviousQuantity = 0, PreviousQuantityB = 0, Company = "", CompanyItem = "", Active = !string.IsNullOrEmpty(row["Active"].ToString()) ? bool.Parse(row["Active"].ToString()) : false, Date = DateTime.Now.ToString("yyyy-MM-dd"), Time = DateTime.Now.ToString("HH:mm:ss"), isLotTracking = !string.IsNullOrEmpty(row["isLotTracking"].ToString()) ? bool.Parse(row["isLotTracking"].ToString()) : false, isSNTracking = !string.IsNullOrEmpty(row["isSNTracking"].ToString()) ? bool.Parse(row["isSNTracking"].ToString()) : false, ItemNature = string.IsNullOrEmpty(row["ItemNature"].ToString()) ? "" : row["ItemNature"].ToString(), PPEHID = string.IsNullOrEmpty(row["PPEHID"].ToString()) ? "" : row["PPEHID"].ToString(), LotID = row["LOTID"].ToString(), SNID = row["SNID"].ToString()});
                    }
                }
                try
                {
                    this.grvRows.FocusedRow = null;
                    this.gcItems.RefreshData();
                    TotalChanged();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("AddPallet", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
