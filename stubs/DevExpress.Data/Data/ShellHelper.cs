// Stands in for DevExpress.Data.ShellHelper (DevExpress 21.2): TryCreateShortcut makes a shortcut to the running
// program (the 002, 005 and 007 clients call it at start-up) through the Windows Script Host stand-in.
using System;
using System.Diagnostics;
using System.IO;
using IWshRuntimeLibrary;

namespace DevExpress.Data
{
    public static class ShellHelper
    {
        /// <summary>
        /// Writes "name.lnk" on the user's desktop, pointing at the running program, unless it is
        /// there already. Returns false when the shortcut cannot be made; it never throws.
        /// </summary>
        public static bool TryCreateShortcut(string applicationId, string name, string iconPath = null)
        {
            try
            {
                string target = Process.GetCurrentProcess().MainModule.FileName;
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                if (string.IsNullOrEmpty(folder)) folder = Path.GetDirectoryName(target);
                string link = Path.Combine(folder, name + ".lnk");
                if (System.IO.File.Exists(link)) return true;

                IWshShortcut shortcut = (IWshShortcut)new WshShell().CreateShortcut(link);
                shortcut.TargetPath = target;
                shortcut.WorkingDirectory = Path.GetDirectoryName(target);
                shortcut.Description = applicationId;
                shortcut.Save();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }
    }
}
