/*
 * Loads a list of allowed document types from the back office through RestRequests, shows them in
 * an editable grid, and writes the edited list back. Set fills the grid list and the static BODots
 * lookup, both keyed as "TYPE-ID" so that a grid row's BODOTID matches a lookup entry. The back
 * office kind read from settings decides how ACTIVE is parsed and which view supplies the lookup.
 * TableView_ShownEditor narrows the BODOTID dropdown to the focused row's TYPE, and
 * SaveButton_Click strips the prefix again before sending the rows. Saving and editing both depend
 * on lists and the request object that Set creates.
 */
using DevExpress.Xpf.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for BO2WMSAllowedTypes.xaml
    /// </summary>
    public partial class BO2WMSAllowedTypes : UserControl
    {
        private RestRequests request;
        private DataSet dsBO2WMSAllowedTypes;
        private DataSet dsBODot;
        private ObservableCollection<BO2WMSAllowedTypeModel> BO2WMSAllowedTypesList;
        /// <summary>
        /// Static, so every instance of this control shares one lookup; each call to Set replaces
        /// it with a new collection.
        /// </summary>
        private static ObservableCollection<Model> _BODots;
        private ObservableCollection<Model> Types;
        public static ObservableCollection<Model> BODots
        {
            get { return _BODots; }
            set { _BODots = value; }
        }
        /// <summary>
        /// Back office kind read in Set; values 0, 1 and 3 query ORGVW_DOT, 2 and 4 query
        /// Z_ORGVW_DOT, and any other value leaves BODots empty.
        /// </summary>
        public int i;
        public BO2WMSAllowedTypes()
        {
            InitializeComponent();
            DataContext = this;
            // Set is async void, so the constructor returns before the data arrives; Set catches
            // and reports its own failures.
            Set();
        }

        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsBO2WMSAllowedTypes = new DataSet();
                dsBODot = new DataSet();
                BODots = new ObservableCollection<Model>();
                Types = new ObservableCollection<Model>();
                var allowedTypesList = new ObservableCollection<BO2WMSAllowedTypeModel>();
                // Throws if the setting is missing or not an integer; the catch then reports it,
                // the grid keeps its previous items, and BODots is left as the empty collection
                // created above.
                i = Int32.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                using (new WaitCursor())
                {
                    dsBO2WMSAllowedTypes = await request.FillBackOfficeCombobox("*", "ZW_BO2WMS_ALLOWED_TYPES");
                    Types.Add(new Model() { ID = "0", Description = "Πωλήσεων" });
                    Types.Add(new Model() { ID = "2", Description = "Ειδών" });
                    Types.Add(new Model() { ID = "4", Description = "Αγορών" });
                    foreach (DataRow row in dsBO2WMSAllowedTypes.Tables[0].Rows)
                    {
                        string Type = "0";
                        bool active = false;
                        Type = row["DOTTYPE"].ToString();
                        // When i is 2, ACTIVE is true only for the text "1"; otherwise the value
                        // must be text that bool.Parse accepts, such as "True", or the whole load
                        // fails.
                        if (i == 2)
                        {
                            active = (row["ACTIVE"].ToString() == "1") ? true : false;
                        }
                        else
                        {
                            active = bool.Parse(row["ACTIVE"].ToString());
                        }
                        // BODOTID is prefixed with the row's DOTTYPE, e.g. DOTTYPE "4" and BODOTID
                        // "ab1" give "4-AB1". This matches the IDs built for BODots below, so the
                        // grid dropdown can show the description.
                        allowedTypesList.Add(new BO2WMSAllowedTypeModel()
                        {
                            ID = row["ID"].ToString(),
                            BODOTID = Type + "-" + row["BODOTID"].ToString().ToUpper(),
                            NOTES = row["NOTES"].ToString(),
                            ACTIVE = active,
                            TYPE = Type
                        });
                    }

                    if (i == 0 || i == 3 || i == 1)
                    {
                        dsBODot = await request.FillBackOfficeCombobox("BOID AS ID,DESCRIPTION,DOTTYPE AS TYPE", "ORGVW_DOT ORDER BY DESCRIPTION");
                        foreach (DataRow row in dsBODot.Tables[0].Rows)
                        {
                            BODots.Add(new Model() { ID = row["TYPE"].ToString() + "-" + row["ID"].ToString().ToUpper(), Description = row["DESCRIPTION"].ToString() });
                        }
                    }
                    else if (i == 2 || i == 4)
                    {
                        dsBODot = await request.FillBackOfficeCombobox("BOID AS ID, DESCRIPTION,DOTTYPE as TYPE", "Z_ORGVW_DOT ORDER BY DESCRIPTION");
                        if (dsBODot != null)
                        {
                            foreach (DataRow row in dsBODot.Tables[0].Rows)
                            {
                                BODots.Add(new Model() { ID = row["TYPE"].ToString() + "-" + row["ID"].ToString().ToUpper(), Description = row["DESCRIPTION"].ToString() });
                            }
                        }
                    }
                    cbTypes.ItemsSource = Types;
                    cbTypes.DisplayMember = "Description";
                    cbTypes.ValueMember = "ID";
                    // The grid is bound to a new collection on every call, so a refresh or a
                    // successful save discards unsaved edits.
                    BO2WMSAllowedTypesList = allowedTypesList;
                    gcBO2WMSAllowedTypes.ItemsSource = BO2WMSAllowedTypesList;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeBO2WMSAllowedTypes", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("BODOTID");
                dt.Columns.Add("NOTES");
                dt.Columns.Add("TYPE");
                dt.Columns.Add("ACTIVE");
                // Every row in the grid list is sent, whether or not it was edited; empty strings
                // become null column values.
                foreach (BO2WMSAllowedTypeModel item in BO2WMSAllowedTypesList)
                {
                    DataRow dtr = dt.NewRow();
                    dtr["ID"] = string.IsNullOrEmpty(item.ID) ? null : item.ID;
                    // Remove(0, 2) drops the one-character type and dash added in Set, e.g.
                    // "4-AB1" becomes "AB1".
                    dtr["BODOTID"] = string.IsNullOrEmpty(item.BODOTID) ? null : item.BODOTID.Remove(0, 2);
                    dtr["NOTES"] = string.IsNullOrEmpty(item.NOTES) ? null : item.NOTES;
                    dtr["TYPE"] = string.IsNullOrEmpty(item.TYPE) ? null : item.TYPE;
                    // bool.ToString never yields an empty string, so the column always receives
                    // item.ACTIVE.
                    dtr["ACTIVE"] = string.IsNullOrEmpty((item.ACTIVE).ToString()) ? false : (item.ACTIVE);
                    dt.Rows.Add(dtr);
                }
                ds.Tables.Add(dt);
                var result = await request.SaveBO2WMSAllowedTypes(ds);
                // Only a result of 1 counts as success; then Set reloads the grid from the back
                // office.
                if (result == 1)
                {
                    DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    Set();
                }
                else
                    DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message,"Αποτυχία",MessageBoxButton.OK,MessageBoxImage.Hand);
            }

        }

        private void TableView_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {
                var tabView = (TableView)sender;
                var s = DataControlBase.CurrentColumnProperty.Name;
                // Runs each time a cell editor opens; only the BODOTID column is handled, and its
                // editor is cast to ComboBoxEdit.
                if (tabView.FocusedColumn.FieldName == "BODOTID")
                {
                    var editor = (ComboBoxEdit)tabView.ActiveEditor;
                    var focusedRow = tabView.FocusedRow as BO2WMSAllowedTypeModel;
                    // Keeps lookup entries whose ID starts with the row's TYPE and a dash, so a
                    // row with TYPE "2" lists only "2-..." entries. If the focused row is not a
                    // BO2WMSAllowedTypeModel, the resulting null reference is caught below and
                    // only written to the console.
                    var dr = (from x in BODots where x.ID.ToUpper().StartsWith($"{focusedRow.TYPE}-")  select x).ToList();
                    ObservableCollection<Model> r = new ObservableCollection<Model>();
                    foreach (Model dtr in dr)
                    {
                        r.Add(dtr);
                    }
                    editor.ItemsSource = r;
                    editor.DisplayMember = "Description";
                    editor.ValueMember = "ID";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Row model bound to the grid; BODOTID holds the prefixed "TYPE-ID" form while loaded, and
        /// the prefix is removed only in the copy built for saving.
        /// </summary>
        public class BO2WMSAllowedTypeModel
        {
            public string ID { get; set; }
            public string BODOTID { get; set; }
            public string NOTES { get; set; }
            public string TYPE { get; set; }
            public bool ACTIVE { get; set; }
        }
    }
}
