/*
 * Loads and edits the table that maps back-office document and series types to warehouse document
 * and series types, each with its own print form and printer and a separate return set. Set
 * fetches the saved mappings and every lookup list through RestRequests, fills the grid and combo
 * editors, and runs again on refresh and after a successful save. SaveButton_Click copies the grid
 * rows into a DataTable and sends them back in one call. TableView_ShownEditor narrows the series
 * combo of the cell being edited to the series allowed for the type chosen in the same row, using
 * the lists Set filled.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for BO2WMS.xaml
    /// </summary>
    public partial class BO2WMS : UserControl
    {
        /// <summary>
        /// Recreated at the start of every Set call and reused by SaveButton_Click, so a save only
        /// works once Set has run at least once.
        /// </summary>
        private RestRequests request;

        /// <summary>
        /// Raw results of the RestRequests calls; each Set call replaces them with new DataSet
        /// objects before loading.
        /// </summary>
        private DataSet dsBO2WMS;
        /// <summary>
        /// The grid's bound rows; assigned only after all lookup lists are filled, and read again
        /// by SaveButton_Click when building the save table.
        /// </summary>
        private ObservableCollection<BO2WMSModel> BO2WMSList;
        /// <summary>
        /// Back-office document types; IDs are lower-cased when loaded so they match the values
        /// shown by the combo editors.
        /// </summary>
        private ObservableCollection<Entities.Model> BODots;
        private ObservableCollection<Entities.Model> WDots;
        /// <summary>
        /// Pairs of warehouse document type and series, used only to decide which warehouse series
        /// a row may pick.
        /// </summary>
        private ObservableCollection<WSED> Seds;
        /// <summary>
        /// File names only, without folders, of the report files found on the service; shared by
        /// both print form combos.
        /// </summary>
        private ObservableCollection<string> Printforms;
        private ObservableCollection<Entities.Model> Printers;
        /// <summary>
        /// Static, so every instance of this view shares one list, and each Set call on any
        /// instance replaces it.
        /// </summary>
        private static ObservableCollection<SERModel> _BOSers;
        private static ObservableCollection<Entities.Model> _WSers;

        /// <summary>
        /// Read by TableView_ShownEditor to filter the back-office series combo by document type.
        /// </summary>
        public static ObservableCollection<SERModel> BOSers
        {
            get { return _BOSers; }
            set { _BOSers = value; }
        }

        /// <summary>
        /// Full warehouse series list; TableView_ShownEditor filters it through Seds for both the
        /// normal and the return series columns.
        /// </summary>
        public static ObservableCollection<Entities.Model> WSers
        {
            get { return _WSers; }
            set { _WSers = value; }
        }


        private DataSet dsBODot;
        private DataSet dsDot;

        private DataSet dsBOSer;
        private DataSet dsSer;

        private DataSet dsPrinters;

        /// <summary>
        /// DataContext is set to this control before Set starts, so XAML bindings resolve against
        /// its members.
        /// </summary>
        public BO2WMS()
        {
            InitializeComponent();
            DataContext = this;
            Set();
        }

        /// <summary>
        /// Async void, so callers such as the constructor and refresh button do not wait for it;
        /// every load error is caught here, logged and shown, and whatever was filled before the
        /// failure stays in place. A call rebuilds all lists from scratch rather than merging.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsBO2WMS = new DataSet();
                dsBODot = new DataSet();
                dsDot = new DataSet();
                dsBOSer = new DataSet();
                dsSer = new DataSet();
                dsPrinters = new DataSet();
                var bo2wmsList = new ObservableCollection<BO2WMSModel>();
                WDots = new ObservableCollection<Entities.Model>();
                BODots = new ObservableCollection<Entities.Model>();
                BOSers = new ObservableCollection<SERModel>();
                WSers = new ObservableCollection<Entities.Model>();
                Printforms = new ObservableCollection<string>();
                Printers = new ObservableCollection<Entities.Model>();

                // The back-office type comes from the first row of the BackOfficeType table in the
                // connection settings; text that is not a number makes int.Parse throw, which ends
                // in the catch block below.
                int backoffice =
                    int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                // All remote loads run inside this scope, so every request in the load happens
                // within one WaitCursor instance.
                using (new WaitCursor())
                {
                    // The first argument is the select list and the second the FROM part of the
                    // query, as the later calls show with column aliases, joins and ORDER BY
                    // clauses.
                    dsBO2WMS = await request.FillMobileCombobox("*", "BO2WMS");

                    // Each stored mapping becomes one BO2WMSModel; the printer columns come from
                    // PRINTERNICKNAMEID fields, and ACTIVE must read as "True" or "False" or
                    // Boolean.Parse throws.
                    foreach (DataRow dataRow in dsBO2WMS.Tables[0].Rows)
                    {
                        bo2wmsList.Add(new BO2WMSModel()
                        {
                            ID = dataRow["ID"].ToString(),
                            BODOTID = dataRow["BODOTID"].ToString(),
                            BOSERID = dataRow["BOSERID"].ToString(),
                            WDOTID = dataRow["WDOTID"].ToString(),
                            WSERID = dataRow["WSERID"].ToString(),
                            WDOTIDRETURN = dataRow["WDOTIDRETURN"].ToString(),
                            WSERIDRETURN = dataRow["WSERIDRETURN"].ToString(),
                            PRINTFORMRETURN = dataRow["PRINTFORMRETURN"].ToString(),
                            PRINTERRETURN = dataRow["PRINTERNICKNAMEIDRETURN"].ToString(),
                            PRINTFORM = dataRow["PRINTFORM"].ToString(),
                            PRINTER = dataRow["PRINTERNICKNAMEID"].ToString(),
                            NOTES = dataRow["NOTES"].ToString(),
                            ACTIVE = Boolean.Parse(dataRow["ACTIVE"].ToString())
                        });
                    }


                    // Types 0, 1 and 3 read from the ORGVW_ views, types 2 and 4 from the Z_ORGVW_
                    // views; any other value leaves BODots and BOSers empty, so the back-office
                    // combos show no choices.
                    if (backoffice == 0 || backoffice == 3 || backoffice == 1)
                    {
                        // The join with zw_bo2wms_allowed_types keeps only document types listed
                        // there with a matching DOTTYPE.
                        dsBODot = await request.FillBackOfficeCombobox("ORGVW_DOT.BOID AS ID,ORGVW_DOT.DESCRIPTION",
                            "ORGVW_DOT inner join zw_bo2wms_allowed_types a on a.BODOTID=ORGVW_DOT.BOID AND A.DOTTYPE=ORGVW_DOT.DOTTYPE ORDER BY ORGVW_DOT.DESCRIPTION");

                        foreach (DataRow dataRow in dsBODot.Tables[0].Rows)
                        {
                            BODots.Add(new Entities.Model()
                            {
                                ID = dataRow["ID"].ToString().ToLower(),
                                Description = dataRow["Description"].ToString()
                            });
                        }

                        // DOTID is loaded with each series so TableView_ShownEditor can offer only
                        // the series of the row's chosen document type.
                        dsBOSer = await request.FillBackOfficeCombobox("SERID AS ID,SERDESCRIPTION AS DESCRIPTION,DOTID",
                            "ORGVW_SED ORDER BY SERDESCRIPTION");

                        foreach (DataRow dataRow in dsBOSer.Tables[0].Rows)
                        {
                            BOSers.Add(new SERModel()
                            {
                                ID = dataRow["ID"].ToString().ToLower(),
                                Description = dataRow["Description"].ToString(),
                                DOTID = dataRow["DOTID"].ToString()
                            });
                        }
                    }
                    else if (backoffice == 4 || backoffice == 2)
                    {
                        // Same lookups as the branch above, read from the Z_ORGVW_ views; here a
                        // null result is skipped instead of being enumerated.
                        dsBODot = await request.FillBackOfficeCombobox("z_orgvw_dot.BOID AS ID,z_orgvw_dot.DESCRIPTION",
                            "z_orgvw_dot inner join zw_bo2wms_allowed_types a on a.BODOTID=z_orgvw_dot.BOID AND A.DOTTYPE=z_orgvw_dot.DOTTYPE ORDER BY z_orgvw_dot.DESCRIPTION");

                        if (dsBODot != null)
                        {
                            foreach (DataRow dataRow in dsBODot.Tables[0].Rows)
                            {
                                BODots.Add(new Entities.Model()
                                {
                                    ID = dataRow["ID"].ToString().ToLower(),
                                    Description = dataRow["DESCRIPTION"].ToString()
                                });
                            }
                        }

                        dsBOSer = await request.FillBackOfficeCombobox("SERID AS ID,SERDESCRIPTION AS DESCRIPTION,DOTID",
                            "Z_ORGVW_SED ORDER BY SERDESCRIPTION");

                        if (dsBOSer != null)
                        {
                            foreach (DataRow dataRow in dsBOSer.Tables[0].Rows)
                            {
                                BOSers.Add(new SERModel()
                                {
                                    ID = dataRow["ID"].ToString().ToLower(),
                                    Description = dataRow["DESCRIPTION"].ToString(),
                                    DOTID = dataRow["DOTID"].ToString()
                                });
                            }
                        }
                    }

                    // The description joins CODE and NOTES with " - ", so an entry reads as code,
                    // dash, notes.
                    dsDot = await request.FillMobileCombobox("ID,CODE+' - '+ NOTES AS DESCRIPTION",
                        "WDOT ORDER BY CODE");

                    foreach (DataRow dataRow in dsDot.Tables[0].Rows)
                    {
                        WDots.Add(new Entities.Model()
                        {
                            ID = dataRow["ID"].ToString().ToLower(),
                            Description = dataRow["Description"].ToString()
                        });
                    }

                    // Warehouse series descriptions join CODE with the PRINTS column in the same
                    // way.
                    dsSer = await request.FillMobileCombobox("ID,CODE+' - '+ PRINTS AS DESCRIPTION",
                        "WSER ORDER BY CODE");

                    foreach (DataRow dataRow in dsSer.Tables[0].Rows)
                    {
                        WSers.Add(new Entities.Model()
                        {
                            ID = dataRow["ID"].ToString().ToLower(),
                            Description = dataRow["Description"].ToString()
                        });
                    }

                    // Loaded into a local DataSet, since only the ID and the WDOTID and WSERID
                    // pairs are kept.
                    DataSet ds = await request.FillMobileCombobox("*",
                        "WSED");
                    Seds = new ObservableCollection<WSED>();
                    foreach (DataRow dataRow in ds.Tables[0].Rows)
                    {
                        Seds.Add(new WSED()
                        {
                            ID = dataRow["ID"].ToString().ToLower(),
                            WDOTID = dataRow["WDOTID"].ToString(),
                            WSERID = dataRow["WSERID"].ToString()
                        });
                    }

                    // Path.GetFileName drops the folder part, so "CrystalReports\\A.rpt" is stored
                    // as "A.rpt".
                    foreach (string file in await request.GetServiceFiles("CrystalReports\\"))
                    {
                        Printforms.Add(System.IO.Path.GetFileName(file));
                    }

                    cbPrintform.ItemsSource = Printforms;
                    cbPrintformReturn.ItemsSource = Printforms;

                    // Each printer nickname is shown with the description of its branch, joined
                    // through bra.id = printersnicknames.braid.
                    dsPrinters = await request.FillMobileCombobox(
                        "printersnicknames.ID,PrinterNickname+' - ' + bra.Description as Description",
                        "printersnicknames inner join bra on bra.id=printersnicknames.braid");
                    foreach (DataRow dataRow in dsPrinters.Tables[0].Rows)
                    {
                        Printers.Add(new Entities.Model()
                        {
                            ID = dataRow["ID"].ToString().ToLower(),
                            Description = dataRow["Description"].ToString()
                        });
                    }

                    // DisplayMember shows the text while ValueMember stores the lower-cased ID in
                    // the bound row.
                    cbPrinter.ItemsSource = Printers;
                    cbPrinter.DisplayMember = "Description";
                    cbPrinter.ValueMember = "ID";
                    cbPrinterReturn.ItemsSource = Printers;
                    cbPrinterReturn.DisplayMember = "Description";
                    cbPrinterReturn.ValueMember = "ID";

                    cbBODot.ItemsSource = BODots;
                    cbBODot.DisplayMember = "Description";
                    cbBODot.ValueMember = "ID";
                    cbDot.ItemsSource = WDots;
                    cbDot.DisplayMember = "Description";
                    cbDot.ValueMember = "ID";
                    cbDotReturn.ItemsSource = WDots;
                    cbDotReturn.DisplayMember = "Description";
                    cbDotReturn.ValueMember = "ID";

                    // Binding comes last so the grid appears only after every combo has its list;
                    // assigning a new collection also replaces any unsaved edits with the reloaded
                    // rows.
                    BO2WMSList = bo2wmsList;
                    gcBO2WMS.ItemsSource = BO2WMSList;

                }
            }
            catch (Exception ex)
            {
                // Load errors go to the shared error log under the InitializeBO2WMS key with the
                // full exception text, then to a message box.
                SetError.NewError("InitializeBO2WMS", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads everything from the service, throwing away unsaved grid changes.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Sends the whole grid, not only changed rows, as one table; the service result decides
        /// success, and only a success reloads the view.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Columns are untyped and named as the service expects, so the printer values go
                // out as PRINTER and PRINTERRETURN, not the PRINTERNICKNAMEID names they were read
                // from.
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("BODOTID");
                dt.Columns.Add("BOSERID");
                dt.Columns.Add("WDOTID");
                dt.Columns.Add("WSERID");
                dt.Columns.Add("PRINTFORM");
                dt.Columns.Add("PRINTER");
                dt.Columns.Add("WDOTIDRETURN");
                dt.Columns.Add("WSERIDRETURN");
                dt.Columns.Add("PRINTFORMRETURN");
                dt.Columns.Add("PRINTERRETURN");
                dt.Columns.Add("NOTES");
                dt.Columns.Add("ACTIVE");
                // A null BO2WMSList, when no load has completed, makes this loop throw and the
                // catch shows the message.
                foreach (BO2WMSModel item in BO2WMSList)
                {
                    DataRow dtr = dt.NewRow();
                    // Empty or missing text is written as null instead of an empty string, so
                    // unset fields reach the service as empty values; new grid rows with no ID go
                    // out this way.
                    dtr["ID"] = string.IsNullOrEmpty(item.ID) ? null : item.ID;
                    dtr["BODOTID"] = string.IsNullOrEmpty(item.BODOTID) ? null : item.BODOTID;
                    dtr["BOSERID"] = string.IsNullOrEmpty(item.BOSERID) ? null : item.BOSERID;
                    dtr["WDOTID"] = string.IsNullOrEmpty(item.WDOTID) ? null : item.WDOTID;
                    dtr["WSERID"] = string.IsNullOrEmpty(item.WSERID) ? null : item.WSERID;
                    dtr["PRINTFORM"] = string.IsNullOrEmpty(item.PRINTFORM) ? null : item.PRINTFORM;
                    dtr["PRINTER"] = string.IsNullOrEmpty(item.PRINTER) ? null : item.PRINTER;
                    dtr["WDOTIDRETURN"] = string.IsNullOrEmpty(item.WDOTIDRETURN) ? null : item.WDOTIDRETURN;
                    dtr["WSERIDRETURN"] = string.IsNullOrEmpty(item.WSERIDRETURN) ? null : item.WSERIDRETURN;
                    dtr["PRINTFORMRETURN"] = string.IsNullOrEmpty(item.PRINTFORMRETURN) ? null : item.PRINTFORMRETURN;
                    dtr["PRINTERRETURN"] = string.IsNullOrEmpty(item.PRINTERRETURN) ? null : item.PRINTERRETURN;
                    dtr["NOTES"] = string.IsNullOrEmpty(item.NOTES) ? null : item.NOTES;
                    // A bool's text is never empty, so this evaluates to item.ACTIVE itself.
                    dtr["ACTIVE"] = !string.IsNullOrEmpty(item.ACTIVE.ToString()) && item.ACTIVE ? true : false;
                    dt.Rows.Add(dtr);
                }

                ds.Tables.Add(dt);
                // Only a result of exactly 1 counts as saved; any other value shows the failure
                // message and keeps the grid as it is.
                int result = await request.SaveBO2WMS(ds);

                if (result == 1)
                {
                    DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK,
                        MessageBoxImage.Information);
                    Set();
                }
                else
                    DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK,
                        MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                // Save errors go to the console and a message box only, not through SetError like
                // load errors.
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs each time a grid cell editor opens and, for the three series columns, gives the
        /// combo a fresh list built from the row's current type, so changing the type and reopening
        /// the series cell shows the matching series.
        /// </summary>
        private void TableView_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {
                TableView tableData = (TableView)sender;
                // The active editor is cast to ComboBoxEdit; if the column uses another editor the
                // cast throws and the catch shows the message.
                if (tableData.FocusedColumn.FieldName == "BOSERID")
                {
                    ComboBoxEdit edit = (ComboBoxEdit)tableData.ActiveEditor;
                    BO2WMSModel s = tableData.FocusedRow as BO2WMSModel;
                    // With no row or no document type chosen, the combo gets an empty list, so no
                    // series can be picked until a type is set.
                    if (s == null || string.IsNullOrEmpty(s.BODOTID))
                    {
                        ObservableCollection<SERModel> items = new ObservableCollection<SERModel>();
                        edit.ItemsSource = items;
                        edit.DisplayMember = "Description";
                        edit.ValueMember = "ID";
                    }
                    else
                    {

                        // Upper-casing both sides makes the match ignore case, since BODOTID holds
                        // a lower-cased ID while DOTID keeps the service's casing; "ab12" matches
                        // a series with DOTID "AB12".
                        var result = BOSers.Where(x => x.DOTID.ToUpper() == s.BODOTID.ToUpper()).ToList();
                        ObservableCollection<SERModel> itemss = new ObservableCollection<SERModel>();
                        foreach (SERModel serModel in result)
                        {
                            itemss.Add(serModel);
                        }

                        edit.ItemsSource = itemss;
                        edit.DisplayMember = "Description";
                        edit.ValueMember = "ID";
                    }
                    
                }
                
                // Warehouse series are filtered in two steps: the WSED pairs give the allowed
                // series IDs for the document type, then those IDs select entries from WSers.
                if (tableData.FocusedColumn.FieldName == "WSERID")
                {
                    ComboBoxEdit edit = (ComboBoxEdit)tableData.ActiveEditor;
                    BO2WMSModel s = tableData.FocusedRow as BO2WMSModel;
                    if (s == null || string.IsNullOrEmpty(s.WDOTID))
                    {
                        ObservableCollection<Entities.Model> items = new ObservableCollection<Entities.Model>();
                        edit.ItemsSource = items;
                        edit.DisplayMember = "Description";
                        edit.ValueMember = "ID";
                    }
                    else
                    {
                        // WSERID is lower-cased to match WSers IDs, which were lower-cased on
                        // load; a pair with WSERID "X1" keeps the series whose ID is "x1".
                        var wserResult = Seds.Where(x => x.WDOTID.ToUpper() == s.WDOTID.ToUpper()).Select(x => x.WSERID.ToLower()).ToList(); 
                           var result = WSers.Where(x => wserResult.Contains(x.ID)).ToList();
                        ObservableCollection<Entities.Model> itemss = new ObservableCollection<Entities.Model>();
                        foreach (Entities.Model serModel in result)
                        {
                            itemss.Add(serModel);
                        }

                        edit.ItemsSource = itemss;
                        edit.DisplayMember = "Description";
                        edit.ValueMember = "ID";
                    }
                    
                }
                
                // Same filtering as the WSERID column, keyed on the return document type instead.
                if (tableData.FocusedColumn.FieldName == "WSERIDRETURN")
                {
                    ComboBoxEdit edit = (ComboBoxEdit)tableData.ActiveEditor;
                    BO2WMSModel s = tableData.FocusedRow as BO2WMSModel;
                    if (s == null || string.IsNullOrEmpty(s.WDOTIDRETURN))
                    {
                        ObservableCollection<Entities.Model> items = new ObservableCollection<Entities.Model>();
                        edit.ItemsSource = items;
                        edit.DisplayMember = "Description";
                        edit.ValueMember = "ID";
                    }
                    else
                    {
                        var wserResult = Seds.Where(x => x.WDOTID.ToUpper() == s.WDOTIDRETURN.ToUpper()).Select(x => x.WSERID.ToLower()).ToList();
                        var result = WSers.Where(x => wserResult.Contains(x.ID)).ToList();
                        ObservableCollection<Entities.Model> itemss = new ObservableCollection<Entities.Model>();
                        foreach (Entities.Model serModel in result)
                        {
                            itemss.Add(serModel);
                        }

                        edit.ItemsSource = itemss;
                        edit.DisplayMember = "Description";
                        edit.ValueMember = "ID";
                    }

                }
            }
            catch (Exception exception)
            {
                DXMessageBox.Show(exception.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// One grid row and one saved mapping; all IDs are text and ACTIVE is the only typed field.
        /// </summary>
        public class BO2WMSModel
        {
            public string ID { get; set; }
            public string BODOTID { get; set; }
            public string BOSERID { get; set; }
            public string WDOTID { get; set; }
            public string WSERID { get; set; }
            public string PRINTFORM { get; set; }
            public string PRINTER { get; set; }
            public string WDOTIDRETURN { get; set; }
            public string WSERIDRETURN { get; set; }
            public string PRINTFORMRETURN { get; set; }
            public string PRINTERRETURN { get; set; }
            public string NOTES { get; set; }
            public bool ACTIVE { get; set; }
        }

        /// <summary>
        /// A back-office series with the document type it belongs to, which the BOSERID combo
        /// filter checks.
        /// </summary>
        public class SERModel
        {
            public string ID { get; set; }
            public string Description { get; set; }
            public string DOTID { get; set; }
        }

        /// <summary>
        /// One allowed pairing of warehouse document type and series, read from WSED.
        /// </summary>
        public class WSED
        {
            public string ID { get; set; }
            public string WDOTID { get; set; }
            public string WSERID { get; set; }
        }
    }
}
