/*
 * Runs as a Windows service that loads its XML configuration on start and arms repeating timers.
 * Each timer syncs one kind of data for whichever back office the connection settings select, and
 * OnStart also opens a WebServiceHost serving IMobStoreService. Every sync handler reads the
 * back-office code from ReadXml.Connection on each tick and hands off to that back office's
 * synchronisation class. System.Timers timers fire on thread-pool threads and repeat, so a sync
 * that outlasts its interval can run alongside its next tick. Two housekeeping timers run an
 * hourly Galaxy connection check when PermanentUser is set and a daily purge of old error and
 * notification rows.
 */
using TalriRel.Functions;
using TalriRel.Connections;
using TalriRel.Settings;
using System;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.ServiceProcess;
using System.Timers;
using NSBackOfficeService;
using TalriRel.Contracts;

namespace TalriRel
{
    public partial class TalriRel : ServiceBase
    {
        /// <summary>
        /// Created in OnStart only when a server URI is configured; it stays null otherwise.
        /// </summary>
        private WebServiceHost hostWebCrmManager;
        /// <summary>
        /// Runs the start sequence directly with no arguments, so the service can be exercised from
        /// a console or debugger outside the service control manager; OnStart does not read its
        /// args.
        /// </summary>
        public void onDebug()
        {
            OnStart(null);
        }

        /// <summary>
        /// Heartbeat timer; OnStart replaces this instance and gives it a 5-second interval.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Timers indexed by slot: 0 to 8, 10 and 11 are per-data-type sync jobs, 98 is the hourly
        /// connection check and 99 the daily purge. OnStart builds a fresh array, and slots it does
        /// not fill stay null.
        /// </summary>
        System.Timers.Timer[] dispatch = new System.Timers.Timer[100];

        /// <summary>
        /// Service name taken from row 0 of the Service table in the connections XML; also used in
        /// the stop and heartbeat messages.
        /// </summary>
        public string name;

        public TalriRel()
        {
            // InitializeComponent already checks the XML files, reads connections and sets
            // ServiceName; the lines below read the same value again to keep it in the name field.
            InitializeComponent();

            ReadXml.ReadConnections();

            DataTable dr = ReadXml.Connection.Tables["Service"];
            // Row 0 of the Service table must exist. An empty table throws from the constructor,
            // so the process ends before ServiceBase.Run is reached.
            name = dr.Rows[0]["ServiceName"].ToString();
            this.ServiceName = name;

            // Pausing is accepted and shutdown notifications are not requested.
            CanPauseAndContinue = true;
            CanShutdown = false;
        }

        /// <summary>
        /// Everything runs inside one try block. The first failure, such as a missing table or a
        /// non-numeric timer value, is logged and every later step is skipped. Timers started
        /// before that point keep running, while the web host stays unopened.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                WriteToFile("TalriRel is started at " + DateTime.Now.ToString());
                timer = new System.Timers.Timer();

                // A new array on each start, so only the slots assigned below hold timers.
                dispatch = new System.Timers.Timer[100];
                timer.Elapsed += new ElapsedEventHandler(OnElapsedTime);
                // The heartbeat therefore fires every 5 seconds.
                timer.Interval = 5000; //number in milisecinds  
                timer.Enabled = true;
                #region Xmls

                // The XML files are checked before any Read call. Settings and Connection must
                // both be loaded before the Timers and BackOfficeType tables are read below and in
                // every handler.
                ReadXml.IsXmlsExist();
                ReadXml.ReadConnections();
                ReadXml.ReadGalaxy();
                ReadXml.ReadSettings();
                ReadXml.ReadQueries();
                ReadXml.ReadExternalFunctions();
                ReadXml.ReadBackOfficeTablesSync();
                ReadXml.ReadBrowserFormats();
                ReadXml.ReadParameters();

                #endregion

                // Row 0 holds one interval per job, in seconds; a value of 0 or less disables that
                // job.
                DataTable dt = ReadXml.Settings.Tables["Timers"];
                DataTable dalvovoEmail = ReadXml.Settings.Tables["DalvovoEmail"];

                // Only these slots get timer instances. A handler wired to any other slot would
                // hit a null element and throw.
                dispatch[0] = new System.Timers.Timer();
                dispatch[1] = new System.Timers.Timer();
                dispatch[2] = new System.Timers.Timer();
                dispatch[3] = new System.Timers.Timer();
                dispatch[4] = new System.Timers.Timer();
                dispatch[5] = new System.Timers.Timer();
                dispatch[6] = new System.Timers.Timer();
                dispatch[7] = new System.Timers.Timer();
                dispatch[8] = new System.Timers.Timer();
                dispatch[9] = new System.Timers.Timer();
                dispatch[10] = new System.Timers.Timer();
                dispatch[11] = new System.Timers.Timer();
                dispatch[98] = new System.Timers.Timer();
                dispatch[99] = new System.Timers.Timer();

