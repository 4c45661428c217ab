/*
 * Holds shared static state for a partial class: a busy flag for each synchronisation job and the
 * settings for a SQL Server connection.
 */
using DalreTix.Sand.RemoteExt;
using System.Data.SqlClient;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Remoting.Contexts;
using System.Security.Claims;
using Newtonsoft.Json;

namespace TalriRel.Functions
{
    internal partial class SENSynchronisation
    {
        /// <summary>
        /// Each flag is static, so one value is shared across the whole process, and each starts as
        /// false until it is set.
        /// </summary>
        static bool isItemBusy;
        static bool isCusBusy;
        static bool isSupBusy;
        static bool isItemInvoiceBusy;
        static bool isPurInvoiceBusy;
        static bool isComInvoiceBusy;
        static bool isWareHouseBalanceBusy;
        static bool isBO2WMSBusy;
        static bool isWMSItemInvoiceBusy;
        static bool isWMSPurInvoiceBusy;
        static bool isWMSComInvoiceBusy;

        static bool isSyncDocSaltProductionBusy;


        /// <summary>
        /// These static strings stay null until they are assigned.
        /// </summary>
        static string ServerName;//SQL SERVER
        static string DatabaseName;//DATABASE NAME
        static string UserID; //SQL SERVER USERNAME
        static string Password;//SQL SERVER
    }
}
