/*
 * Runs once when the WPF application starts: it puts a shortcut to AlnoRex.Config.exe beside the
 * running executable, turns on rounded corners for DevExpress themed windows, and carries user
 * settings forward after a version change. The shortcut step reports its own errors in a message
 * box, so startup continues if it fails.
 */
using System;
using System.IO;
using System.Windows;
using System.Diagnostics;
using Microsoft.Win32;
using DevExpress.Xpf.Core;

namespace AlnoRex
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Called on every start, but it writes a file only when the shortcut is missing.
            App.CreateShortcut();
            DevExpress.Xpf.Core.ThemedWindow.RoundCorners = true;

            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            var lastRunVersion = AlnoRex.Properties.Settings.Default.LastRunVersion;

            // A different assembly version, or no stored version, leads to Upgrade, which copies
            // settings saved under the previous version.
            if (lastRunVersion != version)
            {
                // Perform upgrade
                AlnoRex.Properties.Settings.Default.Upgrade();
                // The version is stored and saved, so later starts of the same version skip the
                // upgrade.
                AlnoRex.Properties.Settings.Default.LastRunVersion = version;
                AlnoRex.Properties.Settings.Default.Save();
            }
        }

        public static void CreateShortcut()
        {
            try
            {
                string ApplicationPath = (Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + @"\AlnoRex.Config.exe");
                string ApplicationWorkingDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                string ApplicationName = "2.AlnoRex.Config";

                // A late-bound COM object from this CLSID provides CreateShortcut, whose result is
                // cast to IWshShortcut.
                dynamic shell = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));

                string shortcutLocation = Path.Combine(ApplicationWorkingDirectory, ApplicationName + ".lnk");

                // An existing .lnk file is left unchanged.
                if (!File.Exists(shortcutLocation))
                {
                    var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutLocation);
                    shortcut.TargetPath = ApplicationPath;
                    shortcut.WorkingDirectory = Path.GetDirectoryName(ApplicationPath);
                    shortcut.Description = "Shortcut for " + ApplicationName;

                    shortcut.Save();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
