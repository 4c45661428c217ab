/*
 * Creates a Windows shortcut to the setup executable and enables rounded corners for DevExpress
 * themed windows at startup. The shortcut is built through a COM shell object created from its
 * CLSID, and the result is cast to IWshRuntimeLibrary.IWshShortcut. Any failure is shown in a
 * message box rather than stopping startup.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace AlnoRex.Config
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            
            base.OnStartup(e);
            // Runs after base startup, and its exceptions are caught inside the method, so a
            // failed shortcut still lets the theme flag be set.
            CreateShortcut();
            DevExpress.Xpf.Core.ThemedWindow.RoundCorners = true;
        }
        public static void CreateShortcut()
        {
            try
            {
                // The target is fixed to AlnoRex.Setup.exe in this process's folder, so the
                // shortcut points at that file even if the running executable has another name.
                string thisprocessTarGetpath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + @"\" + "AlnoRex.Setup.exe";
                string thisprocessfoldername = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                string shortcutName = "1." + "AlnoRex.Setup";
                Type t = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
                dynamic shell = Activator.CreateInstance(t);
                // Gives a path such as 1.AlnoRex.Setup.lnk beside the running executable.
                string linkPath = Path.Combine(thisprocessfoldername, shortcutName + ".lnk");
                // An existing link is never overwritten or updated, even if its target changed.
                if (!File.Exists(linkPath))
                {
                    var lnk = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(linkPath);
                    lnk.TargetPath = thisprocessTarGetpath;
                    lnk.WorkingDirectory = System.IO.Path.GetDirectoryName(thisprocessTarGetpath);
                    lnk.Description = "Shortcut for " + shortcutName;
                    lnk.Save();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
