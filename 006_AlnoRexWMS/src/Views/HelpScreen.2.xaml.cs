/*
 * Shows the file "WMS Documentation.pdf" from the application's base directory in pdfWebViewer
 * when the control is created. Any failure is logged and shown to the user.
 */
using System;
using System.Windows;
using AlnoRexWMS.Functions;
using DevExpress.Xpf.Core;
using DevExpress.Mvvm;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for HelpScreen.xaml
    /// </summary>
    public partial class HelpScreen : UserControl
    {
        public HelpScreen()
        {
            InitializeComponent();
            Set();
        }

        public void Set()
        {
            try
            {
                using (new Models.WaitCursor())
                {
                    // The file must be placed next to the application, because the path is built
                    // from AppDomain's base directory.
                    pdfWebViewer.Navigate(AppDomain.CurrentDomain.BaseDirectory + "WMS Documentation.pdf");
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeHelpScreen", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }
    }
}
