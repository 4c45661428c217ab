/*
 * Sends an error report to the server through RestRequests.SetMobileError; if sending throws, the
 * exception is printed to the console and shown in a message box.
 */
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using System;
using System.Net.Http;
using System.Windows;

namespace AlnoRex3PL.Functions
{
    public class SetError
    {
        /// <summary>
        /// Being async void, callers cannot await it, so the report runs without blocking them.
        /// </summary>
        public static async void NewError(string Type, string Error, string message)
        {
            try
            {
                RestRequests request = new RestRequests();
                int result = await request.SetMobileError(Type, Error, message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
