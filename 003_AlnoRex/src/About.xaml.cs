/*
 * Code-behind for the About user control. Its only logic is a constructor that builds the view
 * declared in the paired XAML markup by calling InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.ServiceProcess;
using System.Net.NetworkInformation;
using LicenceTalleno;

namespace AlnoRex
{
    /// <summary>
    /// Interação lógica para About.xaml
    /// </summary>
    public partial class About : UserControl
    {
        public About()
        {
            InitializeComponent();
        }
    }

}
