/*
 * Relabels the invoice item grid and the extra-field editors. It colours the Balance column, then
 * either restores the current user's saved grid layout for this invoice type or applies a default
 * column arrangement. Fixed column headers are set first. The extra-field editor labels and grid
 * headers come from the selected invoice type's semicolon list, or fall back to generic names.
 * Pallet wording follows the PalletModule setting. The saved layout is read from BRWLayout through
 * request.FillMobileCombobox, and any exception is passed to SetError.NewError and shown to the
 * user.
 */
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using AlnoRexWMS.Functions;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using System.Data.Common;

namespace AlnoRexWMS.Views
{
    public partial class InvoiceDetails : UserControl
    {
        /// <summary>
        /// Because the method is async void, callers cannot await it or catch its exceptions. The
        /// try block therefore covers both the synchronous header work and the awaited layout query
        /// after it.
        /// </summary>
        public async void RefreshLayout()
        {
            try
            {
                // These fixed headers are applied on every call, before any saved layout is
                // restored. Every column named here must exist in gcItems.Columns for the header
                // assignments to succeed.
                gcItems.Columns["Code"].Header = "Κωδικός Είδους";
                gcItems.Columns["Description"].Header = "Περιγραφή Είδους";
                gcItems.Columns["SetNotes"].Header = "Περιγραφή Σετ";
                gcItems.Columns["Balance"].Header = "Υπόλοιπο Είδους";
                gcItems.Columns["UniName"].Header = "Μ.Μ.";
                gcItems.Columns["UniName2"].Header = "Μ.Μ. 2";
                gcItems.Columns["PQuantity"].Header = "Συλλεγμένη Ποσότητα";
                gcItems.Columns["PQuantityB"].Header = "Συλλεγμένη Ποσότητα Β";
                gcItems.Columns["Price"].Header = "Τιμή";
                gcItems.Columns["Discount"].Header = "Έκπτωση";
                gcItems.Columns["DiscountA"].Header = "Έκπτωση Είδους";
                gcItems.Columns["ItemNature"].Header = "Φύση Είδους";
                gcItems.Columns["Quantity"].Header = "Ποσότητα";
                gcItems.Columns["QuantityB"].Header = "Ποσότητα B";
                gcItems.Columns["Date"].Header = "Ημέρα";
                gcItems.Columns["Time"].Header = "Ώρα";
                gcItems.Columns["LOCKUSERCOUNT"].Header = "Αρ. Χρηστών";
                gcItems.Columns["Company"].Header = "Σχόλια";
                gcItems.Columns["CompanyItem"].Header = "Σχόλια 2";
                gcItems.Columns["Active"].Header = "Ενεργός Κωδικός";
                gcItems.Columns["ISREJECTED"].Header = "Απορρίφθηκε";
                gcItems.Columns["myShelf.ID"].Header = "Ράφι";
                gcItems.Columns["myShelf2.ID"].Header = "Ράφι 2";
                // Any PalletModule value other than exactly "Pallet" selects the alternative
                // container wording. The same test drives the second pallet column and the search
                // button text further down.
                gcItems.Columns["myShelf.PalletID"].Header = Properties.Settings.Default.PalletModule == "Pallet" ? "Παλέτα" : "Περιέκτης";
                gcItems.Columns["myShelf2.PalletID"].Header = Properties.Settings.Default.PalletModule == "Pallet" ? "Παλέτα 2" : "Περιέκτης 2";

                // The as cast yields null both when nothing is selected in cbDot and when the
                // selected item is not an InvoiceType, so both cases take the generic-label
                // branch.
                var selectedType = cbDot.SelectedItem as InvoiceType;
                if (selectedType == null)
                {
                    ((LayoutItem)teString0.Parent).Label = "Πεδίο 0(String)";
                    ((LayoutItem)teString1.Parent).Label = "Πεδίο 1(String)";
                    ((LayoutItem)teString2.Parent).Label = "Πεδίο 2(String)";
                    ((LayoutItem)teString3.Parent).Label = "Πεδίο 3(String)";
                    ((LayoutItem)teString4.Parent).Label = "Πεδίο 4(String)";
                    ((LayoutItem)teString5.Parent).Label = "Πεδίο 5(String)";
                    ((LayoutItem)teString6.Parent).Label = "Πεδίο 6(String)";
                    ((LayoutItem)teNumeric0.Parent).Label = "Πεδίο 0(Αριθμητικό)";
                    ((LayoutItem)teNumeric1.Parent).Label = "Πεδίο 1(Αριθμητικό)";
                    ((LayoutItem)teNumeric2.Parent).Label = "Πεδίο 2(Αριθμητικό)";
                    ((LayoutItem)teNumeric3.Parent).Label = "Πεδίο 3(Αριθμητικό)";
                    ((LayoutItem)teNumeric4.Parent).Label = "Πεδίο 4(Αριθμητικό)";
                    ((LayoutItem)teNumeric5.Parent).Label = "Πεδίο 5(Αριθμητικό)";
                    ((LayoutItem)teNumeric6.Parent).Label = "Πεδίο 6(Αριθμητικό)";
                    ((LayoutItem)teDate0.Parent).Label = "Πεδίο 0(Ημερομηνία)";
                    ((LayoutItem)teDate1.Parent).Label = "Πεδίο 1(Ημερομηνία)";
                    ((LayoutItem)teDate2.Parent).Label = "Πεδίο 2(Ημερομηνία)";
                    ((LayoutItem)ceBool0.Parent).Label = "Πεδίο 0(Boolean)";
                    ((LayoutItem)ceBool1.Parent).Label = "Πεδίο 1(Boolean)";
                    ((LayoutItem)ceBool2.Parent).Label = "Πεδίο 2(Boolean)";
                    ((LayoutItem)ceBool3.Parent).Label = "Πεδίο 3(Boolean)";
                    ((LayoutItem)ceBool4.Parent).Label = "Πεδίο 4(Boolean)";
                    ((LayoutItem)ceBool5.Parent).Label = "Πεδίο 5(Boolean)";
                    // Without an invoice type, the twelve extra grid columns simply show their own
                    // field names as headers.
                    gcItems.Columns["String0"].Header = "String0";
                    gcItems.Columns["String1"].Header = "String1";
                    gcItems.Columns["String2"].Header = "String2";
                    gcItems.Columns["Number0"].Header = "Number0";
                    gcItems.Columns["Number1"].Header = "Number1";
                    gcItems.Columns["Number2"].Header = "Number2";
                    gcItems.Columns["Date0"].Header = "Date0";
                    gcItems.Columns["Date1"].Header = "Date1";
                    gcItems.Columns["Date2"].Header = "Date2";
                    gcItems.Columns["bool0"].Header = "bool0";
                    gcItems.Columns["bool1"].Header = "bool1";
                    gcItems.Columns["bool2"].Header = "bool2";
                }
                else
                {
                    // ExtraFieldsHeaders is one semicolon-separated list that is read by position.
                    // Slots 0-6 label the string editors, 7-13 the numeric editors, 14-16 the date
                    // editors, 17-22 the boolean editors, and 23-34 the extra grid column headers.
                    var HeadersSplit = selectedType.ExtraFieldsHeaders.Split(';');
                    // The lambda returns the slot text only when the slot exists and is non-empty,
                    // otherwise the fallback. For "A;;C", slot 0 gives "A", slot 1 is empty so it
                    // falls back, slot 2 gives "C", and slot 3 and beyond fall back.
                    Func<int, string, string> header = (index, fallback) =>
                        HeadersSplit.Length > index && !string.IsNullOrEmpty(HeadersSplit[index]) ? HeadersSplit[index] : fallback;
                    ((LayoutItem)teString0.Parent).Label = header(0, "Πεδίο 0(String)");
                    ((LayoutItem)teString1.Parent).Label = header(1, "Πεδίο 1(String)");
                    ((LayoutItem)teString2.Parent).Label = header(2, "Πεδίο 2(String)");
                    ((LayoutItem)teString3.Parent).Label = header(3, "Πεδίο 3(String)");
                    ((LayoutItem)teString4.Parent).Label = header(4, "Πεδίο 4(String)");
                    ((LayoutItem)teString5.Parent).Label = header(5, "Πεδίο 5(String)");
                    ((LayoutItem)teString6.Parent).Label = header(6, "Πεδίο 6(String)");
                    ((LayoutItem)teNumeric0.Parent).Label = header(7, "Πεδίο 0(Αριθμητικό)");
                    ((LayoutItem)teNumeric1.Parent).Label = header(8, "Πεδίο 1(Αριθμητικό)");
                    ((LayoutItem)teNumeric2.Parent).Label = header(9, "Πεδίο 2(Αριθμητικό)");
                    ((LayoutItem)teNumeric3.Parent).Label = header(10, "Πεδίο 3(Αριθμητικό)");
                    ((LayoutItem)teNumeric4.Parent).Label = header(11, "Πεδίο 4(Αριθμητικό)");
                    ((LayoutItem)teNumeric5.Parent).Label = header(12, "Πεδίο 5(Αριθμητικό)");
                    ((LayoutItem)teNumeric6.Parent).Label = header(13, "Πεδίο 6(Αριθμητικό)");
                    ((LayoutItem)teDate0.Parent).Label = header(14, "Πεδίο 0(Ημερομηνία)");
                    ((LayoutItem)teDate1.Parent).Label = header(15, "Πεδίο 1(Ημερομηνία)");
                    ((LayoutItem)teDate2.Parent).Label = header(16, "Πεδίο 2(Ημερομηνία)");
                    ((LayoutItem)ceBool0.Parent).Label = header(17, "Πεδίο 0(Boolean)");
                    ((LayoutItem)ceBool1.Parent).Label = header(18, "Πεδίο 1(Boolean)");
                    ((LayoutItem)ceBool2.Parent).Label = header(19, "Πεδίο 2(Boolean)");
                    ((LayoutItem)ceBool3.Parent).Label = header(20, "Πεδίο 3(Boolean)");
                    ((LayoutItem)ceBool4.Parent).Label = header(21, "Πεδίο 4(Boolean)");
                    ((LayoutItem)ceBool5.Parent).Label = header(22, "Πεδίο 5(Boolean)");
                    // Grid headers start at slot 23, so a list must contain at least 24 entries
                    // before any grid column gets a custom header; shorter lists only relabel
                    // editors.
                    gcItems.Columns["String0"].Header = header(23, "String0");
                    gcItems.Columns["String1"].Header = header(24, "String1");
                    gcItems.Columns["String2"].Header = header(25, "String2");
                    gcItems.Columns["Number0"].Header = header(26, "Number0");
                    gcItems.Columns["Number1"].Header = header(27, "Number1");
                    gcItems.Columns["Number2"].Header = header(28, "Number2");
                    gcItems.Columns["Date0"].Header = header(29, "Date0");
                    gcItems.Columns["Date1"].Header = header(30, "Date1");
                    gcItems.Columns["Date2"].Header = header(31, "Date2");
                    gcItems.Columns["bool0"].Header = header(32, "bool0");
                    gcItems.Columns["bool1"].Header = header(33, "bool1");
                    gcItems.Columns["bool2"].Header = header(34, "bool2");
                }
                ((btNewPallet.Content as TextBlock).Text) = (Properties.Settings.Default.PalletModule == "Pallet" ? "Αναζήτηση Παλέτας" : "Αναζήτηση Περιέκτη");
                // The two conditions split Balance at zero with no gap. A value of 0 matches only
                // the LessOrEqual rule, so it gets the red format, while 0.5 gets the green one.
                // ApplyToRow false limits the colouring to the Balance cell.
                FormatCondition profitFormatCondition = new FormatCondition { ValueRule = ConditionRule.Greater, ApplyToRow = false, Value1 = 0, FieldName = "Balance", PredefinedFormatName = "GreenFillWithDarkGreenText" };
                FormatCondition profitFormatCondition2 = new FormatCondition { ValueRule = ConditionRule.LessOrEqual, ApplyToRow = false, Value1 = 0, FieldName = "Balance", PredefinedFormatName = "LightRedFillWithDarkRedText" };

                // Each call adds these two conditions to grvRows.FormatConditions.
                grvRows.FormatConditions.Add(profitFormatCondition);
                grvRows.FormatConditions.Add(profitFormatCondition2);
                // Doubling single quotes keeps a name such as O'Neil inside the quoted SQL
                // literal. A null username becomes an empty string so that Replace has a value to
                // work on.
                var userName = (parentWindow.currentUser.Username ?? string.Empty).Replace("'", "''");
                // The first argument selects all columns, and the second supplies the table name
                // plus the filter on invoice type and user. The call is awaited, so the rest of
                // the method resumes after the query returns.
                var dttemp = await request.FillMobileCombobox("*", "BRWLayout where WDOTID=" + invoice.Type + "and username='" + userName + "'");
                // Only the first matching row's Layout value is used. A null result, no tables, or
                // no rows all fall through to the default layout.
                if (dttemp != null && dttemp.Tables.Count > 0 && dttemp.Tables[0].Rows.Count > 0)
                {
                    // The stored layout text is turned into a stream because
                    // RestoreLayoutFromStream reads from a stream rather than from a string.
                    var stream = new MemoryStream();
                    var writer = new StreamWriter(stream);
                    writer.Write(dttemp.Tables[0].Rows[0]["Layout"].ToString());
                    writer.Flush();
                    // Flush pushes the buffered text into the MemoryStream. Resetting Position to
                    // 0 makes the restore read from the start; left at the end, it would find
                    // nothing to read.
                    stream.Position = 0;
                    gcItems.RestoreLayoutFromStream(stream);
                    // If the restored layout leaves no visible columns, indexing VisibleColumns[0]
                    // throws and control passes to the catch block.
                    var column = grvRows.VisibleColumns[0];
                    gcItems.View.FocusedRowHandle = 0;
                    grvRows.FocusedColumn = column;
                }
                else
                {
                    // The default layout hides identifier, tracking and helper columns that are
                    // not meant to be shown to the user.
                    gcItems.Columns["ID"].Visible = false;
                    gcItems.Columns["LotID"].Visible = false;
                    gcItems.Columns["SNID"].Visible = false;
                    gcItems.Columns["SetItemID"].Visible = false;
                    gcItems.Columns["isLotTracking"].Visible = false;
                    gcItems.Columns["PPEHID"].Visible = false;
                    gcItems.Columns["isSNTracking"].Visible = false;
                    gcItems.Columns["PickingWDODID"].Visible = false;
                    gcItems.Columns["PARENTDODID"].Visible = false;
                    gcItems.Columns["Difference"].Visible = false;
                    gcItems.Columns["UniName2"].Visible = false;
                    // Difference is hidden and also kept out of the column chooser, so the user
                    // cannot bring it back; the other hidden columns remain available there.
                    gcItems.Columns["Difference"].ShowInColumnChooser = false;
                    // This places SetCode directly before SetNotes. If SetNotes sits at visible
                    // index 4, SetCode is given index 3.
                    gcItems.Columns["SetCode"].VisibleIndex = gcItems.Columns["SetNotes"].VisibleIndex - 1;
                    gcItems.Columns["PreviousQuantity"].Visible = false;
                    gcItems.Columns["PreviousQuantityB"].Visible = false;
                    gcItems.Columns["WSTOID"].Visible = false;
                    gcItems.Columns["WSTOID2"].Visible = false;
                    gcItems.Columns["myItem"].Visible = false;
                    gcItems.Columns["myShelf"].Visible = false;
                    gcItems.Columns["myShelf2"].Visible = false;
                    // The Πληροφορίες and Εκτύπωση columns are pinned to the second and third
                    // visible positions.
                    gcItems.Columns["Πληροφορίες"].VisibleIndex = 1;
                    gcItems.Columns["Εκτύπωση"].VisibleIndex = 2;
                    // This chain of assignments places each column right after the previous one,
                    // starting from Description. If Description is at 3, the shelf, second shelf,
                    // pallet, second pallet, LotCode and SNCode columns take 4 through 9. The
                    // order matters because each assignment reads the index set just before it.
                    gcItems.Columns["myShelf.ID"].VisibleIndex = gcItems.Columns["Description"].VisibleIndex + 1;
                    gcItems.Columns["myShelf2.ID"].VisibleIndex = gcItems.Columns["myShelf.ID"].VisibleIndex + 1;
                    gcItems.Columns["myShelf.PalletID"].VisibleIndex = gcItems.Columns["myShelf2.ID"].VisibleIndex + 1;
                    gcItems.Columns["myShelf2.PalletID"].VisibleIndex = gcItems.Columns["myShelf.PalletID"].VisibleIndex + 1;
                    gcItems.Columns["LotCode"].VisibleIndex = gcItems.Columns["myShelf2.PalletID"].VisibleIndex + 1;
                    gcItems.Columns["SNCode"].VisibleIndex = gcItems.Columns["LotCode"].VisibleIndex + 1;
                    // By default the extra-field columns are hidden; their headers were still set
                    // above.
                    gcItems.Columns["String0"].Visible = false;
                    gcItems.Columns["String1"].Visible = false;
                    gcItems.Columns["String2"].Visible = false;
                    gcItems.Columns["Number0"].Visible = false;
                    gcItems.Columns["Number1"].Visible = false;
                    gcItems.Columns["Number2"].Visible = false;
                    gcItems.Columns["Date0"].Visible = false;
                    gcItems.Columns["Date1"].Visible = false;
                    gcItems.Columns["Date2"].Visible = false;
                    gcItems.Columns["bool0"].Visible = false;
                    gcItems.Columns["bool1"].Visible = false;
                    gcItems.Columns["bool2"].Visible = false;
                    // Column widths are fitted to content only in the default branch, so a
                    // restored layout keeps its saved widths.
                    grvRows.BestFitColumns();
                }


            }
            catch (Exception ex)
            {
                // The method name, the full exception text and the message are passed to
                // SetError.NewError before the user sees the message box.
                SetError.NewError(nameof(RefreshLayout), ex?.ToString(), ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
