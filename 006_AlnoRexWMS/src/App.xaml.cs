/*
 * Runs application-wide startup work and holds shared UI event handlers. On start it creates a
 * shortcut beside the executable, turns on rounded corners for themed windows, and migrates user
 * settings when the assembly version differs from the one last stored. It also registers a
 * class-level Loaded handler for every DevExpress TableView, which adds an export entry to the
 * column menu and best-fits the columns. The export entry's Tag carries its view, so the click
 * handler prints the right grid. The two PreviewMouseLeftButtonDown handlers open a date or combo
 * editor's popup on any left press.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using AlnoRexWMS.Properties;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using AlnoRexWMS.Windows;
using DevExpress.Xpf.Editors;
using System.Windows.Input;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Mvvm.DataAnnotations;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using IWshRuntimeLibrary;
using File = System.IO.File;
using System.Linq.Expressions;
using System.Windows.Interop;

namespace AlnoRexWMS
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // CreateShortcut catches its own exceptions and shows them in a message box, so a
            // shortcut failure does not stop startup.
            CreateShortcut(); // ---Create shortcut in windows---         
            ThemedWindow.RoundCorners = true;
         
            //------ Copy all settings.settings when update -------------
            string currentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string lastRunVersion = AlnoRexWMS.Properties.Settings.Default.LastRunVersion;

            if (lastRunVersion != currentVersion)
            {
                // Silent upgrade
                AlnoRexWMS.Properties.Settings.Default.Upgrade();

                // Update version
                AlnoRexWMS.Properties.Settings.Default.LastRunVersion = currentVersion;
                // Without this Save, LastRunVersion would never persist and Upgrade would run
                // again on every start.
                AlnoRexWMS.Properties.Settings.Default.Save();
            }

            //------ Print option in the column menu of each table -------------
            EventManager.RegisterClassHandler(typeof(TableView), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnTableViewLoaded));
        }


        /// <summary>
        /// Opens the calendar on a press anywhere in the editor, not only on its button; any sender
        /// that is not a DateEdit is ignored, and the event is not marked handled.
        /// </summary>
        public void TeDate_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DateEdit dateEdit = sender as DateEdit;
            if (dateEdit != null)
            {
                dateEdit.IsPopupOpen = true;
            }
        }

        public void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Failures are logged through Functions.SetError.NewError with location, full text and
            // message instead of being shown.
            try
            {
                ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
                if (comboBoxEdit != null)
                {
                    comboBoxEdit.IsPopupOpen = true;
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("App.xaml.cs - ComboBoxEdit_PreviewMouseLeftButtonDown() ", ex.ToString(), ex.Message);
            }
        }



        /// <summary>
        /// The .lnk is written next to the running executable and always targets
        /// AlnoRexWMS.exe in that folder. An existing link is left untouched.
        /// </summary>
        public static void CreateShortcut()
        {
            try { 
            // Despite its name, currentDir holds the full path of AlnoRexWMS.exe, while path holds
            // only the folder.
            string currentDir = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + @"\" + "AlnoRexWMS.exe";
            string path = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            string lnkName = "4.AlnoRexWMS";
            WshShell shell = new WshShell();
            string shortcutAddress = System.IO.Path.Combine(path, lnkName + ".lnk");
            if (!File.Exists(shortcutAddress))
            {
                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutAddress);
                shortcut.TargetPath = currentDir;
                shortcut.WorkingDirectory = System.IO.Path.GetDirectoryName(currentDir);
                shortcut.Description = "Shortcut for " + lnkName;
                shortcut.Save();
            }
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); }
        }


        /// <summary>
        /// Loaded can fire more than once for the same view, so the check on the item name
        /// "ExportUser" keeps the item and separator from being added again.
        /// </summary>
        private void OnTableViewLoaded(object sender, RoutedEventArgs e)
        {
            var tableView = sender as TableView;
            if (tableView != null)
            {
                // Έλεγχος αν το άρθρο δεν υπάρχει ήδη στο ColumnMenu
                if (!tableView.ColumnMenuCustomizations.OfType<BarButtonItem>().Any(b => b.Name == "ExportUser"))
                {
                    // Δημιουργία του δικού σου BarButtonItem
                    BarButtonItem myMenuItem = new BarButtonItem { Name = "ExportUser", Content = "Εξαγωγή", Tag = tableView };
                    myMenuItem.ItemClick += Export_UserClick;

                    // Προσθήκη του στοιχείου στο αριστερό κλικ μενού
                    tableView.ColumnMenuCustomizations.Insert(0, myMenuItem);
                    // Inserting at 0 and 1 puts the export item first, followed by a separator,
                    // ahead of the built-in entries.
                    tableView.ColumnMenuCustomizations.Insert(1, new BarItemLinkSeparator());
                }
                
                // Best-fit is queued at ApplicationIdle so it runs after layout and data binding
                // settle, and it runs on every Loaded even when the menu item already exists.
                tableView.Dispatcher.BeginInvoke(new Action(() => tableView.BestFitColumns()), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }



        private void Export_UserClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try { 
            BarButtonItem o = sender as BarButtonItem;
            if (o != null && o.Tag is TableView myView)
            {
                // The window containing the view becomes the owner of the preview dialog.
                Window win = Window.GetWindow(myView);
                myView.ShowPrintPreviewDialog(win);
            }
            else
            {
                    // Reached when the sender is not a BarButtonItem or its Tag is not a
                    // TableView.
                    DXMessageBox.Show("Δεν βρέθηκε TableView για εκτύπωση.", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            }
            catch (Exception ex) { Functions.SetError.NewError("App.xaml.cs - Export_UserClick ", ex.ToString(), ex.Message); }
        }


    }

}
