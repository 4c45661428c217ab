/*
 * Loads and edits one invoice document type: the DOT row whose key is the string ID passed in,
 * plus its links to series, mobile devices, warehouses and payment settings. The constructor binds
 * the control to itself and starts Set. Set fetches the lookup lists, the DOT row and its
 * LinkDeviceBOSer rows through RestRequests, fills the shared collections and wires each combo's
 * ItemsSource. SaveButton_Click reads the editors and the grid's DotToSerList back into a
 * two-table DataSet, checks the cancel settings, sends it with SaveDot and, on a nonzero result,
 * calls Set again to reload everything. CeIsCancelType_EditValueChanged keeps the cancel-related
 * editors consistent while the user edits.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using static AlnoRex.Views.DotToSerSettings;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for InvoiceTypeDetails.xaml
    /// </summary>
    public partial class InvoiceTypeDetails : UserControl
    {
        /// <summary>
        /// Owner window handed to the grid's print preview dialog in Export_ItemClick.
        /// </summary>
        MainWindow parentWindow;
        /// <summary>
        /// Fixed list of the five document kinds, with IDs "0" to "4". cbTypes binds to it, and Set
        /// compares the selected ID with "1" and "3" to decide which extra lookups and grid columns
        /// to load.
        /// </summary>
        public ObservableCollection<Model> Types { get; set; }
        private ObservableCollection<Model> _Ser;
        private ObservableCollection<Model> _Mob;
        private ObservableCollection<Model> _War;
        private ObservableCollection<Model> _Accounts;
        private ObservableCollection<Model> _Payments;
        private ObservableCollection<DotToSerModel> _DotToSerList;
        /// <summary>
        /// TTC and TTS are rebuilt on every Set call. TTS is shared by both cbTTS and cbTTS2, so
        /// those two combos always offer the same choices.
        /// </summary>
        public ObservableCollection<Model> TTC { get; set; }
        public ObservableCollection<Model> TTS { get; set; }
        /// <summary>
        /// Active cancel-type DOT rows other than the one being edited. These are the candidates
        /// for cbCancelDotID.
        /// </summary>
        public ObservableCollection<Model> CancelDots { get; set; }
        public ObservableCollection<Model> AADEDOTS { get; set; }
        public ObservableCollection<Model> AADECLASSES { get; set; }
        public ObservableCollection<Model> AADECLASSTYPES { get; set; }
        public ObservableCollection<Model> AADECLASSVAT { get; set; }
        public ObservableCollection<Model> AADESpecialCatogories { get; set; }

        /// <summary>
        /// Ser, Mob, War, Accounts, Payments and DotToSerList are plain backing-field properties.
        /// Their setters raise no change notification, so the controls see a new collection only
        /// through the explicit ItemsSource assignments in Set.
        /// </summary>
        public ObservableCollection<Model> Ser
        {
            get
            {
                return _Ser;
            }

            set
            {
                _Ser = value;
            }
        }

        public ObservableCollection<Model> Mob
        {
            get
            {
                return _Mob;
            }

            set
            {
                _Mob = value;
            }
        }
        public ObservableCollection<Model> War
        {
            get
            {
                return _War;
            }

            set
            {
                _War = value;
            }
        }

        public ObservableCollection<Model> Accounts
        {
            get
            {
                return _Accounts;
            }

            set
            {
                _Accounts = value;
            }
        }

        public ObservableCollection<Model> Payments
        {
            get
            {
                return _Payments;
            }

            set
            {
                _Payments = value;
            }
        }

        /// <summary>
        /// Rows of the link grid, one per LinkDeviceBOSer record for this DOT. The user edits them
        /// in gcLinkDeviceBOSer, and SaveButton_Click writes them out as the second table of the
        /// saved DataSet.
        /// </summary>
        public ObservableCollection<DotToSerModel> DotToSerList
        {
            get
            {
                return _DotToSerList;
            }

            set
            {
                _DotToSerList = value;
            }
        }

        /// <summary>
        /// Distinct printer nicknames offered by cbPrinterNickname, rebuilt on each Set call.
        /// </summary>
        private List<string> printernicknames { get; set; }
        /// <summary>
        /// Key of the DOT being edited. It is concatenated into the where clauses of the DOT, SED
        /// and LinkDeviceBOSer queries. It is also written as ID of the header row and DOTID of
        /// every link row on save.
        /// </summary>
        string ID;
        /// <summary>
        /// Created anew at the start of each Set call and reused by SaveButton_Click for SaveDot.
        /// </summary>
        private AlnoRex.Functions.RestRequests request;
        /// <summary>
        /// Holds the result of the DOT query. Set reads the editors' initial values from the first
        /// row of its first table.
        /// </summary>
        DataSet dsDot { get; set; }
        DataSet dsCancelDots { get; set; }
        /// <summary>
        /// Setting DataContext to this lets XAML bindings resolve against the public collection
        /// properties. Set is async void and is not awaited, so the constructor returns before any
        /// data has arrived.
        /// </summary>
        public InvoiceTypeDetails(MainWindow parentWindow, string ID)
        {
            this.ID = ID;
            this.parentWindow = parentWindow;
            this.InitializeComponent();
            this.DataContext = this;
            Set();
        }
        /// <summary>
        /// Reloads everything from the server. It is called by the constructor and again after a
        /// successful save. Every collection is recreated first, so a second call replaces the old
        /// lists instead of appending duplicates. The awaits run one after another inside a single
        /// WaitCursor scope. Any exception thrown along the way is logged under
        /// "InitializeWDotDetails" and shown to the user, and the remaining steps are skipped.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new AlnoRex.Functions.RestRequests();
                dsDot = new DataSet();
                Types = new ObservableCollection<Model>();
                dsCancelDots = new DataSet();
                CancelDots = new ObservableCollection<Model>();
                AADEDOTS = new ObservableCollection<Model>();
                AADECLASSES = new ObservableCollection<Model>();
                AADECLASSTYPES = new ObservableCollection<Model>();
                AADECLASSVAT = new ObservableCollection<Model>();
                AADESpecialCatogories = new ObservableCollection<Model>();
                TTC = new ObservableCollection<Model>();
                TTS = new ObservableCollection<Model>();
                Mob = new ObservableCollection<Model>();
                War = new ObservableCollection<Model>();
                Payments = new ObservableCollection<Model>();
                Accounts = new ObservableCollection<Model>();
                Ser = new ObservableCollection<Model> { };
                DotToSerList = new ObservableCollection<DotToSerModel> { };
                // The IDs here must match the trimmed TYPE column of DOT, which becomes
                // cbTypes.EditValue further down.
                Types.Add(new Model() { ID = "0", Description = "Πωλήσεων" });
                Types.Add(new Model() { ID = "1", Description = "Εισπράξεων" });
                Types.Add(new Model() { ID = "2", Description = "Ειδών" });
                Types.Add(new Model() { ID = "3", Description = "Φορητής Τιμολόγησης" });
                Types.Add(new Model() { ID = "4", Description = "Αγορών" });
                
                // The wait cursor stays up until every awaited request below has finished or one
                // has thrown.
                using (new WaitCursor())
                {
                    //ComboBoxes Fill
                    DataSet dsTTS = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTS");
                    // As used in this method, the first argument of FillMobileCombobox is a column
                    // list and the second is a table expression. That expression may carry its own
                    // where or order by clause, as in these calls. Each result is read from its
                    // first table.
                    DataSet dsAADEDOTS = await request.FillMobileCombobox("ID,CODE + ' - ' + DESCRIPTION AS DESCRIPTION", "AADEDOT ORDER BY CODE");
                    DataSet dsAADECLASSES = await request.FillMobileCombobox("ID,CODE + ' - ' + DESCRIPTION AS DESCRIPTION", "AADECLASSIFICATION ORDER BY CODE");
                    DataSet dsAADECLASSTYPES = await request.FillMobileCombobox("ID,CODE + ' - ' + DESCRIPTION AS DESCRIPTION", "AADECLASSIFICATIONTYPES ORDER BY CODE");
                    DataSet dsAADECLASSVAT = await request.FillMobileCombobox("ID,CODE + ' - ' + DESCRIPTION AS DESCRIPTION", "AADECLASSIFICATIONVAT ORDER BY CODE");
                    DataSet dsAADESPECIALCATEGORIES = await request.FillMobileCombobox("CODE as ID,DESCRIPTION AS DESCRIPTION", "AADEDotSpecialCategory");
                    // TTS IDs are lowercased before being stored, as are those of TTC, Ser and
                    // CancelDots below. The Mob, War and AADE IDs keep the text returned by the
                    // query.
                    foreach (DataRow row in dsTTS.Tables[0].Rows)
                    {
                        TTS.Add(new Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Description"].ToString()
                        });
                    }
                    foreach (DataRow row in dsAADEDOTS.Tables[0].Rows)
                    {
                        AADEDOTS.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description =row["DESCRIPTION"].ToString()
                        });
                    }
                    foreach (DataRow row in dsAADECLASSES.Tables[0].Rows)
                    {
                        AADECLASSES.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["DESCRIPTION"].ToString()
                        });
                    }
                    foreach (DataRow row in dsAADECLASSTYPES.Tables[0].Rows)
                    {
                        AADECLASSTYPES.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["DESCRIPTION"].ToString()
                        });
                    }
                    foreach (DataRow row in dsAADECLASSVAT.Tables[0].Rows)
                    {
                        AADECLASSVAT.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["DESCRIPTION"].ToString()
                        });
                    }
                    // The special-category list uses CODE as its ID. cbAADESpecialCategory
                    // therefore stores and saves a code in specialInvoiceCategory, not a row key.
                    foreach (DataRow row in dsAADESPECIALCATEGORIES.Tables[0].Rows)
                    {
                        AADESpecialCatogories.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["DESCRIPTION"].ToString()
                        });
                    }
                    // Only series linked to this DOT through SED are offered for the link grid's
                    // series column.
                    DataSet dsSER = await request.FillMobileCombobox("SER.ID,SER.CODE", "SED inner join SER on SED.SERID=SER.ID where DOTID=" + ID);
                    foreach (DataRow row in dsSER.Tables[0].Rows)
                    {
                        Ser.Add(new Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["CODE"].ToString()
                        });
                    }
                    cbSer.ItemsSource = Ser;
                    cbSer.DisplayMember = "Description";
                    cbSer.ValueMember = "ID";
                    DataSet dsMob = await request.FillMobileCombobox("MOBID as ID, Description as Code", "MbDevice");
                    foreach (DataRow row in dsMob.Tables[0].Rows)
                    {
                        Mob.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Code"].ToString()
                        });
                    }
                    cbMob.ItemsSource = Mob;
                    cbMob.DisplayMember = "Description";
                    cbMob.ValueMember = "ID";
                    DataSet dsWar = await request.FillMobileCombobox("ID,Code+' '+ Notes as Code", "War");
                    foreach (DataRow row in dsWar.Tables[0].Rows)
                    {
                        War.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Code"].ToString()
                        });
                    }
                    cbWar.ItemsSource = War;
                    cbWar.DisplayMember = "Description";
                    cbWar.ValueMember = "ID";
                    // Loads the DOT row itself. All of the editors at the top of the form are
                    // filled from the first row of this result.
                    dsDot = await request.FillMobileCombobox("*", "DOT where ID=" + ID);
                    if (dsDot != null)
                    {
                        DataRow dot = dsDot.Tables[0].Rows[0];
                        teCode.Text = dot["CODE"].ToString();
                        teNotes.Text = dot["NOTES"].ToString();
                        tePNotes.Text = dot["PNOTES"].ToString();
                        // EditValue is set on cbTTC, cbTTS, cbTTS2, cbTypes, cbCancelDotID and the
                        // AADE combos before their ItemsSource is assigned further down. Those
                        // combos receive their items only after this block.
                        cbTTC.EditValue = dot["TTCID"].ToString();
                        cbTTS.EditValue = dot["TTSID"].ToString();
                        cbTTS2.EditValue = dot["TTSID2"].ToString();
                        cbTypes.EditValue = dot["TYPE"].ToString().Trim();
                        // Each checkbox uses the same rule. An empty value, such as a database
                        // null whose ToString is "", leaves it unchecked. Otherwise bool.Parse
                        // decides, case-insensitively: "True" checks the box, "false" clears it.
                        // Any other text throws a FormatException, which the outer catch reports,
                        // ending the load at that point.
                        ceActive.IsChecked = !string.IsNullOrEmpty(dot["ACTIVE"].ToString()) && bool.Parse(dot["ACTIVE"].ToString());
                        ceNegSell.IsChecked = !string.IsNullOrEmpty(dot["NegSell"].ToString()) && bool.Parse(dot["NegSell"].ToString());
                        ceSyncToBO.IsChecked = !string.IsNullOrEmpty(dot["SyncToBo"].ToString()) && bool.Parse(dot["SyncToBo"].ToString());
                        ceMergeLines.IsChecked = !string.IsNullOrEmpty(dot["MergeLines"].ToString()) && bool.Parse(dot["MergeLines"].ToString());
                        ceTimPol.IsChecked = !string.IsNullOrEmpty(dot["TIMPOL"].ToString()) && bool.Parse(dot["TIMPOL"].ToString());
                        ceIsLotTracking.IsChecked = !string.IsNullOrEmpty(dot["IsLotTracking"].ToString()) && bool.Parse(dot["IsLotTracking"].ToString());
                        ceAlwaysPrint.IsChecked = !string.IsNullOrEmpty(dot["AlwaysPrint"].ToString()) && bool.Parse(dot["AlwaysPrint"].ToString());
                        cbPrinterNickname.EditValue = dot["PrinterNickname"].ToString();
                        cbPrintFormName.EditValue = dot["PrintFormName"].ToString();
                        cbMyHtmlPrintFormName.EditValue = dot["MyHtmlPrintFormname"].ToString();
                        ceIsCancelType.IsChecked = !string.IsNullOrEmpty(dot["IsCancelType"].ToString()) && bool.Parse(dot["IsCancelType"].ToString());
                        ceIsCancelAllowed.IsChecked = !string.IsNullOrEmpty(dot["IsCancelAllowed"].ToString()) && bool.Parse(dot["IsCancelAllowed"].ToString());
                        cbCancelDotID.EditValue = dot["CancelDotID"].ToString();
                        cbAADECLASSIFICATION.EditValue = dot["AADECLASSIFICATIONID"].ToString();
                        cbAADEDOT.EditValue = dot["AADEDOTID"].ToString();
                        cbAADECLASSIFICATIONTYPE.EditValue = dot["AADECLASSIFICATIONTYPESID"].ToString();
                        cbAADECLASSIFICATIONVAT.EditValue = dot["AADECLASSIFICATIONVATID"].ToString();
                        ceAADECLASSFROMLINES.IsChecked = !string.IsNullOrEmpty(dot["AADECLASSFROMLINES"].ToString()) && bool.Parse(dot["AADECLASSFROMLINES"].ToString());
                        ceAadeIsDeliveryNote.IsChecked = !string.IsNullOrEmpty(dot["AadeIsDeliveryNote"].ToString()) && bool.Parse(dot["AadeIsDeliveryNote"].ToString());
                        ceIsSupplierDot.IsChecked = !string.IsNullOrEmpty(dot["isSupplierDot"].ToString()) && bool.Parse(dot["isSupplierDot"].ToString());
                        ceIsFuelInvoice.IsChecked = !string.IsNullOrEmpty(dot["AadeIsFuelInvoice"].ToString()) && bool.Parse(dot["AadeIsFuelInvoice"].ToString());
                        cbAADESpecialCategory.EditValue = dot["specialInvoiceCategory"].ToString();
                        // The supplier checkbox is hidden for every type except "3". For example,
                        // TYPE "1 " trims to "1" and hides it.
                        if (dot["TYPE"].ToString().Trim() != "3") ceIsSupplierDot.Visibility = Visibility.Hidden; // Supplier option only for portable invoicing types
                    }
                    DataSet dsTTC = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "TTC");
                    foreach (DataRow row in dsTTC.Tables[0].Rows)
                    {
                        TTC.Add(new Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Description"].ToString()
                        });
                    }
                    // The printer nickname column is used below; the ID column is fetched but not
                    // read.
                    DataSet dsPrinterNickNames = await request.FillMobileCombobox("printersnicknames.ID,PrinterNickname", "printersnicknames");
                    printernicknames = new List<string>();

                    // Grouping by nickname and taking one row per group removes duplicates. Groups
                    // keep the order in which each nickname first appears. For example, rows "A",
                    // "B", "A" give the list ["A", "B"].
                    printernicknames = dsPrinterNickNames.Tables[0].AsEnumerable()
                    .GroupBy(r => new { Col1 = r["PrinterNickname"] })
                    .Select(g => g.OrderBy(r => r["PrinterNickname"]).First())
                    .ToList()
                    .Select(dr => dr["PrinterNickname"].ToString()).ToList();
                    cbPrinterNickname.ItemsSource = printernicknames;
                    // Splits the report files by suffix. Names ending in "html" go to the HTML
                    // form combo, and every other file goes to the print form combo. Only the file
                    // name is kept, so "CrystalReports\inv.rpt" becomes "inv.rpt". EndsWith is
                    // case-sensitive, so "x.HTML" lands in the non-HTML list.
                    string[] filePaths = await request.GetServiceFiles("CrystalReports\\");
                    ObservableCollection<string> filenames = new ObservableCollection<string>();
                    ObservableCollection<string> filenamesHtml = new ObservableCollection<string>();
                    foreach (string file in filePaths)
                    {
                        if (file.EndsWith("html"))
                            filenamesHtml.Add(System.IO.Path.GetFileName(file));
                        else
                            filenames.Add(System.IO.Path.GetFileName(file));
                    }
                    cbPrintFormName.ItemsSource = filenames;
                    cbMyHtmlPrintFormName.ItemsSource = filenamesHtml;

                    // Offers only active DOTs marked as cancel types. The loop skips the row whose
                    // ID text equals this DOT's ID, so a type cannot be picked as its own cancel
                    // type.
                    dsCancelDots = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "DOT where active=1 and isCancelType=1");
                    foreach (DataRow row in dsCancelDots.Tables[0].Rows)
                    {
                        if (row["ID"].ToString() != ID) CancelDots.Add(new Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Description"].ToString()
                        });
                    }
                    // ItemsSource, DisplayMember and ValueMember are assigned only after the lists
                    // are filled. Each combo then shows Description and stores the ID string as
                    // its EditValue.
                    cbTTS.ItemsSource = TTS;
                    cbTTS.DisplayMember = "Description";
                    cbTTS.ValueMember = "ID";
                    cbTTC.ItemsSource = TTC;
                    cbTTC.DisplayMember = "Description";
                    cbTTC.ValueMember = "ID";
                    cbTTS2.ItemsSource = TTS;
                    cbTTS2.DisplayMember = "Description";
                    cbTTS2.ValueMember = "ID";
                    cbTypes.ItemsSource = Types;
                    cbTypes.DisplayMember = "Description";
                    cbTypes.ValueMember = "ID";
                    cbCancelDotID.ItemsSource = CancelDots;
                    cbCancelDotID.DisplayMember = "Description";
                    cbCancelDotID.ValueMember = "ID";
                    cbAADEDOT.ItemsSource = AADEDOTS;
                    cbAADEDOT.ValueMember = "ID";
                    cbAADEDOT.DisplayMember = "Description";
                    cbAADECLASSIFICATION.ItemsSource = AADECLASSES;
                    cbAADECLASSIFICATION.ValueMember = "ID";
                    cbAADECLASSIFICATION.DisplayMember = "Description";
                    cbAADECLASSIFICATIONTYPE.ItemsSource = AADECLASSTYPES;
                    cbAADECLASSIFICATIONTYPE.ValueMember = "ID";
                    cbAADECLASSIFICATIONTYPE.DisplayMember = "Description";
                    cbAADECLASSIFICATIONVAT.ItemsSource = AADECLASSVAT;
                    cbAADECLASSIFICATIONVAT.ValueMember = "ID";
                    cbAADECLASSIFICATIONVAT.DisplayMember = "Description";
                    cbAADESpecialCategory.ItemsSource = AADESpecialCatogories;
                    cbAADESpecialCategory.ValueMember = "ID";
                    cbAADESpecialCategory.DisplayMember = "Description";
                    // Loads the existing device/series links of this DOT. The database column
                    // names are mapped onto DotToSerModel properties: FAccIDCash becomes CASHID,
                    // FAccIDCheck becomes CHECKID and FAccIDCard becomes CARDID. SaveButton_Click
                    // maps them back by the same names.
                    DataSet dsDotToSer = await request.FillMobileCombobox("ID,DOTID,SERID,MOBID,FAccIDCash,FAccIDCheck,FAccIDCard,WARID,CashPayID,CardPayID", "LinkDeviceBOSer where DOTID=" + ID);
                    foreach (DataRow row in dsDotToSer.Tables[0].Rows)
                    {
                        DotToSerList.Add(new DotToSerModel()
                        {
                            ID = row["ID"].ToString(),
                            DOTID = row["DOTID"].ToString(),
                            SERID = row["SERID"].ToString(),
                            MOBID = row["MOBID"].ToString(),
                            CASHID = row["FAccIDCash"].ToString(),
                            CHECKID = row["FAccIDCheck"].ToString(),
                            CARDID = row["FAccIDCard"].ToString(),
                            WARID = row["WARID"]==null?"": row["WARID"].ToString(),
                            CashPayID = row["CashPayID"].ToString(),
                            CardPayID = row["CardPayID"].ToString()
                        });
                    }
                    // The selected type decides which extra lookups are loaded. Type "1" loads
                    // financial accounts for the cash, card and check columns. Type "3" loads
                    // payment methods for the cash-pay and card-pay columns. For any other type
                    // neither block runs, and these columns' visibility is not changed here.
                    if (cbTypes.EditValue.ToString()== "1")
                    {
                        // Only active financial accounts are listed. One Accounts collection feeds
                        // all three account combos.
                        DataSet dsAccounts = await request.FillMobileCombobox("ID,Code+' '+ Description as Code", "mbfinaccount where active=1");
                        foreach (DataRow row in dsAccounts.Tables[0].Rows)
                        {
                            Accounts.Add(new Model()
                            {
                                ID = row["ID"].ToString(),
                                Description = row["Code"].ToString()
                            });
                        }
                        cbCash.ItemsSource = Accounts;
                        cbCash.DisplayMember = "Description";
                        cbCash.ValueMember = "ID";
                        cbCard.ItemsSource = Accounts;
                        cbCard.DisplayMember = "Description";
                        cbCard.ValueMember = "ID";
                        cbCheck.ItemsSource = Accounts;
                        cbCheck.DisplayMember = "Description";
                        cbCheck.ValueMember = "ID";
                        // Reveals the three account columns of the link grid for this type.
                        gcLinkDeviceBOSer.Columns["CASHID"].Visible = true;
                        gcLinkDeviceBOSer.Columns["CARDID"].Visible = true;
                        gcLinkDeviceBOSer.Columns["CHECKID"].Visible = true;

                        // These sales-related options are hidden for type "1". Set never makes
                        // them visible again, and their checked values are still saved.
                        ceNegSell.Visibility = Visibility.Hidden;
                        ceMergeLines.Visibility = Visibility.Hidden;
                        ceTimPol.Visibility = Visibility.Hidden;
                        ceIsLotTracking.Visibility = Visibility.Hidden;
                    }
                    else if (cbTypes.EditValue.ToString() == "3")
                    {
                        // Only active payment methods are listed. One Payments collection feeds
                        // both the cash-pay and card-pay combos.
                        DataSet dsPay = await request.FillMobileCombobox("ID,Code+' '+ Notes as Description", "PAY where active=1");
                        foreach (DataRow row in dsPay.Tables[0].Rows)
                        {
                            Payments.Add(new Model()
                            {
                                ID = row["ID"].ToString(),
                                Description = row["Description"].ToString()
                            });
                        }
                        cbCashPay.ItemsSource = Payments;
                        cbCashPay.DisplayMember = "Description";
                        cbCashPay.ValueMember = "ID";
                        cbCardPay.ItemsSource = Payments;
                        cbCardPay.DisplayMember = "Description";
                        cbCardPay.ValueMember = "ID";
                        gcLinkDeviceBOSer.Columns["CashPayID"].Visible = true;
                        gcLinkDeviceBOSer.Columns["CardPayID"].Visible = true;
                    }
                    // The grid is bound last, after all of its lookup columns have their sources.
                    // BestFitColumns then sizes the columns to the loaded rows.
                    gcLinkDeviceBOSer.ItemsSource = DotToSerList;
                    grvLinkDeviceBOSerRows.BestFitColumns();
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeWDotDetails", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the popup when the left mouse button goes down anywhere on a combo, not only on
        /// its drop-down button. Senders that are not ComboBoxEdit are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ComboBoxEdit combo) combo.IsPopupOpen = true;
        }

        /// <summary>
        /// Opens the DevExpress print preview of the link grid's view, owned by the parent window.
        /// Any failure is logged under "ExportButton_Click" and shown.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvLinkDeviceBOSerRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds the save payload as a DataSet with two tables. Table 0 holds a single header row
        /// with the DOT settings. Table 1 holds one row per DotToSerList entry. The cancel settings
        /// are checked before anything is sent. On success Set is called again, without awaiting,
        /// so the form shows what the server now holds.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            int result = 0;
            using (new WaitCursor())
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    // Column names here must match the keys SaveDot expects. The
                    // DataColumnCollection lookup falls back to a case-insensitive match, so
                    // writes like dtr["MergeLines"] or dtr["isLotTracking"] below fill the
                    // MERGELINES and ISLOTTRACKING columns.
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("TTCID");
                    dt.Columns.Add("TTSID");
                    dt.Columns.Add("TTSID2");
                    dt.Columns.Add("NEGSELL");
                    dt.Columns.Add("TIMPOL");
                    dt.Columns.Add("ACTIVE");
                    dt.Columns.Add("PRINTFORMNAME");
                    dt.Columns.Add("ALWAYSPRINT");
                    dt.Columns.Add("MERGELINES");
                    dt.Columns.Add("PRINTERNICKNAME");
                    dt.Columns.Add("ISLOTTRACKING");
                    dt.Columns.Add("MyHtmlPrintFormname");
                    dt.Columns.Add("AADEDOTID");
                    dt.Columns.Add("AADECLASSIFICATIONID");
                    dt.Columns.Add("AADECLASSIFICATIONTYPESID");
                    dt.Columns.Add("AADECLASSIFICATIONVATID");
                    dt.Columns.Add("AADECLASSFROMLINES");
                    dt.Columns.Add("AadeIsDeliveryNote");
                    dt.Columns.Add("isCancelType");
                    dt.Columns.Add("isCancelAllowed");
                    dt.Columns.Add("CancelDOTID");
                    dt.Columns.Add("SyncToBo");
                    dt.Columns.Add("isSupplierDot");
                    dt.Columns.Add("AadeIsFuelInvoice");
                    dt.Columns.Add("specialInvoiceCategory");
                    DataRow dtr = dt.NewRow();
                    dtr["ID"] = ID;
                    dtr["CODE"] = teCode.Text;
                    // A combo with no selection has a null EditValue. In that case null is written
                    // instead of calling ToString on it.
                    dtr["TTCID"] = cbTTC.EditValue == null ? null : cbTTC.EditValue.ToString();
                    dtr["TTSID"] = cbTTS.EditValue == null ? null : cbTTS.EditValue.ToString();
                    dtr["TTSID2"] = cbTTS2.EditValue == null ? null : cbTTS2.EditValue.ToString();
                    // IsChecked is a nullable bool, so ToString gives "True", "False", or "" when
                    // the state is indeterminate. Set reads these values back with bool.Parse, and
                    // treats "" as unchecked.
                    dtr["NEGSELL"] = ceNegSell.IsChecked.ToString();
                    dtr["TIMPOL"] = ceTimPol.IsChecked.ToString();
                    dtr["ACTIVE"] = ceActive.IsChecked.ToString();
                    dtr["PRINTFORMNAME"] = cbPrintFormName.EditValue == null ? null : cbPrintFormName.EditValue.ToString();
                    dtr["ALWAYSPRINT"] = ceAlwaysPrint.IsChecked.ToString();
                    dtr["MergeLines"] = ceMergeLines.IsChecked.ToString();
                    dtr["PRINTERNICKNAME"] = cbPrinterNickname.EditValue == null ? null : cbPrinterNickname.EditValue.ToString();
                    dtr["isLotTracking"] = ceIsLotTracking.IsChecked.ToString();
                    dtr["MyHtmlPrintFormname"] = cbMyHtmlPrintFormName.EditValue == null ? null : cbMyHtmlPrintFormName.EditValue.ToString();
                    dtr["AADEDOTID"] = cbAADEDOT.EditValue == null ? null : cbAADEDOT.EditValue.ToString();
                    dtr["AADECLASSIFICATIONID"] = cbAADECLASSIFICATION.EditValue == null ? null : cbAADECLASSIFICATION.EditValue.ToString();
                    dtr["AADECLASSIFICATIONTYPESID"] = cbAADECLASSIFICATIONTYPE.EditValue == null ? null : cbAADECLASSIFICATIONTYPE.EditValue.ToString();
                    dtr["AADECLASSIFICATIONVATID"] = cbAADECLASSIFICATIONVAT.EditValue == null ? null : cbAADECLASSIFICATIONVAT.EditValue.ToString();
                    dtr["AADECLASSFROMLINES"] = ceAADECLASSFROMLINES.IsChecked.ToString();
                    dtr["AadeIsDeliveryNote"] = ceAadeIsDeliveryNote.IsChecked.ToString();
                    dtr["isCancelType"] = ceIsCancelType.IsChecked.ToString();
                    dtr["isCancelAllowed"] = ceIsCancelAllowed.IsChecked.ToString();
                    dtr["CancelDOTID"] = cbCancelDotID.EditValue == null ? null : cbCancelDotID.EditValue.ToString();
                    dtr["SyncToBO"] = ceSyncToBO.IsChecked.ToString();
                    dtr["isSupplierDot"] = ceIsSupplierDot.IsChecked.ToString();
                    dtr["AadeIsFuelInvoice"] = ceIsFuelInvoice.IsChecked.ToString();
                    dtr["specialInvoiceCategory"] = cbAADESpecialCategory.EditValue == null ? null : cbAADESpecialCategory.EditValue.ToString();

                    // The two cancel settings must agree. Allowing cancellation requires a cancel
                    // type, and choosing a cancel type requires allowing cancellation. At most one
                    // message is added, and any message stops the save below.
                    if (ceIsCancelAllowed.IsChecked == true && (cbCancelDotID.EditValue == null || string.IsNullOrEmpty(cbCancelDotID.EditValue.ToString())))
                    {
                        message += "Πρέπει να ορίσετε ακυρωτικό τύπο παραστατικού εφόσον επιτρέπεται η ακύρωση!";
                    }
                    else if (cbCancelDotID.EditValue != null && !string.IsNullOrEmpty(cbCancelDotID.EditValue.ToString()) && ceIsCancelAllowed.IsChecked != true)
                    {
                        message += "Πρέπει να ορίσετε ότι επιτρέπεται η ακύρωση εφόσον επιλέξατε ακυρωτικό παραστατικό!";
                    }
                    // The header row is added only after validation has built its message. Both
                    // tables are assembled even when the save will be refused.
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);
                    DataTable dt2 = new DataTable();
                    dt2.Columns.Add("ID");
                    dt2.Columns.Add("DOTID");
                    dt2.Columns.Add("SERID");
                    dt2.Columns.Add("MOBID");
                    dt2.Columns.Add("FAccIDCash");
                    dt2.Columns.Add("FAccIDCheck");
                    dt2.Columns.Add("FAccIDCard");
                    dt2.Columns.Add("WARID");
                    dt2.Columns.Add("CashPayID");
                    dt2.Columns.Add("CardPayID");
                    // Each grid row becomes one link row. A row with no ID is sent with an empty
                    // ID, and DOTID is always set to this DOT's key, whatever the row held.
                    foreach (DotToSerModel row in DotToSerList)
                    {
                        DataRow dtr2 = dt2.NewRow();
                        dtr2["ID"] = string.IsNullOrEmpty(row.ID) ? string.Empty : row.ID;
                        dtr2["DOTID"] = ID;
                        dtr2["SERID"] = row.SERID;
                        dtr2["MOBID"] = row.MOBID;
                        dtr2["FAccIDCash"] = row.CASHID;
                        dtr2["FAccIDCheck"] = row.CHECKID;
                        dtr2["FAccIDCard"] = row.CARDID;
                        dtr2["WARID"] = row.WARID;
                        dtr2["CashPayID"] = row.CashPayID;
                        dtr2["CardPayID"] = row.CardPayID;
                        dt2.Rows.Add(dtr2);
                    }
                    ds.Tables.Add(dt2);

                    // SaveDot is reached only when neither cancel check failed. A result of 0 is
                    // reported as a failed save; any other value counts as success.
                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SaveDot(ds);
                        if (result != 0)
                        {
                            DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            // The reload recreates every collection and reassigns each
                            // ItemsSource. Grid rows are replaced by the server's copy, including
                            // IDs of newly inserted links.
                            Set();
                        }
                        else
                        {
                            DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // Unlike Set, this handler writes the exception only to the console before
                    // showing its message.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
        }

        /// <summary>
        /// When the document is itself a cancel type, it cannot also allow cancellation or point to
        /// another cancel type. Both editors are cleared and disabled, and the TTS header switches
        /// to the wording for the movement types that will be cancelled. Unchecking re-enables the
        /// editors and restores the plain header, but does not bring back the cleared values.
        /// </summary>
        private void CeIsCancelType_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (ceIsCancelType.IsChecked == true)
                {
                    ceIsCancelAllowed.IsChecked = false;
                    ceIsCancelAllowed.IsEnabled = false;
                    // SelectedIndex -1 clears the selection, so the save writes an empty cancel
                    // type and passes the consistency check.
                    cbCancelDotID.SelectedIndex = -1;
                    cbCancelDotID.IsEnabled = false;
                    TTSheader.Text = "Τύποι Κίνησης που θα ακυρωθούν";
                    TTSheader.FontWeight = FontWeights.Bold;
                }
                else
                {
                    ceIsCancelAllowed.IsEnabled = true;
                    cbCancelDotID.IsEnabled = true;
                    TTSheader.Text = "Τύποι Κίνησης";
                    TTSheader.FontWeight = FontWeights.Bold;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Item type for every simple lookup in this view. The combos use ID as ValueMember and
        /// Description as DisplayMember, so EditValue holds the ID string.
        /// </summary>
        public class Model
        {
            public string ID { get; set; }
            public string Description { get; set; }
        }
    }
}
