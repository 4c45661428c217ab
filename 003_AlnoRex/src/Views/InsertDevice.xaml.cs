/*
 * Lists the mobile devices stored on the server in an editable grid, with device types and active
 * warehouses as combobox choices, and saves the whole list back, provided the licence allows that
 * many active devices. The constructor creates the three observable collections, reads the licence
 * into DevicesNumber and then starts the three loaders. Each loader queries through
 * RestRequests.FillMobileCombobox, copies the rows into its collection and binds it to a control.
 * Saving rebuilds a DataTable from Devices, checks the active count against DevicesNumber and
 * sends it with SaveDevices. A result of 1 clears the collections and reloads everything from the
 * server.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net.Http;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using LicenceTalleno;
using Microsoft.Win32;
using System.Net.Http.Headers;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for InsertDevice.xaml
    /// </summary>
    public partial class InsertDevice : UserControl
    {
        /// <summary>
        /// Each loader replaces this with a new RestRequests, and SaveButton_Click and ReadLicense
        /// use whichever instance is current at that moment.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Maximum number of active devices, taken from the licence. It stays 0 when the licence
        /// file is absent, so any save with an active device other than "PCUserDevice" is refused.
        /// </summary>
        int DevicesNumber;
        /// <summary>
        /// Raw table from the last LoadDevices call. The grid takes its items from Devices but gets
        /// this table as its DataContext.
        /// </summary>
        DataTable dtDevice = new DataTable();
        DataTable dtDType = new DataTable();
        DataTable dtWarehouse = new DataTable();
        /// <summary>
        /// The licence file is expected in the same folder as the executing assembly.
        /// </summary>
        string LicenseFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Talleno.License.lic";
        /// <summary>
        /// Choices for cbWar, where ID is the WAR row ID and Description holds the "Code - Notes"
        /// text built by the query in FillWar.
        /// </summary>
        public ObservableCollection<Model> War
        {
            get { return _War; }
            set { _War = value; }
        }

        /// <summary>
        /// Item source of gcItems. SaveButton_Click reads these objects, so whatever values they
        /// hold are what gets saved.
        /// </summary>
        public ObservableCollection<Device> Devices
        {
            get { return _Devices; }
            set { _Devices = value; }
        }

        /// <summary>
        /// Choices for cbTypes; FillTypes stores their IDs in lower case.
        /// </summary>
        public ObservableCollection<Model> Types
        {
            get { return _Types; }
            set { _Types = value; }
        }

        ObservableCollection<Model> _War;
        ObservableCollection<Device> _Devices;
        ObservableCollection<Model> _Types;

        /// <summary>
        /// ID and text pair used as a combobox item; ValueMember and DisplayMember point at these
        /// two properties.
        /// </summary>
        public class Model
        {
            public string ID { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// One MBDevice row. Every column is kept as the string DataRow.ToString gives, except
        /// Active, which is parsed to bool.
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
        /// The form the shared AuthenticateWindow (002) opens this screen with; it needs no window.
        /// </summary>
        public InsertDevice(MainWindow parentWindow) : this() { }

        /// <summary>
        /// The loaders set ItemsSource on cbTypes, cbWar and gcItems, so they must run after
        /// InitializeComponent has created those controls. The collections must exist before the
        /// loaders add to them.
        /// </summary>
        public InsertDevice()
        {
            Types = new ObservableCollection<Model>();
            War = new ObservableCollection<Model>();
            Devices = new ObservableCollection<Device>();
            request = new RestRequests();
            DevicesNumber = 0;

            //read license
            ReadLicense();

            InitializeComponent();
            using (new WaitCursor())
            {
                FillTypes();
                FillWar();
                LoadDevices();
            }
        }

        /// <summary>
        /// Reads ID and Description from MBDeviceTypes. Errors are logged through SetError.NewError
        /// and shown to the user rather than rethrown.
        /// </summary>
        async void FillTypes()
        {
            try
            {
                request = new RestRequests();
                var ds = await request.FillMobileCombobox("ID, Description", "MBDeviceTypes");
                dtDType = ds.Tables[0];
                foreach (DataRow row in dtDType.Rows)
                {
                    Types.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                }
                cbTypes.ItemsSource = Types;
                // A DataColumn's ToString returns its ColumnName, so these resolve to
                // "Description" and "ID", the Model property names.
                cbTypes.DisplayMember = dtDType.Columns["Description"].ToString();
                cbTypes.ValueMember = dtDType.Columns["ID"].ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("Device/FillTypes", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Loads only warehouses with Active=1 into War.
        /// </summary>
        async void FillWar()
        {
            try
            {
                request = new RestRequests();
                // The select list joins Code and Notes under the alias Code, so Code "W1" with
                // Notes "Main" is shown as "W1 - Main".
                var ds = await request.FillMobileCombobox("ID, Code + ' - ' + Notes as Code, BOID", "WAR WHERE Active=1");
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
                Console.WriteLine(ex);
                SetError.NewError("Device/FillWar", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Loads devices not marked Deleted, ordered by Code. Each row is mapped field by field
        /// into a Device and added to Devices.
        /// </summary>
        public async void LoadDevices()
        {
            try
            {
                request = new RestRequests();
                var ds = await request.FillMobileCombobox("ID, Code, Description, DevUnID, DevAppVer , DTypeID, TankerPlate, DIPETHE, WARID, MOBID, Active", "MBDevice WHERE Deleted = 0 Order By Code");
                dtDevice = ds.Tables[0];
                foreach (DataRow row in dtDevice.Rows)
                {
                    // bool.Parse accepts only text such as "True" or "False". Any other Active
                    // value throws, and the load ends in the catch with only the earlier rows
                    // added.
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
                        Active = bool.Parse((row["Active"]).ToString())
                    });
                }
                gcItems.ItemsSource = Devices;
                gcItems.DataContext = dtDevice;
                // Sizes the grid columns to the content just loaded.
                grvRows.BestFitColumns();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("Device" , ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Clears the three collections first so the reload does not append to the rows already
        /// shown, then starts the same loaders as the constructor.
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
        /// Copies every Device into a new table with the same columns as the load query. The
        /// licence check runs before anything is sent.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    var ds = new DataSet();
                    var dt = new DataTable();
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
                        var dtr = dt.NewRow();
                        // A device with an empty ID is sent with Guid.Empty. A non-empty ID that
                        // is not a GUID makes Guid.Parse throw, which ends in the catch and shows
                        // the message.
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

                    // Counts rows that are active and whose DevUnID is not "PCUserDevice". For
                    // example, 5 active rows with one PCUserDevice gives 4; with DevicesNumber 3
                    // the save stops with a warning.
                    int countActive = dt.AsEnumerable().Where(x => (bool.Parse(x["Active"].ToString()) && x["DevUnID"].ToString() != "PCUserDevice")).Count();
                    //check if devices are less that license
                    if (countActive > DevicesNumber)
                    {
                        DXMessageBox.Show("Μπορείτε να έχετε " + DevicesNumber.ToString() + " κινητές συσκευές ενεργές σύμφωνα με την άδεια σας!", "ΠΡΟΣΟΧΗ!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    // Only a result of exactly 1 counts as success. That shows a confirmation and
                    // reloads all lists from the server, so local edits are replaced by the stored
                    // data.
                    var result = await request.SaveDevices(ds);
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
                        DXMessageBox.Show("Οι συσκευές δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);


                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Does nothing if the licence file is missing. It takes the identifier from settings, or
        /// fetches it with GetMacAddress and caches it in settings when the value is non-empty. It
        /// then passes the file reader and that identifier to Licencing.ReadLicense and reads the
        /// returned text line by line.
        /// </summary>
        private async void ReadLicense()
        {
            try
            {
                //read license file
                LicenceTalleno.Licencing licencing = new LicenceTalleno.Licencing();
                if (File.Exists(LicenseFile))
                {
                    string motherboardSerialNumber;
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


                    StreamReader sri = new StreamReader(LicenseFile, Encoding.UTF8);
                    StringReader lst = licencing.ReadLicense(sri, motherboardSerialNumber);
                    sri.Close();
                    List<string> lines = new List<string>();
                    string line;
                    while ((line = lst.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }

                    // Licence lines have the form Key=Value, and Split('=')[1] takes the text
                    // after the first '='. For example, "Devices=5" gives "5", so DevicesNumber
                    // becomes 5.
                    string Users = lines.Where(x => x.StartsWith("Users")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(Users))
                        Users = Users.Split('=')[1];
                    string Devices = lines.Where(x => x.StartsWith("Devices")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(Devices))
                        Devices = Devices.Split('=')[1];
                    this.DevicesNumber = int.Parse(Devices);
                }

            }
            catch (Exception e)
            {
                // Shows the full exception text rather than only its message.
                Console.WriteLine(e);
                DXMessageBox.Show(e.ToString(), "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }
}
