/*
 * Starts a warehouse balance update on a background thread unless the shared
 * isWareHouseBalanceBusy flag marks one as running, and records any failure through SetError.
 */
using RestSharp;
using System;
using System.Threading.Tasks;
using HtmlAgilityPack;
using SelreRa;
using System.Data.SqlClient;
using System.Windows.Documents;
using System.Web;
using MimeKit;
using MoreLinq;
using System.Windows;
using System.Windows.Controls;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {


        #region ItemWarehouse
        /// <summary>
        /// Items warehouse sync method
        /// </summary>

        public static async void SyncItemWarehouse()
        {
            try
            {
                if (!isWareHouseBalanceBusy)
                {
                    // Set before the await so that a call arriving during the update skips it
                    // rather than starting a second one.
                    isWareHouseBalanceBusy = true;
                    // Awaiting the task lets exceptions from UpdateWareHouseBalanceAsync reach the
                    // catch below.
                    await Task.Run(async () =>
                    {
                        await UpdateWareHouseBalanceAsync();
                    });

                }
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
                SetError.NewError("SyncItemWares2", err, err.Message);
                // Cleared on failure so a later call can start the update again.
                isWareHouseBalanceBusy = false;

            }

        }
        #endregion

    }

}
