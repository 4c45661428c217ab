/*
 * Shows the lines of whichever document is selected in gcWDocFrom in the gcItemsDetails2 grid. The
 * ID of the selected row is sent to request.GetWMSInvoiceLines, and each returned row becomes an
 * Item in a new collection that is bound to the grid. Columns get fixed Greek labels. The twelve
 * extra-field columns are labelled from the InvoiceType whose ID matches the row's WDOTID. A
 * second request then looks in BRWLayout for a layout saved for that WDOTID and the current user,
 * and the grid applies either that layout or a default set of hidden columns. The
 * selectionVersion2 counter ties the two awaited requests to the selection that started them, and
 * any exception is logged through SetError and shown in a message box.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using Oracle.ManagedDataAccess.Client;
using RestSharp;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Net.Http;
using System.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using System.Collections.ObjectModel;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Run counter shared by every call of GcItems_SelectionChanged2. Each run increments it
        /// and keeps its own copy, and after each await it compares that copy with the field. It is
        /// only compared for equality, so wrapping on overflow in the default unchecked context
        /// would still tell runs apart. The handler is an async void event handler on a WPF
        /// control, so it resumes on the UI thread and the increments and checks do not overlap.
        /// </summary>
        private int selectionVersion2;

        /// <summary>
        /// Loads the lines of the selected document into gcItemsDetails2, labels the columns, then
        /// either restores the user's saved layout or hides technical columns. Being async void, a
        /// new selection made while a request is awaited starts another run. Only the latest run
        /// updates the grid; older runs stop after their awaited request returns.
        /// </summary>
        private async void GcItems_SelectionChanged2(object sender, GridSelectionChangedEventArgs e)
        {
            // Taken before the first await so this run can later tell whether another selection
            // has started since.
            int version = ++selectionVersion2;
            try
            {
                // The ID column of the selected DataRowView keys the line request, and its WDOTID
                // column is read again later for the invoice type and the layout lookup.
                DataRowView row2 = gcWDocFrom.SelectedItem as DataRowView;
                string ID = row2.Row["ID"].ToString();
                // While this request is awaited the UI thread is free, so a new selection can run
                // this handler again and raise selectionVersion2.
                DataSet dsWDod = await request.GetWMSInvoiceLines(ID);
                // First staleness check. If a newer run has started, this run leaves without
                // touching the grid, so an older response arriving late cannot overwrite newer
                // lines.
                if (version != selectionVersion2) return;
                // A new collection for each run, so lines from an earlier document are never mixed
                // into this one.
                ObservableCollection<Item> fromLines = new ObservableCollection<Item>();
                // A null DataSet goes to the else branch at the end, which only unbinds the grid.
                if (dsWDod != null)
                {
                    // Each row of the table named WMSInvoiceLines becomes one Item. Indexing a
                    // missing table or column throws, and the catch block at the end handles it.
                    foreach (DataRow row in dsWDod.Tables["WMSInvoiceLines"].Rows)
                    {
                        // Inserting at index 0 reverses the order, so rows A, B, C show as C, B,
                        // A. A DBNull value gives an empty string from ToString, so a missing
                        // value becomes "", 0f, false or null, depending on the property. Numbers
                        // and dates are parsed with the current culture. Difference is quantity
                        // minus picked quantity: ΠΟΣΟΤΗΤΑ 10 and PITEMS 7 give 3. PreviousQuantity
                        // and PreviousQuantityB keep the loaded quantities. If any one value fails
                        // to parse, the whole load stops before the grid is rebound.
                        fromLines.Insert(0, new Item
                        {
                            ID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                            PickingWDODID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                            PARENTDODID = string.IsNullOrEmpty(row["ParentDODID"].ToString()) ? "" : row["ParentDODID"].ToString(),
                            WSTOID = string.IsNullOrEmpty(row["WSTOID"].ToString()) ? "" : row["WSTOID"].ToString(),
                            WSTOID2 = string.IsNullOrEmpty(row["WSTOID2"].ToString()) ? "" : row["WSTOID2"].ToString(),
                            Balance = string.IsNullOrEmpty(row["Balance"].ToString()) ? 0f : float.Parse(row["Balance"].ToString()),
                            UniName = string.IsNullOrEmpty(row["UNINAME"].ToString()) ? "" : row["UNINAME"].ToString(),
                            UniName2 = string.IsNullOrEmpty(row["UNINAME2"].ToString()) ? "" : row["UNINAME2"].ToString(),
                            myItem = new MyItem { ID = string.IsNullOrEmpty(row["ID_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ID_ΕΙΔΟΥΣ"].ToString() },
                            myShelf = new MyShelf { ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ"].ToString(), Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString(), PalletID = string.IsNullOrEmpty(row["PALLETID"].ToString()) ? "" : row["PALLETID"].ToString() },
                            myShelf2 = new MyShelf { ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ2"].ToString(), Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString(), PalletID = string.IsNullOrEmpty(row["PALLETID2"].ToString()) ? "" : row["PALLETID2"].ToString() },
                            Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString(),
                            Description = string.IsNullOrEmpty(row["ΕΙΔΟΣ"].ToString()) ? "" : row["ΕΙΔΟΣ"].ToString(),
                            Price = string.IsNullOrEmpty(row["ΤΙΜΗ"].ToString()) ? 0f : float.Parse(row["ΤΙΜΗ"].ToString()),
                            Discount = string.IsNullOrEmpty(row["ΕΚΠΤΩΣΗ"].ToString()) ? 0f : float.Parse(row["ΕΚΠΤΩΣΗ"].ToString()),
                            DiscountA = string.IsNullOrEmpty(row["ΕΚΠΤΩΣΗ_Α"].ToString()) ? 0f : float.Parse(row["ΕΚΠΤΩΣΗ_Α"].ToString()),
                            Quantity = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0f : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString()),
                            QuantityB = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0f : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString()),
                            PQuantity = string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0f : float.Parse(row["PITEMS"].ToString()),
                            PQuantityB = string.IsNullOrEmpty(row["PITEMSB"].ToString()) ? 0f : float.Parse(row["PITEMSB"].ToString()),
                            PreviousQuantity = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0f : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString()),
                            PreviousQuantityB = string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0f : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString()),
                            Company = string.IsNullOrEmpty(row["NOTES"].ToString()) ? "" : row["NOTES"].ToString(),
                            CompanyItem = string.IsNullOrEmpty(row["NOTES2"].ToString()) ? "" : row["NOTES2"].ToString(),
                            Date = string.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToShortDateString(),
                            Time = string.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToLongTimeString(),
                            Active = !string.IsNullOrEmpty(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString()) && bool.Parse(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString()),
                            isLotTracking = !string.IsNullOrEmpty(row["isLotTracking"].ToString()) && bool.Parse(row["isLotTracking"].ToString()),
                            PPEHID = string.IsNullOrEmpty(row["PPEHID"].ToString()) ? "" : row["PPEHID"].ToString(),
                            isSNTracking = !string.IsNullOrEmpty(row["isSNTracking"].ToString()) && bool.Parse(row["isSNTracking"].ToString()),
                            LotID = string.IsNullOrEmpty(row["LotID"].ToString()) ? "" : row["LotID"].ToString(),
                            LotCode = string.IsNullOrEmpty(row["LotCode"].ToString()) ? "" : row["LotCode"].ToString(),
                            SNID = string.IsNullOrEmpty(row["SNID"].ToString()) ? "" : row["SNID"].ToString(),
                            SNCode = string.IsNullOrEmpty(row["SNCode"].ToString()) ? "" : row["SNCode"].ToString(),
                            Difference = (string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0f : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString())) - (string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0f : float.Parse(row["PITEMS"].ToString())),
                            ItemNature = string.IsNullOrEmpty(row["ItemNature"].ToString()) ? "" : row["ItemNature"].ToString(),
                            SetItemID = string.IsNullOrEmpty(row["SetID"].ToString()) ? "" : row["SetID"].ToString(),
                            SetCode = string.IsNullOrEmpty(row["SetCode"].ToString()) ? "" : row["SetCode"].ToString(),
                            SetNotes = string.IsNullOrEmpty(row["SetNotes"].ToString()) ? "" : row["SetNotes"].ToString(),
                            ISREJECTED = !string.IsNullOrEmpty(row["isRejected"].ToString()) && bool.Parse(row["isRejected"].ToString()),
                            String0 = string.IsNullOrEmpty(row["String0"].ToString()) ? "" : row["String0"].ToString(),
                            String1 = string.IsNullOrEmpty(row["String1"].ToString()) ? "" : row["String1"].ToString(),
                            String2 = string.IsNullOrEmpty(row["String2"].ToString()) ? "" : row["String2"].ToString(),
                            Number0 = string.IsNullOrEmpty(row["Number0"].ToString()) ? decimal.Zero : decimal.Parse(row["Number0"].ToString()),
                            Number1 = string.IsNullOrEmpty(row["Number1"].ToString()) ? decimal.Zero : decimal.Parse(row["Number1"].ToString()),
                            Number2 = string.IsNullOrEmpty(row["Number2"].ToString()) ? decimal.Zero : decimal.Parse(row["Number2"].ToString()),
                            Date0 = string.IsNullOrEmpty(row["Date0"].ToString()) ? null : DateTime.Parse(row["Date0"].ToString()).ToString("dd/MM/yyyy HH:mm:ss"),
                            Date1 = string.IsNullOrEmpty(row["Date1"].ToString()) ? null : DateTime.Parse(row["Date1"].ToString()).ToString("dd/MM/yyyy HH:mm:ss"),
                            Date2 = string.IsNullOrEmpty(row["Date2"].ToString()) ? null : DateTime.Parse(row["Date2"].ToString()).ToString("dd/MM/yyyy HH:mm:ss"),
                            bool0 = string.IsNullOrEmpty(row["bool0"].ToString()) ? (bool?)null : bool.Parse(row["bool0"].ToString()),
                            bool1 = string.IsNullOrEmpty(row["bool1"].ToString()) ? (bool?)null : bool.Parse(row["bool1"].ToString()),
                            bool2 = string.IsNullOrEmpty(row["bool2"].ToString()) ? (bool?)null : bool.Parse(row["bool2"].ToString()),
                            LOCKUSERCOUNT = string.IsNullOrEmpty(row["LOCKUSERCOUNT"].ToString()) ? 0 : int.Parse(row["LOCKUSERCOUNT"].ToString())
                        });             
                    }

                    // FirstOrDefault returns null when no invoice type has this WDOTID, and the
                    // else branch below then gives the extra fields their generic labels.
                    InvoiceType invoiceType = InvoiceTypes.Where(x => x.ID == row2.Row["WDOTID"].ToString()).FirstOrDefault();

                    // The new collection replaces the grid's source in one assignment, which
                    // happens only after every row has been mapped without error.
                    gcItemsDetails2.ItemsSource = fromLines;
                    // Fixed labels, set again on every run. Columns are looked up by name, so a
                    // column renamed in Item or in the grid must be renamed here too.
                    gcItemsDetails2.Columns["Code"].Header = "Κωδικός Είδους";
                    gcItemsDetails2.Columns["Description"].Header = "Περιγραφή Είδους";
                    gcItemsDetails2.Columns["SetNotes"].Header = "Περιγραφή Σετ";
                    gcItemsDetails2.Columns["Balance"].Header = "Υπόλοιπο Είδους";
                    gcItemsDetails2.Columns["UniName"].Header = "Μ.Μ.";
                    gcItemsDetails2.Columns["UniName2"].Header = "Μ.Μ. 2";
                    gcItemsDetails2.Columns["PQuantity"].Header = "Συλλεγμένη Ποσότητα";
                    gcItemsDetails2.Columns["PQuantityB"].Header = "Συλλεγμένη Ποσότητα Β";
                    gcItemsDetails2.Columns["Price"].Header = "Τιμή";
                    gcItemsDetails2.Columns["Discount"].Header = "Έκπτωση";
                    gcItemsDetails2.Columns["DiscountA"].Header = "Έκπτωση Είδους";
                    gcItemsDetails2.Columns["ItemNature"].Header = "Φύση Είδους";
                    gcItemsDetails2.Columns["Quantity"].Header = "Ποσότητα";
                    gcItemsDetails2.Columns["QuantityB"].Header = "Ποσότητα B";
                    gcItemsDetails2.Columns["Date"].Header = "Ημέρα";
                    gcItemsDetails2.Columns["Time"].Header = "Ώρα";
                    gcItemsDetails2.Columns["Company"].Header = "Σχόλια";
                    gcItemsDetails2.Columns["CompanyItem"].Header = "Σχόλια 2";
                    gcItemsDetails2.Columns["Active"].Header = "Ενεργός Κωδικός";
                    gcItemsDetails2.Columns["ISREJECTED"].Header = "Απορρίφθηκε";
                    gcItemsDetails2.Columns["LotCode"].Header = "Παρτίδα";
                    gcItemsDetails2.Columns["SNCode"].Header = "S/N";
                    gcItemsDetails2.Columns["LOCKUSERCOUNT"].Header = "Αρ. Χρηστών";

                    if (invoiceType != null)
                    {
                        // ExtraFieldsHeaders is a semicolon-separated list. Only positions 23 to
                        // 34 are read here, in the order String0 to String2, Number0 to Number2,
                        // Date0 to Date2 and bool0 to bool2. For example, a value that splits into
                        // 30 parts gives custom labels up to Date0 (position 29), while Date1
                        // onward keep their field names. An empty part also falls back to the
                        // field name.
                        string[] headerssplit = invoiceType.ExtraFieldsHeaders.Split(';');
                        gcItemsDetails2.Columns["String0"].Header = headerssplit.Length > 23 && !string.IsNullOrEmpty(headerssplit[23]) ? headerssplit[23] : "String0";
                        gcItemsDetails2.Columns["String1"].Header = headerssplit.Length > 24 && !string.IsNullOrEmpty(headerssplit[24]) ? headerssplit[24] : "String1";
                        gcItemsDetails2.Columns["String2"].Header = headerssplit.Length > 25 && !string.IsNullOrEmpty(headerssplit[25]) ? headerssplit[25] : "String2";
                        gcItemsDetails2.Columns["Number0"].Header = headerssplit.Length > 26 && !string.IsNullOrEmpty(headerssplit[26]) ? headerssplit[26] : "Number0";
                        gcItemsDetails2.Columns["Number1"].Header = headerssplit.Length > 27 && !string.IsNullOrEmpty(headerssplit[27]) ? headerssplit[27] : "Number1";
                        gcItemsDetails2.Columns["Number2"].Header = headerssplit.Length > 28 && !string.IsNullOrEmpty(headerssplit[28]) ? headerssplit[28] : "Number2";
                        gcItemsDetails2.Columns["Date0"].Header = headerssplit.Length > 29 && !string.IsNullOrEmpty(headerssplit[29]) ? headerssplit[29] : "Date0";
                        gcItemsDetails2.Columns["Date1"].Header = headerssplit.Length > 30 && !string.IsNullOrEmpty(headerssplit[30]) ? headerssplit[30] : "Date1";
                        gcItemsDetails2.Columns["Date2"].Header = headerssplit.Length > 31 && !string.IsNullOrEmpty(headerssplit[31]) ? headerssplit[31] : "Date2";
                        gcItemsDetails2.Columns["bool0"].Header = headerssplit.Length > 32 && !string.IsNullOrEmpty(headerssplit[32]) ? headerssplit[32] : "bool0";
                        gcItemsDetails2.Columns["bool1"].Header = headerssplit.Length > 33 && !string.IsNullOrEmpty(headerssplit[33]) ? headerssplit[33] : "bool1";
                        gcItemsDetails2.Columns["bool2"].Header = headerssplit.Length > 34 && !string.IsNullOrEmpty(headerssplit[34]) ? headerssplit[34] : "bool2";
                    }
                    else
                    {
                        // Resetting to the field names is needed because the header objects are
                        // shared across runs. Without it, labels from the last selected document
                        // of another type would remain.
                        gcItemsDetails2.Columns["String0"].Header = "String0";
                        gcItemsDetails2.Columns["String1"].Header = "String1";
                        gcItemsDetails2.Columns["String2"].Header = "String2";
                        gcItemsDetails2.Columns["Number0"].Header = "Number0";
                        gcItemsDetails2.Columns["Number1"].Header = "Number1";
                        gcItemsDetails2.Columns["Number2"].Header = "Number2";
                        gcItemsDetails2.Columns["Date0"].Header = "Date0";
                        gcItemsDetails2.Columns["Date1"].Header = "Date1";
                        gcItemsDetails2.Columns["Date2"].Header = "Date2";
                        gcItemsDetails2.Columns["bool0"].Header = "bool0";
                        gcItemsDetails2.Columns["bool1"].Header = "bool1";
                        gcItemsDetails2.Columns["bool2"].Header = "bool2";
                    }

                    // The second argument is the table and filter text for the query. Doubling
                    // single quotes keeps a WDOTID or user name containing an apostrophe inside
                    // its literal. A null Username becomes an empty string in the concatenation.
                    DataSet dttemp = await request.FillMobileCombobox("*", "BRWLayout where WDOTID='" + row2.Row["WDOTID"].ToString().Replace("'", "''") + "' and username='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");
                    // Second staleness check, needed because this await also lets a newer
                    // selection start and bind its own lines.
                    if (version != selectionVersion2) return;
                    // A saved layout exists only if the query returned at least one row, and only
                    // the Layout column of the first row is used.
                    if (dttemp != null && dttemp.Tables.Count > 0 && dttemp.Tables[0].Rows.Count > 0)
                    {
                        // The stored layout text is written into a memory stream. It is flushed so
                        // the writer's buffered text reaches the stream, and rewound to position 0
                        // so RestoreLayoutFromStream reads it from the start. Without either step
                        // the grid would get no data.
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();
                        System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
                        writer.Write(dttemp.Tables[0].Rows[0]["Layout"].ToString());
                        writer.Flush();
                        stream.Position = 0;
                        gcItemsDetails2.RestoreLayoutFromStream(stream);

                        // After the restore, focus moves to the first row and the first column
                        // that the restored layout shows.
                        GridColumn colt = grvRowsDetails2.VisibleColumns[0];
                        gcItemsDetails2.View.FocusedRowHandle = 0;
                        grvRowsDetails2.FocusedColumn = colt;
                        grvRowsDetails2.ShowGroupPanel = false;
                        grvRowsDetails2.ShowSearchPanelMode = DevExpress.Xpf.Grid.ShowSearchPanelMode.Always;
                        // The two shelf columns are hidden after the restore, so a saved layout
                        // can never make them visible.
                        gcItemsDetails2.Columns["myShelf"].Visible = false;
                        gcItemsDetails2.Columns["myShelf2"].Visible = false;
                        // Column widths are fitted to the new content after the restored layout
                        // has set which columns are visible.
                        grvRowsDetails2.BestFitColumns();
                    }
                    else
                    {
                        // With no saved layout, widths are fitted once here and again after the
                        // visibility changes below.
                        grvRowsDetails2.BestFitColumns();
                        // Identifier, tracking-flag, parent, previous-quantity, shelf and object
                        // columns are hidden by default, but they stay available in the column
                        // chooser.
                        gcItemsDetails2.Columns["ID"].Visible = false;
                        gcItemsDetails2.Columns["LotID"].Visible = false;
                        gcItemsDetails2.Columns["SNID"].Visible = false;
                        gcItemsDetails2.Columns["SetItemID"].Visible = false;
                        gcItemsDetails2.Columns["isLotTracking"].Visible = false;
                        gcItemsDetails2.Columns["PPEHID"].Visible = false;
                        gcItemsDetails2.Columns["isSNTracking"].Visible = false;
                        gcItemsDetails2.Columns["PickingWDODID"].Visible = false;
                        gcItemsDetails2.Columns["PARENTDODID"].Visible = false;
                        gcItemsDetails2.Columns["Difference"].Visible = false;
                        gcItemsDetails2.Columns["UniName2"].Visible = false;
                        // Difference is the only column also removed from the column chooser, so
                        // users cannot show it from there as they can the others.
                        gcItemsDetails2.Columns["Difference"].ShowInColumnChooser = false;
                        gcItemsDetails2.Columns["PreviousQuantity"].Visible = false;
                        gcItemsDetails2.Columns["PreviousQuantityB"].Visible = false;
                        gcItemsDetails2.Columns["WSTOID"].Visible = false;
                        gcItemsDetails2.Columns["WSTOID2"].Visible = false;
                        gcItemsDetails2.Columns["myItem"].Visible = false;
                        gcItemsDetails2.Columns["myShelf"].Visible = false;
                        gcItemsDetails2.Columns["myShelf2"].Visible = false;
                        // SNCode is placed directly after LotCode so the lot and serial number
                        // appear next to each other.
                        gcItemsDetails2.Columns["SNCode"].VisibleIndex = gcItemsDetails2.Columns["LotCode"].VisibleIndex + 1;
                        // The extra-field columns are hidden by default even though they were
                        // labelled above. A saved layout is what makes them visible.
                        gcItemsDetails2.Columns["String0"].Visible = false;
                        gcItemsDetails2.Columns["String1"].Visible = false;
                        gcItemsDetails2.Columns["String2"].Visible = false;
                        gcItemsDetails2.Columns["Number0"].Visible = false;
                        gcItemsDetails2.Columns["Number1"].Visible = false;
                        gcItemsDetails2.Columns["Number2"].Visible = false;
                        gcItemsDetails2.Columns["Date0"].Visible = false;
                        gcItemsDetails2.Columns["Date1"].Visible = false;
                        gcItemsDetails2.Columns["Date2"].Visible = false;
                        gcItemsDetails2.Columns["bool0"].Visible = false;
                        gcItemsDetails2.Columns["bool1"].Visible = false;
                        gcItemsDetails2.Columns["bool2"].Visible = false;
                        // Second best fit, so the widths match the columns that remain visible
                        // after hiding.
                        grvRowsDetails2.BestFitColumns();
                    }
                }
                else
                {
                    // Only the data source is cleared. Headers and column visibility keep whatever
                    // the previous run set.
                    gcItemsDetails2.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {
                // Every failure in the run ends here, including failed requests, missing tables or
                // columns, and values that float, decimal, DateTime or bool parsing rejects. The
                // full exception text is logged under RowChangeError before the message box shows
                // the short message.
                SetError.NewError("RowChangeError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
