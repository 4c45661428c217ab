/*
 * Manages the list of mobile devices and keeps the number of active devices within the limit read
 * from a license file. The constructor starts reading the license and then fills the device-type
 * combo, the warehouse combo and the device grid from the server. Each loader appends to an
 * observable collection that the UI is bound to. The grid edits the Device objects directly. Save
 * and Refresh clear all three collections and refill them. Save turns the Device objects into a
 * DataTable and refuses to send it when too many devices are active.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexUser.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for InsertDevice.xaml
    /// </summary>
    public partial class InsertDevice
    {
        /// <summary>
        /// Each loader replaces this with a new instance, so SaveDevices and GetMacAddress run on
        /// whichever instance was created last.
        /// </summary>
        RestRequests request;
        private MainWindow parentWindow;
        /// <summary>
        /// Maximum number of active devices taken from the license. It is 0 until ReadLicense
        /// finishes, and it stays 0 when the license file is absent. In that case any active device
        /// other than PCUserDevice blocks saving.
        /// </summary>
        private int DevicesNumber;
        /// <summary>
        /// Row model for the grid. Every column is held as text except Active. SaveButton_Click
        /// reads these same objects back after the user edits them.
        /// </summary>
        public class Device
        {
            public string ID { get; set; }
            public string Code { get; set; }
            public string Description { get; set; }
            public string DevUnID { get; set; }
            public string DevAppVer { get; set; }
            public string DTypeID { get; set; }
            public string TankerPlate { get; set; }
            public string DIPETHE { get; set; }
            public string WARID { get; set; }
            public string MOBID { get; set; }
            public bool Active { get; set; }
        }
        DataTable dtDevice = new DataTable();
        DataTable dtDType = new DataTable();
        DataTable dtWarehouse = new DataTable();
        private ObservableCollection<Model> _War;
        public ObservableCollection<Model> War
        {
            get { return _War; }
            set { _War = value; }
        }

        private ObservableCollection<Device> _Devices;
        public ObservableCollection<Device> Devices
        {
            get { return _Devices; }
            set { _Devices = value; }
        }
        private ObservableCollection<Model> _Types;
        public ObservableCollection<Model> Types
        {
            get { return _Types; }
            set { _Types = value; }
        }

        /// <summary>
        /// The license file is looked for in the folder of the executing assembly, not in the
        /// current directory.
        /// </summary>
        string LicenseFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Talleno.License.lic";
        /// <summary>
        /// The collections exist before InitializeComponent and the loaders run, and they are never
        /// replaced afterwards. Refresh and Save clear and refill these same instances, so the
        /// controls bound to them keep working. ReadLicense is started but not awaited.
        /// </summary>
        public InsertDevice(MainWindow parentWindow)
        {
            Types = new ObservableCollection<Model> { };
            War = new ObservableCollection<Model> { };
            Devices = new ObservableCollection<Device> { };
            DevicesNumber = 0;
            request = new RestRequests();
            ReadLicense();
            this.parentWindow = parentWindow;
            InitializeComponent();
            using (new WaitCursor())
            {
                FillTypes();
                FillWar();
                LoadDevices();
            }
        }

        /// <summary>
        /// Loads the device types into the cbTypes combo as Model items.
        /// </summary>
        private async void FillTypes()
        {
            try
            {
                request = new RestRequests();
                DataSet ds = await request.FillMobileCombobox("ID, Description", "MBDeviceTypes");
                dtDType = ds.Tables[0];
                foreach (DataRow row in dtDType.Rows)
                {
                    // Type IDs are stored lower-cased. DTypeID values in the grid are kept exactly
                    // as the server returns them.
                    Types.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                }
                cbTypes.ItemsSource = Types;
                // Columns[...].ToString() returns the column name, here "Description" and "ID".
                // These match the Model property names, so the combo binds to them.
                cbTypes.DisplayMember = dtDType.Columns["Description"].ToString();
                cbTypes.ValueMember = dtDType.Columns["ID"].ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());
                SetError.NewError("Device/FillTypes", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void FillWar()
        {
            try
            {
                request = new RestRequests();
                // Only active warehouses are loaded. Code and Notes are joined on the server under
                // the alias Code, so the combo shows "Code - Notes".
                DataSet ds = await request.FillMobileCombobox("ID, Code + ' - ' + Notes as Code, BOID", "WAR WHERE Active=1");
                dtWarehouse = ds.Tables[0];
                foreach (DataRow row in dtWarehouse.Rows)
                {
                    War.Add(new Model { ID = row["ID"].ToString(), Description = row["Code"].ToString() });
                }
                cbWar.ItemsSource = War;
                cbWar.DisplayMember = "Description";
                cbWar.ValueMember = "ID";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());
                SetError.NewError("Device/FillWar", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Loads non-deleted devices ordered by Code, adds them to Devices and binds the grid to
        /// them.
        /// </summary>
        public async void LoadDevices()
        {
            try
            {
                request = new RestRequests();
                DataSet ds = await request.FillMobileCombobox("ID, Code, Description, DevUnID, DevAppVer , DTypeID, TankerPlate, DIPETHE, WARID, MOBID, Active", "MBDevice WHERE Deleted = 0 Order By Code");
                dtDevice = ds.Tables[0];
                foreach (DataRow row in dtDevice.Rows)
                {
                    // bool.Parse accepts only "True" or "False" text, ignoring case. Any other
                    // Active value throws into the catch, leaving Devices partly filled.
                    Devices.Add(new Device
                    {
                        ID = row["ID"].ToString(),
                        Code = row["Code"].ToString(),
                        Description = row["Description"].ToString(),
                        DevUnID = row["DevUnID"].ToString(),
                        DevAppVer = row["DevAppVer"].ToString(),
                        DTypeID = row["DTypeID"].ToString(),
                        TankerPlate = row["TankerPlate"].ToString(),
                        DIPETHE = row["DIPETHE"].ToString(),
                        WARID = row["WARID"].ToString(),
                        MOBID = row["MOBID"].ToString(),
                        Active = bool.Parse(row["Active"].ToString())
                    });
                }
                // The grid is bound to the Device objects, not to dtDevice. Edits therefore land
                // in the objects that Save reads.
                gcItems.ItemsSource = Devices;
                gcItems.DataContext = dtDevice;
                grvRows.BestFitColumns();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());
                SetError.NewError("Device", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The loaders only append, so each collection is cleared first to avoid duplicate rows.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                Types.Clear();
                War.Clear();
                Devices.Clear();
                FillTypes();
                FillWar();
                LoadDevices();
            }
        }

        /// <summary>
        /// Builds a DataSet from the grid's Device objects, checks it against the license limit,
        /// sends it and reloads on success.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {

                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    // The columns have no type given, so they are strings. Guid and bool values
                    // are stored as their text, and countActive parses that text back with
                    // bool.Parse.
                    dt.Columns.Add("ID");
                    dt.Columns.Add("Code");
                    dt.Columns.Add("Description");
                    dt.Columns.Add("DevUnID");
                    dt.Columns.Add("DevAppVer");
                    dt.Columns.Add("DTypeID");
                    dt.Columns.Add("TankerPlate");
                    dt.Columns.Add("DIPETHE");
                    dt.Columns.Add("WARID");
                    dt.Columns.Add("MOBID");
                    dt.Columns.Add("Active");
                    foreach (Device dev in Devices)
                    {
                        DataRow dtr;
                        dtr = dt.NewRow();
                        // An empty ID is sent as Guid.Empty because Guid.Parse would throw on it.
                        // A non-empty ID must be a valid Guid text or the whole save fails in the
                        // catch.
                        dtr["ID"] = string.IsNullOrEmpty(dev.ID) ? Guid.Empty : Guid.Parse(dev.ID);
                        dtr["Code"] = dev.Code;
                        dtr["Description"] = dev.Description;
                        dtr["DevUnID"] = dev.DevUnID;
                        dtr["DevAppVer"] = dev.DevAppVer;
                        dtr["DTypeID"] = dev.DTypeID;
                        dtr["TankerPlate"] = dev.TankerPlate;
                        dtr["DIPETHE"] = dev.DIPETHE;
                        dtr["WARID"] = dev.WARID;
                        // An empty MOBID is sent as "-1".
                        dtr["MOBID"] = string.IsNullOrEmpty(dev.MOBID) ? "-1" : dev.MOBID;
                        dtr["Active"] = dev.Active;
                        dt.Rows.Add(dtr);
                    }
                    ds.Tables.Add(dt);
                    // Counts active rows, leaving out PCUserDevice. Example: with a limit of 3 and
                    // four active rows, one of them PCUserDevice, the count is 3 and saving
                    // continues. Four active ordinary rows make the count 4, and the save is
                    // refused before any request is sent.
                    var countActive = dt.AsEnumerable().Where(x => bool.Parse(x["Active"].ToString()) && x["DevUnID"].ToString()!="PCUserDevice").Count();
                    if (countActive > DevicesNumber)
                    {
                        DXMessageBox.Show("Μπορείτε να έχετε " + DevicesNumber + " κινητές συσκευές ενεργές σύμφωνα με την άδεια σας!", "ΠΡΟΣΟΧΗ!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    // Only a result of 1 counts as success. Then every collection is cleared and
                    // reloaded from the server.
                    int result = await request.SaveDevices(ds);
                    if (result == 1)
                    {
                        DXMessageBox.Show("Οι συσκευές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        Types.Clear();
                        War.Clear();
                        Devices.Clear();
                        FillTypes();
                        FillWar();
                        LoadDevices();
                    }
                    else
                    {
                        DXMessageBox.Show("Οι συσκευές δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Opens the grid's print preview, owned by the main window, for printing or export.
        /// </summary>
        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Reads the license file, decodes it with a machine identifier and sets DevicesNumber from
        /// its "Devices" entry. Nothing changes when the file does not exist.
        /// </summary>
        private async void ReadLicense()
        {
            try
            {
                string ActivationMessage = "";
                bool Activated = false;
                LicenceTalleno.Licencing licencing = new LicenceTalleno.Licencing();
                if (File.Exists(LicenseFile))
                {
                    string motherboardManufacturer = "";
                    string motherboardModel = "";
                    string motherboardSerialNumber = "";
                    // The identifier is cached in the application settings. It is fetched from the
                    // server only when the setting is empty, and it is saved only when the reply
                    // is non-empty, so an empty reply is fetched again next time.
                    if (string.IsNullOrEmpty(Settings.Default.ServerMacAddress))
                    {
                        motherboardSerialNumber = await request.GetMacAddress();
                        if (!string.IsNullOrEmpty(motherboardSerialNumber))
                        {
                            Settings.Default.ServerMacAddress = motherboardSerialNumber;
                            Settings.Default.Save();
                        }
                    }
                    else
                    {
                        motherboardSerialNumber = Settings.Default.ServerMacAddress;
                    }

                    StreamReader reader = new StreamReader(LicenseFile,
                Encoding.UTF8);
                    // The license reader gets the raw file and the identifier and returns the
                    // decoded text, which is read line by line.
                    StringReader sReader = licencing.ReadLicense(reader, motherboardSerialNumber);
                    reader.Close();

                    List<string> lines = new List<string>();
                    string line;
                    while ((line = sReader.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }

                    // Lines have the form key=value. The first line starting with the key is
                    // taken, and the text after its first '=' becomes the value.
                    string Users = lines.Where(x => x.StartsWith("Users")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(Users)) Users = Users.Split('=')[1];

                    string Devices = lines.Where(x => x.StartsWith("Devices")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(Devices)) Devices = Devices.Split('=')[1];

                    // For example, "Devices=5" gives 5. If there is no Devices line, int.Parse
                    // receives null and throws. The catch shows the error and DevicesNumber stays
                    // 0.
                    DevicesNumber = int.Parse(Devices);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.ToString(), "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
