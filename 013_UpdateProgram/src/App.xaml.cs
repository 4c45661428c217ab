using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace UpdateProgram
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Set before any window is shown so every themed window uses it.
            ThemedWindow.RoundCorners = true;             // Forces corners to be rounded in all views.
        }

        //Σύμφωνια με την δημιουργία xaml, πρέπει να εμφανίζεται το dropdown list του combobox:
        public void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;

                if (cb != null)
                    cb.IsPopupOpen = true;
            }
            catch (Exception)
            {
            }
        }
    }
}
