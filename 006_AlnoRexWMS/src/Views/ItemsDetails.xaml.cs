using DevExpress.Xpf.Grid;
using DevExpress.Data.Filtering;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace AlnoRexWMS.Views
{  
    public partial class ItemsDetails : UserControl
    {
        public string itemID;
        DataSet ItemDetails;
        DataSet dsViews;
        DataSet dsViewsDetails;
        RestRequests request;
        MainWindow parentWindow;
        public bool hideZeroBalance;
        public bool isNew;
        public ObservableCollection<Entities.Model> Natures;
        public virtual DataTable Shelves { get; set; }

        public ItemsDetails(string itemID, MainWindow parentWindow)
        {          
            this.itemID = itemID;
            this.parentWindow = parentWindow;
            isNew = false;
            request = new RestRequests();
            InitializeComponent();
            DataContext = this;
            hideZeroBalance = true;
            Set();
            ApplyUserPrevilages();

        }
        
        async public void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    ItemDetails = new DataSet();
                    Shelves = new DataTable();
                    ItemDetails = await request.GetItemDetails(itemID);

                    //combobox φύση
                    Natures = new ObservableCollection<Entities.Model>();
                    DataSet dsNatures = await request.FillMobileCombobox("ID,Description,Identifier", "ItemNature where active=1");

                    teCode.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["ΚΩΔΙΚΟΣ"].ToString();
                    teDescr.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["ΕΙΔΟΣ"].ToString();
                    teCat.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["ΚΩΔΙΚΟΣ_ΚΑΤΗΟΓΡΙΑΣ"].ToString() + " " + ItemDetails.Tables["ItemDetails"].Rows[0]["ΚΑΤΗΓΟΡΙΑ"].ToString();
                    teFpa.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["ΦΠΑ"].ToString();
                    teUni.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["ΜΟΝΑΔΑ_ΜΕΤΡΗΣΗΣ"].ToString();
                    teUniB.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["ΜΟΝΑΔΑ_ΜΕΤΡΗΣΗΣ_Β"].ToString();
                    teItemSalesRemark.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["ITMSALESREMARK"].ToString();
                    teAccountingCodeAnalytic.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["ACCOUNTINGCODEANALYTIC"].ToString();
                    bool hasspasialuni = !string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["HASSPECIALUNIT"].ToString()) ? bool.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["HASSPECIALUNIT"].ToString()) : false;
                    teABRatio.Text = hasspasialuni ? ItemDetails.Tables["ItemDetails"].Rows[0]["SPECIALUNITRATIO"].ToString() : ItemDetails.Tables["ItemDetails"].Rows[0]["ABRATIO"].ToString();
                    tePrice.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["PRICE"].ToString();
                    teCostPrice.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["COSTPRICE"].ToString();
                    teStartingPrice.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["STARTINGPRICE"].ToString();
                    teDiscA.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["DISCA"].ToString();
                    teDiscB.Text = ItemDetails.Tables["ItemDetails"].Rows[0]["DISCB"].ToString();
                    ceActive.IsChecked = bool.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["ACTIVE"].ToString()); ;
                    ceBlockPurchase.IsChecked = !string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["BLOCKPURCHASE"].ToString()) ? bool.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["BLOCKPURCHASE"].ToString()) : false;
                    ceBlockSales.IsChecked = !string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["BLOCKSALES"].ToString()) ? bool.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["BLOCKSALES"].ToString()) : false;
                    ceSetKit.IsChecked = ItemDetails.Tables["ItemDetails"].Rows[0]["SETKIT"].ToString() == "2" || ItemDetails.Tables["ItemDetails"].Rows[0]["SETKIT"].ToString() == "1";
                    ceIsLotTracking.IsChecked = !string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["ISLOTTRACKING"].ToString()) ? bool.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["ISLOTTRACKING"].ToString()) : false;
                    ceIsSNTracking.IsChecked = !string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["ISSNTRACKING"].ToString()) ? bool.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["ISSNTRACKING"].ToString()) : false;
                    teMaxQuantity.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["MAXQTY"].ToString()) ? "0" : ItemDetails.Tables["ItemDetails"].Rows[0]["MAXQTY"].ToString();
                    teLevelReplacement.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["RepLVL"].ToString()) ? "0" : ItemDetails.Tables["ItemDetails"].Rows[0]["RepLVL"].ToString();
                    teSafeBalance.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["SafeBlnc"].ToString()) ? "0" : ItemDetails.Tables["ItemDetails"].Rows[0]["SafeBlnc"].ToString();
                    teDesiredBalance.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["DesiredBlnc"].ToString()) ? "0" : ItemDetails.Tables["ItemDetails"].Rows[0]["DesiredBlnc"].ToString();
                    teLength.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["ItemLength"].ToString()) ? "0" : ItemDetails.Tables["ItemDetails"].Rows[0]["ItemLength"].ToString();
                    teWidth.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["ItemWidth"].ToString()) ? "0" : ItemDetails.Tables["ItemDetails"].Rows[0]["ItemWidth"].ToString();
                    teHeight.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["ItemHeight"].ToString()) ? "0" : ItemDetails.Tables["ItemDetails"].Rows[0]["ItemHeight"].ToString();
                    teWeight.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["ItemWeight"].ToString()) ? "0" : ItemDetails.Tables["ItemDetails"].Rows[0]["ItemWeight"].ToString();
                    teVolume.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["ItemVolume"].ToString()) ? "0" : ItemDetails.Tables["ItemDetails"].Rows[0]["ItemVolume"].ToString();
                    teMinSintelestisOrofou.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["MinSintelestisOrofou"].ToString()) ? "0" : Convert.ToInt64(double.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["MinSintelestisOrofou"].ToString())).ToString();
                    teMaxSintelestisOrofou.Text = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["MaxSintelestisOrofou"].ToString()) ? "0" : Convert.ToInt64(double.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["MaxSintelestisOrofou"].ToString())).ToString();
                    ceAllowOverQuantityInWMS.IsChecked = !string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["AllowOverQuantityInWMS"].ToString()) ? bool.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["AllowOverQuantityInWMS"].ToString()) : false;
                    isNew = !string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["NEW"].ToString()) ? bool.Parse(ItemDetails.Tables["ItemDetails"].Rows[0]["NEW"].ToString()) : false;

                    btEditCode.Visibility = Visibility.Collapsed;
                    btSaveCode.Visibility = Visibility.Collapsed;

                    //Barcodes
                    vgcBarcodes.ItemsSource = ItemDetails.Tables["AlternativeCodes"];


                    if (ItemDetails.Tables["WarehouseBalance"].Rows.Count > 0)
                    {
                        vgcWarehouseBalance.ItemsSource = ItemDetails.Tables["WarehouseBalance"];
                        if (vgcWarehouseBalance.View is TableView tv)
                        {
                            foreach (var col in tv.VisibleColumns)
                            {
                                tv.BestFitColumn(col);
                            }
                        }

                        foreach (var item in vgcWarehouseBalance.Rows)
                        {
                            if (item.RowName == "LotCode")
                            {
                                vgcWarehouseBalance.Rows.Remove(item);
                                break;
                            }
                        }

                        foreach (var item in vgcWarehouseBalance.Rows)
                        {
                            if (item.RowName == "SNCode")
                            {
                                vgcWarehouseBalance.Rows.Remove(item);
                                break;
                            }
                        }
                    }

                    //set
                    gcSetItems.ItemsSource = ItemDetails.Tables["SET"];
                    for (int i = 0; i < gcSetItems.Columns.Count; i++)
                    {
                        if (gcSetItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                        {
                            gcSetItems.Columns[i].Visible = false;
                        }
                        else
                        {
                            gcSetItems.Columns[i].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }


                    }

                    //shelves
                    gcWMS.ItemsSource = ItemDetails.Tables["WST"];
                    gcWMS.Columns["ShelfID"].Visible = false;
                    gcWMS.Columns["WSTOID"].Visible = false;
                    gcWMS.FilterString = "([ΥΠΟΛΟΙΠΟ] <> 0)";
                    foreach (var column in grvWMSRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                    }

                    gcLot.ItemsSource = ItemDetails.Tables["Lot"];
                    grvLotRows.BestFitColumns();
                    foreach (var column in grvLotRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                        if (column.HeaderCaption.ToString().Contains("ID")) column.Visible = false;
                    }

                    gcSN.ItemsSource = ItemDetails.Tables["SN"];
                    grvSNRows.BestFitColumns();
                    foreach (var column in grvSNRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                        if (column.HeaderCaption.ToString().Contains("ID")) column.Visible = false;
                    }


                    if (parentWindow.currentUser.Username == "poweruser" || parentWindow.currentUser.Username == "admin")
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='WDOD'");
                    else
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='WDOD' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");

                    if (dsViews != null)
                    {
                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";
                    }
                    if (parentWindow.currentUser.Username == "poweruser" || parentWindow.currentUser.Username == "admin")
                        dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.Program='WMS' and brm.module='ItemBalance'");
                    else
                        dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and  brm.Program='WMS' and brm.module='ItemBalance' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");

                    if (dsViewsDetails != null)
                    {
                        cbViewsBalance.ItemsSource = dsViewsDetails.Tables[0];
                        cbViewsBalance.ValueMember = "ID";
                        cbViewsBalance.DisplayMember = "Description";
                    }

                    gcDefaultShelves.ItemsSource = ItemDetails.Tables["DefaultShelves"];
                    Shelves = ItemDetails.Tables["Shelves"].Copy();

                    foreach (DataRow row in dsNatures.Tables[0].Rows)
                    {
                        Natures.Add(new Entities.Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString(),
                            Number1 = row["Identifier"].ToString()
                        });
                    }
                    cbNature.ItemsSource = Natures;
                    cbNature.DisplayMember = "Description";
                    cbNature.ValueMember = "ID";
                    cbNature.EditValue = string.IsNullOrEmpty(ItemDetails.Tables["ItemDetails"].Rows[0]["ItemNatureID"].ToString()) ? null : ItemDetails.Tables["ItemDetails"].Rows[0]["ItemNatureID"].ToString();
                    var natureItem = Natures.Where(x => x.ID == ItemDetails.Tables["ItemDetails"].Rows[0]["ItemNatureID"].ToString()).FirstOrDefault();
                    if (natureItem != null && (natureItem.Number1 == "3" || natureItem.Number1 == "4"))
                    {
                        liIngredients.Visibility = Visibility.Visible;
                        gcIngredients.ItemsSource = ItemDetails.Tables["Ingredients"];
                        grvIngredientsRows.BestFitColumns();
                        foreach (var column in grvIngredientsRows.VisibleColumns)
                        {
                            column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                            if (column.HeaderCaption.ToString().Contains("ID")) column.Visible = false;
                        }

                        //balance
                        ligcBalanceSet.Visibility = Visibility.Visible;
                        gcBalanceSet.ItemsSource = ItemDetails.Tables["MaxBalancesSet"];
                        grvBalanceSetRows.BestFitColumns();
                        foreach (var column in grvBalanceSetRows.VisibleColumns)
                        {
                            column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                            if (column.HeaderCaption.ToString().Contains("ID")) column.Visible = false;
                        }

                        if (ItemDetails.Tables["Ingredients"].Rows.Count > 0)
                        {
                            gcIngredients.GroupBy("Αποθήκη");
                            gcIngredients.ExpandAllGroups();                          
                        }
                    }
                    else
                    {
                        liIngredients.Visibility = Visibility.Collapsed;
                        ligcBalanceSet.Visibility = Visibility.Collapsed;
                    }

                    if (natureItem != null && (natureItem.Number1 == "1" || natureItem.Number1 == "2"))
                    {
                        if (ItemDetails.Tables["SetsThatBelongs"].Rows.Count > 0)
                        {
                            ligcSetThatBelongs.Visibility = Visibility.Visible;
                            gcSetThatBelongs.ItemsSource = ItemDetails.Tables["SetsThatBelongs"];
                            grvSetThatBelongs.BestFitColumns();
                            foreach (var column in grvSetThatBelongs.VisibleColumns)
                            {
                                column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                                if (column.HeaderCaption.ToString().Contains("ID")) column.Visible = false;
                            }
                            gcSetThatBelongs.GroupBy("Σετ/Συλλογή");
                            gcSetThatBelongs.ExpandAllGroups();
                        
                        }
                        else
                        {
                            ligcSetThatBelongs.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        ligcSetThatBelongs.Visibility = Visibility.Collapsed;
                    }

                    if (isNew)
                    {
                        btEditCode.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void ApplyUserPrevilages()
        {
            if (parentWindow.currentUser.usertype.Description == "User")
            {
                gbPriceCatalog.Visibility = Visibility.Collapsed;
                saveButton.Visibility = Visibility.Collapsed;
            }
        }

        #region tableview events

        private void TableView_ShownEditor(object sender, DevExpress.Xpf.Grid.EditorEventArgs e)
        {
            try
            {
                TableView tw = (TableView)sender;
                if (tw.FocusedColumn.FieldName == "ShelfID")
                {
                    DevExpress.Xpf.Editors.ComboBoxEdit lk = (DevExpress.Xpf.Editors.ComboBoxEdit)tw.ActiveEditor;
                    DataRowView selectedRow = tw.FocusedRow as System.Data.DataRowView;
                    DataTable dt = Shelves.AsEnumerable().Where(x => x["WARID"].ToString() == selectedRow["WarID"].ToString()).CopyToDataTable();
                    lk.ItemsSource = dt.AsDataView();
                    lk.DisplayMember = "Description";
                    lk.ValueMember = "ID";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private void TableView_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            if (sender is TableView tw)
            {
                foreach (var col in tw.VisibleColumns)
                {
                    tw.BestFitColumn(col);
                }
            }
        }

        #endregion

        #region alternative codes events
        async private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRow selectedBarcode = (vgcBarcodes.SelectedItem as System.Data.DataRowView)?.Row;
                if (selectedBarcode != null)
                {
                    string Barcode = selectedBarcode["barcode"].ToString();
                    int result = await request.PostRemoveBarcode(Barcode, itemID);
                    if (result == 0)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Το Barcode δεν αφαιρέθηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Το Barcode αφαιρέθηκε επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        Set();
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void BtnInsert_Click(object sender, RoutedEventArgs e)
        {
            Windows.AddAlternativeCode barcode = new Windows.AddAlternativeCode(itemID, teCode.Text,  teDescr.Text,this);
            barcode.Show();
        }

        #endregion
        #region set events

        private void BtnInsertItem_Click(object sender, RoutedEventArgs e)
        {
            Windows.AddSetItem insertItemToSet = new Windows.AddSetItem(itemID, teCode.Text, teDescr.Text, this);
            insertItemToSet.Show();
        }

        async private void BtnDeleteItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView row = gcSetItems.SelectedItem as System.Data.DataRowView;
                if (row != null)
                {
                    string result = await request.PostAddSetItem(itemID, row["ID"].ToString(), "", 1);
                    if (string.IsNullOrEmpty(result))
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Το Είδος δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Το Είδος αποθηκεύτηκε επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        Set();
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("DeleteSetButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region GridControl Exports Events

        private void Export_WMSClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvWMSRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex1)
            {
                Functions.SetError.NewError("ExportButton_Click", ex1?.ToString() ?? "", ex1.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex1.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_IngredientsClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvIngredientsRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex1)
            {
                Functions.SetError.NewError("ExportButton_Click", ex1?.ToString() ?? "", ex1.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex1.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_SetThatBelongsClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvSetThatBelongs.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex1)
            {
                Functions.SetError.NewError("ExportButton_Click", ex1?.ToString() ?? "", ex1.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex1.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_BalanceSetClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvBalanceSetRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex1)
            {
                Functions.SetError.NewError("ExportButton_Click", ex1?.ToString() ?? "", ex1.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex1.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        
        private void Export_LotClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvLotRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex1)
            {
                Functions.SetError.NewError("ExportButton_Click", ex1?.ToString() ?? "", ex1.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex1.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_SNClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvSNRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex1)
            {
                Functions.SetError.NewError("ExportButton_Click", ex1?.ToString() ?? "", ex1.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex1.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region other events

        async private void RemoveShelfButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView row = gcWMS.SelectedItem as System.Data.DataRowView;
                string result = await request.RemoveShelfItem(row["WSTOID"].ToString());
                if (result == "OK")
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("Το ράφι αφαιρέθηκε από το είδος!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    Set();
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show(result, "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("RemoveShelfButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        async private void ShowHideZeroValues_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (hideZeroBalance)
                {
                    gcWMS.FilterString = "";
                    btnShowHideZeroValues.Content = "Απόκρυψη Μηδενικών Αποθεμάτων";
                    btnShowHideZeroValues.Glyph = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Hide.svg"));
                    hideZeroBalance = false;
                }
                else
                {
                    gcWMS.FilterString = "([ΥΠΟΛΟΙΠΟ] <> 0)";
                    btnShowHideZeroValues.Content = "Εμφάνιση Μηδενικών Αποθεμάτων";
                    btnShowHideZeroValues.Glyph = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Show.svg"));
                    hideZeroBalance = true;
                }

            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ShowHideZeroValues_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        
        async private void DefineDefaultShelf_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Θέλετε να ορίσετε προκαθορισμένο ράφι;", "Ορισμός προκαθορισμένου ραφιού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    DataRowView row = gcDefaultShelves.SelectedItem as System.Data.DataRowView;
                    if(string.IsNullOrEmpty(row["ShelfID"].ToString()))
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Επιλέξτε Ράφι!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        string requestresult = await request.DefaultShelfItem(row["WarID"].ToString(), itemID, row["ShelfID"].ToString(), 1);
                        if (requestresult == "OK")
                            DevExpress.Xpf.Core.DXMessageBox.Show("Το προκαθορισμένο ράφι ορίστηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        else
                            DevExpress.Xpf.Core.DXMessageBox.Show("Το προκαθορισμένο ράφι δεν ορίστηκε!" + Environment.NewLine + requestresult, "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        Set();
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        
        async private void RemoveDefaultShelf_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Θέλετε να αφαιρέσετε το προκαθορισμένο ράφι;", "Αφαίρεση προκαθορισμένου ραφιού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    DataRowView row = gcDefaultShelves.SelectedItem as System.Data.DataRowView;
                    string requestresult = await request.DefaultShelfItem(row["WarID"].ToString(), itemID,"", 0);
                    if (requestresult == "OK")
                        DevExpress.Xpf.Core.DXMessageBox.Show("Το προκαθορισμένο ράφι αφαιρέθηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show("Το προκαθορισμένο ράφι δεν αφαιρέθηκε!" + Environment.NewLine + requestresult , "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                    Set();

                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Windows.PrintWindow print = new Windows.PrintWindow("Labels", itemID);
                print.ShowDialog();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region gridcontrol  double click events

        private void GrvWMSRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {

                DataRowView row = gcWMS.SelectedItem as System.Data.DataRowView;
#if !NO_INVOICEDETAILS
                // A host without 006's WMS screens (NO_INVOICEDETAILS) has no ShelfDetails: there the double-click opens nothing.
                var type = typeof(AlnoRexWMS.Views.ShelfDetails);
                var view = Activator.CreateInstance(type, new object[] { row["ShelfID"].ToString(), parentWindow });
                TabModel tabInfo = new TabModel("Ράφι:" + row["ShelfID"].ToString(), DevExpress.Utils.DefaultBoolean.True, (UserControl)view, "0");
                bool found = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Ράφι:" + row["ShelfID"].ToString())
                    {
                        tabInfo = item;
                        found = true;
                        break;

                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }
                else
                {

                    parentWindow.Tabs.Add(tabInfo);
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }

#endif
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("NewShelfClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GrvIngredient_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {

                DataRowView row = gcIngredients.SelectedItem as System.Data.DataRowView;
                var type = typeof(AlnoRexWMS.Views.ItemsDetails);
                var view = Activator.CreateInstance(type, new object[] { row["STOID"].ToString(), parentWindow });
                TabModel tabInfo = new TabModel("Είδος:" + row["STOID"].ToString(), DevExpress.Utils.DefaultBoolean.True, (UserControl)view, "0");
                bool found = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Είδος:" + row["STOID"].ToString())
                    {
                        tabInfo = item;
                        found = true;
                        break;

                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }
                else
                {

                    parentWindow.Tabs.Add(tabInfo);
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }

            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("GrvIngredient_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GrvSet_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {

                DataRowView row = gcSetThatBelongs.SelectedItem as System.Data.DataRowView;
                var type = typeof(AlnoRexWMS.Views.ItemsDetails);
                var view = Activator.CreateInstance(type, new object[] { row["STOID"].ToString(), parentWindow });
                TabModel tabInfo = new TabModel("Είδος:" + row["STOID"].ToString(), DevExpress.Utils.DefaultBoolean.True, (UserControl)view, "0");
                bool found = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Είδος:" + row["STOID"].ToString())
                    {
                        tabInfo = item;
                        found = true;
                        break;

                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }
                else
                {

                    parentWindow.Tabs.Add(tabInfo);
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }

            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("GrvSet_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        async public void SearchWDOD()
        {
            try
            {
                string DateFrom = string.IsNullOrEmpty(deFrom.EditText) ? "01-01-2021" : deFrom.DateTime.ToString("MM-dd-yyyy");
                string DateTo = string.IsNullOrEmpty(deTo.EditText) ? DateTime.Now.ToString("MM-dd-yyyy") + " 23:59:59.000" : deTo.DateTime.ToString("MM-dd-yyyy") + " 23:59:59.000";
                var ds = await request.SearchHistoryItem(cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username, itemID, DateFrom, DateTo);
                gcWDOD.ItemsSource = ds.Tables[0];
                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    var stream = new System.IO.MemoryStream();
                    var writer = new System.IO.StreamWriter(stream);
                    writer.Write(ds.Tables[1].Rows[0]["Layout"].ToString());
                    writer.Flush();
                    stream.Position = 0;
                    gcWDOD.RestoreLayoutFromStream(stream);
                    var column = grvWDOD.VisibleColumns[0];
                    gcWDOD.View.FocusedRowHandle = 0;
                    grvWDOD.FocusedColumn = column;
                }

                for (int i = 0; i < gcWDOD.Columns.Count; i++)
                {
                    string FieldType = gcWDOD.Columns[i].FieldType.ToString();
                    if (FieldType == "System.DateTime")
                    {
                        gcWDOD.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                    }
                    if (gcWDOD.Columns[i].HeaderCaption.ToString().Contains("ID")) gcWDOD.Columns[i].Visible = false;
                }

            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("SearchWDOD", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        #region control events
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is DevExpress.Xpf.Editors.ComboBoxEdit ce)
                ce.IsPopupOpen = true;
        }
        private void searchWDODClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SearchWDOD();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("searchWDODClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        async private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                if (string.IsNullOrEmpty(teMaxQuantity.Text))
                    message += "Σημπληρώστε Μέγιστη Ποσότητα Παραγγελίας" + Environment.NewLine;
                if (string.IsNullOrEmpty(teLevelReplacement.Text))
                    message += "Σημπληρώστε Επίπεδο Αναπλήρωσης" + Environment.NewLine;
                if (string.IsNullOrEmpty(teSafeBalance.Text))
                    message += "Σημπληρώστε Απόθεμα Ασφαλείας" + Environment.NewLine;
                if (string.IsNullOrEmpty(teDesiredBalance.Text))
                    message += "Σημπληρώστε Επιθυμητό Απόθεμα" + Environment.NewLine;
                if (!string.IsNullOrEmpty(message))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show(message, "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Θέλετε να ενημερώσετε τα στοιχεία υπολοίπου του είδους;", "Ενημερώση στοιχείων υπολοίπου", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    int updateResult = await request.UpdateItemBalanceDetails(itemID, decimal.Parse(teMaxQuantity.Text.Replace(",", "."), CultureInfo.InvariantCulture), decimal.Parse(teLevelReplacement.Text.Replace(",", "."), CultureInfo.InvariantCulture), decimal.Parse(teSafeBalance.Text.Replace(",", "."), CultureInfo.InvariantCulture), decimal.Parse(teDesiredBalance.Text.Replace(",", "."), CultureInfo.InvariantCulture));

                    if (updateResult == 1)
                        DevExpress.Xpf.Core.DXMessageBox.Show("Τα στοιχεία υπολοίπου ενημερώθηκαν", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show("Τα στοιχεία υπολοίπου δεν ενημερώθηκαν!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("SaveItemClickError", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        async private void SaveBrc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Θέλετε να ενημερώσετε τους εναλλακτικούς κωδικούς του είδους;", "Ενημερώση εναλλακτικών κωδικών", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    string updateResult = await request.UpdateItemAlterCodes(vgcBarcodes.ItemsSource as DataTable);

                    if (updateResult== "1")
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι εναλλακτικοί κωδικοί ενημερώθηκαν!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι εναλλακτικοί κωδικοί δεν ενημερώθηκαν!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("SaveItemClickError", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        async private void SaveDiastaseisButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(teLength.Text))
                    teLength.Text = "0";
                if (string.IsNullOrEmpty(teWidth.Text))
                    teWidth.Text = "0";
                if (string.IsNullOrEmpty(teHeight.Text))
                    teHeight.Text = "0";
                if (string.IsNullOrEmpty(teWeight.Text))
                    teWeight.Text = "0";
                if (string.IsNullOrEmpty(teVolume.Text))
                    teVolume.Text = "0";
                if (string.IsNullOrEmpty(teMinSintelestisOrofou.Text))
                    teMinSintelestisOrofou.Text = "0";
                if (string.IsNullOrEmpty(teMaxSintelestisOrofou.Text))
                    teMaxSintelestisOrofou.Text = "0";
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Θέλετε να ενημερώσετε τα στοιχεία του είδους;", "Ενημερώση στοιχείων", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    int updateResult = await request.UpdateItemDimensionsDetails(itemID, decimal.Parse(teWidth.Text.Replace(",", "."), CultureInfo.InvariantCulture), decimal.Parse(teLength.Text.Replace(",", "."), CultureInfo.InvariantCulture), decimal.Parse(teHeight.Text.Replace(",", "."), CultureInfo.InvariantCulture), decimal.Parse(teWeight.Text.Replace(",", "."), CultureInfo.InvariantCulture), decimal.Parse(teVolume.Text.Replace(",", "."), CultureInfo.InvariantCulture), decimal.Parse(teMinSintelestisOrofou.Text.Replace(",", "."), CultureInfo.InvariantCulture), decimal.Parse(teMaxSintelestisOrofou.Text.Replace(",", "."), CultureInfo.InvariantCulture), cbNature.EditValue == null ? "" : cbNature.EditValue.ToString(), ceAllowOverQuantityInWMS.IsChecked.GetValueOrDefault());

                    if (updateResult == 1)
                        DevExpress.Xpf.Core.DXMessageBox.Show("Τα στοιχεία ενημερώθηκαν", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show("Τα στοιχεία δεν ενημερώθηκαν!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("SaveDiastaseisButton_ClickError", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GrvLotRows_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView row = gcLot.SelectedItem as System.Data.DataRowView;
                var type = typeof(LotDetails);
                var view = Activator.CreateInstance(type, new object[] { row["ID"].ToString(), parentWindow });
                TabModel tabInfo = new TabModel("Παρτίδα:" + row["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, (UserControl)view, "0");
                bool found = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Παρτίδα:" + row["ID"].ToString())
                    {
                        tabInfo = item;
                        found = true;
                        break;

                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }
                else
                {

                    parentWindow.Tabs.Add(tabInfo);
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GrvSNRows_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView row = gcSN.SelectedItem as System.Data.DataRowView;
#if !NO_INVOICEDETAILS
                // A host without 006's WMS screens (NO_INVOICEDETAILS) has no SerialNumberDetails: there the double-click opens nothing.
                var type = typeof(AlnoRexWMS.Views.SerialNumberDetails);
                var view = Activator.CreateInstance(type, new object[] { row["ID"].ToString(), parentWindow });
                TabModel tabInfo = new TabModel("Serial Number:" + row["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, (UserControl)view, "0");
                bool found = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Serial Number:" + row["ID"].ToString())
                    {
                        tabInfo = item;
                        found = true;
                        break;

                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }
                else
                {

                    parentWindow.Tabs.Add(tabInfo);
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                    parentWindow.CurrentTab = tabInfo;
                }
#endif
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void grvWDOD_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {

                DataRowView row = gcWDOD.SelectedItem as System.Data.DataRowView;
                string wdocID = row.Row["WDOCID"].ToString();
#if !NO_INVOICEDETAILS
                // A host without 006's WMS screens (NO_INVOICEDETAILS) has no InvoiceDetails: there the double-click opens nothing.
                var type = typeof(AlnoRexWMS.Views.InvoiceDetails);
                var view = Activator.CreateInstance(type, new object[] { "DOD_FROM_DOC", wdocID, parentWindow, "1" });
                TabModel tabInfo = new TabModel("Παραστατικό:" + wdocID, DevExpress.Utils.DefaultBoolean.True, (UserControl)view, "1");
                bool found = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Παραστατικό:" + wdocID)
                    {
                        tabInfo = item;
                        found = true;
                        break;

                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                }
                else
                {

                    parentWindow.Tabs.Add(tabInfo);
                    parentWindow.tbcMain.SelectedItem = tabInfo;
                }

#endif
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btEditCode_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                btEditCode.Visibility = Visibility.Collapsed;
                btSaveCode.Visibility = Visibility.Visible;
                teCode.IsReadOnly = false;
                teDescr.IsReadOnly = false;
                teCode.Focus();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("btEditCode_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        async private void btSaveCode_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(teCode.Text) && !string.IsNullOrEmpty(teDescr.Text))
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να αλλάξετε τον κωδικό του είδους σε : " + teCode.Text + " και την περιγραφή σε : " + teDescr.Text + ";", "Αλλαγή Κωδικού και Περιγραφή", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.Yes)
                    {
                        int updateResult = await request.UpdateItemCodeAndDescr(itemID, teCode.Text, teDescr.Text);

                        if (updateResult == 1)
                        {
                            teCode.IsReadOnly = true;
                            teDescr.IsReadOnly = true;
                            DevExpress.Xpf.Core.DXMessageBox.Show("Ο κωδικός και η περιγραφή αλλάξαν!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            Set();
                        }
                        else
                            DevExpress.Xpf.Core.DXMessageBox.Show("Ο κωδικός και η περιγραφή δεν αλλάξαν!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("btSaveCode_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        async private void cbViewsBalance_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
               
                if (cbViewsBalance.SelectedIndex != -1)
                {
                    string ID = itemID;

                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsBalance.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                        gcWMS.ItemsSource = dsWsto.Tables[0];
                        for (int i = 0; i < gcWMS.Columns.Count; i++)
                        {
                            if (gcWMS.Columns[i].HeaderCaption.ToString().Contains("ID")) gcWMS.Columns[i].Visible = false;
                        }

                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsBalance.EditValue.ToString() + " and Username ='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            var stream = new System.IO.MemoryStream();
                            var writer = new System.IO.StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcWMS.RestoreLayoutFromStream(stream);
                            var column = grvWMSRows.VisibleColumns[0];
                            gcWMS.View.FocusedRowHandle = 0;
                            grvWMSRows.FocusedColumn = column;
                        }
                        else
                        {
                            gcWMS.FilterString = "";
                            btnShowHideZeroValues.Content = "Απόκρυψη Μηδενικών Αποθεμάτων";
                            btnShowHideZeroValues.Glyph = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Hide.svg"));
                            hideZeroBalance = false;
                        }

                    }
                }
                else
                {
                    gcWMS.ItemsSource = ItemDetails.Tables["WST"];
                    gcWMS.Columns["ShelfID"].Visible = false;
                    gcWMS.Columns["WSTOID"].Visible = false;
                    gcWMS.FilterString = "([ΥΠΟΛΟΙΠΟ] <> 0)";
                }

            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("cbViewsBalance_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public class WarehouseBalance
        {
            public string Warehouse { get; set; }
            public string Balance { get; set; }
        }

        public class AlternativeCodes
        {
            public string AlternativeCode { get; set; }
            public string Quantity { get; set; }
        }
    }
}
