/*
 * Sends an error record through RestRequests.SetMobileError; if that request throws, the exception
 * message and stack trace are written to the console and the message is shown in an error dialog.
 */
using System.Diagnostics;
using System.Windows;
using DevExpress.Xpf.Core;
using System;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using RestSharp;
using LicenceTalleno;

namespace AlnoRexWorkflows.Functions
{
    public class SetError
    {
        /// <summary>
        /// async void, so callers cannot await it and all failures are handled in the catch below.
        /// </summary>
        public static async void NewError(string Type, string Error, string message)
        {
            try
            {
                RestRequests request = new RestRequests();
                int response_ = await request.SetMobileError(Type, Error, message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
