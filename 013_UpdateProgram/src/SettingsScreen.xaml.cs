/*
 * Shows an update-settings view in place of the main window's content and lets the user choose a
 * local folder or an FTP mode, plus a program. On save, the choices are written into the main
 * window's settings DataSet, the whole set is saved with its schema to UpdateSettings.xml beside
 * the executable, and the main window is refreshed through Set(). Both Save and Exit finish by
 * putting back the content that was shown before this screen opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Xpf.Core;
using FluentFTP;
using System.Data;
using System.IO;

namespace UpdateProgram
{
    /// <summary>
    /// Interaction logic for SettingsScreen.xaml
    /// </summary>
    public partial class SettingsScreen : UserControl
    {
        private MainWindow mainWindow;
        /// <summary>
        /// The view that was on the main window before this screen. Save and Exit both restore it.
        /// </summary>
        private object content;
        private List<string> modes;
        private List<string> programs;

        public SettingsScreen(MainWindow mainWindow, object content)
        {
            try
            {
                this.mainWindow = mainWindow;
                this.content = content;

                InitializeComponent();

                teFolderPath.Text = mainWindow.DefaultPath;

                #region Modes
                // The list order is meaningful: the selected index is saved as UpdateMode, and
                // index 0 is treated as the local-folder mode.
                modes = new List<string>();
                modes.Add("Τοπικά");
                modes.Add("FTP Talleno");
                #endregion

                #region Programs
                programs = new List<string>();
                programs.Add("BM");
                #endregion

                cbMode.ItemsSource = modes;
                // The saved Mode is used directly as an index into the modes list, so 0 selects
                // "Τοπικά" and 1 selects the FTP entry.
                cbMode.SelectedIndex = mainWindow.Mode;

                cbProgram.ItemsSource = programs;
                cbProgram.EditValue = mainWindow.Program;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void OpenFolderBrowserButton_Click(object sender, RoutedEventArgs e)
        {
            using (var fbd = new System.Windows.Forms.FolderBrowserDialog())
            {
                System.Windows.Forms.DialogResult result = fbd.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // The chosen folder is stored with a trailing backslash.
                    teFolderPath.Text = fbd.SelectedPath + "\\";
                }
            }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // First() throws if no row has this Code. The catch below then shows the error.
                // Rows already changed keep their new values, but nothing is written to disk.
                mainWindow.dsSettings.Tables[0].AsEnumerable().Where(x => x["Code"].ToString() == "UpdatePath").First()["Value"] = teFolderPath.Text;
                mainWindow.dsSettings.Tables[0].AsEnumerable().Where(x => x["Code"].ToString() == "UpdateMode").First()["Value"] = cbMode.SelectedIndex;
                // If no program is selected, "BM" is saved.
                mainWindow.dsSettings.Tables[0].AsEnumerable().Where(x => x["Code"].ToString() == "Program").First()["Value"] = cbProgram.EditValue == null ? "BM" : cbProgram.EditValue.ToString();

                // Passing false overwrites the existing file instead of appending to it.
                using (StreamWriter writer = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\UpdateSettings.xml", false))
                {
                    mainWindow.dsSettings.WriteXml(writer, XmlWriteMode.WriteSchema);
                }

                mainWindow.DefaultPath = teFolderPath.Text;
                mainWindow.Mode = cbMode.SelectedIndex;
                // Set() runs after DefaultPath and Mode are updated, so it sees the new values.
                mainWindow.Set();

                mainWindow.Content = content;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                Console.WriteLine(ex.ToString());
            }
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mainWindow.Content = content;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private void cbMode_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 0 (local) enables the folder path and browse button and disables the
                // program choice. Any other index does the reverse.
                if (cbMode.SelectedIndex == 0)
                {
                    teFolderPath.IsEnabled = true;
                    btFolderPathBrowser.IsEnabled = true;

                    cbProgram.IsEnabled = false;
                }
                else
                {
                    teFolderPath.IsEnabled = false;
                    btFolderPathBrowser.IsEnabled = false;

                    cbProgram.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
