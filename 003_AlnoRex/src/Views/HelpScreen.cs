/*
 * Opens Help.docx in the rich edit control when the view is created. The relative path is resolved
 * against the process's current directory. Load failures are logged under "InitializeHelpScreen"
 * and also shown in an error message box.
 */
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using System;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRex.Views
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
                using (WaitCursor wait = new WaitCursor())
                {
                    richEditControl1.LoadDocument("Help.docx");
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeHelpScreen", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