                // The housekeeping handlers are attached unconditionally; whether their timers run
                // is decided further down.
                dispatch[98].Elapsed += new ElapsedEventHandler(CheckConnection);
                dispatch[99].Elapsed += new ElapsedEventHandler(DispatcherClearMBSyncError);

                // A positive value in seconds becomes the interval in milliseconds: ComInvoices =
                // 30 gives 30 × 1000 = 30000 ms. The product is an int, so the value must stay at
                // or below 2147483 to remain positive. A zero value leaves the timer with no
                // handler.
                if (int.Parse(dt.Rows[0]["ComInvoices"].ToString()) * 1000 > 0)
                {
                    dispatch[0].Elapsed += new ElapsedEventHandler(SyncComInvoice);
                    dispatch[0].Interval = int.Parse(dt.Rows[0]["ComInvoices"].ToString()) * 1000;
                }
                if (int.Parse(dt.Rows[0]["ItemInvoices"].ToString()) * 1000 > 0)
                {
                    dispatch[1].Elapsed += new ElapsedEventHandler(SyncItemInvoice);
                    dispatch[1].Interval = int.Parse(dt.Rows[0]["ItemInvoices"].ToString()) * 1000;
                }
                if (int.Parse(dt.Rows[0]["Items"].ToString()) * 1000 > 0)
                {
                    dispatch[2].Elapsed += new ElapsedEventHandler(SyncItem);
                    dispatch[2].Interval = int.Parse(dt.Rows[0]["Items"].ToString()) * 1000;
                }
                if (int.Parse(dt.Rows[0]["Customers"].ToString()) * 1000 > 0)
                {
                    dispatch[3].Elapsed += new ElapsedEventHandler(SyncCus);
                    dispatch[3].Interval = int.Parse(dt.Rows[0]["Customers"].ToString()) * 1000;
                }
                if (int.Parse(dt.Rows[0]["FinInvoices"].ToString()) * 1000 > 0)
                {
                    dispatch[4].Elapsed += new ElapsedEventHandler(SyncFinInvoice);
                    dispatch[4].Interval = int.Parse(dt.Rows[0]["FinInvoices"].ToString()) * 1000;
                }
                if (int.Parse(dt.Rows[0]["Suppliers"].ToString()) * 1000 > 0)
                {
                    dispatch[5].Elapsed += new ElapsedEventHandler(SyncSup);
                    dispatch[5].Interval = int.Parse(dt.Rows[0]["Suppliers"].ToString()) * 1000;
                }
                if (int.Parse(dt.Rows[0]["BO2WMS"].ToString()) * 1000 > 0)
                {
                    dispatch[6].Elapsed += new ElapsedEventHandler(SyncBO2WMS);
                    dispatch[6].Interval = int.Parse(dt.Rows[0]["BO2WMS"].ToString()) * 1000;
                }
                if (int.Parse(dt.Rows[0]["WMSComInvoices"].ToString()) * 1000 > 0)
                {
                    dispatch[7].Elapsed += new ElapsedEventHandler(SyncWMSComInvoice);
                    dispatch[7].Interval = int.Parse(dt.Rows[0]["WMSComInvoices"].ToString()) * 1000;
                }
                if (int.Parse(dt.Rows[0]["WMSItemInvoices"].ToString()) * 1000 > 0)
                {
                    dispatch[8].Elapsed += new ElapsedEventHandler(SyncWMSItemInvoice);
                    dispatch[8].Interval = int.Parse(dt.Rows[0]["WMSItemInvoices"].ToString()) * 1000;
                }
                // The ItemWares job uses slot 10, not 9, and the SyncBOtoPsDoc job uses slot 11.
                if (int.Parse(dt.Rows[0]["ItemWares"].ToString()) * 1000 > 0)
                {
                    dispatch[10].Elapsed += new ElapsedEventHandler(SyncItemWares);
                    dispatch[10].Interval = int.Parse(dt.Rows[0]["ItemWares"].ToString()) * 1000;
                }
                // This job only does work when the back office is SEN.
                if (int.Parse(dt.Rows[0]["SyncBOtoPsDoc"].ToString()) * 1000 > 0)
                {
                    dispatch[11].Elapsed += new ElapsedEventHandler(SyncBOtoPsDoc);
                    dispatch[11].Interval = int.Parse(dt.Rows[0]["SyncBOtoPsDoc"].ToString()) * 1000;
                }

