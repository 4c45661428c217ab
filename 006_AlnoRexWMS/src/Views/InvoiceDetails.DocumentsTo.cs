/*
 * Loads the lines of the document selected in gcWDocTo into the gcItemsDetails grid each time that
 * selection changes. The handler fetches the lines through request.GetWMSInvoiceLines, turns every
 * row into an Item, and sets column captions, taking the extra-field captions from the matching
 * invoice type. It then restores a grid layout saved for the document type and current user, or
 * applies a default set of hidden and reordered columns when none is found. Two awaits split this
 * work, and the selectionVersion counter lets a handler whose selection has been superseded stop
 * at either point. Any exception is logged through SetError.NewError and shown in a message box.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Binding = System.Windows.Data.Binding;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Resources;
using System.Windows.Media.Animation;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using System.Security.Principal;
using Microsoft.Win32;
using System.ComponentModel.DataAnnotations;
using AlnoRexWMS.Models;
using System.Windows.Media.TextFormatting;
using DevExpress.Xpf.Bars;
using System.Windows.Data;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using DevExpress.Xpf.Printing;
using System.Windows.Threading;
using CheckBox = System.Windows.Controls.CheckBox;
using Application = System.Windows.Application;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged


    {
        /// <summary>
        /// Counter that stamps each run of the selection handler. It is changed only by the
        /// increment below, and WPF resumes awaits on the UI thread, so reads and writes to it do
        /// not overlap.
        /// </summary>
        private int selectionVersion;
        /// <summary>
        /// The handler is async void because it is an event handler, so nothing upstream can
        /// observe its exceptions; the try/catch wrapping the whole body is what keeps a failed
        /// load from escaping.
        /// </summary>
        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                // Takes a new version number before the first await. If the user selects A and
                // then B, B's run holds version 2, and A's run, still holding 1, returns at the
                // next check instead of overwriting B's lines.
                int version = ++selectionVersion;
                // If no row is selected, row2 is null and reading its ID throws, which lands in
                // the catch block below.
                System.Data.DataRowView row2 = ((DevExpress.Xpf.Grid.DataControlBase)gcWDocTo).SelectedItem as DataRowView;
                string ID = row2.Row["ID"].ToString();
                DataSet dsWDod = await request.GetWMSInvoiceLines(ID);
                // Checked right after the await, because another selection may have started while
                // the request was running.
                if (version != selectionVersion) return;
                ObservableCollection<Item> toLines = new();



                // A null dataset clears the detail grid, so lines from the previously selected
                // document are not left on screen.
                if (dsWDod != null)
                {
                    // Expects a table named WMSInvoiceLines in the dataset; if it is absent, the
                    // indexer yields null, the loop throws, and the catch block handles it.
                    foreach (DataRow row in dsWDod.Tables["WMSInvoiceLines"].Rows)
                    {
                        // Insert(0, ...) reverses the row order: server rows A, B, C end up in the
                        // grid as C, B, A. For every column, DBNull and empty values give "", 0,
                        // false or null, and anything else is parsed. float, decimal and DateTime
                        // parsing use the current culture. Difference is ΠΟΣΟΤΗΤΑ minus PITEMS, so
                        // 10 and 4 give 6, and 10 with an empty PITEMS gives 10. PreviousQuantity
                        // and PreviousQuantityB start equal to the loaded quantities. The
                        // bool0–bool2 fields stay null when empty, so they can be told apart from
                        // false.
                        toLines.Insert(0, new Item
                        {
                            ID = (string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString()),
                            PickingWDODID = (string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString()),
                            PARENTDODID = (string.IsNullOrEmpty(row["ParentDODID"].ToString()) ? "" : row["ParentDODID"].ToString()),
                            WSTOID = (string.IsNullOrEmpty(row["WSTOID"].ToString()) ? "" : row["WSTOID"].ToString()),
                            WSTOID2 = (string.IsNullOrEmpty(row["WSTOID2"].ToString()) ? "" : row["WSTOID2"].ToString()),
                            Balance = (string.IsNullOrEmpty(row["Balance"].ToString()) ? 0 : float.Parse(row["Balance"].ToString())),
                            UniName = (string.IsNullOrEmpty(row["UNINAME"].ToString()) ? "" : row["UNINAME"].ToString()),
                            UniName2 = (string.IsNullOrEmpty(row["UNINAME2"].ToString()) ? "" : row["UNINAME2"].ToString()),
                            myItem = new MyItem
                            {
                                ID = (string.IsNullOrEmpty(row["ID_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ID_ΕΙΔΟΥΣ"].ToString()),
                            },
                            myShelf = new MyShelf
                            {
                                ID = (string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ"].ToString()),
                                Code = (string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString()),
                                PalletID = (string.IsNullOrEmpty(row["PALLETID"].ToString()) ? "" : row["PALLETID"].ToString())
                            },
                            myShelf2 = new MyShelf
                            {
                                ID = (string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ2"].ToString()),
                                Code = (string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString()),
                                PalletID = (string.IsNullOrEmpty(row["PALLETID2"].ToString()) ? "" : row["PALLETID2"].ToString())
                            },
                            Code = (string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ"].ToString()),
                            Description = (string.IsNullOrEmpty(row["ΕΙΔΟΣ"].ToString()) ? "" : row["ΕΙΔΟΣ"].ToString()),
                            Price = (string.IsNullOrEmpty(row["ΤΙΜΗ"].ToString()) ? 0 : float.Parse(row["ΤΙΜΗ"].ToString())),
                            Discount = (string.IsNullOrEmpty(row["ΕΚΠΤΩΣΗ"].ToString()) ? 0 : float.Parse(row["ΕΚΠΤΩΣΗ"].ToString())),
                            DiscountA = (string.IsNullOrEmpty(row["ΕΚΠΤΩΣΗ_Α"].ToString()) ? 0 : float.Parse(row["ΕΚΠΤΩΣΗ_Α"].ToString())),
                            Quantity = (string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString())),
                            QuantityB = (string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString())),
                            PQuantity = (string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0 : float.Parse(row["PITEMS"].ToString())),
                            PQuantityB = (string.IsNullOrEmpty(row["PITEMSB"].ToString()) ? 0 : float.Parse(row["PITEMSB"].ToString())),
                            PreviousQuantity = (string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString())),
                            PreviousQuantityB = (string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ_B"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ_B"].ToString())),
                            Company = (string.IsNullOrEmpty(row["NOTES"].ToString()) ? "" : row["NOTES"].ToString()),
                            CompanyItem = (string.IsNullOrEmpty(row["NOTES2"].ToString()) ? "" : row["NOTES2"].ToString()),
                            Date = (string.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToShortDateString()),
                            Time = (string.IsNullOrEmpty(row["CDATE"].ToString()) ? "" : DateTime.Parse(row["CDATE"].ToString()).ToLongTimeString()),
                            Active = (!string.IsNullOrEmpty(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString()) && bool.Parse(row["ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ"].ToString())),
                            isLotTracking = (!string.IsNullOrEmpty(row["isLotTracking"].ToString()) && bool.Parse(row["isLotTracking"].ToString())),
                            PPEHID = (string.IsNullOrEmpty(row["PPEHID"].ToString()) ? "" : row["PPEHID"].ToString()),
                            isSNTracking = (!string.IsNullOrEmpty(row["isSNTracking"].ToString()) && bool.Parse(row["isSNTracking"].ToString())),
                            LotID = (string.IsNullOrEmpty(row["LotID"].ToString()) ? "" : row["LotID"].ToString()),
                            LotCode = (string.IsNullOrEmpty(row["LotCode"].ToString()) ? "" : row["LotCode"].ToString()),
                            SNID = (string.IsNullOrEmpty(row["SNID"].ToString()) ? "" : row["SNID"].ToString()),
                            SNCode = (string.IsNullOrEmpty(row["SNCode"].ToString()) ? "" : row["SNCode"].ToString()),
                            Difference = (string.IsNullOrEmpty(row["ΠΟΣΟΤΗΤΑ"].ToString()) ? 0 : float.Parse(row["ΠΟΣΟΤΗΤΑ"].ToString())) - (string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0 : float.Parse(row["PITEMS"].ToString())),
                            ItemNature = (string.IsNullOrEmpty(row["ItemNature"].ToString()) ? "" : row["ItemNature"].ToString()),
                            SetItemID = (string.IsNullOrEmpty(row["SetID"].ToString()) ? "" : row["SetID"].ToString()),
                            SetCode = (string.IsNullOrEmpty(row["SetCode"].ToString()) ? "" : row["SetCode"].ToString()),
                            SetNotes = (string.IsNullOrEmpty(row["SetNotes"].ToString()) ? "" : row["SetNotes"].ToString()),
                            ISREJECTED = (!string.IsNullOrEmpty(row["isRejected"].ToString()) && bool.Parse(row["isRejected"].ToString())),
                            String0 = (string.IsNullOrEmpty(row["String0"].ToString()) ? "" : row["String0"].ToString()),
                            String1 = (string.IsNullOrEmpty(row["String1"].ToString()) ? "" : row["String1"].ToString()),
                            String2 = (string.IsNullOrEmpty(row["String2"].ToString()) ? "" : row["String2"].ToString()),
                            Number0 = (string.IsNullOrEmpty(row["Number0"].ToString()) ? decimal.Zero : decimal.Parse(row["Number0"].ToString())),
                            Number1 = (string.IsNullOrEmpty(row["Number1"].ToString()) ? decimal.Zero : decimal.Parse(row["Number1"].ToString())),
                            Number2 = (string.IsNullOrEmpty(row["Number2"].ToString()) ? decimal.Zero : decimal.Parse(row["Number2"].ToString())),
                            Date0 = (string.IsNullOrEmpty(row["Date0"].ToString()) ? null : DateTime.Parse(row["Date0"].ToString()).ToString("dd/MM/yyyy HH:mm:ss")),
                            Date1 = (string.IsNullOrEmpty(row["Date1"].ToString()) ? null : DateTime.Parse(row["Date1"].ToString()).ToString("dd/MM/yyyy HH:mm:ss")),
                            Date2 = (string.IsNullOrEmpty(row["Date2"].ToString()) ? null : DateTime.Parse(row["Date2"].ToString()).ToString("dd/MM/yyyy HH:mm:ss")),
                            bool0 = (string.IsNullOrEmpty(row["bool0"].ToString()) ? null : bool.Parse(row["bool0"].ToString())),
                            bool1 = (string.IsNullOrEmpty(row["bool1"].ToString()) ? null : bool.Parse(row["bool1"].ToString())),
                            bool2 = (string.IsNullOrEmpty(row["bool2"].ToString()) ? null : bool.Parse(row["bool2"].ToString())),
                            LOCKUSERCOUNT = (string.IsNullOrEmpty(row["LOCKUSERCOUNT"].ToString()) ? 0 : int.Parse(row["LOCKUSERCOUNT"].ToString())),
                        });
                    }

                    // WDOTID is compared as a string with the ID of each loaded invoice type. If
                    // none matches, invoiceType is null and the generic extra-field captions are
                    // used.
                    InvoiceType invoiceType = InvoiceTypes.Where(x => x.ID == row2.Row["WDOTID"].ToString()).FirstOrDefault();

                    // The new collection is bound before captions and layout are applied, so the
                    // column changes below act on the grid as it shows this document.
                    gcItemsDetails.ItemsSource = toLines;

                    // Columns are looked up by field name, so renaming a property on Item means
                    // updating the matching name here and in the visibility lists below.
                    gcItemsDetails.Columns["Code"].Header = "Κωδικός Είδους";
                    gcItemsDetails.Columns["Description"].Header = "Περιγραφή Είδους";
                    gcItemsDetails.Columns["SetNotes"].Header = "Περιγραφή Σετ";
                    gcItemsDetails.Columns["Balance"].Header = "Υπόλοιπο Είδους";
                    gcItemsDetails.Columns["UniName"].Header = "Μ.Μ.";
                    gcItemsDetails.Columns["UniName2"].Header = "Μ.Μ. 2";
                    gcItemsDetails.Columns["PQuantity"].Header = "Συλλεγμένη Ποσότητα";
                    gcItemsDetails.Columns["PQuantityB"].Header = "Συλλεγμένη Ποσότητα Β";
                    gcItemsDetails.Columns["Price"].Header = "Τιμή";
                    gcItemsDetails.Columns["Discount"].Header = "Έκπτωση";
                    gcItemsDetails.Columns["DiscountA"].Header = "Έκπτωση Είδους";
                    gcItemsDetails.Columns["ItemNature"].Header = "Φύση Είδους";
                    gcItemsDetails.Columns["Quantity"].Header = "Ποσότητα";
                    gcItemsDetails.Columns["QuantityB"].Header = "Ποσότητα B";
                    gcItemsDetails.Columns["Date"].Header = "Ημέρα";
                    gcItemsDetails.Columns["Time"].Header = "Ώρα";
                    gcItemsDetails.Columns["LOCKUSERCOUNT"].Header = "Αρ. Χρηστών";
                    gcItemsDetails.Columns["Company"].Header = "Σχόλια";
                    gcItemsDetails.Columns["CompanyItem"].Header = "Σχόλια 2";
                    gcItemsDetails.Columns["Active"].Header = "Ενεργός Κωδικός";
                    gcItemsDetails.Columns["ISREJECTED"].Header = "Απορρίφθηκε";
                    gcItemsDetails.Columns["LotCode"].Header = "Παρτίδα";
                    gcItemsDetails.Columns["SNCode"].Header = "S/N";
                    if (invoiceType != null)
                    {
                        // ExtraFieldsHeaders is a ';'-separated list, and only segments 23 to 34
                        // are read here, in the order String0, String1, String2, Number0 … bool2.
                        // For example, a list of 25 segments names String0 and String1 from
                        // segments 23 and 24, and the other ten fields keep their own names. An
                        // empty segment also falls back to the field name.
                        string[] headerssplit = invoiceType.ExtraFieldsHeaders.Split(';');
                        gcItemsDetails.Columns["String0"].Header = headerssplit.Length > 23 && !string.IsNullOrEmpty(headerssplit[23]) ? headerssplit[23] : "String0";
                        gcItemsDetails.Columns["String1"].Header = headerssplit.Length > 24 && !string.IsNullOrEmpty(headerssplit[24]) ? headerssplit[24] : "String1";
                        gcItemsDetails.Columns["String2"].Header = headerssplit.Length > 25 && !string.IsNullOrEmpty(headerssplit[25]) ? headerssplit[25] : "String2";
                        gcItemsDetails.Columns["Number0"].Header = headerssplit.Length > 26 && !string.IsNullOrEmpty(headerssplit[26]) ? headerssplit[26] : "Number0";
                        gcItemsDetails.Columns["Number1"].Header = headerssplit.Length > 27 && !string.IsNullOrEmpty(headerssplit[27]) ? headerssplit[27] : "Number1";
                        gcItemsDetails.Columns["Number2"].Header = headerssplit.Length > 28 && !string.IsNullOrEmpty(headerssplit[28]) ? headerssplit[28] : "Number2";
                        gcItemsDetails.Columns["Date0"].Header = headerssplit.Length > 29 && !string.IsNullOrEmpty(headerssplit[29]) ? headerssplit[29] : "Date0";
                        gcItemsDetails.Columns["Date1"].Header = headerssplit.Length > 30 && !string.IsNullOrEmpty(headerssplit[30]) ? headerssplit[30] : "Date1";
                        gcItemsDetails.Columns["Date2"].Header = headerssplit.Length > 31 && !string.IsNullOrEmpty(headerssplit[31]) ? headerssplit[31] : "Date2";
                        gcItemsDetails.Columns["bool0"].Header = headerssplit.Length > 32 && !string.IsNullOrEmpty(headerssplit[32]) ? headerssplit[32] : "bool0";
                        gcItemsDetails.Columns["bool1"].Header = headerssplit.Length > 33 && !string.IsNullOrEmpty(headerssplit[33]) ? headerssplit[33] : "bool1";
                        gcItemsDetails.Columns["bool2"].Header = headerssplit.Length > 34 && !string.IsNullOrEmpty(headerssplit[34]) ? headerssplit[34] : "bool2";
                    }
                    else
                    {
                        // Resets the captions explicitly, so captions set for a previously
                        // selected document type do not carry over to a document with no matching
                        // type.
                        gcItemsDetails.Columns["String0"].Header = "String0";
                        gcItemsDetails.Columns["String1"].Header = "String1";
                        gcItemsDetails.Columns["String2"].Header = "String2";
                        gcItemsDetails.Columns["Number0"].Header = "Number0";
                        gcItemsDetails.Columns["Number1"].Header = "Number1";
                        gcItemsDetails.Columns["Number2"].Header = "Number2";
                        gcItemsDetails.Columns["Date0"].Header = "Date0";
                        gcItemsDetails.Columns["Date1"].Header = "Date1";
                        gcItemsDetails.Columns["Date2"].Header = "Date2";
                        gcItemsDetails.Columns["bool0"].Header = "bool0";
                        gcItemsDetails.Columns["bool1"].Header = "bool1";
                        gcItemsDetails.Columns["bool2"].Header = "bool2";
                    }





                    //Layout saved by this user

                    DataSet dttemp = null;
                    // A WDOTID that does not parse as an integer leaves dttemp null, which sends
                    // control to the default-layout branch. Formatting the parsed value with the
                    // invariant culture puts plain digits into the condition.
                    if (long.TryParse(row2.Row["WDOTID"].ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long wdotId))
                    {
                        // The second argument carries the table name together with its WHERE
                        // condition. Single quotes in the username are doubled, so a name such as
                        // ab'c is written as 'ab''c' inside the string literal.
                        dttemp = await request.FillMobileCombobox("*", "BRWLayout where WDOTID=" + wdotId.ToString(CultureInfo.InvariantCulture) + " and username='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");
                    }
                    // Second staleness check. A superseded run may already have bound its lines
                    // above, but it stops here before touching the layout, and the newer run
                    // rebinds its own collection.
                    if (version != selectionVersion) return;
                    // Only the first matching row's Layout value is used, even if the query
                    // returns several rows.
                    if (dttemp != null && dttemp.Tables.Count > 0 && dttemp.Tables[0].Rows.Count > 0)
                    {
                        // The saved layout text is written into a memory stream because
                        // RestoreLayoutFromStream reads from a stream rather than from a string.
                        var stream = new MemoryStream();
                        var writer = new StreamWriter(stream);
                        writer.Write(dttemp.Tables[0].Rows[0]["Layout"].ToString());
                        writer.Flush();
                        // Flush pushes the writer's buffered text into the stream, and rewinding
                        // to position 0 makes the restore read from the start. Without these two
                        // steps the restore would see an empty or truncated stream.
                        stream.Position = 0;
                        gcItemsDetails.RestoreLayoutFromStream(stream);
                        // Takes the first column that is visible after the restore, then focuses
                        // the first row on it. This relies on the restored layout leaving at least
                        // one column visible.
                        var col = grvRowsDetails.VisibleColumns[0];
                        gcItemsDetails.View.FocusedRowHandle = 0;
                        grvRowsDetails.FocusedColumn = col;
                        grvRowsDetails.ShowGroupPanel = false;
                        grvRowsDetails.ShowSearchPanelMode = ShowSearchPanelMode.Always;
                        // The two shelf object columns are hidden after the restore, so a saved
                        // layout cannot show them.
                        gcItemsDetails.Columns["myShelf"].Visible = false;
                        gcItemsDetails.Columns["myShelf2"].Visible = false;
                        // Refitting after the restore sizes the columns to this document's content
                        // rather than keeping the stored widths.
                        grvRowsDetails.BestFitColumns();
                    }
                    else
                    {
                        // Default layout for users with no saved layout for this document type.
                        // Columns are fitted once here and again after the hiding and reordering
                        // below.
                        grvRowsDetails.BestFitColumns();
                        // Hides the identifier, tracking-flag and bookkeeping columns, along with
                        // all twelve extra fields. The extra-field captions set above still apply
                        // if a user shows those fields again from the column chooser.
                        gcItemsDetails.Columns["ID"].Visible = false;
                        gcItemsDetails.Columns["LotID"].Visible = false;
                        gcItemsDetails.Columns["SNID"].Visible = false;
                        gcItemsDetails.Columns["SetItemID"].Visible = false;
                        gcItemsDetails.Columns["isLotTracking"].Visible = false;
                        gcItemsDetails.Columns["PPEHID"].Visible = false;
                        gcItemsDetails.Columns["isSNTracking"].Visible = false;
                        gcItemsDetails.Columns["PickingWDODID"].Visible = false;
                        gcItemsDetails.Columns["PARENTDODID"].Visible = false;
                        gcItemsDetails.Columns["Difference"].Visible = false;
                        gcItemsDetails.Columns["UniName2"].Visible = false; //UOM2
                        // Difference is both hidden and removed from the column chooser, so unlike
                        // the other hidden columns the user cannot bring it back.
                        gcItemsDetails.Columns["Difference"].ShowInColumnChooser = false;
                        gcItemsDetails.Columns["PreviousQuantity"].Visible = false;
                        gcItemsDetails.Columns["PreviousQuantityB"].Visible = false;
                        gcItemsDetails.Columns["WSTOID"].Visible = false;
                        gcItemsDetails.Columns["WSTOID2"].Visible = false;
                        gcItemsDetails.Columns["myItem"].Visible = false;
                        gcItemsDetails.Columns["myShelf"].Visible = false;
                        gcItemsDetails.Columns["myShelf2"].Visible = false;
                        // Places the serial-number column directly after the lot column, whatever
                        // its default position is.
                        gcItemsDetails.Columns["SNCode"].VisibleIndex = gcItemsDetails.Columns["LotCode"].VisibleIndex + 1;
                        gcItemsDetails.Columns["String0"].Visible = false;
                        gcItemsDetails.Columns["String1"].Visible = false;
                        gcItemsDetails.Columns["String2"].Visible = false;
                        gcItemsDetails.Columns["Number0"].Visible = false;
                        gcItemsDetails.Columns["Number1"].Visible = false;
                        gcItemsDetails.Columns["Number2"].Visible = false;
                        gcItemsDetails.Columns["Date0"].Visible = false;
                        gcItemsDetails.Columns["Date1"].Visible = false;
                        gcItemsDetails.Columns["Date2"].Visible = false;
                        gcItemsDetails.Columns["bool0"].Visible = false;
                        gcItemsDetails.Columns["bool1"].Visible = false;
                        gcItemsDetails.Columns["bool2"].Visible = false;
                        // Refits once the column set and order are final, so widths match the
                        // columns that are actually shown.
                        grvRowsDetails.BestFitColumns();
                    }
                }
                else
                {
                    ((DevExpress.Xpf.Grid.DataControlBase)gcItemsDetails).ItemsSource = (ObservableCollection<Item>)null;
                }
            }
            catch (Exception ex)
            {
                // Every failure in the handler, including null selections, missing tables and
                // parse errors, is recorded under the "RowChangeError" key with the full exception
                // text.
                AlnoRexWMS.Functions.SetError.NewError("RowChangeError", ex.ToString(), ex.Message);
                // After logging, only the exception message is shown to the user, not the stack
                // trace.
                DXMessageBox.Show((ex.Message), "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
    }
}
