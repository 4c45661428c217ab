// Stands in for DevExpress.Xpf.Core.DXSplashScreen (DevExpress 21.2): shows a splash view (a UserControl or Window
// type) in a borderless window on its own UI thread, so it keeps drawing while the caller's thread is busy. Its
// progress goes to the view's progress bar, its state to the view's data context.
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace DevExpress.Xpf.Core
{
    public enum SplashScreenClosingMode
    {
        Default,
        OnParentClosed,
        ManualOnly
    }

    /// <summary>The data context of the splash view.</summary>
    public class SplashScreenViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private double progress;
        private double maxProgress = 100;
        private object state;

        public double Progress { get => progress; set { progress = value; Changed(nameof(Progress)); } }
        public double MaxProgress { get => maxProgress; set { maxProgress = value; Changed(nameof(MaxProgress)); } }
        public object State { get => state; set { state = value; Changed(nameof(State)); } }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void Changed(string name) => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
    }

    public static class DXSplashScreen
    {
        private static Window window;
        private static Dispatcher dispatcher;
        private static SplashScreenViewModel model;

        public static bool IsActive => window != null;

        public static void Show<T>() => Show<T>(WindowStartupLocation.CenterScreen);

        /// <summary>
        /// The owner and closingMode arguments are ignored in this stub, so the splash screen is
        /// neither tied to an owner window nor closed with it. The real DXSplashScreen uses both.
        /// </summary>
        public static void Show<T>(WindowStartupLocation startupLocation, object owner = null, SplashScreenClosingMode closingMode = SplashScreenClosingMode.Default) =>
            Show(typeof(T), startupLocation);

        public static void Show(Type viewType, WindowStartupLocation startupLocation = WindowStartupLocation.CenterScreen)
        {
            if (IsActive)
                throw new InvalidOperationException("A splash screen is already shown.");
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                model = new SplashScreenViewModel();
                object view = Activator.CreateInstance(viewType);
                var shown = view as Window ?? new Window
                {
                    Content = view,
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    ShowInTaskbar = false,
                    Topmost = true
                };
                shown.WindowStartupLocation = startupLocation;
                if (view is FrameworkElement element)
                    element.DataContext = model;
                window = shown;
                dispatcher = Dispatcher.CurrentDispatcher;
                shown.Closed += (s, e) => dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                shown.Show();
                ready.Set();
                Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
        }

        public static void Progress(double value, double maxValue = 100)
        {
            Invoke(() =>
            {
                model.MaxProgress = maxValue;
                model.Progress = value;
                var bar = Find<ProgressBar>(window);
                if (bar != null)
                {
                    bar.Maximum = maxValue;
                    bar.Value = value;
                }
            });
        }

        public static void SetState(object state) => Invoke(() => model.State = state);

        public static void Close()
        {
            var current = window;
            if (current == null)
                return;
            window = null;
            current.Dispatcher.BeginInvoke(new Action(current.Close));
        }

        private static void Invoke(Action action)
        {
            var current = window;
            current?.Dispatcher.Invoke(() =>
            {
                if (window != null)
                    action();
            });
        }

        private static T Find<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
                return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found)
                    return found;
                var deeper = Find<T>(child);
                if (deeper != null)
                    return deeper;
            }
            return null;
        }
    }
}
