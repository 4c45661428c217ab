/*
 * Loads lookup lists for an invoice editing view from the server into DevExpress combo boxes, and
 * checks and saves the invoice. The lookups run as a chain: getInvoiceTypes calls getWarehouse,
 * which calls getShippingMethods, then getSalesmen, then getPaymentMethods. Each step calls the
 * next only after a successful load, and when the request returns no DataSet it waits a second and
 * calls itself again. getDepartments, getCustomerSites and getSupplierSites stand alone, and the
 * two site loaders need cusid or supplierID set first. Saving collects local checks into one
 * message, then parses the server's checks, and posts only when they pass or the user accepts the
 * warnings.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Windows;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Loads active departments ordered by description and binds one shared collection to both
        /// cbDep and cbDep2. Each row's warehouse id is kept in Number1. No selection is set here.
        /// Being async void, callers cannot await it, and failures are logged rather than thrown.
        /// </summary>
        public async void getDepartments()
        {
            try
            {
                DataSet dsDp =  await this.request.FillMobileCombobox("ID,Description,ISFINALDEST,WARID", "WFDepartment where active=1 order by Description");
                Departments = new ObservableCollection<Entities.Model>();
                foreach (DataRow row in dsDp.Tables[0].Rows)
                {
                    Departments.Add(new Entities.Model()
                    {
                        ID = row["ID"].ToString(),
                        Description = row["Description"].ToString(),
                        Number1 = row["WARID"].ToString()
                    });
                }
                this.cbDep.ItemsSource = Departments;
                this.cbDep.ValueMember = "ID";
                this.cbDep.DisplayMember = "Description";
                this.cbDep2.ItemsSource = Departments;
                this.cbDep2.ValueMember = "ID";
                this.cbDep2.DisplayMember = "Description";
            }
            catch (Exception ex)//logEvent
            {
                // Every loader in this file logs under this same tag, so the log text alone does
                // not say which lookup failed.
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Validates in two stages and then posts. Local checks are collected into one message, and
        /// the server's checks run only if that message stays empty. The selected cbDot item drives
        /// every per-line rule.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                InvoiceType selectedType = this.cbDot.SelectedItem as InvoiceType;

                // With no type, the message is non-empty, so every other check is skipped and the
                // single error box at the bottom shows it.
                if (this.invoice.Type is null)
                    message += "Επιλέξτε τύπο παραστατικού";
                if (string.IsNullOrEmpty(message))
                {
                    // The current lines are attached to the invoice before the checks, so the line
                    // positions in messages and the later post both use them.
                    invoice.Lines = lines;
                    // Type "0" needs a customer and type "4" needs a supplier; other types need
                    // neither. Both ids are copied onto the invoice regardless of type.
                    if ((cusid is null || string.IsNullOrEmpty(cusid)) && selectedType.Type == "0")
                        message += "Επιλέξτε πελάτη" + Environment.NewLine;
                    if ((supplierID is null || string.IsNullOrEmpty(supplierID)) && selectedType.Type == "4")
                        message += "Επιλέξτε προμηθευτή" + Environment.NewLine;
                    this.invoice.CustomerID = this.cusid;
                    this.invoice.SupplierID = this.supplierID;
                    // The warehouse check reads invoice.WarehouseID, not the cbWar combo, so the
                    // invoice must already hold the chosen warehouse.
                    if (string.IsNullOrEmpty(this.invoice.WarehouseID))
                        message += "Επιλέξτε αποθηκευτικό χώρο" + Environment.NewLine;
                    // Each message names the line by its 1-based position, e.g. the third line in
                    // the list is reported as 3.
                    foreach (Item item in this.lines)
                    {

                        // A shelf is required only when the type forbids the default shelf and
                        // moves stock (debit or credit), and only on lines whose Quantity differs
                        // from PreviousQuantity. Unchanged lines are skipped.
                        if (!selectedType.isDefaultShelfAllowed && (selectedType.Xrewsi || selectedType.Pistwsi))
                        {
                            if (item.PreviousQuantity != item.Quantity)
                                if (string.IsNullOrEmpty(item.myShelf.ID))
                                    message += "Επιλέξτε ράφι στην γραμμή:" + (this.lines.IndexOf(item) + 1) + Environment.NewLine;
                        }
                        // WMS type "05" requires a second shelf on every line, whatever its
                        // quantity.
                        if (selectedType.WMSTypeCode == "05")//πανθ./ξεπανθ.
                        {
                            if (string.IsNullOrEmpty(item.myShelf2.ID))
                                message += "Επιλέξτε ράφι 2 στην γραμμή:" + (this.lines.IndexOf(item) + 1) + Environment.NewLine;
                        }
                        // A lot is required when the type tracks lots, its WMS code is not 01, 06
                        // or 07, and the item itself tracks lots. In every other case a filled
                        // LotID is an error. Example: a lot-tracking type with code "06" and a
                        // line holding a lot produces the remove-lot message.
                        if (selectedType.isLotTracking && selectedType.WMSTypeCode != "01" && selectedType.WMSTypeCode != "06" && selectedType.WMSTypeCode != "07")//παρακολούθηση παρτίδας
                        {
                            if (item.isLotTracking && string.IsNullOrEmpty(item.LotID))
                                message += "Επιλέξτε παρτίδα στην γραμμή:" + (this.invoice.Lines.IndexOf(item) + 1) + Environment.NewLine;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(item.LotID))//παρακολούθηση παρτίδας
                                message += "Αφαιρέστε την παρτίδα στην γραμμή:" + (this.invoice.Lines.IndexOf(item) + 1) + Environment.NewLine;
                        }
                        // Serial numbers follow the same rule as lots: required under a tracking
                        // type outside codes 01, 06 and 07, and otherwise they must be removed.
                        if (selectedType.isSNTracking && selectedType.WMSTypeCode != "01" && selectedType.WMSTypeCode != "06" && selectedType.WMSTypeCode != "07")//παρακολούθηση σειριακού
                        {
                            if (item.isSNTracking && string.IsNullOrEmpty(item.SNID))
                                message += "Επιλέξτε S/N στην γραμμή:" + (this.invoice.Lines.IndexOf(item) + 1) + Environment.NewLine;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(item.SNID))//παρακολούθηση σειριακού
                                message += "Αφαιρέστε τον S/N στην γραμμή:" + (this.invoice.Lines.IndexOf(item) + 1) + Environment.NewLine;
                        }
                    }
                    // The server check runs only after every local check has passed.
                    if (string.IsNullOrEmpty(message))
                    {
                        string CheckWmsInvoiceMessage = string.Empty;
                        CheckWmsInvoiceMessage = await this.request.CheckWMSInvoice(this.invoice);//Έλεγχος αξιοπιστίας
                        bool isChecked = false;
                        bool forbid = false;
                        // The reply is read as code/text pairs split on '#'. Code 0 forbids, 1
                        // warns and 2 marks the invoice checked. Example: "1#Stock low#2#" gives
                        // ["1","Stock low","2",""]: at i=0 "Stock low" is added as a warning, and
                        // at i=2 isChecked becomes true.
                        string[] SplitMessage = CheckWmsInvoiceMessage.Split('#');
                        if (SplitMessage.Length > 0)
                        {
                            for (int i = 0; i < SplitMessage.Length; i += 2)
                            {

                                if (SplitMessage[i] == "0")//απαγόρευση
                                {
                                    forbid = true;
                                    message += SplitMessage[i + 1] + Environment.NewLine;
                                }
                                else if (SplitMessage[i] == "1")//προειδοποίηση
                                {
                                    message += SplitMessage[i + 1] + Environment.NewLine;
                                }
                                else if (SplitMessage[i] == "2")//ελέγχθηκε
                                {
                                    isChecked = true;
                                }
                            }
                            // A forbidding check overrides everything: isChecked is reset even if
                            // a code 2 pair arrived, so nothing is posted.
                            if (forbid)//βρέθηκαν απαγορευόμενοι έλεγχοι
                            {
                                MessageBoxResult result = DXMessageBox.Show(message, "Το παραστατικό δεν πέρασε τους ελέγχους!", MessageBoxButton.OK, MessageBoxImage.Error);
                                isChecked = false;
                            }
                            else if (!string.IsNullOrEmpty(message))//βρέθηκαν προειδοποιήσεις
                            {
                                // Warnings are shown with a question asking whether to continue,
                                // and answering Yes sets isChecked.
                                MessageBoxResult result = DXMessageBox.Show(message + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                if (result == MessageBoxResult.Yes)
                                {
                                    isChecked = true;
                                }
                            }
                            // With no forbid and no warnings, saving depends only on the server
                            // having sent a code 2 pair.
                            if (isChecked)
                            {
                                // The updating user's name is set only when editing an existing
                                // invoice.
                                if (!this.isNew)
                                    this.invoice.UpdatedUsername = parentWindow.currentUser.FullName;
                                // PostWMSInvoice returns an id, and a positive value counts as
                                // saved. The id becomes this.ID, the view switches to
                                // existing-invoice mode, and Set() runs with the new id.
                                int result = await this.request.PostWMSInvoice(this.invoice);//αποθήκευση παραστατικού
                                if (result > 0)
                                {
                                    DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                    this.ID = result.ToString();
                                    this.isNew = false;
                                    Set();
                                }
                                else
                                {
                                    DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Shows every local validation failure at once in one error box.
                        DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the handler shows its message in a warning box titled with a
                // request to fill in all fields.
                DXMessageBox.Show(ex.Message, "Συμπληρώστε όλα τα πεδία!", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Each loader replaces these collections with new instances rather than clearing them.
        /// These auto-properties raise no PropertyChanged, so the combos are rebound directly
        /// through ItemsSource.
        /// </summary>
        public ObservableCollection<InvoiceType> InvoiceTypes { get; set; }
        public ObservableCollection<Model> CustomerSites { get; set; }
        public ObservableCollection<Model> SupplierSites { get; set; }
        public ObservableCollection<Model> Warehouses { get; set; }
        public ObservableCollection<Model> Salesmen { get; set; }
        public ObservableCollection<Model> Payments { get; set; }
        public ObservableCollection<Model> ShippingMethods { get; set; }
        public ObservableCollection<Model> Shelves { get; set; }
        public ObservableCollection<Model> statuses { get; set; }

        /// <summary>
        /// Opens the customer search for type "0" or the supplier search for type "4", as a modal
        /// dialog that receives this view. With no type selected, or any other type, nothing
        /// happens.
        /// </summary>
        private void searchCustomerSupplierClick(object sender, RoutedEventArgs e)
        {
            InvoiceType selectedType = this.cbDot.SelectedItem as InvoiceType;
            if (selectedType is null)
                return;
            if (selectedType.Type == "0")
            {
                SearchCustomer s = new SearchCustomer(this);
                s.ShowDialog();
            }
            else if (selectedType.Type == "4")
            {
                SearchSupplier s = new SearchSupplier(this);
                s.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the item search as a modal dialog and passes it this view.
        /// </summary>
        private void newItemClick(object sender, RoutedEventArgs e)
        {
            SearchItems s = new SearchItems(this);
            s.ShowDialog();
        }
        /// <summary>
        /// Opens the item-set search the same way, also passing this view.
        /// </summary>
        private void newSetClick(object sender, RoutedEventArgs e)
        {
            SearchItemSets s = new SearchItemSets(this);
            s.ShowDialog();
        }

        /// <summary>
        /// Loads the addresses of the current customer and does nothing while cusid is empty.
        /// Single quotes in the id are doubled inside the SQL filter. The columns are aliased, so
        /// the row lookups below must use the same alias names.
        /// </summary>
        public async void getCustomerSites()
        {
            try
            {
                if (!string.IsNullOrEmpty(cusid))
                {
                    DataSet ds = await request.FillMobileCombobox("ID,code as ΚΩΔΙΚΟΣ,address as ΔΙΕΥΘΥΝΣΗ", "adr where cusid='" + cusid.Replace("'", "''") + "'");
                    if (ds != null)
                    {
                        CustomerSites = new ObservableCollection<Model>();
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The display text is the site code, a space, then the address.
                            CustomerSites.Add(new Model()
                            {
                                ID = row["ID"].ToString(),
                                Description = row["ΚΩΔΙΚΟΣ"].ToString() + " " + row["ΔΙΕΥΘΥΝΣΗ"].ToString()
                            });
                        }
                        this.cbCusSites.ItemsSource = CustomerSites;
                        this.cbCusSites.ValueMember = "ID";
                        this.cbCusSites.DisplayMember = "Description";
                        // With no current value, the first site is selected. Otherwise the site
                        // with the same ID is selected again; if it is not in the new list, First
                        // throws and the error is logged.
                        if (this.cbCusSites.EditValue == null)
                            this.cbCusSites.SelectedIndex = 0;
                        else
                            this.cbCusSites.SelectedIndex = CustomerSites.IndexOf(CustomerSites.Where(x => x.ID == this.cbCusSites.EditValue.ToString()).First());
                    }
                }
            }

            catch (Exception ex)//logEvent
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Loads the sites of the current supplier the same way as customer sites and does nothing
        /// while supplierID is empty.
        /// </summary>
        public async void getSupplierSites()
        {
            try
            {
                if (!string.IsNullOrEmpty(supplierID))
                {
                    DataSet ds = await request.FillMobileCombobox("ID,code as ΚΩΔΙΚΟΣ,address as ΔΙΕΥΘΥΝΣΗ", "MBSupplierSite where MBSupplierID='" + supplierID.Replace("'", "''") + "'");
                    if (ds != null)
                    {
                        SupplierSites = new ObservableCollection<Model>();
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            SupplierSites.Add(new Model()
                            {
                                ID = row["ID"].ToString(),
                                Description = row["ΚΩΔΙΚΟΣ"].ToString() + " " + row["ΔΙΕΥΘΥΝΣΗ"].ToString()
                            });
                        }
                        // The combo's source is cleared to null before the new collection is
                        // bound.
                        this.cbSupSites.ItemsSource = null;
                        this.cbSupSites.ItemsSource = SupplierSites;
                        this.cbSupSites.ValueMember = "ID";
                        this.cbSupSites.DisplayMember = "Description";
                        // Selection follows the customer-site rule: the first site by default,
                        // otherwise the site matching the current EditValue.
                        if (this.cbSupSites.EditValue == null)
                            this.cbSupSites.SelectedIndex = 0;
                        else
                            this.cbSupSites.SelectedIndex = SupplierSites.IndexOf(SupplierSites.Where(x => x.ID == this.cbSupSites.EditValue.ToString()).First());
                    }
                }
            }

            catch (Exception ex)//logEvent
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Reads active document types joined with their tts row, for the credit and debit flags,
        /// and their WMS type, for the code and description. The results are ordered by code. This
        /// is the head of the lookup chain.
        /// </summary>
        public async void getInvoiceTypes()
        {
            try
            {
                DataSet ds = await this.request.FillMobileCombobox("wdot.ID,wdot.CODE,wdot.NOTES,wdot.TYPE,tts.CREDIT,tts.DEBIT,wmsdottype.code as WMSTypeCode,wmsdottype.description as WMSTypeDescr,wdot.isDefaultShelfAllowed,wdot.isLotTracking,wdot.isSNTracking", "WDOT inner join tts on ttsid=tts.id " +
                    "inner join wmsdottype on wmsdottype.id=wdot.wmstype where WDOT.active=1 order by WDOT.code");
                if (ds != null)
                {
                    InvoiceTypes = new ObservableCollection<InvoiceType>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Type is trimmed because the save and search handlers compare it exactly
                        // with "0" and "4". CREDIT and DEBIT go straight to bool.Parse, so an
                        // empty value throws and ends the chain in the catch. The three optional
                        // flags default to false when empty.
                        InvoiceTypes.Add(new InvoiceType()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["CODE"].ToString() + " " + row["NOTES"].ToString(),
                            Type = row["TYPE"].ToString().Trim(),
                            Pistwsi = bool.Parse(row["CREDIT"].ToString()),
                            Xrewsi = bool.Parse(row["DEBIT"].ToString()),
                            WMSTypeCode = row["WMSTypeCode"].ToString(),
                            WMSTypeDescr = row["WMSTypeDescr"].ToString(),
                            isDefaultShelfAllowed = !string.IsNullOrEmpty(row["isDefaultShelfAllowed"].ToString()) ? bool.Parse(row["isDefaultShelfAllowed"].ToString()) : false,
                            isLotTracking = !string.IsNullOrEmpty(row["isLotTracking"].ToString()) ? bool.Parse(row["isLotTracking"].ToString()) : false,
                            isSNTracking = !string.IsNullOrEmpty(row["isSNTracking"].ToString()) ? bool.Parse(row["isSNTracking"].ToString()) : false
                        });
                    }
                    this.cbDot.ItemsSource = InvoiceTypes;
                    this.cbDot.ValueMember = "ID";
                    this.cbDot.DisplayMember = "Description";
                    // The type combo is left empty (-1) unless a value is already set, so the user
                    // has to pick a type. An existing value is selected again by ID.
                    if (this.cbDot.EditValue is null || string.IsNullOrEmpty(this.cbDot.EditValue.ToString()))
                        this.cbDot.SelectedIndex = -1;
                    else
                        this.cbDot.SelectedIndex = InvoiceTypes.IndexOf(InvoiceTypes.Where(x => x.ID == this.cbDot.EditValue.ToString()).First());
                }
                else
                {
                    // A null DataSet retries after a second, and the retry goes on with the chain
                    // below in place of this call.
                    await System.Threading.Tasks.Task.Delay(1000);
                    this.getInvoiceTypes();
                    return;
                }

                //get warehouses
                this.getWarehouse();
            }

            catch (Exception ex)//logEvent
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Loads active warehouses ordered by code into one collection shared by cbWar and cbWar2,
        /// then continues the chain with shipping methods.
        /// </summary>
        public async void getWarehouse()
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("ID,CODE,NOTES", "WAR where active=1 order by code");
                if (ds != null)
                {
                    Warehouses = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Warehouses.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["CODE"].ToString() + " " + row["NOTES"].ToString()
                        });
                    }
                    this.cbWar.ItemsSource = Warehouses;
                    this.cbWar.ValueMember = "ID";
                    this.cbWar.DisplayMember = "Description";
                    // The first warehouse is preselected in cbWar when it has no value, while
                    // cbWar2 is left empty. In both cases an existing value is selected again by
                    // ID.
                    if (this.cbWar.EditValue == null || string.IsNullOrEmpty(this.cbWar.EditValue.ToString()))
                        this.cbWar.SelectedIndex = 0;
                    else
                        this.cbWar.SelectedIndex = Warehouses.IndexOf(Warehouses.Where(x => x.ID == this.cbWar.EditValue.ToString()).First());
                    this.cbWar2.ItemsSource = Warehouses;
                    this.cbWar2.ValueMember = "ID";
                    this.cbWar2.DisplayMember = "Description";
                    if (this.cbWar2.EditValue == null || string.IsNullOrEmpty(this.cbWar2.EditValue.ToString()))
                        this.cbWar2.SelectedIndex = -1;
                    else
                        this.cbWar2.SelectedIndex = Warehouses.IndexOf(Warehouses.Where(x => x.ID == this.cbWar2.EditValue.ToString()).First());
                }
                else
                {
                    // Waits a second and reloads. The return keeps the failed attempt from also
                    // starting the next step, so the chain continues only once.
                    await System.Threading.Tasks.Task.Delay(1000);
                    this.getWarehouse();
                    return;
                }

                //get shipping methods
                this.getShippingMethods();


            }

            catch (Exception ex)//logEvent
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Loads active shipping methods ordered by code, shown as code plus description, and then
        /// starts the salesmen load.
        /// </summary>
        public async void getShippingMethods()
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("ID,CODE,DESCRIPTION", "MBSHIPPINGMETHOD where active=1 order by code");
                if (ds != null)
                {
                    ShippingMethods = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ShippingMethods.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["CODE"].ToString() + " " + row["DESCRIPTION"].ToString()
                        });
                    }
                    this.cbShip.ItemsSource = ShippingMethods;
                    this.cbShip.ValueMember = "ID";
                    this.cbShip.DisplayMember = "Description";
                    // Shipping method stays unselected (-1) when the combo has no value.
                    if (this.cbShip.EditValue == null || string.IsNullOrEmpty(this.cbShip.EditValue.ToString()))
                        this.cbShip.SelectedIndex = -1;
                    else
                        this.cbShip.SelectedIndex = ShippingMethods.IndexOf(ShippingMethods.Where(x => x.ID == this.cbShip.EditValue.ToString()).First());
                }
                else
                {
                    await System.Threading.Tasks.Task.Delay(1000);
                    this.getShippingMethods();
                    return;
                }

                //get salesmen
                this.getSalesmen();
            }

            catch (Exception ex)//logEvent
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Salesmen come from active user rows. The ID is the user's SLMID column, so the combo
        /// value is that id and not the user row id. Only first names are shown.
        /// </summary>
        public async void getSalesmen()
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("SLMID as ID,firstname", "mbuser where active=1 order by firstname");
                if (ds != null)
                {
                    Salesmen = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Salesmen.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["firstname"].ToString()
                        });
                    }
                    this.cbSlm.ItemsSource = Salesmen;
                    this.cbSlm.ValueMember = "ID";
                    this.cbSlm.DisplayMember = "Description";
                    // Salesman stays unselected (-1) unless a value is already set.
                    if (this.cbSlm.EditValue == null || string.IsNullOrEmpty(this.cbSlm.EditValue.ToString()))
                        this.cbSlm.SelectedIndex = -1;
                    else
                        this.cbSlm.SelectedIndex = Salesmen.IndexOf(Salesmen.Where(x => x.ID == this.cbSlm.EditValue.ToString()).First());
                }
                else
                {
                    await System.Threading.Tasks.Task.Delay(1000);
                    this.getSalesmen();
                    return;
                }

                //get payment methods
                this.getPaymentMethods();
            }

            catch (Exception ex)//logEvent
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Loads payment methods ordered by code, with no active filter, unlike the other lookups.
        /// This is the last step of the chain, so it calls nothing after loading.
        /// </summary>
        public async void getPaymentMethods()
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("ID,CODE,NOTES", "PAY order by code");
                if (ds != null)
                {
                    Payments = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Payments.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["CODE"].ToString() + " " + row["NOTES"].ToString()
                        });
                    }
                    this.cbPay.ItemsSource = Payments;
                    this.cbPay.ValueMember = "ID";
                    this.cbPay.DisplayMember = "Description";
                    if (this.cbPay.EditValue == null || string.IsNullOrEmpty(this.cbPay.EditValue.ToString()))
                        this.cbPay.SelectedIndex = -1;
                    else
                        this.cbPay.SelectedIndex = Payments.IndexOf(Payments.Where(x => x.ID == this.cbPay.EditValue.ToString()).First());
                }
                else
                {
                    // Retries after a second. No return follows, but since nothing comes after
                    // this branch the effect matches the other retries.
                    await System.Threading.Tasks.Task.Delay(1000);
                    this.getPaymentMethods();
                }
            }

            catch (Exception ex)//logEvent
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

    }
}