                // 3600000 ms is one hour for the connection check; 3600000 × 24 = 86400000 ms is
                // one day for the purge.
                dispatch[98].Interval = 3600000;
                dispatch[99].Interval = 3600000*24;

                // Setting Enabled to true starts each timer. The checks below then stop every job
                // whose configured seconds are not positive, so a disabled job ends up stopped.
                dispatch[0].Enabled = true;
                dispatch[1].Enabled = true;
                dispatch[2].Enabled = true;
                dispatch[3].Enabled = true;
                dispatch[4].Enabled = true;
                dispatch[5].Enabled = true;
                dispatch[6].Enabled = true;
                dispatch[7].Enabled = true;
                dispatch[8].Enabled = true;
                dispatch[9].Enabled = true;
                dispatch[10].Enabled = true;
                dispatch[11].Enabled = true;

                dispatch[98].Enabled = true;
                dispatch[99].Enabled = true;

                // The same setting as above, compared in seconds: a positive value keeps the timer
                // running, and any other value stops it again.
                if (int.Parse(dt.Rows[0]["ComInvoices"].ToString()) > 0)
                    dispatch[0].Start();
                else
                    dispatch[0].Stop();
                if (int.Parse(dt.Rows[0]["ItemInvoices"].ToString()) > 0)
                    dispatch[1].Start();
                else
                    dispatch[1].Stop();
                if (int.Parse(dt.Rows[0]["Items"].ToString()) > 0)
                    dispatch[2].Start();
                else
                    dispatch[2].Stop();
                if (int.Parse(dt.Rows[0]["Customers"].ToString()) > 0)
                    dispatch[3].Start();
                else
                    dispatch[3].Stop();
                if (int.Parse(dt.Rows[0]["FinInvoices"].ToString()) > 0)
                    dispatch[4].Start();
                else
                    dispatch[4].Stop();
                if (int.Parse(dt.Rows[0]["Suppliers"].ToString()) > 0)
                    dispatch[5].Start();
                else
                    dispatch[5].Stop();
                if (int.Parse(dt.Rows[0]["BO2WMS"].ToString()) > 0)
                    dispatch[6].Start();
                else
                    dispatch[6].Stop();
                if (int.Parse(dt.Rows[0]["WMSComInvoices"].ToString()) > 0)
                    dispatch[7].Start();
                else
                    dispatch[7].Stop();
                if (int.Parse(dt.Rows[0]["WMSItemInvoices"].ToString()) > 0)
                    dispatch[8].Start();
                else
                    dispatch[8].Stop();
                if (int.Parse(dt.Rows[0]["ItemWares"].ToString()) > 0)
                    dispatch[10].Start();
                else
                    dispatch[10].Stop();

