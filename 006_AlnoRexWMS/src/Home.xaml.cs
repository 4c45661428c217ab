/*
 * Code-behind for the Home user control, whose constructor only builds the XAML-defined content;
 * no other logic sits here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Docking;
using Bars = DevExpress.Xpf.Bars;
using System.Net.Http;
using AlnoRexWMS.Properties;
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using System.Security.Policy;
using Microsoft.Win32;

namespace AlnoRexWMS
{
    /// <summary>
    /// Interaction logic for Home.xaml
    /// </summary>
    public partial class Home : UserControl
    {
        public Home()
        {
            // XAML-named elements are usable only after this call.
            InitializeComponent();

        }
    }
}
