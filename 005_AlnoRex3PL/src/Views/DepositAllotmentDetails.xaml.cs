/*
 * Edits one deposit allotment (a header plus one detail row per STO item) in a WPF user control
 * that binds to itself. The constructor stores the ID and calls Set. Set loads the header and its
 * details from the REST service when the ID is non-zero, or builds a blank header when it is zero,
 * and then loads the contract and customer lookup tables. The grid buttons add, reactivate or
 * deactivate detail rows and track each one with a State value, while a grid filter shows only
 * Active rows. SaveButton_Click checks the header, sends it with every detail row in one DTO, and
 * on success reloads through Set.
 */
using AlnoRex3PL.Entities;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using AlnoRex3PL.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using Microsoft.Win32;

namespace AlnoRex3PL.Views
{
    /// <summary>
    /// Interaction logic for DepositAllotmentDetails.xaml
    /// </summary>
    public partial class DepositAllotmentDetails : UserControl, INotifyPropertyChanged
    {
        private MainWindow parentWindow;
        private RestRequests request;
        /// <summary>
        /// Holds the header query result from Set; only its first row is read.
        /// </summary>
        private DataSet dsBrowser;
        /// <summary>
        /// Kept as text and parsed with long.Parse in Set, where "0" means a new allotment; after
        /// the first successful save it is replaced by the returned ID, so later saves and reloads
        /// target the stored record.
        /// </summary>
        public string ID;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setter raises PropertyChanged so that replacing the whole collection in Set rebinds
        /// the grid; single adds and removes are reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<DepositAllotmentDetail> DaDetails
        {
            get { return daDetails; }
            set {

                daDetails = value;
                OnPropertyChanged("DaDetails");
            }
        }
        public DepositAllotment DepositAllotment { get; set; } = new DepositAllotment();

        private DataTable contracts;
        private DataTable customers;
        /// <summary>
        /// Lookup source for the contract selector; Set adds a computed CodeDescription column
        /// after assigning it.
        /// </summary>
        public DataTable Contracts
        {
            get { return contracts; }
            set
            {
                contracts = value;
                OnPropertyChanged("Contracts");
            }
        }

        public DataTable Customers
        {
            get { return customers; }
            set
            {
                customers = value;
                OnPropertyChanged("Customers");
            }
        }



        private ObservableCollection<DepositAllotmentDetail> daDetails = new ObservableCollection<DepositAllotmentDetail>();
        
        

