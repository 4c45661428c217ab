/*
 * Shows where updates come from and, on request, brings the files in the application's own folder
 * up to date from a local folder or an FTP server, listing the files it changed. The constructor
 * reads the settings file next to the executable, and Set copies its values into the properties
 * that the update click reads later. The FTP server, user and password are read from dsSettings
 * only at click time. The copy or download runs on a background task, and the running executable
 * and the settings file are passed in as names to skip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Core;

namespace UpdateProgram
{
    /// <summary>
    /// The updater's window: it shows where the update comes from, opens SettingsScreen, and updates the program's
    /// files in this folder from the configured place (Mode 0: the local folder DefaultPath; Mode 1: the FTP server's
    /// folder of Program).
    /// </summary>
    public partial class MainWindow : ThemedWindow
    {
        public string DefaultPath { get; set; }
        public int Mode { get; set; }
        public string Program { get; set; }
        public DataSet dsSettings { get; set; }

        /// <summary>
        /// The settings file sits in the same folder that UpdateButton_Click updates, which is why
        /// its name is also on that method's skip list.
        /// </summary>
        private readonly string settingsFile = AppDomain.CurrentDomain.BaseDirectory + @"\" + Updater.SettingsFileName;

        public MainWindow()
        {
            InitializeComponent();
            try
            {
                // If reading the settings throws, Set never runs, so Mode stays 0 and DefaultPath
                // stays null, and a later update click only shows the folder-missing warning.
                dsSettings = Updater.ReadSettings(settingsFile);
                Set();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>Takes the values of dsSettings and shows them.</summary>
        public void Set()
        {
            DefaultPath = Updater.GetValue(dsSettings, "UpdatePath");
            // A missing or non-numeric UpdateMode gives "" or fails to parse, so it falls back to
            // 0 (folder mode). Any other number, for example 2, selects FTP, because the code
            // below only tests for 0.
            Mode = int.TryParse(Updater.GetValue(dsSettings, "UpdateMode"), out int mode) ? mode : 0;
            Program = Updater.GetValue(dsSettings, "Program");
            tbSource.Text = Mode == 0
                ? "Αναβάθμιση από φάκελο: " + DefaultPath
                : "Αναβάθμιση από FTP (" + Updater.GetValue(dsSettings, "FtpServer") + "), πρόγραμμα: " + Program;
        }

        private void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the window's whole content with the settings screen, and hands that screen
            // this window and the content it displaces.
            Content = new SettingsScreen(this, Content);
        }

        private async void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            string target = AppDomain.CurrentDomain.BaseDirectory;
            // The running updater and its settings are never overwritten.
            List<string> skip = new List<string> { Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), Updater.SettingsFileName };
            try
            {
                // The button is disabled so a second click cannot start an overlapping update. The
                // finally block turns it back on, even after the early return below.
                btUpdate.IsEnabled = false;
                lbFiles.Items.Clear();
                List<string> updated;
                if (Mode == 0)
                {
                    if (string.IsNullOrEmpty(DefaultPath) || !Directory.Exists(DefaultPath))
                    {
                        DXMessageBox.Show("Ο φάκελος αναβάθμισης δεν υπάρχει! Ορίστε τον στις Ρυθμίσεις.", "Αναβάθμιση", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    // Copied into a local so the background task works on the value taken at click
                    // time, not on the window's property.
                    string source = DefaultPath;
                    // The await resumes on the UI thread, so filling lbFiles afterwards is
                    // allowed. An exception inside the task is rethrown here and shown by the
                    // catch.
                    updated = await Task.Run(() => Updater.CopyNewerFiles(source, target, skip));
                }
                else
                {
                    string server = Updater.GetValue(dsSettings, "FtpServer");
                    string user = Updater.GetValue(dsSettings, "FtpUser");
                    string password = Updater.GetValue(dsSettings, "FtpPassword");
                    string program = Program;
                    updated = await Task.Run(() => Updater.DownloadNewerFiles(server, user, password, program, target, skip));
                }
                foreach (string file in updated)
                    lbFiles.Items.Add(file);
                // The message also appears when nothing was newer, with the count shown as 0.
                DXMessageBox.Show("Η αναβάθμιση ολοκληρώθηκε! Αρχεία: " + updated.Count, "Αναβάθμιση", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                btUpdate.IsEnabled = true;
            }
        }
    }
}
