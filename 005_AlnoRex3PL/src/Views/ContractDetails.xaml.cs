/*
 * A WPF control edits one contract: its header fields, the services linked to it with their
 * pricing, and the quantity scales of the selected service. The constructor binds the control to
 * itself and calls Set, which loads the contract, the service and charge-method lookup tables and
 * the linked services through RestRequests.FillMobileCombobox. Choosing a service in
 * SelectedService triggers LoadScalesForService, which fetches that service's scales. Edits stay
 * in the in-memory collections, each item carrying a State (1 loaded, 0 added, -1 marked for
 * deletion), until one of three save handlers sends them, and each successful save reloads through
 * Set. The contract must be saved before services can be added or saved.
 */
using DevExpress.Xpf.Core;
using AlnoRex3PL.Entities;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRex3PL.Views
{
    /// <summary>
    /// Interaction logic for ContractDetails.xaml
    /// </summary>
    public partial class ContractDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Every value of the Rounding enum, read again on each access, so the view can bind it as
        /// a list of choices.
        /// </summary>
        public Array RoundingOptions => Enum.GetValues(typeof(Rounding));
        public Array ScaleTypeOptions => Enum.GetValues(typeof(ScaleType));

        /// <summary>
        /// Services lookup table; Set also hands its DefaultView to
        /// LinkContractService.ServicesView, and AddService_Click takes its first row as the
        /// default service.
        /// </summary>
        private DataTable services;
        public DataTable Services
        {
            get => services;
            set
            {
                services = value;
                OnPropertyChanged(nameof(Services));
            }
        }


        private DataTable chargeMethods;
        public DataTable ChargeMethods
        {
            get => chargeMethods;
            set
            {
                chargeMethods = value;
                OnPropertyChanged(nameof(ChargeMethods));
            }
        }

        /// <summary>
        /// Raised by the bindable setters so that the XAML bindings, whose DataContext is this
        /// control, refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        private MainWindow parentWindow;
        private RestRequests request;
        /// <summary>
        /// Result of the contract header query in Set; only its first table's first row is read.
        /// </summary>
        private DataSet dsBrowser;

        private LinkContractService selectedService;
        /// <summary>
        /// Assigning a different service both notifies the view and starts an asynchronous reload
        /// of ScaleItems for it; assigning the value already held does nothing.
        /// </summary>
        public LinkContractService SelectedService
        {
            get => selectedService;
            set
            {
                if (selectedService != value)
                {
                    selectedService = value;
                    OnPropertyChanged(nameof(SelectedService));
                    LoadScalesForService();
                }
            }
        }

        private ScaleCollection selectedScale;
        /// <summary>
        /// Current scale row, used only by DeleteScale_Click to mark it.
        /// </summary>
        public ScaleCollection SelectedScale
        {
            get => selectedScale;
            set
            {
                if (selectedScale != value)
                {
                    selectedScale = value;
                    OnPropertyChanged(nameof(SelectedScale));
                }
            }
        }

        private ObservableCollection<LinkContractService> linkContractServices;
        public ObservableCollection<LinkContractService> LinkContractServices
        {
            get => linkContractServices;
            set
            {
                linkContractServices = value;
                OnPropertyChanged(nameof(LinkContractServices));
            }
        }
        /// <summary>
        /// Contract id kept as text: Set parses it and splices it into its queries, and
        /// SaveButton_Click replaces it once a new contract receives an id.
        /// </summary>
        public string ID;

        private ObservableCollection<ScaleCollection> scaleItems;
        public ObservableCollection<ScaleCollection> ScaleItems
        {
            get => scaleItems;
            set
            {
                scaleItems = value;
                OnPropertyChanged(nameof(ScaleItems));
            }
        }

        /// <summary>
        /// Starts as a blank object so bindings have a target before Set finishes; Set replaces it
        /// with the loaded contract when the id is not zero.
        /// </summary>
        public Contract Contract { get; set; } = new Contract();

        /// <summary>
        /// ID is stored before Set runs because Set parses it; DataContext is set to this control
        /// so the XAML binds to the properties above.
        /// </summary>
        public ContractDetails(string ID, MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            this.ID = ID;
            InitializeComponent();
            request = new RestRequests();

            this.DataContext = this;

            // Set is async void, so the constructor returns before any data has arrived.
            Set();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Loads the contract header or, for id "0", fills blank defaults (active, not CDO, empty
        /// texts), then always loads the lookup tables and the linked services. A non-numeric ID
        /// makes long.Parse throw, which the catch shows as a message.
        /// </summary>
        public async void Set() 
        {
            try
            {
                using (var cw = new WaitCursor())
                {
                    if (long.Parse(ID) != 0)
                    {
                        dsBrowser = await request.FillMobileCombobox("con.ID,con.Code,con.Description,con.Notes,con.Active,con.CDO", $"TPL_CONTRACT con where ID={ID}");
                        // When no contract row is found the method returns here, so services,
                        // charge methods and linked services stay unloaded.
                        if (dsBrowser == null || dsBrowser.Tables[0].Rows.Count == 0)
                            return;

                        var row = dsBrowser.Tables[0].Rows[0];
                        Contract = CreateContractFromRow(row);
                    }
                    else
                    {
                        Contract.ID = 0;
                        Contract.Active = true;
                        Contract.CDO = false;
                        Contract.Code = "";
                        Contract.Description = "";
                        Contract.Notes = "";
                    }

                    // Services is loaded before the linked services are built, so
                    // LinkContractService.ServicesView is already set when those items are
                    // created.
                    var dsGeneral = await request.FillMobileCombobox("*", "TPL_Services");
                    Services = dsGeneral.Tables[0];
                    LinkContractService.ServicesView = Services.DefaultView;

                    dsGeneral = await request.FillMobileCombobox("*", "TPL_ChargeMethods");
                    ChargeMethods = dsGeneral.Tables[0];


                    // For a new contract (ID "0") this asks for links with ContractID 0.
                    dsGeneral = await request.FillMobileCombobox("*", "TPL_LinkContractService  where ContractID=" + ID);

                    // Every loaded link gets State 1; ContractID comes from this control's ID
                    // rather than the row, and Round and ScaleType are cast from their stored
                    // integers.
                    LinkContractServices = new ObservableCollection<LinkContractService>(
                        dsGeneral.Tables[0].AsEnumerable().Select(r => new LinkContractService
                        {
                            ID = r["ID"] != DBNull.Value ? Convert.ToInt64(r["ID"]) : 0,
                            ContractID = Convert.ToInt64(ID),
                            ServiceID = Convert.ToInt64(r["ServiceID"]),
                            ChargeMethodID = Convert.ToInt64(r["ChargeMethodID"]),
                            UnitPrice = Convert.ToDecimal(r["UnitPrice"]),
                            Base = r["Base"]?.ToString(),
                            Round = (Rounding)Convert.ToInt32(r["Round"]),
                            ScaleType = (ScaleType)Convert.ToInt32(r["ScaleType"]),
                            State = 1
                        })
                    );

                }
            }
            catch (Exception ex)
            {
                // Load errors are only shown, while the save handlers also log theirs through
                // SetError.
                DXMessageBox.Show(ex.Message, "Error",MessageBoxButton.OK,MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// UpdateContract's result decides the outcome: above zero is success, -1 is a duplicate
        /// code, anything else is a failure. Example: a new contract saved with result 57 gets
        /// Contract.ID 57 and ID "57", and Set then reloads it from that id.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The id is captured before the call so a first save of a new contract (id 0) can
                // be told apart from an update.
                var contractID = Contract.ID;
                var updateResult = await request.UpdateContract(Contract);

                if (updateResult > 0)
                {
                    if (contractID == 0)
                    {
                        Contract.ID = updateResult;
                        ID = updateResult.ToString();
                    }

                    DXMessageBox.Show($"Επιτυχής αποθήκευση συμβολαίου!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Reloading rebuilds LinkContractServices from the server, so unsaved service
                    // edits are replaced.
                    Set();
                }
                else if(updateResult == -1)
                {
                    DXMessageBox.Show($"Η αποθήκευση συμβολαίου απέτυχε λόγο διπλότυπου κωδικού! " +
                        $"Παρακαλώ προσπαθήστε ξανά με μοναδικό κωδικό!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                    DXMessageBox.Show($"Η αποθήκευση συμβολαίου απέτυχε!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
            catch (Exception ex)
            {
                SetError.NewError("btSaveCode_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Sends the whole service list in one call, rows marked -1 included, after checking that
        /// the contract has an id and that the list is not empty; marked rows still count toward
        /// that non-empty check.
        /// </summary>
        private async void SaveService_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Contract.ID == 0) 
                {
                    DXMessageBox.Show($"Παρακαλώ κάντε αποθήκευση το συμβόλαιο πριν απο την αποθήκευση υπηρεσιών!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                if (linkContractServices.Count == 0) 
                {
                    DXMessageBox.Show($"Οι υπηρεσίες θα πρέπει να είναι τουλάχιστον 1!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                var updateResult = await request.UpdateContractServices(linkContractServices.ToList());

                if (updateResult)
                {
                    DXMessageBox.Show($"Επιτυχής αποθήκευση υπηρεσιών!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    Set();
                }
                else
                    DXMessageBox.Show($"Η αποθήκευση υπηρεσιών απέτυχε!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
            catch (Exception ex)
            {
                SetError.NewError("btSaveCode_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Appends a new link (State 0) that defaults to the first row of both lookup tables;
        /// Rows[0] on an empty table throws, and the catch shows that error.
        /// </summary>
        private void AddService_Click(object sender, RoutedEventArgs e)
        {
            if (Contract.ID == 0)
            {
                DXMessageBox.Show($"Παρακαλώ κάντε αποθήκευση το συμβόλαιο πριν απο την προσθήκη υπηρεσιών!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                var currI = new LinkContractService
                {
                    ID = 0,
                    ContractID = Convert.ToInt64(ID),
                    ServiceID = Services.Rows[0]["ID"] != DBNull.Value ? Convert.ToInt64(Services.Rows[0]["ID"]) : 0,
                    ChargeMethodID = ChargeMethods.Rows[0]["ID"] != DBNull.Value ? Convert.ToInt64(ChargeMethods.Rows[0]["ID"]) : 0,
                    UnitPrice = 0,
                    Base = "",
                    Round = Rounding.Αυτόματο,
                    ScaleType = ScaleType.Κλιμακωτό,
                    State = 0
                };

                LinkContractServices.Add(currI);

                currI.ServiceID = currI.ServiceID;
                // The new item has ID 0, so selecting it makes LoadScalesForService clear
                // ScaleItems rather than query.
                SelectedService = currI;

                // Refreshes the services grid so the appended row shows.
                gcServices.RefreshData();

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Marks the selected link with State -1 instead of removing it; it stays in the list and
        /// goes out with the next SaveService_Click.
        /// </summary>
        private void DeleteService_Click(object sender, RoutedEventArgs e)
        {
            if (selectedService != null)
            {
                selectedService.State = -1;
            }
        }

        /// <summary>
        /// Scales need a saved service (ID not 0) to belong to; the whole ScaleItems list, marked
        /// rows included, is sent in one call.
        /// </summary>
        private async void SaveScale_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (SelectedService == null || SelectedService.ID == 0)
                {
                    DXMessageBox.Show($"Δεν έχει γίνει επιλογή υπηρεσίας!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }


                var updateResult = await request.UpdateServiceScales(scaleItems.ToList());

                if (updateResult)
                {
                    DXMessageBox.Show($"Επιτυχής αποθήκευση κλιμακών!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    Set();
                }
                else
                    DXMessageBox.Show($"Η αποθήκευση κλιμακών απέτυχε!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
            catch (Exception ex)
            {
                SetError.NewError("SaveScale_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Appends a scale (State 0, FromQty 0, price 0) tied through LSCID to the selected
        /// service's current ID.
        /// </summary>
        private void AddScale_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedService == null) return;

            var newScale = new ScaleCollection
            {
                ID = 0,
                LSCID = SelectedService.ID,
                FromQty = 0,
                UnitPrice = 0,
                State = 0
            };

            ScaleItems.Add(newScale);
        }

        /// <summary>
        /// Marks the selected scale with State -1; like services, it remains in the list and is
        /// sent on the next save.
        /// </summary>
        private void DeleteScale_Click(object sender, RoutedEventArgs e)
        {
            if (selectedScale != null)
            {
                selectedScale.State = -1;
            }
        }

        private void SrvRows_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
        }

        /// <summary>
        /// Maps one contract row: a DBNull ID becomes 0, and DBNull in Active or CDO becomes false.
        /// </summary>
        private Contract CreateContractFromRow(DataRow row)
        {
            return new Contract
            {
                ID = row["ID"] != DBNull.Value ? Convert.ToInt64(row["ID"]) : 0,
                Code = row["Code"]?.ToString(),
                Description = row["Description"]?.ToString(),
                Notes = row["Notes"]?.ToString(),
                Active = row["Active"] != DBNull.Value && Convert.ToBoolean(row["Active"]),
                CDO = row["CDO"] != DBNull.Value && Convert.ToBoolean(row["CDO"])
            };
        }

        /// <summary>
        /// Called from the SelectedService setter; a null or unsaved service just gets an empty
        /// scale list.
        /// </summary>
        private async void LoadScalesForService()
        {
            if (SelectedService == null || SelectedService.ID == 0)
            {
                ScaleItems = new ObservableCollection<ScaleCollection>();
                return;
            }

            // The service is captured so the result can be checked against the selection that is
            // current once the query returns.
            var service = SelectedService;
            try
            {
                var ds = await request.FillMobileCombobox(
                    "*", $"TPL_ScaleCollection WHERE LSCID = {service.ID}");

                // If another service was chosen while waiting, this response is stale and is
                // dropped, so older replies do not overwrite newer ones.
                if (service != SelectedService)
                    return;

                // Rows are sorted by FromQty ascending, so stored thresholds 100, 0, 50 appear as
                // 0, 50, 100; each becomes a State 1 scale whose LSCID comes from the captured
                // service.
                ScaleItems = new ObservableCollection<ScaleCollection>(
                    ds.Tables[0].AsEnumerable()
                        .OrderBy(r => r["FromQty"] != DBNull.Value ? Convert.ToDecimal(r["FromQty"]) : -1)
                        .Select(r => new ScaleCollection
                        {
                            ID = r["ID"] != DBNull.Value ? Convert.ToInt64(r["ID"]) : 0,
                            LSCID = service.ID,
                            FromQty = Convert.ToDecimal(r["FromQty"]),
                            UnitPrice = Convert.ToDecimal(r["UnitPrice"]),
                            State = 1
                        })
                );
            }
            catch (Exception ex)
            {
                SetError.NewError("LoadScalesForService", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
