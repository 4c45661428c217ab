/*
 * Handles the quality-check results and the toolbar buttons of the invoice details view.
 * UpdateQualityChanges merges the entered PPED values into an item's quality lines and checks each
 * value against the active rules fetched from the server. It then sets the item's ISREJECTED flag,
 * shows any matching rule messages and refreshes the items grid. The button handlers reload the
 * view through Set, open the pallet search dialog, or open a DiagramOrderWindow for the whole
 * invoice or for the selected line. Every handler that has a try block logs exceptions through
 * SetError.NewError and shows the exception message in a box.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Windows;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Grid;

namespace AlnoRexWMS.Views
{
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Plain holder of invoice type settings, made only of settable properties with no logic of
        /// its own.
        /// </summary>
        public class InvoiceType
        {
            public string ID { get; set; }
            public string Description { get; set; }
            public string Type { get; set; }
            public Boolean Xrewsi { get; set; }
            public Boolean Pistwsi { get; set; }
            public string WMSTypeDescr { get; set; }
            public string WMSTypeCode { get; set; }
            public Boolean isDefaultShelfAllowed { get; set; }
            public Boolean isLotTracking { get; set; }
            public Boolean isSNTracking { get; set; }
            public string ExtraFieldsHeaders { get; set; }
        }




        #region ΜΕΘΟΔΟΙ

        /// <summary>
        /// Merges the given PPED values into the item's quality lines, then checks each line whose
        /// PPED is in the list against every active rule for that PPED. Messages from matching
        /// rules are collected, and the item is rejected if any matching rule has Rejected set.
        /// </summary>
        public async void UpdateQualityChanges(Item item, ObservableCollection<QualityCheckLineWindow.PPED> ppeds)
        {
            try
            {
                Boolean isRejected = false;

                // The rules are fetched once before any checks, so every line is tested against
                // the same set of rows from the first table.
                DataSet dsQRules = await request.FillMobileCombobox("*", "PPEDRules where Active=1");

                // Lines are matched to PPEDs by PPEDID; an existing line only has its Value
                // overwritten, so its ID stays the same.
                if (item.QualityCheckLines != null)
                {
                    foreach (var pped in ppeds)
                    {
                        var line = item.QualityCheckLines.Where(x => x.PPEDID == pped.ID).FirstOrDefault();

                        if (line == null)
                        {
                            // A PPED with no matching line gets a new line with a fresh GUID that
                            // is tied to this item's ID.
                            item.QualityCheckLines.Add(new QualityInvoiceLine { ID = Guid.NewGuid().ToString(), InvoiceLineID = item.ID, PPEDID = pped.ID, Value = pped.Value });
                        }
                        else
                        {
                            line.Value = pped.Value;
                        }
                    }
                }
                else
                {
                    // With no existing lines, a new list holding one line per PPED replaces the
                    // null collection.
                    List<QualityInvoiceLine> qualityInvoiceLines = new List<QualityInvoiceLine> { };

                    foreach (var pped in ppeds)
                    {
                        qualityInvoiceLines.Add(new QualityInvoiceLine { ID = Guid.NewGuid().ToString(), InvoiceLineID = item.ID, PPEDID = pped.ID, Value = pped.Value });
                    }

                    item.QualityCheckLines = qualityInvoiceLines;
                }

                string Message = "";

                // Every line is walked, including lines added earlier whose PPED is not in the
                // current list; those lines are skipped below.
                foreach (var line in item.QualityCheckLines)
                {
                    var pped = ppeds.Where(x => x.ID == line.PPEDID).FirstOrDefault();
                    if (pped == null)
                    {
                        continue;
                    }
                    else if (pped.AttrTypeDescr == "Numeric")
                    {
                        var rules = dsQRules.Tables[0].AsEnumerable().Where(x => x["PPEDID"].ToString() == line.PPEDID).ToList();
                        foreach (var rule in rules)
                        {
                            if (rule["VALUE"].ToString() == "Between Min and Max")
                            {
                                // An empty MinValue becomes -100000 and an empty MaxValue becomes
                                // 100000000. For example, with an empty MinValue, a MaxValue of
                                // "50" and a value of "20", the test is 20 >= -100000 and 20 <=
                                // 50, so the rule matches.
                                if (decimal.Parse(line.Value) >= (string.IsNullOrEmpty(pped.MinValue) ? -100000 : decimal.Parse(pped.MinValue)) && decimal.Parse(line.Value) <= (string.IsNullOrEmpty(pped.MaxValue) ? 100000000 : decimal.Parse(pped.MaxValue)))
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    // The Rejected column is read as text and parsed, so it must
                                    // hold "True" or "False" (case-insensitive). The flag is only
                                    // ever set to true, never cleared, so one rejecting match
                                    // rejects the whole item.
                                    if (bool.Parse(rule["Rejected"].ToString()))
                                        isRejected = true;
                                }
                            }
                            else if (rule["VALUE"].ToString() == "Lower Than Min")
                            {
                                // With an empty MinValue, this rule matches only when the value is
                                // below -100000.
                                if (decimal.Parse(line.Value) < (string.IsNullOrEmpty(pped.MinValue) ? -100000 : decimal.Parse(pped.MinValue)))
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    if (bool.Parse(rule["Rejected"].ToString()))
                                        isRejected = true;
                                }
                            }
                            else if (rule["VALUE"].ToString() == "Greater Than Max")
                            {
                                // With an empty MaxValue, this rule matches only when the value is
                                // above 100000000.
                                if (decimal.Parse(line.Value) > (string.IsNullOrEmpty(pped.MaxValue) ? 100000000 : decimal.Parse(pped.MaxValue)))
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    if (bool.Parse(rule["Rejected"].ToString()))
                                        isRejected = true;
                                }
                            }

                        }
                    }
                    else if (pped.AttrTypeDescr == "Bool")
                    {
                        var rules = dsQRules.Tables[0].AsEnumerable().Where(x => x["PPEDID"].ToString() == line.PPEDID).ToList();
                        foreach (var rule in rules)
                        {
                            if (rule["VALUE"].ToString() == "True")
                            {
                                // The stored value is lowercased before the comparison, so "True"
                                // and "TRUE" both match a "True" rule.
                                if (line.Value.ToLower() == "true")
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    if (bool.Parse(rule["Rejected"].ToString()))
                                        isRejected = true;
                                }
                            }
                            else if (rule["VALUE"].ToString() == "False")
                            {
                                if (line.Value.ToLower() == "false")
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    if (bool.Parse(rule["Rejected"].ToString()))
                                        isRejected = true;
                                }
                            }
                        }
                    }
                    else if (pped.AttrTypeDescr == "LookUp")
                    {
                        var rules = dsQRules.Tables[0].AsEnumerable().Where(x => x["PPEDID"].ToString() == line.PPEDID).ToList();
                        foreach (var rule in rules)
                        {
                            // Lookup rules need the rule's VALUE text to equal the entered value
                            // exactly, including case.
                            if (rule["VALUE"].ToString() == line.Value)
                            {
                                Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                if (bool.Parse(rule["Rejected"].ToString()))
                                    isRejected = true;
                            }
                        }
                    }
                }

                // The flag is written even when no rule matched, so a line that passes clears an
                // earlier rejection.
                item.ISREJECTED = isRejected;

                if (!string.IsNullOrEmpty(Message))
                {
                    // A rejected item shows the collected messages with the error icon; otherwise
                    // they appear as a warning.
                    if (isRejected)
                    {
                        DXMessageBox.Show(Message, "Απορριπτέο!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show(Message, "Προειδοποίηση!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                // The grid is refreshed so the new values and the new ISREJECTED state appear
                // without reloading the invoice.
                gcItems.RefreshData();
            }
            catch (Exception ex)
            {
                // A failure in the rule fetch or in parsing a value or flag ends the whole check
                // here, so ISREJECTED keeps its previous value.
                AlnoRexWMS.Functions.SetError.NewError("QualityCheckButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        #endregion

        #region ΚΟΥΜΠΙΑ
        //ΚΟΥΜΠΙ ΑΝΑΝΕΩΣΗΣ
        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The reload runs only when an invoice ID is set; otherwise the click does
                // nothing.
                if (!string.IsNullOrEmpty(ID))
                {
                    Set();
                }
            }
            catch (Exception ex)
            {
                AlnoRexWMS.Functions.SetError.NewError("BtnRefresh_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void newPalletClick(object sender, RoutedEventArgs e)
        {
            // The pallet search dialog gets this view and runs as a modal dialog, so the click
            // waits until it closes.
            SearchPallets searchPallets = new SearchPallets(this);
            searchPallets.ShowDialog();
        }
        
        private void BtnShowDiagramInvoice_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the view is hosted by an invoices window, the diagram is opened with that
                // window; otherwise it gets this view and mode 1. Both paths use the invoice ID.
                if (invoicesWindow != null)
                {
                    DiagramOrderWindow diagramOrderWindow = new DiagramOrderWindow(parentWindow, invoicesWindow, ID);
                    diagramOrderWindow.ShowDialog();
                }
                else
                {
                    DiagramOrderWindow diagramOrderWindow = new DiagramOrderWindow(parentWindow, this, ID, 1);
                    diagramOrderWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AlnoRexWMS.Functions.SetError.NewError("BtnShowDiagram_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnShowDiagram_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                var id = "";

                // The selected grid row is used only if it is an Item, so other row types leave
                // the ID empty.
                if (gcItems.SelectedItem != null)
                {
                    var row = gcItems.SelectedItem as Item;
                    if (row != null)
                    {
                        id = row.ID;
                    }
                }

                // With no usable selected line, no diagram opens; otherwise it opens in mode 2 for
                // that line's ID.
                if (!string.IsNullOrEmpty(id))
                {
                    DiagramOrderWindow diagramOrderWindow = new DiagramOrderWindow(parentWindow, this, id, 2);
                    diagramOrderWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AlnoRexWMS.Functions.SetError.NewError("BtnShowDiagram_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
    }
}
