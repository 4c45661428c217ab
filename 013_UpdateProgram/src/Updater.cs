using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using FluentFTP;

namespace UpdateProgram
{
    /// <summary>
    /// The updater's work behind MainWindow: the settings kept in UpdateSettings.xml (a table of Code/Value rows that
    /// SettingsScreen edits and writes back with its schema) and the update itself, from a local folder by copy or from
    /// the FTP server's folder of the chosen program by download. Only files newer than the installed ones are taken.
    /// </summary>
    public static class Updater
    {
        public const string SettingsFileName = "UpdateSettings.xml";

        /// <summary>
        /// Reads UpdateSettings.xml; when it is missing, writes it with the default rows first. UpdatePath, UpdateMode
        /// and Program are the rows SettingsScreen edits; the FTP rows say where the FTP mode downloads from.
        /// </summary>
        public static DataSet ReadSettings(string file)
        {
            DataSet ds = new DataSet("UpdateSettings");
            if (!File.Exists(file))
            {
                DataTable table = ds.Tables.Add("Settings");
                table.Columns.Add("Code", typeof(string));
                table.Columns.Add("Value", typeof(string));
                table.Rows.Add("UpdatePath", "");
                table.Rows.Add("UpdateMode", "0");
                table.Rows.Add("Program", "BM");
                table.Rows.Add("FtpServer", "127.0.0.1");
                table.Rows.Add("FtpUser", "anonymous");
                table.Rows.Add("FtpPassword", "");
                using (StreamWriter writer = new StreamWriter(file, false))
                {
                    ds.WriteXml(writer, XmlWriteMode.WriteSchema);
                }
                return ds;
            }
            ds.ReadXml(file, XmlReadMode.ReadSchema);
            return ds;
        }

        public static string GetValue(DataSet ds, string code)
        {
            DataRow row = ds.Tables[0].AsEnumerable().FirstOrDefault(x => x["Code"].ToString() == code);
            return row == null ? "" : row["Value"].ToString();
        }

        /// <summary>
        /// Copies every file of sourceFolder (with its subfolders) that is missing from targetFolder or newer than the
        /// copy there. Files named in skip (the running updater, its settings) are left alone. Returns the relative
        /// paths copied.
        /// </summary>
        public static List<string> CopyNewerFiles(string sourceFolder, string targetFolder, ICollection<string> skip)
        {
            List<string> copied = new List<string>();
            string root = Path.GetFullPath(sourceFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            foreach (string source in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                string relative = source.Substring(root.Length + 1);
                if (skip.Contains(relative, StringComparer.OrdinalIgnoreCase))
                    continue;
                string target = Path.Combine(targetFolder, relative);
                if (File.Exists(target) && File.GetLastWriteTimeUtc(source) <= File.GetLastWriteTimeUtc(target))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(source, target, true);
                File.SetLastWriteTimeUtc(target, File.GetLastWriteTimeUtc(source));
                copied.Add(relative);
            }
            return copied;
        }

        /// <summary>
        /// Downloads every file under the server's folder "/program" (with its subfolders) that is missing from
        /// targetFolder or newer than the copy there, skipping the names in skip. Returns the relative paths downloaded.
        /// </summary>
        public static List<string> DownloadNewerFiles(string server, string user, string password, string program, string targetFolder, ICollection<string> skip)
        {
            List<string> downloaded = new List<string>();
            string remoteRoot = "/" + program.Trim('/');
            using (FtpClient client = new FtpClient(server, user, password))
            {
                client.Connect();
                foreach (FtpListItem item in client.GetListing(remoteRoot, FtpListOption.Recursive))
                {
                    if (item.Type != FtpObjectType.File)
                        continue;
                    string relative = item.FullName.Substring(remoteRoot.Length).TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
                    if (skip.Contains(relative, StringComparer.OrdinalIgnoreCase))
                        continue;
                    string target = Path.Combine(targetFolder, relative);
                    if (File.Exists(target) && item.Modified.ToUniversalTime() <= File.GetLastWriteTimeUtc(target))
                        continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    client.DownloadFile(target, item.FullName, FtpLocalExists.Overwrite);
                    File.SetLastWriteTimeUtc(target, item.Modified.ToUniversalTime());
                    downloaded.Add(relative);
                }
            }
            return downloaded;
        }
    }
}
