/*
 * Lets the user add or edit one attribute line of a quality check template, together with the
 * outcome rules for that attribute. The constructor stores the caller's DataRow, the parent
 * details object and the caller's rules table, then starts Set. Set loads the attributes that can
 * be chosen, fills the controls from the row when editing, prepares the rules table, binds the
 * combos and grid, and calls ApplyRules to seed rule rows for the attribute type. Changing the
 * attribute switches which editors are visible and reseeds the rules. Saving writes the values
 * back into the same DataRow and passes it with the rules table to SaveAttribute on the parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Views;
using AlnoRexWMS.Entities;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for QualityAttributeWindow.xaml
    /// </summary>
    public partial class QualityAttributeWindow : ThemedWindow
    {
        /// <summary>
        /// Parent object: its dsPPED holds the attribute lines already in the template, and its
        /// SaveAttribute receives the edited row and rules.
        /// </summary>
        QualityCheckTemplateDetails qualityCheckTemplateDetails;
        /// <summary>
        /// Row shared with the caller and written in place on save; an empty ID marks a new line,
        /// and an ID that parses as a Guid is handled apart from other IDs.
        /// </summary>
        private DataRow row;
        /// <summary>
        /// dsPPEDRules holds the rule rows shown in gcPPEDRules and handed to SaveAttribute.
        /// </summary>
        private DataSet dsattributes, dsPPEDRules;
        private DataTable dtPPEDRules;
        private RestRequests request;
        /// <summary>
        /// Number1 on attribute entries carries the attribute type description, which every type
        /// check in this window compares against ("Numeric", "Bool", "LookUp", "String").
        /// </summary>
        private ObservableCollection<Model> attributes, Header_Details;
        public QualityAttributeWindow(DataRow row, QualityCheckTemplateDetails qualityCheckTemplateDetails, DataTable dtPPEDRules)
        {
            this.qualityCheckTemplateDetails = qualityCheckTemplateDetails;
            this.dtPPEDRules = dtPPEDRules;
            this.row = row;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// async void, so the constructor regains control at the first await and the rest of the
        /// setup finishes later on the UI thread.
        /// </summary>
        public async void Set()
        {
            try
            {
                attributes = new ObservableCollection<Model>();
                Header_Details = new ObservableCollection<Model>();
                // Requests active attributes joined to their type, so each entry knows whether it
                // is numeric, boolean, lookup or text.
                dsattributes = await request.FillMobileCombobox("attr.ID,attr.Description,AttrType.Description as AttrTypeDescr", "Attributes attr inner join AttrType on AttrType.ID=attr.AttrTypeID where attr.Active=1");
                Header_Details.Add(new Model { ID = "1", Description = "Header"});
                Header_Details.Add(new Model { ID = "2", Description = "Γραμμές" });
                if(dsattributes != null)
                { 
                    foreach (DataRow item in dsattributes.Tables[0].Rows)
                    {
                        // Counts template lines already using this attribute; only attributes with
                        // zero matches are offered, so one attribute appears at most once per
                        // template.
                        var count = qualityCheckTemplateDetails.dsPPED.Tables[0].AsEnumerable().Where(x=>x["AttrID"].ToString()== item["ID"].ToString()).Count();
                        if(count==0)attributes.Add(new Model { ID = item["ID"].ToString(), Description = item["Description"].ToString(), Number1 = item["AttrTypeDescr"].ToString() });
                    }
                } 
                if (!string.IsNullOrEmpty(row["ID"].ToString()))
                {
                    label.Content = "Επεξεργασία Χαρακτηριστικού";
                    btnSave.Content = "Αποθήκευση";
                    this.Title = "Επεξεργασία Χαρακτηριστικού";
                    
                    // The edited line's own attribute is added explicitly, because the loop above
                    // leaves out attributes already used in dsPPED and the combo must still be
                    // able to show it.
                    attributes.Add(new Model { ID = row["AttrID"].ToString(), Description = row["AttrDescr"].ToString(), Number1 = dsattributes.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == row["AttrID"].ToString()).First()["AttrTypeDescr"].ToString() });

                    Guid guidOutput;
                    // A Guid ID takes the first branch, where rules come only from the caller's
                    // table; any other ID is used as PPEDID in a query.
                    bool isGuid = Guid.TryParse(row["ID"].ToString(), out guidOutput);
                    if (isGuid)
                    {
                        // The 1=0 condition selects no rows, so the table starts empty but with
                        // the rule columns, and the caller's rules are copied in with ImportRow.
                        dsPPEDRules = await request.FillMobileCombobox("convert(nvarchar(50),ID) ID,convert(nvarchar(50),PPEDID) PPEDID,Value,Rejected,WarningMessage,Active", "PPEDRules where 1=0");
                        if(dtPPEDRules.Rows.Count>0)
                        {
                            foreach (DataRow rule in dtPPEDRules.Rows)
                            {
                                dsPPEDRules.Tables[0].ImportRow(rule);
                            }
                        }
                    }
                    else
                    {
                        dsPPEDRules = await request.FillMobileCombobox("convert(nvarchar(50),ID) ID,convert(nvarchar(50),PPEDID) PPEDID,Value,Rejected,WarningMessage,Active", "PPEDRules where PPEDID=" + (row["ID"].ToString()));
                        foreach (DataRow rule in dtPPEDRules.Rows)
                        {
                            // Caller rules are imported only when no loaded rule has the same ID,
                            // so a rule both loaded and passed in appears once.
                            if(dsPPEDRules.Tables[0].AsEnumerable().Where(x=>x["ID"].ToString()== rule["ID"].ToString()).Count()==0)
                            {
                                dsPPEDRules.Tables[0].ImportRow(rule);
                            }
                        }
                    }
                    teMin.Text = row["MinValue"].ToString();
                    teMax.Text = row["MaxValue"].ToString();
                    // Empty maps to false; any other text goes through bool.Parse, which throws on
                    // text other than True or False and lands in the catch below.
                    ceMandatory.IsChecked = !string.IsNullOrEmpty(row["isMandatory"].ToString()) && bool.Parse(row["isMandatory"].ToString());
                    cbHeaderDetails.EditValue = string.IsNullOrEmpty(row["Header_Details"].ToString()) ? null : row["Header_Details"].ToString();
                    ceActive.IsChecked = !string.IsNullOrEmpty(row["Active"].ToString()) && bool.Parse(row["Active"].ToString());
                    cbAttribute.EditValue = string.IsNullOrEmpty(row["AttrID"].ToString()) ? null : row["AttrID"].ToString();
                    // The attribute of an existing line is fixed; only its settings can change.
                    cbAttribute.IsEnabled = false;
                    var selectedValue = attributes.Where(x => x.ID == cbAttribute.EditValue.ToString()).FirstOrDefault();
                    if(selectedValue!= null)
                    {
                        // The stored default goes to the editor matching the type: a checkbox for
                        // Bool, the lookup combo for LookUp, the text box otherwise.
                        if (selectedValue.Number1 == "Bool") { ceDefault.IsChecked = bool.Parse(row["DefaultValue"].ToString()); }
                        else if (selectedValue.Number1 == "LookUp") { cbDefaultLookup.EditValue = row["DefaultValue"].ToString(); }
                        else { teDefault.Text = row["DefaultValue"].ToString(); }
                    }
                    
                }
                else
                {
                    // A new line starts with no rules, an unchecked default and Active checked.
                    dsPPEDRules = await request.FillMobileCombobox("convert(nvarchar(50),ID) ID,convert(nvarchar(50),PPEDID) PPEDID,Value,Rejected,WarningMessage,Active", "PPEDRules where 1=0");
                    ceDefault.IsChecked = false;
                    ceActive.IsChecked = true;
                }
                cbAttribute.ItemsSource = attributes;
                cbAttribute.ValueMember = "ID";
                cbAttribute.DisplayMember = "Description";
                cbHeaderDetails.ItemsSource = Header_Details;
                cbHeaderDetails.ValueMember = "ID";
                cbHeaderDetails.DisplayMember = "Description";
                // The grid is bound before ApplyRules so the seeded rows appear in it.
                gcPPEDRules.ItemsSource = dsPPEDRules.Tables[0];
                ApplyRules();
            }
            catch (Exception ex)
            {
                // Failures are logged through SetError and shown to the user; the window stays
                // open.
                Functions.SetError.NewError("QualityAttributeWindow", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        private void BtnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Both the attribute and the Header/Details choice are required; a missing one
                // stops the save with a message.
                if (cbAttribute.EditValue == null)
                {
                    DXMessageBox.Show("Σημπληρώστε Χαρακτηριστικό!!", "Προσοχή!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return;
                }
                if (cbHeaderDetails.EditValue == null)
                {
                    DXMessageBox.Show("Σημπληρώστε Header/Γραμμές!!", "Προσοχή!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return;
                }
                
                var selectedValue = attributes.Where(x => x.ID == cbAttribute.EditValue.ToString()).FirstOrDefault();
                // Empty min or max text is stored as DBNull rather than an empty string.
                row["MinValue"] = !string.IsNullOrEmpty(teMin.Text) ? teMin.Text : (object)DBNull.Value;
                row["MaxValue"] = !string.IsNullOrEmpty(teMax.Text) ? teMax.Text : (object)DBNull.Value;
                row["isMandatory"] = ceMandatory.IsChecked.GetValueOrDefault();
                // Example: a Bool attribute with the box checked stores "True"; a LookUp attribute
                // with no value picked falls through to teDefault.Text.
                row["DefaultValue"] = selectedValue.Number1 == "Bool" ? ceDefault.IsChecked.GetValueOrDefault().ToString() : (selectedValue.Number1 == "LookUp" && cbDefaultLookup.EditValue != null) ?
                    cbDefaultLookup.EditValue.ToString() : teDefault.Text;
                row["Header_Details"] = cbHeaderDetails.EditValue;
                row["Active"] = ceActive.IsChecked.GetValueOrDefault();
                row["AttrID"] = cbAttribute.EditValue;
                // The display text is stored as AttrDescr so the parent can show the description
                // without another lookup.
                row["AttrDescr"] = cbAttribute.DisplayText;
                // Only new lines get a position, one past the current count: with 3 lines in
                // dsPPED the new one gets LineIndex 4.
                if (string.IsNullOrEmpty(row["ID"].ToString())) row["LineIndex"] = qualityCheckTemplateDetails.dsPPED.Tables[0].Rows.Count + 1;
                // The row is modified in place before this call; closing happens only if
                // SaveAttribute does not throw.
                qualityCheckTemplateDetails.SaveAttribute(row, dsPPEDRules.Tables[0]);
                this.Close();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("QualityAttributeWindow", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Lookup values of the currently selected LookUp attribute; null until one is chosen, and
        /// read by ApplyRules to build lookup rules.
        /// </summary>
        private DataSet dsAttrD;
        private async void cbAttribute_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                if (cbAttribute.EditValue != null)
                {
                    // Starts from the compact layout with the rules grid hidden; each type branch
                    // below that has rules shows the grid and enlarges the window.
                    gcPPEDRules.Visibility = System.Windows.Visibility.Collapsed;
                    this.Height = 300;
                    var selectedValue = attributes.Where(x => x.ID == cbAttribute.EditValue.ToString()).FirstOrDefault();
                    if (selectedValue != null)
                    {
                        // Numeric attributes show min, max and a numeric-masked default box; other
                        // types clear min, max and default text.
                        if (selectedValue.Number1 == "Numeric")
                        {
                            liMin.Visibility = System.Windows.Visibility.Visible;
                            gcPPEDRules.Visibility = System.Windows.Visibility.Visible;
                            liMax.Visibility = System.Windows.Visibility.Visible;
                            lbteDefault.Visibility = System.Windows.Visibility.Visible;
                            teDefault.MaskType = MaskType.Numeric;
                            this.Height = 500;
                        }
                        else
                        {
                            liMin.Visibility = System.Windows.Visibility.Collapsed;
                            liMax.Visibility = System.Windows.Visibility.Collapsed;
                            teMin.Text = "";
                            teMax.Text = "";
                            // The default text box stays visible only for String attributes among
                            // the non-numeric types.
                            if(selectedValue.Number1!="String") lbteDefault.Visibility = System.Windows.Visibility.Collapsed;
                            teDefault.Text = "";
                            teDefault.MaskType = MaskType.None;
                        }
                        if (selectedValue.Number1 == "Bool")
                        {
                            lbceDefault.Visibility = System.Windows.Visibility.Visible;
                            gcPPEDRules.Visibility = System.Windows.Visibility.Visible;
                            this.Height = 500;
                        }
                        else
                        {
                            lbceDefault.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        if (selectedValue.Number1 == "LookUp")
                        {
                            // Loads the lookup values for the chosen attribute, which fill the
                            // default combo and, through ApplyRules, the rule rows.
                            dsAttrD = await request.FillMobileCombobox("convert(nvarchar(10),ID) as ID,Description", "AttrD where AttrID=" + selectedValue.ID);
                            if(dsAttrD!=null)
                            {
                                lbcbDefault.Visibility = System.Windows.Visibility.Visible;
                                cbDefaultLookup.ItemsSource = dsAttrD.Tables[0].AsDataView();
                                cbDefaultLookup.ValueMember = "ID";
                                cbDefaultLookup.DisplayMember = "Description";
                            }
                            gcPPEDRules.Visibility = System.Windows.Visibility.Visible;
                            this.Height = 500;
                        }
                        else
                        {
                            lbcbDefault.Visibility = System.Windows.Visibility.Collapsed;
                            // Leaving LookUp clears the default combo's items so values of a
                            // previous lookup attribute cannot be picked.
                            cbDefaultLookup.ItemsSource = null;
                            cbDefaultLookup.ValueMember = "ID";
                            cbDefaultLookup.DisplayMember = "Description";
                        }

                    }
                    // Runs after the lookup load has completed, so dsAttrD is current when lookup
                    // rules are built.
                    ApplyRules();
                }                
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Marked async but contains no await, so it runs to completion synchronously.
        /// </summary>
        public async void ApplyRules()
        {
            try
            {
                if (cbAttribute.EditValue != null)
                {
                    // For a new line, rules are rebuilt from scratch so switching attribute type
                    // drops rows seeded for the previous type; an existing line keeps its rules.
                    if (string.IsNullOrEmpty(row["ID"].ToString()))
                    {
                        dsPPEDRules.Tables[0].Rows.Clear();
                    }
                    var selectedValue = attributes.Where(x => x.ID == cbAttribute.EditValue.ToString()).FirstOrDefault();
                    if (selectedValue != null)
                    {
                        if (selectedValue.Number1 == "Numeric")
                        {
                            // Adds one rule row per numeric outcome whose text is not yet in the
                            // table, so running again adds no duplicates; the "VALUE" lookup finds
                            // the Value column because DataTable column names match
                            // case-insensitively when no exact match exists.
                            foreach (var Str in new[] { "Between Min and Max", "Lower Than Min", "Greater Than Max" }) { if (dsPPEDRules.Tables[0].AsEnumerable().Where(x => x["VALUE"].ToString() == Str).Count() == 0) { DataRow dtr = dsPPEDRules.Tables[0].NewRow(); dtr["VALUE"] = Str; dsPPEDRules.Tables[0].Rows.Add(dtr); } }
                        }
                        else if (selectedValue.Number1 == "Bool")
                        {
                            // Bool attributes get one rule row for each of True and False, again
                            // only when missing.
                            foreach (var Str in new[] { "True", "False" }) { if (dsPPEDRules.Tables[0].AsEnumerable().Where(x => x["VALUE"].ToString() == Str).Count() == 0) { DataRow dtr = dsPPEDRules.Tables[0].NewRow(); dtr["VALUE"] = Str; dsPPEDRules.Tables[0].Rows.Add(dtr); } }
                        }
                        else if (selectedValue.Number1 == "LookUp" && dsAttrD != null)
                        {
                            // LookUp attributes get one rule row per lookup description; nothing
                            // is added if the lookup values were not loaded.
                            foreach (DataRow dr in dsAttrD.Tables[0].Rows)
                            {
                                if (dsPPEDRules.Tables[0].AsEnumerable().Where(x => x["VALUE"].ToString() == dr["Description"].ToString()).Count() == 0) { DataRow dtr = dsPPEDRules.Tables[0].NewRow(); dtr["VALUE"] = dr["Description"].ToString(); dsPPEDRules.Tables[0].Rows.Add(dtr); }
                            }
                        }
                    }
                    // Rebinds the grid so it shows the table after rows were cleared or added.
                    gcPPEDRules.ItemsSource = dsPPEDRules.Tables[0];
                }
            }
            catch(Exception ex) 
            {
                Functions.SetError.NewError("QualityAttributeWindow", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
