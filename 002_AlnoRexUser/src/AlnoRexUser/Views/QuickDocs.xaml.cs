/*
 * Shows a grid of documents that GetQuickDocs returns for a chosen saved view and a date range.
 * Set builds the list of views the current user may use and preselects the last view saved in the
 * application settings. Two search handlers share the same steps and differ only in how the date
 * bounds are read: one takes a single date for both ends, the other separate from and to dates.
 * Each binds the first returned table and hides and formats columns. When a second table holds a
 * saved layout, it applies that layout and then stores the chosen view for the next session. The
 * export handlers open a print preview of the grid.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MessageBox = System.Windows.MessageBox;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for QuickDocs.xaml
    /// </summary>
    public partial class QuickDocs : UserControl
    {
        /// <summary>
        /// Assigned in Set before its first await, so it is already set when the constructor
        /// returns and the search handlers can use it.
        /// </summary>
        RestRequests request;
        public MainWindow parentWindow;
        /// <summary>
        /// Its first table feeds cbViews, with ID as the value and Description as the text.
        /// </summary>
        private DataSet dsViews;

        public QuickDocs(MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            InitializeComponent();
            Set();

        }
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                

                // The users organ and admin see every active QuickPlanDocs view; anyone else sees
                // only views with an active BRWToUser row for their username. Single quotes in the
                // name are doubled before it is put into the clause, so O'Neil becomes O''Neil.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.Module='QuickPlanDocs'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.Module='QuickPlanDocs' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");

                // When the request returns null, the combo keeps whatever items it already had.
                if (dsViews != null)
                {
                    cbViews.ItemsSource = dsViews.Tables[0];
                    cbViews.ValueMember = "ID";
                    cbViews.DisplayMember = "Description";
                }

                // The stored view ID is parsed as long; a saved value that is not numeric throws
                // FormatException, which leaves Set through the rethrow below.
                if (!String.IsNullOrEmpty(Properties.Settings.Default.LastQuickDocBrowserView))
                    cbViews.EditValue = long.Parse(Properties.Settings.Default.LastQuickDocBrowserView);





            }
            catch (Exception)
            {
                // Unlike the other handlers, nothing is logged or shown here; the exception is
                // rethrown with its stack intact.
                throw;
            }

        }


        private async void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet dsQuickPlanDocs;
                using (new WaitCursor())
                {
                    // Clearing the grid first means old rows don't stay visible while the query
                    // runs or after it fails.
                    gcItems.ItemsSource = null;

                    string start = "";
                    string end = "";
                    // With no date, both bounds stay empty strings and are passed unchanged. With
                    // a date, start is that day at 00:00:00.000 and end is the same day at
                    // 23:59:59.000, so the search covers the whole day.
                    if (!string.IsNullOrEmpty(teDate.Text))
                    {
                        start = teDate.DateTime.ToString("yyyy-MM-dd 00:00:00.000");
                        end = teDate.DateTime.ToString("yyyy-MM-dd 23:59:59.000");
                    }


                    // No chosen view is sent as an empty string.
                    dsQuickPlanDocs = await request.GetQuickDocs(start,end,cbViews.EditValue==null ? "": cbViews.EditValue.ToString(), parentWindow.currentUser.Username);

                    if (dsQuickPlanDocs != null)
                    {
                        gcItems.ItemsSource = dsQuickPlanDocs.Tables[0];

                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // The match is case-sensitive and by substring, so headers like ID or
                            // DOCID are hidden but Width is not.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;

                            string FieldType = gcItems.Columns[i].FieldType.ToString();
                            // The column type is compared by its full type name; only DateTime
                            // columns get the day/month/year time format.
                            if (FieldType == "System.DateTime")
                            {
                                gcItems.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings
                                {
                                    DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                                };

                            }


                        }
                        // Columns are best-fitted before any saved layout is applied, so widths
                        // stored in that layout replace the fitted ones.
                        grvRows.BestFitColumns();


                        // A second table whose first row has a Layout column carries the saved
                        // grid layout as text.
                        if (dsQuickPlanDocs.Tables.Count > 1 && dsQuickPlanDocs.Tables[1].Rows.Count > 0)
                        {
                            System.IO.MemoryStream ms = new System.IO.MemoryStream();
                            System.IO.StreamWriter swriter = new System.IO.StreamWriter(ms);
                            swriter.Write(dsQuickPlanDocs.Tables[1].Rows[0]["Layout"].ToString());
                            swriter.Flush();
                            // Rewinding to 0 is needed because the writer leaves the position at
                            // the end, where RestoreLayoutFromStream would read nothing.
                            ms.Position = 0;

                            gcItems.RestoreLayoutFromStream(ms);

                            // If the restored layout leaves no visible column, this index throws
                            // and the catch below reports it.
                            var columnToFocus = grvRows.VisibleColumns[0];

                            gcItems.View.FocusedRowHandle = 0;

                            grvRows.FocusedColumn = columnToFocus;

                        }

                        // The view is saved only after a non-null result, so the next Set
                        // preselects the last view that actually loaded.
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastQuickDocBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }

                        
                    }

                }

                // The error box is shown after the WaitCursor is disposed, so the normal cursor is
                // back while it is open.
                if (dsQuickPlanDocs == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK,MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeQuickDocs", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Same flow as SearchButton_Click, but it reads the bounds from teDateFrom and teDateTo.
        /// </summary>
        private async void SearchButton_Click2(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet dsQuickPlanDocs;
                using (new WaitCursor())
                {
                    gcItems.ItemsSource = null;

                    string start = "";
                    string end = "";
                    // Each bound is filled on its own, so with only the from date set, end stays
                    // an empty string.
                    if (!string.IsNullOrEmpty(teDateFrom.Text)) start = teDateFrom.DateTime.ToString("yyyy-MM-dd 00:00:00.000");
                    if (!string.IsNullOrEmpty(teDateTo.Text)) end = teDateTo.DateTime.ToString("yyyy-MM-dd 23:59:59.000");


                    dsQuickPlanDocs = await request.GetQuickDocs(start, end, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);

                    if (dsQuickPlanDocs != null)
                    {
                        gcItems.ItemsSource = dsQuickPlanDocs.Tables[0];

                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;

                            string FieldType = gcItems.Columns[i].FieldType.ToString();
                            if (FieldType == "System.DateTime")
                            {
                                gcItems.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings
                                {
                                    DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                                };

                            }


                        }
                        grvRows.BestFitColumns();


                        if (dsQuickPlanDocs.Tables.Count > 1 && dsQuickPlanDocs.Tables[1].Rows.Count > 0)
                        {
                            System.IO.MemoryStream ms = new System.IO.MemoryStream();
                            System.IO.StreamWriter swriter = new System.IO.StreamWriter(ms);
                            swriter.Write(dsQuickPlanDocs.Tables[1].Rows[0]["Layout"].ToString());
                            swriter.Flush();
                            ms.Position = 0;

                            gcItems.RestoreLayoutFromStream(ms);

                            var columnToFocus = grvRows.VisibleColumns[0];

                            gcItems.View.FocusedRowHandle = 0;

                            grvRows.FocusedColumn = columnToFocus;

                        }

                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastQuickDocBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }

                }

                if (dsQuickPlanDocs == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeQuickDocs", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void ExportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                
                // Opens the grid's print preview owned by the main window, from which the user can
                // print or export.
                grvRows.ShowPrintPreviewDialog(parentWindow);

            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same action as ExportClick, wired to a bar item instead of a button; errors are logged
        /// under the same tag.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);

            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
