/*
 * Tests the Updater's static helpers, each in its own temporary folder. ReadSettings creates the
 * settings file with defaults when it is missing, and GetValue reads a value by its Code.
 * CopyNewerFiles copies from a source tree into a target the files that are missing there or older
 * there, including files in subfolders. It skips the names in its exclusion list and returns the
 * relative paths it copied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using UpdateProgram;
using Xunit;

namespace UpdateProgram.Tests
{
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own GUID-named folder,
        /// and Dispose deletes it with its contents.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "UpdateProgramTests", Guid.NewGuid().ToString("N"));

        public UpdaterTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void SettingsAreWrittenWithDefaultsThenSavedAndReadBack()
        {
            string file = Path.Combine(dir, Updater.SettingsFileName);
            DataSet ds = Updater.ReadSettings(file);
            // Reading a missing file writes it with defaults rather than failing.
            Assert.True(File.Exists(file));
            Assert.Equal("0", Updater.GetValue(ds, "UpdateMode"));
            Assert.Equal("BM", Updater.GetValue(ds, "Program"));

            // As SettingsScreen saves: the rows by Code, the mode as the combo's index, the file with its schema.
            ds.Tables[0].AsEnumerable().First(x => x["Code"].ToString() == "UpdatePath")["Value"] = @"D:\Updates\";
            // The value is stored as the integer 1 and reads back through GetValue as the text
            // "1".
            ds.Tables[0].AsEnumerable().First(x => x["Code"].ToString() == "UpdateMode")["Value"] = 1;
            using (StreamWriter writer = new StreamWriter(file, false))
                ds.WriteXml(writer, XmlWriteMode.WriteSchema);

            DataSet back = Updater.ReadSettings(file);
            Assert.Equal(@"D:\Updates\", Updater.GetValue(back, "UpdatePath"));
            Assert.Equal("1", Updater.GetValue(back, "UpdateMode"));
            // A default that was never edited survives the save and the second read.
            Assert.Equal("127.0.0.1", Updater.GetValue(back, "FtpServer"));
        }

        [Fact]
        public void LocalUpdateCopiesOnlyMissingAndNewerFiles()
        {
            string source = Directory.CreateDirectory(Path.Combine(dir, "source")).FullName;
            string target = Directory.CreateDirectory(Path.Combine(dir, "target")).FullName;
            Directory.CreateDirectory(Path.Combine(source, "CrystalReports"));
            DateTime old = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime recent = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            Write(Path.Combine(source, "App.exe"), "new", recent);
            Write(Path.Combine(target, "App.exe"), "old", old);
            Write(Path.Combine(source, "Lib.dll"), "stale", old);
            Write(Path.Combine(target, "Lib.dll"), "installed", recent);
            Write(Path.Combine(source, "CrystalReports", "Invoice.rpt"), "report", recent);

            List<string> copied = Updater.CopyNewerFiles(source, target, new List<string>());

            // The results are sorted because CopyNewerFiles gives no order. Invoice.rpt lands in a
            // CrystalReports folder the target did not have, so missing subfolders are created.
            Assert.Equal(new[] { "App.exe", Path.Combine("CrystalReports", "Invoice.rpt") }, copied.OrderBy(x => x).ToArray());
            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "App.exe")));
            // Lib.dll is older in the source than in the target, so the installed copy stays.
            Assert.Equal("installed", File.ReadAllText(Path.Combine(target, "Lib.dll")));
            Assert.Equal("report", File.ReadAllText(Path.Combine(target, "CrystalReports", "Invoice.rpt")));
            // A second run over the same folders finds nothing newer and copies nothing.
            Assert.Empty(Updater.CopyNewerFiles(source, target, new List<string>()));
        }

        [Fact]
        public void LocalUpdateLeavesTheUpdaterAndItsSettingsAlone()
        {
            string source = Directory.CreateDirectory(Path.Combine(dir, "source")).FullName;
            string target = Directory.CreateDirectory(Path.Combine(dir, "target")).FullName;
            Write(Path.Combine(source, "UpdateProgram.exe"), "new updater", DateTime.UtcNow);
            Write(Path.Combine(source, Updater.SettingsFileName), "other settings", DateTime.UtcNow);

            // The exclusion "updateprogram.exe" stops "UpdateProgram.exe", so names match without
            // regard to case.
            List<string> copied = Updater.CopyNewerFiles(source, target, new List<string> { "updateprogram.exe", Updater.SettingsFileName });

            Assert.Empty(copied);
            // Excluded files are not copied at all, so the target folder stays empty.
            Assert.Empty(Directory.GetFiles(target));
        }

        /// <summary>
        /// The UTC write time is set after writing, because writing the text would otherwise stamp
        /// the file with the current time.
        /// </summary>
        private static void Write(string path, string text, DateTime utc)
        {
            File.WriteAllText(path, text);
            File.SetLastWriteTimeUtc(path, utc);
        }
    }
}
