/*
 * Shows the child lines of one document line in a grid and lets the user jump to their document or
 * open a quality check. The constructor stores the parent line id and the MainWindow, then Set
 * loads lines whose PARENTDODID matches, hides ID columns, formats dates, fits the columns and
 * highlights rejected rows. InfoButton_Click opens or reuses a tab in the main window for the
 * selected line's document and closes this window. QualityCheckButton_Click opens a modal check
 * window when the line's item has a PPEHID. Handler failures are logged with SetError and shown in
 * a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors.Settings;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using System.Linq.Expressions;
using DevExpress.Xpf.Core;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using AlnoRexWMS.Windows;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for DetailedLinesWindow.xaml
    /// </summary>
    public partial class DetailedLinesWindow : ThemedWindow
    {
        private RestRequests request;

        /// <summary>
        /// Parent line id kept as text; Set parses it before using it.
        /// </summary>
        private string WDODID;
        /// <summary>
        /// Source of Tabs and tbcMain for InfoButton_Click, and passed on to InvoiceDetails.
        /// </summary>
        private MainWindow parentWindow;
        public DetailedLinesWindow(string WDODID, MainWindow parentWindow)
        {
            // Both fields are set before Set runs, because Set reads WDODID immediately.
            this.WDODID = WDODID;
            this.parentWindow = parentWindow;
            InitializeComponent();
            DataContext = this;
            request = new RestRequests();
            Set();
        }

        /// <summary>
        /// Result of the load; its first table is the grid source, and the selected DataRowView in
        /// the handlers comes from it.
        /// </summary>
        private DataSet dsLines { get; set; }
        public async void Set()
        {
            try
            {
                // Non-numeric ids return quietly with an empty grid; only the parsed number is
                // placed into the where clause.
                if (!long.TryParse(WDODID, out long parentLineId))
                    return;
                // Aliases become grid headers; deleted lines and set lines (IsSet not null and not
                // 0) are excluded, and the ID, WDOCID, BRCID and PPEHID columns are loaded for the
                // button handlers.
                dsLines = await request.FillMobileCombobox("wdod.ID,wdod.WDOCID,wdoc.ID as 'A/A Παραστατικού',wdod.cdate 'Ημερομηνία Γραμμής',wdot.Notes as ' Τύπος Παραστατικού',sto.CODE as 'Κωδικός Είδους',sto.NOTES as 'Περιγραφή Είδους',SHELF.CODE AS 'Ράφι',SHELF2.CODE AS 'Ράφι2',wdod.BRCID,convert(numeric(23,3),wdod.ITEMS) as 'Ποσότητα',convert(numeric(23,2),wdod.PRICE) as 'Τιμή',convert(numeric(23,2),wdod.DISCOUNT) as 'Έκπτωση',sto.Active as 'Ενεργός Κωδικός',wdod.NOTES as 'Σχόλια',wdod.Notes2 as 'Σχόλια 2',wdod.isRejected 'Απορρίφθηκε',lot.Code as 'Παρτίδα',SN.Code as 'S/N',sto.PPEHID", "WDOD inner join wdoc on wdoc.id=wdocid inner join wdot on wdot.id=wdotid left join sto on sto.id=wdod.stoid left join WSTO ON WSTO.ID=WDOD.WSTOID left join SHELF ON SHELF.ID=WSTO.SHELFID left join WSTO wsto2 ON WSTO2.ID=WDOD.WSTOID2 left join SHELF SHELF2 ON SHELF2.ID=wsto2.SHELFID left join lot on lot.id=wdod.lotid left join serialnumber SN on sn.id=wdod.snid left join ItemNature ON Sto.ItemNatureID=ItemNature.ID left join sto stoset on stoset.ID=wdod.SETID where wdod.PARENTDODID=" + parentLineId + " and wdod.deleted=0 and (wdod.IsSet is null or wdod.isSet=0)");
                gcItems.ItemsSource = dsLines.Tables[0];
                for (int i = 0; i < gcItems.Columns.Count; i++)
                {
                    // The check is case-sensitive and hides every header containing "ID", such as
                    // WDOCID, BRCID and PPEHID; their values stay in the rows.
                    if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                        gcItems.Columns[i].Visible = false;

                    string FieldType = gcItems.Columns[i].FieldType.ToString();
                        // DateTime columns show day/month/year with a 24-hour time including
                        // seconds.
                        if (FieldType == "System.DateTime")
                    {
                        gcItems.Columns[i].EditSettings = new TextEditSettings()
                        {
                            DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                        };
                    }
                }

                // Queued at ApplicationIdle so column widths are fitted after the grid has loaded
                // its rows; it is not awaited.
                Dispatcher.InvokeAsync(() => grvRows.BestFitColumns(), DispatcherPriority.ApplicationIdle);

                // Colours the whole row when the rejected-flag column equals true.
                FormatCondition profitFormatCondition3 = new FormatCondition()
                {

                    ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                    ApplyToRow = true,
                    Value1 = true,
                    FieldName = "Απορρίφθηκε",
                    PredefinedFormatName = "LightRedFillWithDarkRedText"
                };
                this.grvRows.FormatConditions.Add(profitFormatCondition3);
            }
            catch (Exception ex)
            {
                SetError.NewError("DetailedLinesWindow_Set", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens a print preview of the grid owned by this window.
                grvRows.ShowPrintPreviewDialog(this);
            }
            catch (Exception Ex)
            {
                SetError.NewError("ExportButton_Click", Ex.ToString(), Ex.Message);
                DXMessageBox.Show(Ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no selection row is null, the next line throws, and the catch logs it.
                var row = gcItems.SelectedItem as DataRowView;
                string wdocId = row.Row["WDOCID"].ToString();
                // The invoice view is built before the tab lookup, even when an existing tab is
                // reused.
                var invoice = new InvoiceDetails("DOD_FROM_DOC", wdocId, parentWindow, "1");
                TabModel tab = new TabModel("Παραστατικό:" + wdocId, DevExpress.Utils.DefaultBoolean.True, invoice, "1");
                bool tabExists = false;
                // Tabs are matched only by title text, so one tab per document id is kept.
                foreach (TabModel t in parentWindow.Tabs)
                {
                    if (t.Title == "Παραστατικό:" + wdocId)
                    {
                        tab = t;
                        tabExists = true;
                        break;
                    }
                }
                if (tabExists)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                }
                else
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                }
                // The window closes after the target tab is selected.
                this.Close();
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void QualityCheckButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var row = gcItems.SelectedItem as DataRowView;
                // Only lines whose item has a PPEHID open a check; others do nothing.
                if (!string.IsNullOrEmpty(row.Row["PPEHID"].ToString()))
                {
                    Item item = new Item();
                    item.ID = row["ID"].ToString();
                    QualityCheckLineWindow qualityCheckLineWindow = new QualityCheckLineWindow(item, row.Row["PPEHID"].ToString(), this, (List<QualityInvoiceLine>)null);
                    // ShowDialog blocks until the check window closes.
                    qualityCheckLineWindow.ShowDialog();
                }               
            }
            catch (Exception ex)

            {
                SetError.NewError("QualityCheckButton_Click", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
