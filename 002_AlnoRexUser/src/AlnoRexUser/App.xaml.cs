using System.Reflection;
using System.Windows;
using AlnoRexUser.Properties;
using AlnoRexUser.Windows;

namespace AlnoRexUser
{
    /// <summary>
    /// Interaction logic for App.xaml: carries the user settings over a version change and opens
    /// the log-in window, which opens MainWindow after a successful log-in.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            //------ Copy all settings.settings when update -------------
            string currentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (Settings.Default.LastRunVersion != currentVersion)
            {
                Settings.Default.Upgrade();
                Settings.Default.LastRunVersion = currentVersion;
                Settings.Default.Save();
            }

            new LogIn().Show();
        }
    }
}
