/*
 * Code-behind for the Home user control, whose only logic is a constructor that builds the view
 * declared in the paired XAML markup.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Newtonsoft.Json;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.RichEdit;
using RestSharp;
using RestRequest = RestSharp.RestRequest;
using System.Net.Http.Headers;
using System.ServiceProcess;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows.Threading;
using Microsoft.Win32;

namespace AlnoRex
{
    /// <summary>
    /// Interação lógica para Home.xam
    /// </summary>
    public partial class Home : UserControl
    {
        public Home()
        {
            // InitializeComponent creates the XAML-declared elements and assigns their named
            // fields, so it must run before any code in this class touches those elements.
            InitializeComponent();
        }
    }
}