                if (int.Parse(dt.Rows[0]["SyncBOtoPsDoc"].ToString()) > 0)
                    dispatch[11].Start();
                else
                    dispatch[11].Stop();
                // PermanentUser must parse as a boolean, True or False in any case, or the start
                // sequence aborts here. When true, the hourly check runs. For Galaxy, one check is
                // also made immediately, because the timer's first tick is an hour away.
                if (bool.Parse(dt.Rows[0]["PermanentUser"].ToString()) == true)
                {
                    dispatch[98].Start();
                    if ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()) == SelectedBackOffice.Galaxy)
                        global::TalriRel.Functions.GalaxySynchronisation.CheckGalaxyConnection();
                }
                else
                    dispatch[98].Stop();
                // Purges once at start, since the daily timer first fires 24 hours later.
                ClearMBSyncError();

                dispatch[99].Start();

                // An empty or whitespace ServerIP skips the web host and logs an error instead. A
                // non-empty value must be an absolute URI, or the Uri constructor throws and the
                // catch logs it.
                var ipService = ReadXml.Connection.Tables["Service"].Rows[0]["ServerIP"].ToString();
                if (!string.IsNullOrWhiteSpace(ipService))
                {
                    Uri uriServer = new Uri(ipService);

                    // MobStoreManager is the implementation type. The endpoint below exposes it
                    // under the IMobStoreService contract at the base address itself, through the
                    // empty relative address.
                    hostWebCrmManager = new WebServiceHost(typeof(MobStoreManager), uriServer);
                    var bindingCrm = new WebHttpBinding();
                    // Both limits are set to int.MaxValue so requests with very large strings and
                    // bodies are not rejected by the default quotas.
                    bindingCrm.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                    bindingCrm.MaxReceivedMessageSize = int.MaxValue;
                    hostWebCrmManager.AddServiceEndpoint(typeof(IMobStoreService), bindingCrm, "");
                    // Relies on the host already carrying a ServiceDebugBehavior, which
                    // ServiceHost adds by default; Find returns null if it is absent.
                    hostWebCrmManager.Description.Behaviors.Find<ServiceDebugBehavior>().HttpHelpPageEnabled = true;
                    // Endpoints[0] is the endpoint added just above, the only one registered
                    // before Open. HelpEnabled serves the REST help page under the base address.
                    hostWebCrmManager.Description.Endpoints[0].Behaviors.Add(new WebHttpBehavior() { HelpEnabled = true });
                    // Open starts listening on the URI; any failure here goes to the catch below.
                    hostWebCrmManager.Open();
                    // Console output is only visible when the process has a console, as when
                    // started through onDebug.
                    Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                    Console.WriteLine("Up 'n' Running");
                    Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                }
                else
                    SetLog.NewError("WindowsServiceOnStart", "Δεν έχετε δηλώσει URI για το Service.",
                        "Δεν έχετε δηλώσει URI για το Service.");
            }
            catch (Exception ex)
            {
                // Logs the exception under the start-up tag. OnStart still returns normally, so
                // the control manager treats the service as started.
                SetLog.NewError("WindowsServiceOnStart", ex, ex.Message);
            }
        }

        /// <summary>
        /// Deletes MBSyncError rows by Date and notifications rows by CDate that are older than now
        /// minus 15 days, each on its own connection. Example: run at 10:00 on day 20, rows before
        /// 10:00 on day 5 are removed. Both deletes share one try, so a failure in the first skips
        /// the second. Errors are logged rather than thrown, so timer ticks continue.
        /// </summary>
        private void ClearMBSyncError()
        {
            try
            {
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = @"Delete From MBSyncError where Date<@Date;";
                        // The cutoff is passed as a parameter, so the server compares it as a date
                        // value, not as text.
                        command.Parameters.Add(new SqlParameter("@Date", DateTime.Now.AddDays(-15)));
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                    }
                }

                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = @"Delete From notifications where CDate<@Date;";
                        command.Parameters.Add(new SqlParameter("@Date", DateTime.Now.AddDays(-15)));
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                SetLog.NewError("ClearMBSyncError", ex, ex.Message);

            }
        }
    

        protected override void OnStop()
        {
            WriteToFile(name + " is stopped at " + DateTime.Now.ToString());
        }
        /// <summary>
        /// Heartbeat handler for the 5-second timer.
        /// </summary>
        private void OnElapsedTime(object source, ElapsedEventArgs e)
        {
            WriteToFile(name + " is recall at " + DateTime.Now.ToString());

        }

       public void WriteToFile(string Message)
        {
        }

        /// <summary>
        /// Reads the back-office code on every tick and casts it to SelectedBackOffice. A code with
        /// no case here, such as OneClick or an unlisted number, does nothing. A non-numeric code
        /// throws inside the timer callback, not in OnStart.
        /// </summary>
        private void SyncItemInvoice(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncItemInvoice();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncItemInvoice();
                    break;
                case SelectedBackOffice.SEN:
                    global::TalriRel.Functions.SENSynchronisation.SyncItemInvoice();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncItemInvoice();
                    break;
            }
        }

        /// <summary>
        /// For SEN, purchase invoices are synced before sales invoices on the same tick.
        /// </summary>
        private void SyncComInvoice(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncComInvoice();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncComInvoice();
                    break;
                case SelectedBackOffice.SEN:
                    SENSynchronisation.SyncPurInvoice();
                    global::TalriRel.Functions.SENSynchronisation.SyncComInvoice();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncComInvoice();
                    break;
            }
        }

        /// <summary>
        /// Only Galaxy, Pylon and Softone have a financial-invoice sync; SEN and OneClick ticks do
        /// nothing.
        /// </summary>
        private void SyncFinInvoice(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncFinInvoice();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncFinInvoice();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncFinInvoice();
                    break;
            }
        }

        /// <summary>
        /// Each of the five back-office types used in this class has its own item routine here.
        /// </summary>
        private void SyncItem(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncItem();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncItem();
                    break;
                case SelectedBackOffice.SEN:
                    SENSynchronisation.SyncItem();
                    break;
                case SelectedBackOffice.OneClick:
                    OneClickSynchronisation.SyncItem();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncItem();
                    break;
            }
        }

        /// <summary>
        /// OneClick reuses the Galaxy customer routine, so changes to
        /// GalaxySynchronisation.SendCustomers affect both back offices.
        /// </summary>
        private void SyncCus(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SendCustomers();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncCus();
                    break;
                case SelectedBackOffice.SEN:
                    SENSynchronisation.SyncCustomer();
                    break;
                case SelectedBackOffice.OneClick:
                    global::TalriRel.Functions.GalaxySynchronisation.SendCustomers();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncCus();
                    break;
            }
        }

        /// <summary>
        /// OneClick reuses the Galaxy supplier routine, as it does for customers.
        /// </summary>
        private void SyncSup(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncSup();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncSup();
                    break;
                case SelectedBackOffice.SEN:
                    SENSynchronisation.SyncSupplier();
                    break;
                case SelectedBackOffice.OneClick:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncSup();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncSup();
                    break;
            }

        }

        /// <summary>
        /// OneClick shares Galaxy's warehouse routine; the other types each have their own.
        /// </summary>
        private void SyncItemWares(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncItemWarehouse();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncItemWarehouse();
                    break;
                case SelectedBackOffice.SEN:
                    global::TalriRel.Functions.SENSynchronisation.SyncItemWarehouse();
                    break;
                case SelectedBackOffice.OneClick:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncItemWarehouse();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncItemWarehouse();
                    break;
            }

        }

        /// <summary>
        /// Galaxy runs the base transfer and then the extra one in sequence on the same tick, while
        /// OneClick runs only the base Galaxy routine.
        /// </summary>
        private void SyncBO2WMS(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncBO2WMS();
                    global::TalriRel.Functions.GalaxySynchronisation.SyncBO2WMSExtra();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncBO2WMS();
                    break;
                case SelectedBackOffice.SEN:
                    global::TalriRel.Functions.SENSynchronisation.SyncBO2WMS();
                    break;
                case SelectedBackOffice.OneClick:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncBO2WMS();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncBO2WMS();
                    break;
            }
        }
        /// <summary>
        /// Only SEN has work for this job; every other back-office code reaches the default case
        /// and returns.
        /// </summary>
        private void SyncBOtoPsDoc(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                default:
                    break;
                case SelectedBackOffice.SEN:
                    global::TalriRel.Functions.SENSynchronisation.SyncDocSaltProduction();
                    break;
            }
        }

        /// <summary>
        /// SEN syncs WMS purchase invoices before WMS sales invoices; OneClick and Softone use
        /// their own routines here.
        /// </summary>
        private void SyncWMSComInvoice(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncWMSComInvoice();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncWMSComInvoice();
                    break;
                case SelectedBackOffice.SEN:
                    global::TalriRel.Functions.SENSynchronisation.SyncWMSPurInvoice();
                    global::TalriRel.Functions.SENSynchronisation.SyncWMSComInvoice();
                    break;
                case SelectedBackOffice.OneClick:
                    OneClickSynchronisation.SyncWMSComInvoice();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncWMSComInvoice();
                    break;
            }


        }

        /// <summary>
        /// Unlike customers and suppliers, OneClick has its own WMS item-invoice routine rather
        /// than sharing Galaxy's.
        /// </summary>
        private void SyncWMSItemInvoice(Object sender, EventArgs e)
        {
            switch ((SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()))
            {
                case SelectedBackOffice.Galaxy:
                    global::TalriRel.Functions.GalaxySynchronisation.SyncWMSItemInvoice();
                    break;
                case SelectedBackOffice.Pylon:
                    global::TalriRel.Functions.PylonSynchronisation.SyncWMSItemInvoice();
                    break;
                case SelectedBackOffice.SEN:
                    global::TalriRel.Functions.SENSynchronisation.SyncWMSItemInvoice();
                    break;
                case SelectedBackOffice.OneClick:
                    OneClickSynchronisation.SyncWMSItemInvoice();
                    break;
                case SelectedBackOffice.Softone:
                    SoftoneSynchronisation.SyncWMSItemInvoice();
                    break;
            }
        }

        /// <summary>
        /// Hourly tick from slot 98. Only Galaxy has a connection check, so any other back office
        /// makes this a no-op.
        /// </summary>
        private void CheckConnection(Object sender, EventArgs e)
        {
            var backOffice = ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString();
            if ((SelectedBackOffice)int.Parse(backOffice) == SelectedBackOffice.Galaxy)
            {
                global::TalriRel.Functions.GalaxySynchronisation.CheckGalaxyConnection();
            }
        }

        /// <summary>
        /// Daily tick from slot 99; adapts the timer's event signature to ClearMBSyncError.
        /// </summary>
        private void DispatcherClearMBSyncError(Object sender, EventArgs e)
        {
            ClearMBSyncError();
        }
    }
}
