/*
 * Builds a form of quality-check attribute editors for one item line and hands the edited values
 * back to the invoice details view. Set loads the PPED rows for PPEHID and all active ATTRD rows
 * through RestRequests, and turns each PPED row into a PPED object. It fills each object's Value
 * from WDODQ rows on the server or from the QualityInvoiceLine list passed in, then adds one
 * labelled editor per PPED to dynamicGroup, chosen by attribute type and two-way bound to Value.
 * When opened from DetailedLinesWindow, the String, Numeric, LookUp and Bool editors are disabled
 * and the save button is hidden. Otherwise saving passes line and ppeds to
 * InvoiceDetails.UpdateQualityChanges and closes the window.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using AlnoRexWMS.Entities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for QualityCheckLineWindow.xaml
    /// </summary>
    public partial class QualityCheckLineWindow : ThemedWindow
    {
        /// <summary>
        /// The item being checked: its ID selects the stored WDODQ rows, and the same object is
        /// passed back on save.
        /// </summary>
        Entities.Item line;
        public string PPEHID;
        Functions.RestRequests request;
        DataSet dsPPEDs;
        DataSet dsWDODQ;
        /// <summary>
        /// Loaded once in Set and read by GetLookUpItemsAsync, so it must be filled before any
        /// LookUp editor is built.
        /// </summary>
        DataSet dsATTRD;
        /// <summary>
        /// The binding source for every editor; saving sends this collection, so it holds whatever
        /// the user typed.
        /// </summary>
        ObservableCollection<PPED> ppeds;

        Views.InvoiceDetails invoiceDetails;
        List<QualityInvoiceLine> qLines;
        /// <summary>
        /// Set only by the second constructor; a non-null value is what switches the form to
        /// read-only and hides saving.
        /// </summary>
        DetailedLinesWindow detailedLinesWindow;

        /// <summary>
        /// Set is async void, so the constructor returns before the data arrives and the attribute
        /// group stays empty until the loads finish.
        /// </summary>
        public QualityCheckLineWindow(Entities.Item line, string PPEHID, Views.InvoiceDetails invoiceDetails, List<QualityInvoiceLine> qLines)
        {
            this.qLines = qLines;
            this.invoiceDetails = invoiceDetails;
            this.line = line;
            this.PPEHID = PPEHID;
            this.request = new Functions.RestRequests();

            InitializeComponent();
            this.Set();
        }

        public QualityCheckLineWindow(Entities.Item line, string PPEHID, DetailedLinesWindow detailedLinesWindow, List<QualityInvoiceLine> qLines)
        {
            this.qLines = qLines;
            this.detailedLinesWindow = detailedLinesWindow;
            this.line = line;
            this.PPEHID = PPEHID;
            this.request = new Functions.RestRequests();

            InitializeComponent();
            this.Set();
        }

        /// <summary>
        /// Returns the value unchanged when it is null, empty or made only of letters and digits;
        /// any other value becomes the text NULL. For example "12-3" gives "NULL", so the query
        /// reads PPEHID=NULL and matches no rows.
        /// </summary>
        private static string SqlId(string value)
        {
            if (string.IsNullOrEmpty(value) || value.All(char.IsLetterOrDigit))
                return value;
            return "NULL";
        }

        /// <summary>
        /// The order matters: PPED rows, then their values, then the editors, because editors bind
        /// to Value only after it is filled. Any exception ends the method silently and can leave
        /// the form partly built.
        /// </summary>
        public async void Set()
        {
            try
            {
                //Φορτωση δεδομενων
                dsPPEDs = await request.FillMobileCombobox("PPED.*,attr.Description as AttributeDescr,attr.DIGITS,AttrType.Description as AttrTypeDescr", $"PPED inner join attributes attr on attr.ID=pped.attrid inner join AttrType on AttrType.ID=attr.AttrTypeID where pped.active=1 and PPEHID={SqlId(PPEHID)} order by LineIndex");
                // All active ATTRD rows are fetched in one call; each LookUp attribute later picks
                // its own rows by AttrID.
                dsATTRD = await request.FillMobileCombobox("*", $"ATTRD where active=1");

                //Δημιουργια λιστας με PPED
                ppeds = new ObservableCollection<PPED>();
                foreach (DataRow row in dsPPEDs.Tables[0].Rows)
                {
                    // Empty Digits, Header_Details and LineIndex become 0 and an empty isMandatory
                    // becomes false; text that int.Parse or bool.Parse rejects throws and stops
                    // Set. Value starts empty until a stored or passed-in value replaces it.
                    ppeds.Add(new PPED()
                    {
                        ID = row["ID"].ToString(),
                        AttributeDescr = row["AttributeDescr"].ToString(),
                        Digits = string.IsNullOrEmpty(row["Digits"].ToString()) ? 0 : int.Parse(row["Digits"].ToString()),
                        AttrTypeDescr = row["AttrTypeDescr"].ToString(),
                        PPEHID = row["PPEHID"].ToString(),
                        AttrID = row["AttrID"].ToString(),
                        MinValue = row["MinValue"].ToString(),
                        MaxValue = row["MaxValue"].ToString(),
                        isMandatory = string.IsNullOrEmpty(row["isMandatory"].ToString()) ? false : bool.Parse(row["isMandatory"].ToString()),
                        DefaultValue = row["DefaultValue"].ToString(),
                        Header_Details = string.IsNullOrEmpty(row["Header_Details"].ToString()) ? 0 : int.Parse(row["Header_Details"].ToString()),
                        LineIndex = string.IsNullOrEmpty(row["LineIndex"].ToString()) ? 0 : int.Parse(row["LineIndex"].ToString()),
                        Value = ""
                    });
                }

                // Stored values come from the server when qLines is null, or when it is empty for
                // a line that already has an ID. A line with no ID and no held values gets a fresh list. Otherwise
                // the values already held in qLines fill the form.
                if (qLines == null || qLines.Count == 0 && !string.IsNullOrEmpty(line.ID))
                {
                    //Παιρνουμε τις ηδη ορισμενες απο server τιμες
                    dsWDODQ = await request.FillMobileCombobox("*", $"WDODQ where WDODID={SqlId(line.ID)}");
                    // Each WDODQ row is matched to a PPED by PPEDID; rows with no matching PPED
                    // are ignored, and if several rows share one PPEDID the last one wins.
                    foreach (DataRow row in dsWDODQ.Tables[0].Rows)
                    {
                        // FirstOrDefault means that if two PPED rows shared an ID, only the first
                        // would receive the value.
                        var ppedd = ppeds.Where(x => x.ID == row["PPEDID"].ToString()).FirstOrDefault();
                        if (ppedd != null)
                        {
                            ppedd.Value = row["Value"].ToString();
                        }
                    }
                }
                else if (string.IsNullOrEmpty(line.ID) && qLines.Count == 0)
                {
                    // Gives the new line an empty list; every Value stays as the empty string set
                    // above.
                    line.QualityCheckLines = new List<QualityInvoiceLine>();
                }
                else
                {
                    // Values held by the caller fill the form without a server call, using the
                    // same PPEDID match as the server branch.
                    foreach (QualityInvoiceLine qLine in qLines)
                    {
                        var ppedd = ppeds.Where(x => x.ID == qLine.PPEDID).FirstOrDefault();
                        if (ppedd != null)
                        {
                            ppedd.Value = qLine.Value;
                        }
                    }
                }

                //Δημιουργια dynamic attributes
                foreach (PPED ped in ppeds)
                {
                    // One LayoutItem per PPED, in the LineIndex order the query returned.
                    LayoutItem layoutItem = new LayoutItem() { Label = ped.AttributeDescr };

                    FrameworkElement editor = null;

                    // An AttrTypeDescr other than the five cases leaves editor null, so the item
                    // is added with its label and no editor.
                    switch (ped.AttrTypeDescr)
                    {
                        case "String":
                            editor = new DevExpress.Xpf.Editors.TextEdit()
                            {
                                EditValue = ped.Value
                            };
                            editor.Width = 250;
                            layoutItem.LabelPosition = DevExpress.Xpf.LayoutControl.LayoutItemLabelPosition.Top;
                            editor.HorizontalAlignment = HorizontalAlignment.Left;
                            // The two-way binding writes each edit straight into ped.Value, which
                            // is what UpdateQualityChanges receives.
                            editor.SetBinding(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty, new Binding("Value") { Source = ped, Mode = BindingMode.TwoWay });
                            editor.IsEnabled = detailedLinesWindow == null ? true : false;
                            break;
                        case "Numeric":
                            // Mask n0 lets only whole numbers be typed, with no decimal places.
                            editor = new DevExpress.Xpf.Editors.TextEdit()
                            {
                                Mask = "n0",
                                MaskType = DevExpress.Xpf.Editors.MaskType.Numeric
                            };
                            editor.Width = 100;
                            layoutItem.LabelPosition = DevExpress.Xpf.LayoutControl.LayoutItemLabelPosition.Top;
                            editor.HorizontalAlignment = HorizontalAlignment.Left;
                            editor.SetBinding(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty, new Binding("Value") { Source = ped, Mode = BindingMode.TwoWay });
                            editor.IsEnabled = detailedLinesWindow == null ? true : false;
                            break;
                        case "Date":
                            editor = new DevExpress.Xpf.Editors.DateEdit()
                            {
                                MaskUseAsDisplayFormat = true,
                                Mask = "dd/MM/yyyy",
                                MaskType = DevExpress.Xpf.Editors.MaskType.DateTime
                            };

                            editor.Width = 100;
                            layoutItem.LabelPosition = DevExpress.Xpf.LayoutControl.LayoutItemLabelPosition.Top;
                            editor.HorizontalAlignment = HorizontalAlignment.Left;
                            // StringToDateConverter turns the stored dd/MM/yyyy text into a
                            // DateTime for the editor and back into that text on edit.
                            editor.SetBinding(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty, new Binding("Value") { Source = ped, Mode = BindingMode.TwoWay, Converter = new StringToDateConverter() });
                            break;
                        case "LookUp":
                            editor = new DevExpress.Xpf.Editors.ComboBoxEdit()
                            {
                                ItemsSource = GetLookUpItemsAsync(ped.AttrID),
                                DisplayMember = "Description",
                                ValueMember = "ID"
                            };
                            editor.Width = 250;
                            layoutItem.LabelPosition = DevExpress.Xpf.LayoutControl.LayoutItemLabelPosition.Top;
                            editor.HorizontalAlignment = HorizontalAlignment.Left;
                            editor.SetBinding(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty, new Binding("Value") { Source = ped, Mode = BindingMode.TwoWay });
                            editor.IsEnabled = detailedLinesWindow == null ? true : false;
                            break;
                        case "Bool":
                            editor = new DevExpress.Xpf.Editors.CheckEdit();
                            // IsChecked is bound instead of EditValue; BoolConverter maps the
                            // string Value to a bool and back to "true" or "false".
                            editor.SetBinding(DevExpress.Xpf.Editors.CheckEdit.IsCheckedProperty, new Binding("Value") { Source = ped, Mode = BindingMode.TwoWay, Converter = new BoolConverter() });
                            editor.IsEnabled = detailedLinesWindow == null ? true : false;
                            break;
                    }
                    layoutItem.Content = editor;
                    dynamicGroup.Children.Add(layoutItem);
                    editor = null;
                }

                // In read-only mode invoiceDetails was never set, so hiding the button keeps
                // SaveButton_Click from being reached.
                if (detailedLinesWindow != null)
                {
                    btnSave.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs synchronously over the cached dsATTRD, keeping rows whose AttrID equals the
        /// argument as text. IDs are lowercased, so "ABC" becomes "abc". If dsATTRD is null, the
        /// caught exception returns the empty collection.
        /// </summary>
        public ObservableCollection<Model> GetLookUpItemsAsync(string AttrID)
        {
            ObservableCollection<Model> items = new ObservableCollection<Model>();
            try
            {
                foreach (DataRow row in dsATTRD.Tables[0].Rows)
                {
                    if (row["AttrID"].ToString() == AttrID)
                        items.Add(new Model() { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                }
                return items;
            }
            catch (Exception ex)
            {
                return items;
            }
        }

        /// <summary>
        /// Hands over the bound ppeds as they stand; the window closes only when the call does not
        /// throw, and an exception leaves it open.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                invoiceDetails.UpdateQualityChanges(line, ppeds);
                Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Bridges the string Value and the DateEdit's DateTime, using the fixed dd/MM/yyyy pattern
        /// with the invariant culture.
        /// </summary>
        public class StringToDateConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Null or blank text shows as an empty editor instead of a parsed date.
                if (string.IsNullOrWhiteSpace(value?.ToString())) { return ""; }

                // When the text is not in dd/MM/yyyy form, TryParseExact leaves date at
                // DateTime.MinValue, and that is what the editor shows.
                DateTime.TryParseExact(value?.ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date);

                return date;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // A cleared editor sends a non-DateTime, so Value becomes null instead of a
                // string.
                return value is DateTime date
                    ? date.ToString("dd/MM/yyyy")
                    : null;
            }
        }

        public class BoolConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // bool.TryParse ignores case, so "True" and "true" both check the box; null, empty
                // or any other text leaves it unchecked.
                bool.TryParse(value?.ToString(), out bool res);
                return res;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Writes "true" or "false" in lower case; a null state gives null.
                return value?.ToString().ToLower();
            }
        }

        /// <summary>
        /// One PPED row plus the user's current Value. It raises no change notifications, which is
        /// why Set fills Value before binding the editors.
        /// </summary>
        public class PPED
        {
            public string ID { get; set; }
            public string AttributeDescr { get; set; }
            public int Digits { get; set; }
            public string AttrTypeDescr { get; set; }
            public string PPEHID { get; set; }
            public string AttrID { get; set; }
            public string MinValue { get; set; }
            public string MaxValue { get; set; }
            public bool isMandatory { get; set; }
            public string DefaultValue { get; set; }
            public int Header_Details { get; set; }
            public int LineIndex { get; set; }
            public string Value { get; set; }
        }
    }
}