        /// <summary>
        /// InitializeComponent must run before Set, because Set uses CusComboBox and gcServices,
        /// which are created from the XAML.
        /// </summary>
        public  DepositAllotmentDetails(string ID, MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            this.ID = ID;

            InitializeComponent();
            request = new RestRequests();
            // Binding the control to itself lets the XAML reach DaDetails, DepositAllotment,
            // Contracts and Customers directly.
            this.DataContext = this;

            Set();
        }
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Runs as async void, so callers cannot await it; any exception from the service calls or
        /// conversions is caught below and shown in a message box.
        /// </summary>
        public async void Set ()
        {
            try
            {
                using (new WaitCursor())
                {
                    DataSet dsGeneral = new DataSet();

                    // long.Parse throws on non-numeric text, which lands in the catch; zero
                    // selects the blank-header branch.
                    if (long.Parse(ID) != 0)
                    {
                        dsBrowser = await request.FillMobileCombobox("*", "TPL_DepositAllotment con where ID=" + ID);

                        // When no header row comes back, the method returns before the lookup
                        // tables load, so the selectors stay empty.
                        if (dsBrowser != null && dsBrowser.Tables[0].Rows.Count > 0)

                        {
                            DataRow row = dsBrowser.Tables[0].Rows[0];

                            DepositAllotment = CreateDepositAllotmentFromRow(row);

                            // The left join keeps detail rows whose STO has no match; their
                            // StoCode and StoDescription then become empty strings, because DBNull
                            // converts to an empty string.
                            dsGeneral = await request.FillMobileCombobox("a.*,b.Code StoCode,b.Notes StoDescription", $"TPL_DepositAllotmentDetails a left join sto b on a.STOID=b.id where a.DaID=" + ID);


                            // Loaded rows get State 1 and take DaID from this form's ID, not from
                            // the row. STOID and InsuranceCost are converted with no DBNull check,
                            // so a null in either throws and is reported by the catch.
                            DaDetails = new ObservableCollection<DepositAllotmentDetail>(

                                   dsGeneral.Tables[0].AsEnumerable().Select(r => new DepositAllotmentDetail
                                   {
                                       ID = r["ID"] != DBNull.Value ? Convert.ToInt64(r["ID"]) : 0,
                                       DaID = Convert.ToInt64(ID),
                                       STOID = Convert.ToInt64(r["STOID"]),
                                       InsuranceCost = Convert.ToDecimal(r["InsuranceCost"]),
                                       Active = r["Active"] != DBNull.Value && Convert.ToBoolean(r["Active"]),
                                       StoCode = r["StoCode"].ToString(),
                                       StoDescription = r["StoDescription"].ToString(),
                                       State = 1
                                   })
                                );
                            // Hides rows whose Active flag is false.
                            ApplyActiveFilter();
                        }
                        else
                            return;
                    }
                    else
                    {
                        DepositAllotment = new DepositAllotment
                        {
                            ID = 0,
                            Active = true,
                            Code = string.Empty,
                            Description = string.Empty,
                            Notes = string.Empty,
                            CusID = 0,
                            ContractID = 0,
                            Cdate = DateTime.Now,
                            LastCalcDate = null, 
                            FromDate = null,
                            ToDate = null
                        };
                    }

                    // The lookups load for both new and existing allotments, after the header, so
                    // DepositAllotment already holds the CusID set into the combo below.
                    dsGeneral = await request.FillMobileCombobox("*", "TPL_Contract");
                    Contracts = dsGeneral.Tables[0];

                    dsGeneral = await request.FillMobileCombobox("*", "CUS");
                    Customers = dsGeneral.Tables[0];
                    // Expression columns are computed by the DataTable itself; for example, Code
                    // "C1" and Description "Main" give "C1 - Main".
                    Contracts.Columns.Add("CodeDescription", typeof(string), "Code + ' - ' + Description");
                    Customers.Columns.Add("DisplayText", typeof(string), "CODE + ' - ' + NAME");
                    // The combo value is set only after Customers is assigned, so it can match a
                    // loaded row; a new allotment passes 0.
                    CusComboBox.EditValue = DepositAllotment.CusID;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Missing values get defaults: ID, CusID and ContractID become 0, Cdate becomes the
        /// current time, and the three optional dates become null. Code, Description and Notes turn
        /// DBNull into empty strings.
        /// </summary>
        private DepositAllotment CreateDepositAllotmentFromRow(DataRow row)
        {
            return new DepositAllotment
            {
                ID = row["ID"] != DBNull.Value ? Convert.ToInt64(row["ID"]) : 0,
                Code = row["Code"]?.ToString(),
                Description = row["Description"]?.ToString(),
                Notes = row["Notes"]?.ToString(),
                Active = row["Active"] != DBNull.Value && Convert.ToBoolean(row["Active"]),
                CusID = row["CusID"] != DBNull.Value ? Convert.ToInt64(row["CusID"]) : 0,
                ContractID = row["ContractID"] != DBNull.Value ? Convert.ToInt64(row["ContractID"]) : 0,
                Cdate = row["Cdate"] != DBNull.Value ? Convert.ToDateTime(row["Cdate"]) : DateTime.Now,
                LastCalcDate = row["LastCalcDate"] != DBNull.Value ? Convert.ToDateTime(row["LastCalcDate"]) : (DateTime?)null,
                FromDate = row["FromDate"] != DBNull.Value ? Convert.ToDateTime(row["FromDate"]) : (DateTime?)null,
                ToDate = row["ToDate"] != DBNull.Value ? Convert.ToDateTime(row["ToDate"]) : (DateTime?)null,
                State = 1
            };
        }

        /// <summary>
        /// The checks run in order and stop at the first failure with a warning, so nothing is sent
        /// until all six pass.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DepositAllotment.Code))
                {
                    DXMessageBox.Show("Παρακαλώ εισάγετε τον Κωδικό.", "Προειδοποίηση", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                if (string.IsNullOrWhiteSpace(DepositAllotment.Description))
                {
                    DXMessageBox.Show("Παρακαλώ εισάγετε την Περιγραφή.", "Προειδοποίηση", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                if (DepositAllotment.CusID <= 0)
                {
                    DXMessageBox.Show("Παρακαλώ επιλέξτε τον Αποθέτη.", "Προειδοποίηση", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                if (DepositAllotment.ContractID <= 0)
                {
                    DXMessageBox.Show("Παρακαλώ επιλέξτε το Συμβόλαιο.", "Προειδοποίηση", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                if (!DepositAllotment.FromDate.HasValue)
                {
                    DXMessageBox.Show("Παρακαλώ εισάγετε ημερομηνία Από", "Προειδοποίηση", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                if (!DepositAllotment.ToDate.HasValue)
                {
                    DXMessageBox.Show("Παρακαλώ εισάγετε ημερομηνία Έως", "Προειδοποίηση", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // Captures the ID before the call, to tell an insert (0) from an update
                // afterwards.
                long contractID = DepositAllotment.ID;
                DepositAllotmentDTO dto = DepositAllotment.ToDTO(DepositAllotment);

                // All details go to the service, including deactivated rows hidden by the grid
                // filter, as the service's detail records.
                dto.Details = DaDetails.Select(d => new TalriRel.Entities.DepositAllotmentDetail
                {
                    ID = d.ID, DaID = d.DaID, STOID = d.STOID, InsuranceCost = d.InsuranceCost, Active = d.Active,
                    State = d.State, StoCode = d.StoCode, StoDescription = d.StoDescription
                }).ToList();

                // A positive result is the saved allotment's ID; -2 and -3 pick specific failure
                // messages, and any other value gives the generic one.
                long updateResult = await request.UpdateDepositAllotment(dto);

                if (updateResult > 0)
                {
                    // For a new allotment, the returned ID is copied into both the entity and the
                    // string ID, so the reload in Set fetches the saved record instead of building
                    // a blank one.
                    if (contractID == 0)
                    {
                        DepositAllotment.ID = updateResult;
                        ID = updateResult.ToString();
                    }

                    DXMessageBox.Show("Επιτυχής αποθήκευση συμβολαίου!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
               
                    // Reloading replaces DaDetails with fresh rows, all with State 1, so local
                    // State marks from before the save do not carry over.
                    Set();
                }
                else
                {
                    if (updateResult == -2)
                    {
                        DXMessageBox.Show("Η αποθήκευση συμβολαίου απέτυχε!Υπάρχει ενεργό συμβόλαιο με ίδιο είδος!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }else if (updateResult==-3)
                    {
                        DXMessageBox.Show("Η αποθήκευση συμβολαίου απέτυχε!Υπάρχει ήδη ενεργό συμβόλαιο με το ίδιο είδος για αυτή την χρονική περίοδο!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show("Η αποθήκευση συμβολαίου απέτυχε!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
               
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under the name "btSaveCode_Click" before showing
                // the message.
                SetError.NewError("btSaveCode_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void dadRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
           
              
        }
        /// <summary>
        /// Opens the SearchItems dialog with this control as its argument and acts only on a true
        /// result; each selected row goes through AddOrReactivateDetail, so picking an STO that is
        /// already listed adds no duplicate.
        /// </summary>
        private void AddDad_Click(object sender, RoutedEventArgs e)
        { 

            var win = new AlnoRex3PL.Windows.SearchItems(this);
            if (win.ShowDialog() == true)
            {
                foreach (DataRowView dr in win.SelectedStos)
                {
                    long stoId = Convert.ToInt64(dr["ID"]);
                    string stoCode = dr["Κωδικός"].ToString();
                    string stoDescription = dr["Περιγραφή"].ToString();

                    AddOrReactivateDetail(stoId, stoCode, stoDescription);
                }
            }
        }

        /// <summary>
        /// Matches on STOID. An active match is left unchanged, an inactive match is reactivated
        /// with State 1, and otherwise a new row is added with ID 0 and State 0, taking DaID from
        /// the header (0 for an unsaved header). For example, if STO 15 was deleted earlier (Active
        /// false, State -1), picking it again sets Active true and State 1.
        /// </summary>
        private void AddOrReactivateDetail(long stoId, string stoCode, string stoDescription)
        {
            try
            {
                var existing = DaDetails.FirstOrDefault(d => d.STOID == stoId);

                if (existing != null)
                {
                    if (existing.Active == false)           
                    {
                        existing.Active = true;
                        existing.State = 1;          
                    }
               
                    // Refreshing re-applies the Active filter, so a reactivated row shows again.
                    gcServices.RefreshData();
                    return;
                }
         

                    DaDetails.Add(new DepositAllotmentDetail
                    {
                        ID = 0,
                        DaID = DepositAllotment.ID,
                        STOID = stoId,
                        InsuranceCost = 0,
                        Active = true,
                        State = 0,
                        StoCode = stoCode,
                        StoDescription = stoDescription
                    });
                    gcServices.RefreshData();     
            

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void DeleteDad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The selection is copied with ToList before the loop, because Remove below
                // changes the collection the grid selection comes from.
                var selected = gcServices.SelectedItems.Cast<DepositAllotmentDetail>().ToList();
                if (selected.Count == 0) return;

                foreach (var row in selected)
                {
                    // Rows with a database ID stay in the list, marked inactive with State -1, so
                    // the next save still sends them. Rows with ID 0 were never stored and are
                    // simply dropped.
                    if (row.ID > 0)
                    {
                        row.Active = false;          
                        row.State = -1;               
                    }
                    else
                    {
                        DaDetails.Remove(row);        
                    }
                }

                // Refreshing makes the Active filter hide the newly deactivated rows.
                gcServices.RefreshData();
               
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Sets the grid filter to Active equals true; the null check skips this when the grid
        /// control does not exist yet.
        /// </summary>
        private void ApplyActiveFilter()
        {
            if (gcServices != null)
            {
                gcServices.FilterCriteria = new BinaryOperator("Active", true);
            }
        }

    }
}
