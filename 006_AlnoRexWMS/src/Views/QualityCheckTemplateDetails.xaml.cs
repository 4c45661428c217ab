/*
 * Edits one quality-check template: a header record, its ordered attribute lines, the value rules
 * of each line, and the stock items linked to the template. Set loads the header, lines and rules
 * through RestRequests into DataSets when PPEHID holds an ID, or loads empty schemas and disables
 * the items tab when it does not. GetItems fills the items grid on its own. SaveAttribute merges
 * edited lines and rules into dsPPED and dsPPEDRules in memory, and SaveAsync later sends header,
 * lines and rules to the server together. Items are kept in the grid's table by AddItems and
 * RemoveButton_Click, and SaveItemsButton_Click sends them in a separate call.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for QualityCheckTemplateDetails.xaml
    /// </summary>
    public partial class QualityCheckTemplateDetails : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Header ID as text. Null or empty means a template not yet saved. SaveAsync and
        /// SaveButton_Click replace it with the ID the server returns.
        /// </summary>
        public String PPEHID;
        /// <summary>
        /// Attribute lines of the template. Table 0 is the source of gcPPED. Lines added locally
        /// carry a GUID string ID until the template is saved and reloaded.
        /// </summary>
        public DataSet dsPPED;
        /// <summary>
        /// Rules of every line of the template, linked to a line by PPEDID, which holds the line's
        /// ID as text.
        /// </summary>
        public DataSet dsPPEDRules;
        /// <summary>
        /// Header row. SaveAsync clones this table's schema to build the payload, so Set must have
        /// finished before a save.
        /// </summary>
        private DataSet dsPPEH;
        RestRequests request;

        /// <summary>
        /// Used as the owner of the items print preview.
        /// </summary>
        public MainWindow parentWindow;

        /// <summary>
        /// Set is async void, so the constructor returns before the server data arrives and the
        /// controls fill in later.
        /// </summary>
        public QualityCheckTemplateDetails(String PPEHID, MainWindow parentWindow)
        {
            this.PPEHID = PPEHID;
            
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        public async void Set()
        {
            try
            {
                // The wait cursor stays on across all the awaits until the using block ends.
                using (new WaitCursor())
                {
                    dsPPEH = new DataSet();
                    dsPPED = new DataSet();
                    if (!String.IsNullOrEmpty(PPEHID))
                    {
                        // long.Parse throws on a non-numeric ID, and Rows[0] throws when no header
                        // has that ID. Either error is shown by the catch below.
                        dsPPEH = await request.FillMobileCombobox("*", "PPEH where ID=" + long.Parse(PPEHID));
                        teCode.Text = dsPPEH.Tables[0].Rows[0]["Code"].ToString();
                        teDescription.Text = dsPPEH.Tables[0].Rows[0]["Description"].ToString();
                        teNotes.Text = dsPPEH.Tables[0].Rows[0]["Notes"].ToString();
                        // An empty Active value leaves the box unchecked. Otherwise the text must
                        // parse as a boolean, such as "True".
                        ceActive.IsChecked = (!String.IsNullOrEmpty(dsPPEH.Tables[0].Rows[0]["Active"].ToString()) && Boolean.Parse(dsPPEH.Tables[0].Rows[0]["Active"].ToString()) == true ? true : false);
                        // ID is converted to nvarchar(50) so that database IDs and locally
                        // generated GUID strings can share one text column.
                        dsPPED = await request.FillMobileCombobox(@"attributes.Description as AttrDescr,convert(nvarchar(50),a.ID) as ID,a.PPEHID,a.AttrID,a.MinValue,a.MaxValue,a.isMandatory,a.DefaultValue,a.Header_Details,a.LineIndex,a.Active",
                                                                                            @"PPED a inner join attributes on a.ATTRID=attributes.ID where a.PPEHID=" + long.Parse(PPEHID));
                        // One query fetches the rules of all lines of this header. PPEDID is also
                        // text so it compares equal to the line IDs.
                        dsPPEDRules = await request.FillMobileCombobox("convert(nvarchar(50),ID) ID,convert(nvarchar(50),PPEDID) PPEDID,Value,Rejected,WarningMessage,Active",
                                                            @"PPEDRules where PPEDID in (select ID from PPED where PPEHID=" + long.Parse(PPEHID) + ")");
                        // Items are linked by PPEHID, so the items tab is usable only once the
                        // template exists.
                        TabItems.IsEnabled = true;

                        GetItems();
                        grvItems.Loaded += (s, e) =>
                        {
                            // Best fit is delayed until the dispatcher is idle, so the columns are
                            // measured after the grid has rendered its rows.
                            this.Dispatcher.InvokeAsync(() => grvItems.BestFitColumns(), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        };

                    }
                    else
                    {
                        // These queries return no rows but still supply the column schemas.
                        // AddAttribute needs them for NewRow and SaveAsync needs them for Clone.
                        dsPPEH = await request.FillMobileCombobox("*", "PPEH where ID=-1");
                        dsPPED = await request.FillMobileCombobox(@"attributes.Description as AttrDescr,convert(nvarchar(50),a.ID) as ID,a.PPEHID,a.AttrID,a.MinValue,a.MaxValue,a.isMandatory,a.DefaultValue,a.Header_Details,a.LineIndex,a.Active",
                                                                                            @"PPED a inner join attributes on a.ATTRID=attributes.ID where 1=0");
                        dsPPEDRules = await request.FillMobileCombobox("convert(nvarchar(50),ID) ID,convert(nvarchar(50),PPEDID) PPEDID,Value,Rejected,WarningMessage,Active",
                                                            @"PPEDRules where 1=0");
                        TabItems.IsEnabled = false;
                    }

                    gcPPED.ItemsSource = dsPPED.Tables[0];
                    // The grid is sorted by LineIndex, so the swaps made in UpRow and DownRow move
                    // lines on screen.
                    gcPPED.SortBy(gcPPED.Columns["LineIndex"], DevExpress.Data.ColumnSortOrder.Ascending);

                }
            }
            catch (Exception ex)
            {
                // If a query fails, the controls filled before the failure keep their new values.
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Loads the stock items linked to the header. Code and Notes are aliased to the captions
        /// that AddItems later writes into. The table it returns becomes the list that AddItems and
        /// RemoveButton_Click edit.
        /// </summary>
        public async void GetItems()
        {
            try
            {
                using (new WaitCursor())
                {
                    if (!String.IsNullOrEmpty(PPEHID))
                    {
                        DataSet dsSto = await request.FillMobileCombobox(@"ID,Code as 'Κωδικός',Notes as 'Περιγραφή'",
                                                        @"Sto where PPEHID=" + long.Parse(PPEHID));
                        // When the request returns null, the grid keeps its previous source.
                        if (dsSto != null)
                        {
                            gcItems.ItemsSource = dsSto.Tables[0];
                            grvItems.BestFitColumns();
                            for (int k = 0; k < gcItems.Columns.Count; k++)
                            {
                                // Any column whose caption contains "ID" is hidden, such as the
                                // key column. It stays in the table because SaveItemsButton_Click
                                // reads it.
                                if (gcItems.Columns[k].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[k].Visible = false;
                                string FieldType = gcItems.Columns[k].FieldType.ToString();
                                // DateTime columns are given a day/month/year and time display
                                // format.
                                if (FieldType == "System.DateTime")
                                {
                                    gcItems.Columns[k].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads everything from the server. Unsaved local changes to lines, rules and items are
        /// replaced.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    // A new template is sent with ID -1. A non-empty result is the saved ID, and
                    // Set then reloads, so GUID line IDs are replaced by the server's rows.
                    String Result = await SaveAsync(String.IsNullOrEmpty(PPEHID) ? -1: long.Parse(PPEHID));
                    if (!String.IsNullOrEmpty(Result))
                    {
                        PPEHID = Result;
                        Set();
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds a three-table DataSet (header, lines, rules) and sends it in one request. Code
        /// and Description are checked only after the payload is built, and a failed check sends
        /// nothing. Returns the saved header ID, or an empty string for any failure, so the caller
        /// reloads only on success.
        /// </summary>
        private async Task<String> SaveAsync(long ID)
        {
            try
            {

                string message = "";
                DataTable dt = new DataTable();
                // Clone copies the columns without the loaded rows, so the payload's header table
                // holds only the row built here.
                dt = dsPPEH.Tables[0].Clone();

                DataRow row = dt.NewRow();
                CultureInfo culture = new CultureInfo("en-us");

                row["ID"] = ID;
                row["CODE"] = teCode.Text;
                row["DESCRIPTION"] = teDescription.Text;
                row["NOTES"] = teNotes.Text;
                // A null checkbox state is stored as false.
                row["ACTIVE"] = ceActive.IsChecked == null ? false : ceActive.IsChecked;

                dt.Rows.Add(row);
                dt.TableName = "PPEH";
                // Renames the live table. The copy taken below carries this name into the payload.
                dsPPED.Tables[0].TableName = "PPED";

                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // Copies are sent so the payload does not share rows with the grid-bound tables.
                ds.Tables.Add(dsPPED.Tables[0].Copy());
                ds.Tables.Add(dsPPEDRules.Tables[0].Copy());
                // Messages collect one per line, so the warning lists both missing fields at once.
                if (String.IsNullOrEmpty(teCode.Text)) message += "Σημπληρώστε Κωδικό!" + Environment.NewLine;
                if (String.IsNullOrEmpty(teDescription.Text)) message += "Σημπληρώστε Περιγραφή!" + Environment.NewLine;

                if (String.IsNullOrEmpty(message))
                {
                    String result = await request.SaveQualityCheckTemplate(ds);
                    // The reply is read as "status#payload". For example, "0#57" is a success with
                    // new ID "57". Any other status shows the second part as the error text.
                    String[] resultsplit = result.Split('#');
                    if (resultsplit[0] == "0") {
                        this.PPEHID = resultsplit[1];
                        DXMessageBox.Show("Επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        return resultsplit[1];
                    }
                    else
                    {
                        DXMessageBox.Show(resultsplit[1], "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return "";
                    }
                }
                else
                {
                    DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return "";
                }
            }
            catch (Exception ex)
            {
                // Returning empty tells SaveButton_Click not to change PPEHID or reload.
                SetError.NewError("SaveButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return "";
            }
        }


        /// <summary>
        /// Copies the focused line's rules into a separate table, so the dialog works on that copy
        /// rather than on dsPPEDRules. CopyToDataTable throws on an empty sequence, so a line with
        /// no rules gets an empty clone of the schema. With no focused row, item is null and the
        /// error goes to the catch.
        /// </summary>
        private async void EditButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcPPED.GetFocusedRow() as DataRowView;
                var filteredRows = dsPPEDRules.Tables[0].AsEnumerable()
                                         .Where(x => x["PPEDID"].ToString() == item.Row["ID"].ToString());
                DataTable dtTemp;
                if (filteredRows.Any())
                {
                    dtTemp = filteredRows.CopyToDataTable();
                }
                else
                {
                    dtTemp = dsPPEDRules.Tables[0].Clone();
                }

                QualityAttributeWindow qualityAttributeWindow = new QualityAttributeWindow(item.Row, this, dtTemp);
                qualityAttributeWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void AddAttribute(object sender, RoutedEventArgs e)
        {
            // A detached row whose ID is empty, so SaveAttribute treats it as a new line. Its rule
            // table starts with no columns.
            QualityAttributeWindow qualityAttributeWindow = new QualityAttributeWindow(dsPPED.Tables[0].NewRow(), this,new DataTable());
            qualityAttributeWindow.ShowDialog();
        }

        private void AddItemClick(object sender, RoutedEventArgs e)
        {
            AddQualityCheckItems addQualityCheckItems = new AddQualityCheckItems(this);
            addQualityCheckItems.ShowDialog();
        }


        /// <summary>
        /// Merges one line and its rules into the in-memory DataSets. A line with an empty ID gets
        /// a GUID, is added to dsPPED, and all its rules are added under that GUID. For an existing
        /// line, each incoming rule is matched by ID: an unmatched rule is inserted with a new
        /// GUID, and a matched rule has its fields overwritten. Rules absent from dataTable are
        /// left as they are. Empty Rejected or Active values become false. Exceptions are discarded
        /// without a message.
        /// </summary>
        public void SaveAttribute(DataRow row, DataTable dataTable)
        {
            try
            {
                if (String.IsNullOrEmpty(row["ID"].ToString()))
                {
                    // A GUID string fits because Set loads the ID column as text.
                    string MyID = System.Guid.NewGuid().ToString();
                    row["ID"] = MyID;
                    dsPPED.Tables[0].Rows.Add(row);
                    foreach (DataRow r in dataTable.Rows)
                    {
                        DataRow dr = dsPPEDRules.Tables[0].NewRow();
                        dr["ID"] = System.Guid.NewGuid().ToString();
                        dr["PPEDID"] = MyID;
                        dr["VALUE"] = r["Value"].ToString();
                        dr["Rejected"] = !String.IsNullOrEmpty(r["Rejected"].ToString()) && Boolean.Parse(r["Rejected"].ToString()) == true ? true : false;
                        dr["WarningMessage"] = r["WarningMessage"].ToString();
                        dr["Active"] = !String.IsNullOrEmpty(r["Active"].ToString()) && Boolean.Parse(r["Active"].ToString()) == true ? true : false;
                        dsPPEDRules.Tables[0].Rows.Add(dr);
                    }
                }
                else
                {
                    foreach (DataRow r in dataTable.Rows)
                    {
                        // A rule with an empty ID, or one not yet in dsPPEDRules, falls into this
                        // insert branch.
                        if (dsPPEDRules.Tables[0].AsEnumerable()
                               .Where(x => x["ID"].ToString() == r["ID"].ToString()).Count() == 0)
                        {
                            DataRow dr = dsPPEDRules.Tables[0].NewRow();
                            dr["ID"] = System.Guid.NewGuid().ToString();
                            dr["PPEDID"] = row["ID"].ToString();
                            dr["VALUE"] = r["Value"].ToString();
                            dr["Rejected"] = !String.IsNullOrEmpty(r["Rejected"].ToString()) && Boolean.Parse(r["Rejected"].ToString()) == true ? true : false;
                            dr["WarningMessage"] = r["WarningMessage"].ToString();
                            dr["Active"] = !String.IsNullOrEmpty(r["Active"].ToString()) && Boolean.Parse(r["Active"].ToString()) == true ? true : false;
                            dsPPEDRules.Tables[0].Rows.Add(dr);
                        }
                        else
                        {
                            DataRow dr = dsPPEDRules.Tables[0].AsEnumerable()
                                          .Where(x => x["ID"].ToString() == r["ID"].ToString()).First();
                            dr["VALUE"] = r["Value"].ToString();
                            dr["Rejected"] = !String.IsNullOrEmpty(r["Rejected"].ToString()) && Boolean.Parse(r["Rejected"].ToString()) == true ? true : false;
                            dr["WarningMessage"] = r["WarningMessage"].ToString();
                            dr["Active"] = !String.IsNullOrEmpty(r["Active"].ToString()) && Boolean.Parse(r["Active"].ToString()) == true ? true : false;
                        }
                    }
                    
                }
            }
            catch (Exception)
            {

            }
        }


        private void ExportItems_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Shows the print preview of the items grid, owned by the main window.
                grvItems.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                AlnoRexWMS.Functions.SetError.NewError("ExportButton_Click", ex == null ? "" : ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }




        /// <summary>
        /// Swaps the focused line's LineIndex with the line one position up. For example, with the
        /// focused line at 3, the line at 2 becomes 3 and the focused line becomes 2, and the
        /// grid's sort then redraws the order. Index 1 is treated as the top. If no line holds the
        /// target index, only the focused line changes. A non-numeric index throws, and the error
        /// is ignored.
        /// </summary>
        private void UpRow(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView item = gcPPED.GetFocusedRow() as DataRowView;
                if (item != null)
                {
                    int curIndex = int.Parse(item["LineIndex"].ToString());
                    if (curIndex == 1)
                    {
                        return;
                    }

                    int IndexToGo = curIndex - 1;
                    DataRow prevItem = dsPPED.Tables[0].AsEnumerable()
                                         .Where(x => x["LineIndex"].ToString() == IndexToGo.ToString()).FirstOrDefault();
                    if (prevItem != null)
                        prevItem["LineIndex"] = curIndex.ToString();
                    item["LineIndex"] = IndexToGo;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Mirror of UpRow moving one position down. The row count is taken as the last index,
        /// which assumes indices run 1..n without gaps. For example, with 5 lines, a line at 5
        /// stays put.
        /// </summary>
        private void DownRow(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView item = gcPPED.GetFocusedRow() as DataRowView;
                if (item != null)
                {
                    int curIndex = int.Parse(item["LineIndex"].ToString());
                    if (curIndex == dsPPED.Tables[0].Rows.Count)
                    {
                        return;
                    }

                    int IndexToGo = curIndex + 1;
                    DataRow prevItem = dsPPED.Tables[0].AsEnumerable()
                                         .Where(x => x["LineIndex"].ToString() == IndexToGo.ToString()).FirstOrDefault();
                    if (prevItem != null)
                        prevItem["LineIndex"] = curIndex.ToString();
                    item["LineIndex"] = IndexToGo;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Appends each selected row whose ID is not already in the items table, so duplicates are
        /// skipped. The source rows must have ID and the two aliased columns from GetItems, and
        /// gcItems must already be bound to a DataTable.
        /// </summary>
        public void AddItems(ObservableCollection<DataRowView> rows)
        {
            try
            {
                foreach (DataRowView row in rows)
                {
                    var r = ((DataTable)gcItems.ItemsSource).AsEnumerable()
                                     .Where(x => x["ID"].ToString() == row.Row["ID"].ToString()).FirstOrDefault();
                    if (r == null)
                    {
                        DataRow newR = ((DataTable)gcItems.ItemsSource).NewRow();
                        newR["ID"] = row.Row["ID"];
                        newR["Κωδικός"] = row.Row["Κωδικός"];
                        newR["Περιγραφή"] = row.Row["Περιγραφή"];
                        ((DataTable)gcItems.ItemsSource).Rows.Add(newR);
                    }
                }
                // The grid is refreshed and its columns refitted so the appended rows show.
                gcItems.RefreshData();
                grvItems.BestFitColumns();
            }
            catch (Exception ex)
            {
                AlnoRexWMS.Functions.SetError.NewError("AddItems", ex == null ? "" : ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private async void SaveItemsButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Joins the IDs of every row now in the items table, such as "12,15,40", skipping
                // empty IDs. Rows removed with RemoveButton_Click are no longer in the table, so
                // they are not sent.
                String IDS = String.Join(",", ((DataTable)gcItems.ItemsSource).Rows.Cast<DataRow>().Select(row => row["ID"]?.ToString())
                                                 .Where(val => !string.IsNullOrEmpty(val)));
                // A result of 1 counts as success. Any other value shows a failure message.
                int result = await request.SaveItemsPPE(PPEHID, IDS);
                if (result == 1)
                {
                    DXMessageBox.Show("Επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    DXMessageBox.Show("Αποτυχία!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError(nameof(SaveItemsButton_Click), ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Rows.Remove takes the row out of the table at once. The server sees the change
                // only when the items are saved. With no focused row, item is null and the error
                // goes to the catch.
                var item = gcItems.GetFocusedRow() as DataRowView;
                ((DataTable)gcItems.ItemsSource).Rows.Remove(item.Row);
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
