/*
 * Sets up the application at startup. It creates a shortcut next to the executable, moves user
 * settings forward when the assembly version changes, and registers Loaded handlers that apply to
 * every DevExpress TableView and every Window. The TableView handler adds one export button per
 * view to the column menu, stores the view in the button's Tag for the shared click handler, and
 * queues a column best-fit. The Window handler keeps normal, explicitly sized windows inside the
 * primary work area. The two PreviewMouseLeftButtonDown handlers open an editor's popup on click.
 */
using IWshRuntimeLibrary;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRex3PL.Functions;

namespace AlnoRex3PL
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // CreateShortcut catches its own exceptions and shows them in a message box, so
            // startup continues if the shortcut can't be written.
            CreateShortcut();
            // Ενεργοποίηση rounded corners σε όλα τα DevExpress Themed Windows
            ThemedWindow.RoundCorners = true;

            var currentVersion = System.Reflection.Assembly.GetExecutingAssembly()
                                    .GetName().Version.ToString();
            var lastRunVersion = AlnoRex3PL.Properties.Settings.Default.LastRunVersion;

            if (lastRunVersion != currentVersion)
            {
                AlnoRex3PL.Properties.Settings.Default.Upgrade();
                AlnoRex3PL.Properties.Settings.Default.LastRunVersion = currentVersion;
                AlnoRex3PL.Properties.Settings.Default.Save();
            }

            // A class handler fires for every TableView in the application. Loaded can fire again
            // when a view re-enters the visual tree, which is why OnTableViewLoaded checks for an
            // existing button.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Grid.TableView), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnTableViewLoaded));

            // Every window that loads passes through Window_EnsureVisible, including dialogs and
            // DevExpress themed windows.
            EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler(Window_EnsureVisible));
        }


        public void TeDate_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A click anywhere on the date editor opens its calendar. Other senders are ignored.
            if (sender is DevExpress.Xpf.Editors.DateEdit teDate)
                teDate.IsPopupOpen = true;
        }

        public void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (sender is DevExpress.Xpf.Editors.ComboBoxEdit cbed)
                    cbed.IsPopupOpen = true;
            }
            catch (Exception Ex)
            {
                SetError.NewError("App.xaml.cs - ComboBoxEdit_PreviewMouseLeftButtonDown() ", Ex.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// Runs on every start but writes the .lnk only when no file by that name exists, so an
        /// existing shortcut is never overwritten.
        /// </summary>
        public static void CreateShortcut()
        {
            try
            {
                // The target is always AlnoRex3PL.exe in the running process's folder,
                // whatever the running file is called.
                string applicationFileLocation = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName)
                                                + @"\AlnoRex3PL.exe";
                string workingDirectory = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                string ShortcutName = "5.AlnoRex3PL";
                WshShell shell = new WshShell();
                // For example, a process at C:\App\x.exe yields C:\App\5.AlnoRex3PL.lnk targeting
                // C:\App\AlnoRex3PL.exe.
                string shortcutFile = Path.Combine(workingDirectory, ShortcutName + ".lnk");
                if (!System.IO.File.Exists(shortcutFile))
                {
                    IWshShortcut shortcut = default(IWshShortcut);

                    shortcut = (IWshShortcut)shell.CreateShortcut(shortcutFile);
                    shortcut.TargetPath = applicationFileLocation;

                    shortcut.WorkingDirectory = Path.GetDirectoryName(applicationFileLocation);
                    shortcut.Description = "Shortcut for " + ShortcutName;
                    shortcut.Save();
                }
            }
            catch (Exception ex)
            {
                // Failures are shown raw to the user instead of going through SetError.
                MessageBox.Show(ex.ToString());
            }
        }

        // Προσθέτει custom button στο context menu κάθε TableView στο εφαρμογή
        private void OnTableViewLoaded(object sender, RoutedEventArgs e)
        {
            // The button is found by its Name "ExportUser". Without this check, each repeated
            // Loaded would add another button and separator.
            if (sender is TableView view)
            {
                // έλεγχος αν έχουμε ήδη προσθέσει το ExportUser
                if (!view.ColumnMenuCustomizations
                         .OfType<BarButtonItem>()
                         .Any(b => b.Name == "ExportUser"))
                {
                    var exportButton = new BarButtonItem
                    {
                        Name = "ExportUser",
                        Content = "Εξαγωγή",
                        Tag = view
                    };
                    exportButton.ItemClick += Export_UserClick;

                    // βάλε το ως πρώτο στη λίστα
                    view.ColumnMenuCustomizations.Insert(0, exportButton);
                    view.ColumnMenuCustomizations.Insert(1, new BarItemLinkSeparator());
                }

                // The best-fit is queued at ApplicationIdle so it runs after pending
                // higher-priority work such as layout. It is queued on every Loaded, not only the
                // first.
                view.Dispatcher.BeginInvoke(new Action(() => view.BestFitColumns()), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }

        // Κλικ στο custom button
        private void Export_UserClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var item = sender as BarButtonItem;
                DevExpress.Xpf.Grid.TableView view;

                // Tag is set to the owning view in OnTableViewLoaded, which lets one handler serve
                // every grid.
                if (item != null && (view = item.Tag as DevExpress.Xpf.Grid.TableView) != null)
                {
                    var parent = Window.GetWindow(view);
                    view.ShowPrintPreviewDialog(parent);
                }
                else
                {
                    DXMessageBox.Show("Δεν βρέθηκε TableView για εκτύπωση.", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("App.xaml.cs - Export_UserClick ", ex.ToString(), ex.Message);
            }
        }
        private void Window_EnsureVisible(object sender, RoutedEventArgs e)
        {
            try
            {
                // Minimized and maximized windows are skipped, and so are windows with NaN Width
                // or Height, such as those sized to content.
                if (sender is Window w)
                {
                    // Μόνο Normal παράθυρα
                    if (w.WindowState != WindowState.Normal) return;

                    // Αν δεν έχουν μεγέθη (NaN), τα γυρίζουμε
                    if (double.IsNaN(w.Width) || double.IsNaN(w.Height)) return;

                    ClampWindowToWorkArea(w);
                }
            }
            catch (Exception Ex)
            {
                // αποφεύγουμε να στείλουμε email από init path
            }
        }

        private void ClampWindowToWorkArea(Window w)
        {
            try
            {
                // WorkArea is the primary display minus the taskbar, so a window on a second
                // monitor is pulled onto the primary one.
                var wa = SystemParameters.WorkArea; // χρησιμοποιεί WPF units (DIUs)
                var minW = double.IsNaN(w.MinWidth) ? 0 : w.MinWidth;
                var minH = double.IsNaN(w.MinHeight) ? 0 : w.MinHeight;

                // Αν το παράθυρο είναι μεγαλύτερο από την οθόνη, το μειώνουμε
                if (w.Width > wa.Width) w.Width = Math.Max(minW, wa.Width);
                // The size is capped to the work area but never below the minimum. For example,
                // with a work area 1280 wide, Width 1500 and MinWidth 1400, the width becomes 1400
                // and still overflows.
                if (w.Height > wa.Height) w.Height = Math.Max(minH, wa.Height);

                // Αν δεν έχει θέση, κεντράρουμε
                if (double.IsNaN(w.Left) || double.IsNaN(w.Top))
                {
                    // For example, a 1920x1040 work area at 0,0 and an 800x600 window give Left
                    // 560 and Top 220. Max(0, …) pins an oversized window to the top-left edge.
                    w.Left = wa.Left + Math.Max(0, (wa.Width - w.Width) / 2);
                    w.Top = wa.Top + Math.Max(0, (wa.Height - w.Height) / 2);
                }
                else
                {
                    // Κρατάμε μέσα στα όρια
                    w.Left = Math.Max(wa.Left, Math.Min(w.Left, wa.Right - w.Width));
                    // Min pulls an overflowing window back, for example Left 1500 with Width 800
                    // and Right 1920 becomes 1120. Max then wins when the window is wider than the
                    // area, pinning it to the left or top edge.
                    w.Top = Math.Max(wa.Top, Math.Min(w.Top, wa.Bottom - w.Height));
                }
            }
            catch (Exception Ex)
            {
            }
        }
    }
}
