/*
 * Shows open lines from other warehouse documents related to the current invoice or receipt in a
 * grid, and lets the user pick some of them to merge. Set() first fills a group of key fields from
 * whichever details object is present and loads the grid. Search() later reuses those fields.
 * BtnSave_Click then works in one of two modes. When opened from a ChooseOrderWindow, the picked
 * lines become Item objects in that window's selectedItems. Otherwise they are sent to the server
 * through RestRequests.MergeInvoiceLines, and the owning details view is refreshed.
 */
using DevExpress.Xpf.Core;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Views;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for MergeInvoiceLinesWindow.xaml
    /// </summary>
    public partial class MergeInvoiceLinesWindow : ThemedWindow
    {
        /// <summary>
        /// REST helper shared by the load, search and save paths.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// At most one of invoiceDetails and receiptDetails is normally used as the source
        /// document; every lookup below checks invoiceDetails first and falls back to
        /// receiptDetails.
        /// </summary>
        private InvoiceDetails invoiceDetails;
        private ReceiptDetails receiptDetails;
        /// <summary>
        /// Rows currently bound to the grid; BtnSave_Click clones the schema of Tables[0] from it.
        /// </summary>
        private DataSet dsLines;
        /// <summary>
        /// When not null, the window runs in order-choosing mode: search is hidden and saving fills
        /// chooseOrderWindow.selectedItems instead of calling the merge service.
        /// </summary>
        private ChooseOrderWindow chooseOrderWindow;
        /// <summary>
        /// These values are copied from the source document in Set() and reused by Search(), so
        /// Search depends on Set having run first.
        /// </summary>
        private string DPTID;
        private string DPTID2;
        private string WDOCID;
        private string Type;
        private string WMSTYPE;
        /// <summary>
        /// Opens the window for an invoice; lines are merged into it on save.
        /// </summary>
        public MergeInvoiceLinesWindow(InvoiceDetails invoiceDetails)
        {
            request = new RestRequests();
            InitializeComponent();
            this.invoiceDetails = invoiceDetails;
            Set();
        }
        /// <summary>
        /// Opens the window for a receipt; the flow is the same as for an invoice.
        /// </summary>
        public MergeInvoiceLinesWindow(ReceiptDetails receiptDetails)
        {
            request = new RestRequests();
            InitializeComponent();
            this.receiptDetails = receiptDetails;
            Set();
        }
        /// <summary>
        /// Takes both details objects from the chooser window, so either can be the source.
        /// </summary>
        public MergeInvoiceLinesWindow(ChooseOrderWindow chooseOrderWindow)
        {
            request = new RestRequests();
            InitializeComponent();
            this.chooseOrderWindow = chooseOrderWindow;
            this.invoiceDetails = chooseOrderWindow.invoiceDetails;
            this.receiptDetails = chooseOrderWindow.receiptDetails;
            Set();
        }
        /// <summary>
        /// Runs synchronously up to the first await, so the key fields are already assigned when
        /// the constructor returns. If both details objects are null, the first lookup throws, and
        /// the catch block logs and shows the error.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsLines = new DataSet();
                    DPTID = invoiceDetails!=null ? invoiceDetails.invoice.DepartmentID : receiptDetails.invoice.DepartmentID;
                    DPTID2 = invoiceDetails != null ? invoiceDetails.invoice.DeliveryDepartmentID : receiptDetails.invoice.DeliveryDepartmentID;
                    WDOCID = invoiceDetails != null ? invoiceDetails.invoice.ID : receiptDetails.invoice.ID;
                    Type = invoiceDetails != null ? invoiceDetails.invoice.Type : receiptDetails.invoice.Type;
                    WMSTYPE = invoiceDetails != null ? invoiceDetails.WMSTypeCode : receiptDetails.WMSTypeCode;
                    // Default mode lists lines of documents with the same document type (WDOTID)
                    // and issuing department. These must descend from the same first document, per
                    // GetFirstWDOCIDFromWDOC, excluding the current document. Only lines not fully
                    // transformed are kept, i.e. PITEMS below ITEMS, so a line with ITEMS 10 and
                    // PITEMS 4 appears.
                    if (chooseOrderWindow == null)
                        dsLines = await request.FillMobileCombobox("WDOD.ID,WDOCID,WDOCID as 'A/A Παραστατικού', STO.CODE 'Κωδικός Είδους',STO.NOTES 'Περιγραφή Είδους',convert(numeric(23,2),ITEMS) 'Ποσότητα',convert(numeric(23,2),isnull(PITEMS,0)) 'Μετασχ.Ποσότητα',serialnumber.CODE 'S/N'",
                            "wdod inner join wdoc on wdoc.ID=wdocid inner join wdot on wdot.id=wdotid inner join sto on sto.id=stoid left join serialnumber on serialnumber.ID=snid where WDOD.DELETED=0 and WDOC.WDOTID=" + Type + " AND WDOC.DELETED=0 AND isnull(PITEMS,0)<items and wdoc.DPTID1=" + DPTID + " and [dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID)=[dbo].[GetFirstWDOCIDFromWDOC](" + WDOCID + ") and wdocid<>" + WDOCID);
                    else
                    {
                        // Search filters by a different rule and is only meant for default mode,
                        // so its controls are hidden here.
                        teSearch.Visibility = Visibility.Collapsed;
                        btnSearch.Visibility = Visibility.Collapsed;
                        // For WMSTYPE "05", lines come from type-05 documents delivering to this
                        // document's delivery department, or type-08 documents issued by it. The
                        // first-document and open-quantity rules are the same as in default mode.
                        if(WMSTYPE == "05")
                            dsLines = await request.FillMobileCombobox("WDOD.ID,WDOCID,WDOT.NOTES as 'Τύπος',WDOCID as 'A/A', STO.CODE 'Κωδικός Είδους',STO.NOTES 'Περιγραφή Είδους',convert(numeric(23,2),ITEMS) 'Ποσότητα',convert(numeric(23,2),isnull(PITEMS,0)) 'Μετασχ.Ποσότητα',serialnumber.CODE 'S/N'",
                                "wdod inner join wdoc on wdoc.ID=wdocid inner join wdot on wdot.id=wdotid inner join WMSDotType a on a.ID=wdot.WMSTYPE inner join sto on sto.id=stoid left join serialnumber on serialnumber.ID=snid where WDOD.DELETED=0 and WDOC.DELETED=0 AND isnull(PITEMS,0)<items and ((a.CODE='05' and wdoc.DPTID2=" + DPTID2 + ") or ( a.CODE in ('08') and wdoc.DPTID1=" + DPTID2 + " )) and [dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID)=[dbo].[GetFirstWDOCIDFromWDOC](" + WDOCID + ") and wdocid<>" + WDOCID);
                        else if(WMSTYPE == "08")
                            dsLines = await request.FillMobileCombobox("WDOD.ID,WDOCID,WDOT.NOTES as 'Τύπος',WDOCID as 'A/A', STO.CODE 'Κωδικός Είδους',STO.NOTES 'Περιγραφή Είδους',convert(numeric(23,2),ITEMS) 'Ποσότητα',convert(numeric(23,2),isnull(PITEMS,0)) 'Μετασχ.Ποσότητα',serialnumber.CODE 'S/N'",
                                "wdod inner join wdoc on wdoc.ID=wdocid inner join wdot on wdot.id=wdotid inner join WMSDotType a on a.ID=wdot.WMSTYPE inner join sto on sto.id=stoid left join serialnumber on serialnumber.ID=snid where WDOD.DELETED=0 and WDOC.DELETED=0 AND isnull(PITEMS,0)<items and ((a.CODE='05' and wdoc.DPTID2=" + DPTID + ") or ( a.CODE in ('08') and wdoc.DPTID1=" + DPTID + " )) and [dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID)=[dbo].[GetFirstWDOCIDFromWDOC](" + WDOCID + ") and wdocid<>" + WDOCID);
                    }                       
                    if (dsLines != null)
                    {
                        gcItems.ItemsSource = dsLines.Tables[0];
                        // Columns whose caption contains "ID", such as the line ID and WDOCID,
                        // stay in the table for later lookups but are hidden from the user.
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        grvItems.BestFitColumns();
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeMergeInvoiceLinesWindow", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// The default branch merges selected rows through the service. The chooser branch reloads
        /// the full line records and hands them to the chooser window as Item objects.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (chooseOrderWindow == null)
                {
                    // Clone copies only the columns. ImportRow then adds a copy of each selected
                    // row, so the sent table holds just the user's selection.
                    DataTable dt = dsLines.Tables[0].Clone();
                    foreach (DataRowView row in gcItems.SelectedItems)
                    {
                        dt.ImportRow(row.Row);
                    }
                    if (dt.Rows.Count > 0)
                    {
                        DataSet ds = new DataSet();
                        ds.Tables.Add(dt);
                        // Recomputed locally with the same fallback as Set, giving the document
                        // that receives the merged lines.
                        string WDOCID = invoiceDetails != null ? invoiceDetails.invoice.ID : receiptDetails.invoice.ID;
                        // A result greater than zero is treated as success; zero or less shows an
                        // error and keeps the window open.
                        int result = await request.MergeInvoiceLines(ds, WDOCID);
                        if (result > 0)
                        {
                            ToastNotificationManager.Show("Επιτυχία", "Επιτυχής Συγχώνευση Γραμμών!");
                            // The owning view is reloaded before closing so it shows the merged
                            // lines.
                            if (invoiceDetails != null)
                                invoiceDetails.SetWDOC();
                            else
                                receiptDetails.SetWDOC();
                            this.Close();
                        }
                        else
                        {
                            DXMessageBox.Show("Σφάλμα κατά την συγχώνευση των γραμμών!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else //no lines selected
                    {
                        DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else // merge lines from other customer order's to order details
                {
                    if(gcItems.SelectedItems.Count > 0)
                    {
                        // Builds a comma-separated ID list for the IN clause, for example rows 12
                        // and 15 give "12,15".
                        string IDs = string.Join(",", gcItems.SelectedItems.Cast<DataRowView>().Select(r => r["ID"].ToString()));
                        // Reloads each picked line with all its columns plus item code, notes and
                        // price. It also pulls the source and target shelf IDs and codes through
                        // the two WSTO joins, and the serial number code.
                        DataSet dsDOD = await request.FillMobileCombobox("d.*,S.CODE STOCODE,s.NOTES STONOTES,s.BOID, s.PRICE," +
                        "SHELF.ID AS ID_ΡΑΦΙΟΥ,SHELF.CODE AS ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ,SHELF2.ID AS ID_ΡΑΦΙΟΥ2,SHELF2.CODE AS ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2,s.ISSNTRACKING,SN.CODE as SNCODE,d.SystemNotes", "wdod as d inner join sto as s on d.STOID = s.ID left join serialnumber SN on sn.id=d.snid " +
                        "left join WSTO ON WSTO.ID=d.WSTOID left join SHELF ON SHELF.ID=WSTO.SHELFID left join WSTO wsto2 ON WSTO2.ID=d.WSTOID2 left join SHELF SHELF2 ON SHELF2.ID=wsto2.SHELFID Where d.ID in (" + IDs + ")");
                        foreach (DataRow row in dsDOD.Tables[0].Rows)
                        {
                            // Empty or NULL columns become "" or 0, and booleans default to false.
                            // A non-empty value that float.Parse or bool.Parse cannot read throws,
                            // and the catch block reports it.
                            Item item = new Item()
                            {
                                ID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                myItem = new MyItem() { ID = string.IsNullOrEmpty(row["STOID"].ToString()) ? "" : row["STOID"].ToString() },
                                myShelf = new MyShelf() { ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ"].ToString(), Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ"].ToString() },
                                myShelf2 = new MyShelf() { ID = string.IsNullOrEmpty(row["ID_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ID_ΡΑΦΙΟΥ2"].ToString(), Code = string.IsNullOrEmpty(row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString()) ? "" : row["ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2"].ToString() },
                                Code = string.IsNullOrEmpty(row["STOCODE"].ToString()) ? "" : row["STOCODE"].ToString(),
                                Discount = string.IsNullOrEmpty(row["Discount"].ToString()) ? 0 : float.Parse(row["Discount"].ToString()),
                                Description = string.IsNullOrEmpty(row["STONOTES"].ToString()) ? "" : row["STONOTES"].ToString(),
                                Price = string.IsNullOrEmpty(row["PRICE"].ToString()) ? 0 : float.Parse(row["PRICE"].ToString()),
                                Quantity = string.IsNullOrEmpty(row["ITEMS"].ToString()) ? 0 : float.Parse(row["ITEMS"].ToString()),
                                PickingWDODID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                PARENTDODID = string.IsNullOrEmpty(row["ParentDODID"].ToString()) ? "" : row["ParentDODID"].ToString(),
                                PQuantity = string.IsNullOrEmpty(row["PITEMS"].ToString()) ? 0 : float.Parse(row["PITEMS"].ToString()),
                                Company = string.IsNullOrEmpty(row["NOTES"].ToString()) ? "" : row["NOTES"].ToString(),
                                SNID = string.IsNullOrEmpty(row["SNID"].ToString()) ? "" : row["SNID"].ToString(),
                                SNCode = string.IsNullOrEmpty(row["SNCode"].ToString()) ? "" : row["SNCode"].ToString(),
                                isSNTracking = !string.IsNullOrEmpty(row["isSNTracking"].ToString()) && bool.Parse(row["isSNTracking"].ToString()),
                                SystemNotes = string.IsNullOrEmpty(row["SystemNotes"].ToString()) ? "" : row["SystemNotes"].ToString(),
                                ISREJECTED= !string.IsNullOrEmpty(row["ISREJECTED"].ToString()) && bool.Parse(row["ISREJECTED"].ToString())
                            };
                            // Only the untransformed remainder is carried over. With ITEMS 10 and
                            // PITEMS 4, both Quantity and PreviousQuantity become 6.
                            item.PreviousQuantity = item.Quantity - item.PQuantity;
                            item.Quantity = item.Quantity - item.PQuantity;
                            // Skips lines whose ID is already in the chooser's list, so saving the
                            // same line twice does not add a duplicate.
                            if(chooseOrderWindow.selectedItems.Where(x=>x.ID== item.ID).Count() == 0)
                                chooseOrderWindow.selectedItems.Add(item);
                        }
                        this.Close();
                    }
                    else //no lines selected
                    {
                        DXMessageBox.Show("Επιλέξτε Γραμμές!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveMergeInvoiceLinesWindow", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Enter in the search box runs the same search as the button.
        /// </summary>
        private void teSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                Search();
            }
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// The search controls are collapsed in chooser mode, so only the default-mode query is
        /// built. If Search were called there, it would just rebind the existing dsLines.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    if (chooseOrderWindow == null)
                    {
                        // Single quotes are doubled so the text can sit inside the SQL string
                        // literal of the LIKE clause.
                        string searchText = (teSearch.Text ?? "").Replace("'", "''");
                        // This query differs from Set: it matches documents for the same customer
                        // (CUSID of the current document) rather than the same first document. It
                        // also adds the ERP number (BOCODE) of each line's first document, which
                        // the LIKE filters on. An empty search text gives '%%', which matches
                        // every row, including those with no BOCODE.
                        dsLines = await request.FillMobileCombobox("WDOD.ID,WDOCID,firstdoc.BOCODE as 'Αρ.ERP',WDOCID as 'A/A Παραστατικού', STO.CODE 'Κωδικός Είδους',STO.NOTES 'Περιγραφή Είδους',convert(numeric(23,2),ITEMS) 'Ποσότητα',convert(numeric(23,2),isnull(PITEMS,0)) 'Μετασχ.Ποσότητα',serialnumber.CODE 'S/N'",
                           "wdod inner join wdoc on wdoc.ID=wdocid inner join wdoc firstdoc on firstdoc.id=[dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID) inner join wdot on wdot.id=wdoc.wdotid inner join sto on sto.id=stoid left join serialnumber on serialnumber.ID=snid where WDOD.DELETED=0 and WDOC.WDOTID=" + Type
                           + " AND WDOC.DELETED=0 AND isnull(PITEMS,0)<items and wdoc.DPTID1=" + DPTID + " and wdoc.CUSID=(select CUSID from WDOC where ID=" + WDOCID
                           + ") and wdocid<>" + WDOCID + " and isnull(firstdoc.BOCODE,'') like '%" + searchText + "%'");
                    }                        
                }
                // The column-hiding and best-fit pass is repeated for the newly bound table.
                if (dsLines != null)
                {
                    gcItems.ItemsSource = dsLines.Tables[0];
                    for (int i = 0; i < gcItems.Columns.Count; i++)
                        if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                            gcItems.Columns[i].Visible = false;
                    grvItems.BestFitColumns();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchMergeInvoiceLinesWindow", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
