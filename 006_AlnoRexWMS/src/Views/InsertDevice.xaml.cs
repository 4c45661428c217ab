/*
 * Manages the list of mobile devices, with lookups for device type and active warehouse, and caps
 * the number of active devices at the count read from a license file. The constructor reads the
 * license, then starts three independent async loads that fill observable collections and bind
 * them to two combo boxes and the grid. The grid edits Device objects, not table rows. On save
 * those objects are copied into a new DataTable, the active count is checked against the license
 * limit, and the table is sent to the server. After a successful save the collections are cleared
 * and reloaded. The refresh handler follows the same clear-and-reload steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using Oracle.ManagedDataAccess.Client;
using LicenceTalleno;
using AlnoRexWMS.Settings;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InsertDevice.xaml
    /// </summary>
    public partial class InsertDevice : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Shared by every loader and by the save handler; each loader replaces it with a new
        /// instance before its own request.
        /// </summary>
        RestRequests request;

        MainWindow parentWindow;

        /// <summary>
        /// Warehouse lookup for cbWar: IDs with "Code - Notes" as the display text.
        /// </summary>
        public ObservableCollection<Model> War {
            get { return _War; }
            set
            {
                _War = value;
            }
        }

        /// <summary>
        /// Rows shown and edited in the grid; SaveButton_Click builds the outgoing table from this
        /// collection, not from dtDevice.
        /// </summary>
        public ObservableCollection<Device> Devices {
            get { return _Devices; }
            set
            {
                _Devices = value;
            }
        }

        /// <summary>
        /// Device type lookup for cbTypes, with lowercased IDs.
        /// </summary>
        public ObservableCollection<Model> Types {
            get { return _Types; }
            set
            {
                _Types = value;
            }
        }

        /// <summary>
        /// Each of these three tables is replaced by the first table of the matching response when
        /// that load finishes.
        /// </summary>
        DataTable dtDevice = new DataTable();
        DataTable dtDType = new DataTable();
        DataTable dtWarehouse = new DataTable();
        /// <summary>
        /// License file expected next to the executing assembly.
        /// </summary>
        private string LicenseFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Talleno.License.lic";
        /// <summary>
        /// Highest number of active devices the license allows. It starts at 0 and is set only when
        /// ReadLicense finds the file and parses a Devices entry.
        /// </summary>
        private int DevicesNumber;
        private ObservableCollection<Model> _War;
        private ObservableCollection<Device> _Devices;
        private ObservableCollection<Model> _Types;

        /// <summary>
        /// The collections are created before InitializeComponent so that bindings find non-null
        /// objects.
        /// </summary>
        public InsertDevice(MainWindow parentWindow)
        {
            Types = new ObservableCollection<Model>();
            War = new ObservableCollection<Model>();
            Devices = new ObservableCollection<Device>();
            DevicesNumber = 0;
            request = new RestRequests();
            ReadLicense();
            this.parentWindow = parentWindow;
            InitializeComponent();
            // Each loader is async void and returns to this point at its first await, so the wait
            // cursor covers only the start of the three loads, and they may finish in any order.
            using (new WaitCursor())
            {
                FillTypes();
                FillWar();
                LoadDevices();
            }
        }

        private async void FillTypes()
        {
            try
            {
                request = new RestRequests();
                DataSet ds = await request.FillMobileCombobox("ID, Description", "MBDeviceTypes");

                dtDType = ds.Tables[0];

                foreach (DataRow row in dtDType.Rows)
                {
                    // Type IDs are lowercased before they become combo values.
                    Types.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                }

                cbTypes.ItemsSource = Types;
                // DataColumn.ToString gives the column name here, so the combo uses the Model
                // properties Description and ID.
                cbTypes.DisplayMember = dtDType.Columns["Description"].ToString();
                cbTypes.ValueMember = dtDType.Columns["ID"].ToString();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString() ?? "");
                SetError.NewError("Device/FillTypes", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private async void FillWar()
        {
            try
            {
                request = new RestRequests();
                // The warehouse text is the Code and Notes columns joined with " - ", returned
                // under the alias Code; only active warehouses are returned.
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
                Console.WriteLine(ex?.ToString() ?? "");
                SetError.NewError("Device/FillWar", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Loads devices that are not marked deleted, ordered by Code, and adds each one to
        /// Devices. A non-boolean Active value makes bool.Parse throw, and the catch below then
        /// shows the error.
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

                // The grid shows the Device objects, while its DataContext points at the raw
                // table.
                gcItems.ItemsSource = Devices;
                gcItems.DataContext = dtDevice;
                grvRows.BestFitColumns();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString() ?? "");
                SetError.NewError("Device", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Flat row model for the grid. Every field except Active is kept as a string and converted
        /// back only when saving.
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

        /// <summary>
        /// Clears before reloading, because the loaders only append to the collections.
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

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();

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
                        DataRow dtr = dt.NewRow();

                        // A row with no ID goes out as Guid.Empty; a non-empty value that is not a
                        // GUID makes Guid.Parse throw into the catch.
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

                    // Devices whose DevUnID is "PCUserDevice" do not count. With a limit of 3,
                    // four active rows, one of them a PCUserDevice, give a count of 3 and pass.
                    var countActive = dt.AsEnumerable().Where(x => bool.Parse(x["Active"].ToString()) && x["DevUnID"].ToString() != "PCUserDevice").Count();

                    // Going over the limit stops the save before any request is sent; the message
                    // states the licensed count.
                    if (countActive > DevicesNumber)
                    {
                        DXMessageBox.Show($"Μπορείτε να έχετε {DevicesNumber.ToString()} κινητές συσκευές ενεργές σύμφωνα με την άδεια σας!", "ΠΡΟΣΟΧΗ!",
                            MessageBoxButton.OK, MessageBoxImage.Exclamation);
                       
                        return;
                    }

                    // A result of 1 counts as success. Any other value leaves the unsaved edits in
                    // the grid.
                    var result = await request.SaveDevices(ds);
                    if (result == 1)
                    {
                        DXMessageBox.Show("Οι συσκευές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        Types.Clear();
                        War.Clear();
                        Devices.Clear();

                        FillTypes();
                        FillWar();
                        LoadDevices();
                    }
                    else
                        DXMessageBox.Show("Οι συσκευές δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Hand);

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog((Window)parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        /// <summary>
        /// Runs from the constructor. When the license file is absent, nothing is read and
        /// DevicesNumber stays 0.
        /// </summary>
        async void ReadLicense()
        {
            try
            {
                Licencing licencing = new Licencing();
                if (File.Exists(LicenseFile))
                {
                    var motherboardSerialNumber = "";
                    // The server MAC address is fetched once and stored in user settings only if
                    // non-empty; later runs reuse the stored value.
                    if (string.IsNullOrEmpty(Properties.Settings.Default.ServerMacAddress))
                    {
                        motherboardSerialNumber = await request.GetMacAddress();
                        if (!string.IsNullOrEmpty(motherboardSerialNumber))
                        {
                            Properties.Settings.Default.ServerMacAddress = motherboardSerialNumber;
                            Properties.Settings.Default.Save();
                        }
                    }
                    else
                    {
                        motherboardSerialNumber = Properties.Settings.Default.ServerMacAddress;
                    }


                    var licenseFilestream = new StreamReader(LicenseFile, Encoding.UTF8);
                    // The license reader gets the file stream together with that address value and
                    // returns a reader whose lines are scanned below.
                    var lc = licencing.ReadLicense(licenseFilestream, motherboardSerialNumber);
                    licenseFilestream.Close();

                    List<string> lines = new List<string>();
                    string line;
                    while ((line = lc.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }

                    // Entries take the form "Name=value", and only the first line starting with
                    // the name is used. For example, "Devices=10" splits into "10".
                    var Users = lines.Where(x => x.StartsWith("Users")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(Users))
                        Users = Users.Split('=')[1];

                    var Devices = lines.Where(x => x.StartsWith("Devices")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(Devices))
                        Devices = Devices.Split('=')[1];

                    // When no Devices line exists, the value is null, int.Parse throws, the error
                    // is shown, and the limit stays 0.
                    DevicesNumber = int.Parse(Devices);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.ToString(), "Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
