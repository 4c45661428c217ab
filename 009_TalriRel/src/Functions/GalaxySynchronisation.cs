/*
 * Holds process-wide state for the class: eleven static flags, each starting false, and four
 * database connection settings read from the application configuration.
 */
using RestSharp;
using System.Collections.Concurrent;
using System.Configuration;
using System.Transactions;
using Oracle.ManagedDataAccess.Client;
using SelreRa;
using System.Data.SqlClient;

namespace TalriRel.Functions
{
    internal partial class GalaxySynchronisation
    {
        /// <summary>
        /// Being static, each flag holds one value for the whole process, shared by every instance
        /// of the class.
        /// </summary>
        private static bool isItemBuzy = false;
        private static bool isCusBuzy = false;
        private static bool isSupBuzy = false;
        private static bool isComInvoiceBusy = false;
        private static bool isFinInvoiceBusy = false;
        private static bool isItemInvoiceBusy = false;
        private static bool isWareHouseBalanceBusy = false;
        private static bool isBO2WMSBusy = false;
        private static bool isWMSComInvoiceBusy = false;
        private static bool isWMSItemInvoiceBusy = false;
        private static bool isBO2WMSExtraBusy = false;
        /// <summary>
        /// Read once when the type is first initialised; a key absent from appSettings leaves the
        /// field null.
        /// </summary>
        private static string ServerName = ConfigurationManager.AppSettings["Galaxy_Database_Server"];
        private static string DatabaseName = ConfigurationManager.AppSettings["Galaxy_Database_Name"];
        private static string UserID = ConfigurationManager.AppSettings["Galaxy_Database_User_ID"];
        private static string Password = ConfigurationManager.AppSettings["Galaxy_Database_Password"];
    }
}
