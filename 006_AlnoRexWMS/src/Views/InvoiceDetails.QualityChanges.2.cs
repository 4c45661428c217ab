/*
 * Records entered PPED values on an invoice item as quality-check lines, then checks each line
 * against the active PPEDRules rows and warns the user or marks the item rejected.
 * UpdateQualityChanges first merges the PPED collection into item.QualityCheckLines, then walks
 * those lines and matches the rules for each by PPEDID. Any matched rules build one combined
 * message, and a rejecting rule sets item.ISREJECTED. The grid is refreshed afterwards, and
 * failures are logged and shown instead of thrown. A refresh handler reloads the view through Set
 * when an ID is present.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Windows.QualityCheckLineWindow;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        #region Combo Classes
        /// <summary>
        /// Shape of one entry in the invoice-type combo; a plain property bag with no behaviour.
        /// </summary>
        public class InvoiceType
        {
            public string ID { get; set; }
            public string Description { get; set; }
            public string Type { get; set; }
            public bool Xrewsi { get; set; }
            public bool Pistwsi { get; set; }
            public string WMSTypeDescr { get; set; }
            public string WMSTypeCode { get; set; }
            public bool isDefaultShelfAllowed { get; set; }
            public bool isLotTracking { get; set; }
            public bool isSNTracking { get; set; }
        }
        #endregion

        /// <summary>
        /// Being async void, callers cannot await it or see its exceptions, so every failure must
        /// be handled by the catch below.
        /// </summary>
        public async void UpdateQualityChanges(Entities.Item item, ObservableCollection<PPED> ppeds)
        {
            try
            {
                bool isRejected = false;
                // Every active rule is loaded once up front and then filtered in memory per line,
                // instead of querying per PPED.
                DataSet dsQRules = await request.FillMobileCombobox("*", $"PPEDRules where Active=1");

                // Upsert keyed by PPEDID: an existing line for a PPED gets the new value, and a
                // missing one is added with a fresh GUID. Lines for PPEDs absent from ppeds are
                // kept unchanged.
                if (item.QualityCheckLines != null)
                {
                    foreach (PPED pped in ppeds)
                    {
                        QualityInvoiceLine line = item.QualityCheckLines.Where(x => x.PPEDID == pped.ID).FirstOrDefault();
                        if (line == null)
                        {
                            item.QualityCheckLines.Add(new QualityInvoiceLine
                            {
                                ID = Guid.NewGuid().ToString(),
                                InvoiceLineID = item.ID,
                                PPEDID = pped.ID,
                                Value = pped.Value
                            });
                        }
                        else
                        {
                            line.Value = pped.Value;
                        }
                    }
                }
                else
                {
                    // With no list yet, one line per PPED is built, so the list ends up mirroring
                    // ppeds exactly.
                    List<QualityInvoiceLine> qualityInvoiceLines = new List<QualityInvoiceLine>();
                    foreach (PPED pped in ppeds)
                    {
                        qualityInvoiceLines.Add(new QualityInvoiceLine
                        {
                            ID = Guid.NewGuid().ToString(),
                            InvoiceLineID = item.ID,
                            PPEDID = pped.ID,
                            Value = pped.Value
                        });
                    }
                    item.QualityCheckLines = qualityInvoiceLines;
                }

                // Collects the WarningMessage of every matching rule, one per line, so several
                // hits are reported together in a single box.
                string Message = "";

                foreach (QualityInvoiceLine line in item.QualityCheckLines)
                {
                    PPED pped = ppeds.Where(x => x.ID == line.PPEDID).FirstOrDefault();
                    // Lines with no PPED in the current set, such as older ones kept by the
                    // upsert, are skipped and never rule-checked.
                    if (pped == null) continue;

                    if (pped.AttrTypeDescr == "Numeric")
                    {
                        List<DataRow> rules = dsQRules.Tables[0].AsEnumerable().Where(x => x["PPEDID"].ToString() == line.PPEDID).ToList();
                        foreach (DataRow rule in rules)
                        {
                            if (rule["VALUE"].ToString() == "Between Min and Max")
                            {
                                // An empty MinValue or MaxValue is replaced by -100000 or
                                // 100000000. For example, if Min is empty, Max is "10" and the
                                // value is "5", then -100000 <= 5 <= 10 holds and the rule fires.
                                // A value that is not a decimal throws and ends the whole check in
                                // the catch.
                                if (decimal.Parse(line.Value) >= (String.IsNullOrEmpty(pped.MinValue) ? -100000m : decimal.Parse(pped.MinValue)) && decimal.Parse(line.Value) <= (String.IsNullOrEmpty(pped.MaxValue) ? 100000000m : decimal.Parse(pped.MaxValue)))
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    if (bool.Parse(rule["Rejected"].ToString())) isRejected = true;
                                }
                            }
                            else if (rule["VALUE"].ToString() == "Lower Than Min")
                            {
                                // With no MinValue set, this fires only for values below -100000.
                                if (decimal.Parse(line.Value) < (String.IsNullOrEmpty(pped.MinValue) ? -100000m : decimal.Parse(pped.MinValue)))
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    if (bool.Parse(rule["Rejected"].ToString())) isRejected = true;
                                }
                            }
                            else if (rule["VALUE"].ToString() == "Greater Than Max")
                            {
                                // With no MaxValue set, this fires only for values above
                                // 100000000.
                                if (decimal.Parse(line.Value) > (String.IsNullOrEmpty(pped.MaxValue) ? 100000000m : decimal.Parse(pped.MaxValue)))
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    if (bool.Parse(rule["Rejected"].ToString())) isRejected = true;
                                }
                            }
                        }

                    }
                    else if (pped.AttrTypeDescr == "Bool")
                    {
                        List<DataRow> rules = dsQRules.Tables[0].AsEnumerable().Where(x => x["PPEDID"].ToString() == line.PPEDID).ToList();
                        foreach (DataRow rule in rules)
                        {
                            // Bool rules compare case-insensitively against the line value, so
                            // "True" and "TRUE" both match a "True" rule.
                            if (rule["VALUE"].ToString() == "True")
                            {
                                if (line.Value.ToLower() == "true")
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    if (bool.Parse(rule["Rejected"].ToString())) isRejected = true;
                                }
                            }
                            else if (rule["VALUE"].ToString() == "False")
                            {
                                if (line.Value.ToLower() == "false")
                                {
                                    Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                    if (bool.Parse(rule["Rejected"].ToString())) isRejected = true;
                                }
                            }
                        }

                    }
                    else if (pped.AttrTypeDescr == "LookUp")
                    {
                        // LookUp rules fire on an exact, case-sensitive match between the rule
                        // VALUE and the stored line value.
                        List<DataRow> rules = dsQRules.Tables[0].AsEnumerable().Where(x => x["PPEDID"].ToString() == line.PPEDID).ToList();
                        foreach (DataRow rule in rules)
                        {
                            if (rule["VALUE"].ToString() == line.Value)
                            {
                                Message += rule["WarningMessage"].ToString() + Environment.NewLine;
                                if (bool.Parse(rule["Rejected"].ToString())) isRejected = true;
                            }
                        }

                    }


                }

                // The flag only moves from false to true inside the loop, so one rejecting rule on
                // any line rejects the item. It is recomputed on every call, so a later call with
                // no rejecting hits clears it.
                item.ISREJECTED = isRejected;
                if (!String.IsNullOrEmpty(Message))
                {
                    // A rejection shows an error-icon box and a warning-only result shows a
                    // warning-icon box. Nothing is shown when no rule matched.
                    if (isRejected) DXMessageBox.Show(Message, "Απορριπτέο!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    else DXMessageBox.Show(Message, "Προειδοποίηση!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                }

                // The grid is redrawn so the updated values and rejected state become visible.
                gcItems.RefreshData();
            }
            catch (Exception ex)
            {
                // The full exception text and its message are logged through SetError before being
                // shown to the user.
                AlnoRexWMS.Functions.SetError.NewError("QualityCheckButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Reloads the view through Set, but only when ID is set. Errors are logged and shown
        /// rather than thrown out of the click handler.
        /// </summary>
        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(ID))
                {
                    Set();
                }

            }
            catch (Exception ex)
            {
                AlnoRexWMS.Functions.SetError.NewError("BtnRefresh_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

     
    }
}
