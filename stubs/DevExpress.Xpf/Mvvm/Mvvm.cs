// Stands in for DevExpress.Mvvm (DevExpress 21.2): view models with a service container, ViewModelSource, the
// notification service (a toast window in the screen's corner), the Interaction.Behaviors attached list through
// which XAML attaches services to a view, and the boolean-to-visibility converter.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

namespace DevExpress.Mvvm
{
    public enum ServiceSearchMode
    {
        PreferLocal,
        LocalOnly,
        PreferParents
    }

    public interface IServiceContainer
    {
        void RegisterService(object service, bool yieldToParent = false);
        void UnregisterService(object service);
        T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;
    }

    public interface ISupportServices
    {
        IServiceContainer ServiceContainer { get; }
    }

    public class ServiceContainer : IServiceContainer
    {
        private readonly List<object> services = new List<object>();

        public ServiceContainer(object owner)
        {
            Owner = owner;
        }

        public object Owner { get; }

        /// <summary>
        /// The stub ignores yieldToParent here and searchMode in GetService, and only ever looks in
        /// this one list; DevExpress's container also falls back to the parent view model's
        /// services, and those two arguments decide which is preferred.
        /// </summary>
        public void RegisterService(object service, bool yieldToParent = false)
        {
            if (service != null && !services.Contains(service))
                services.Add(service);
        }

        public void UnregisterService(object service) => services.Remove(service);

        /// <summary>The last registered service of that type, or null.</summary>
        public T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class =>
            services.OfType<T>().LastOrDefault();
    }

    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }

    public abstract class ViewModelBase : BindableBase, ISupportServices
    {
        private IServiceContainer serviceContainer;

        public IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer(this));

        IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;
    }

    public enum NotificationResult
    {
        Activated,
        UserCanceled,
        TimedOut,
        ApplicationHidden,
        Dropped
    }

    public interface INotification
    {
        Task<NotificationResult> ShowAsync();
        void Hide();
    }

    public interface INotificationService
    {
        INotification CreatePredefinedNotification(string text1, string text2, string text3, ImageSource image = null);
    }
}

namespace DevExpress.Mvvm.DataAnnotations
{
    /// <summary>Marks a view-model property as bindable (change-notifying).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BindablePropertyAttribute : Attribute
    {
    }
}

namespace DevExpress.Mvvm.POCO
{
    /// <summary>
    /// Both Create overloads return a plain T (from new T() or the compiled expression), whereas
    /// DevExpress returns a generated subclass that adds change notification for POCO properties
    /// and service support; here a view model gets these only from its own code, for example by
    /// deriving from ViewModelBase.
    /// </summary>
    public static class ViewModelSource
    {
        /// <summary>A new view model of that type.</summary>
        public static T Create<T>() where T : class, new() => new T();

        /// <summary>The view model the constructor expression makes.</summary>
        public static T Create<T>(Expression<Func<T>> constructorExpression) where T : class => constructorExpression.Compile()();
    }
}

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : DependencyObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject target)
        {
            AssociatedObject = target;
            OnAttached();
        }

        internal void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        public new T AssociatedObject => (T)base.AssociatedObject;
    }

    public class BehaviorCollection : ObservableCollection<Behavior>
    {
        internal DependencyObject Owner { get; set; }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            if (Owner != null)
                item.Attach(Owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }
    }

    public static class Interaction
    {
        // Registered under another name so that XAML adds to the list GetBehaviors makes rather than replacing it.
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject element)
        {
            var behaviors = (BehaviorCollection)element.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection { Owner = element };
                element.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    using DevExpress.Mvvm.UI.Interactivity;

    /// <summary>A service attached to a view; it registers itself with the view model (DataContext) of the view.</summary>
    public abstract class ServiceBase : Behavior<FrameworkElement>
    {
        private ISupportServices registeredWith;

        protected override void OnAttached()
        {
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(AssociatedObject.DataContext);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            Register(null);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) => Register(e.NewValue);

        private void Register(object dataContext)
        {
            registeredWith?.ServiceContainer.UnregisterService(this);
            registeredWith = dataContext as ISupportServices;
            registeredWith?.ServiceContainer.RegisterService(this);
        }
    }

    /// <summary>Shows notifications as small windows in the bottom-right corner of the screen for a few seconds.</summary>
    public class NotificationService : ServiceBase, INotificationService
    {
        private static readonly TimeSpan Duration = TimeSpan.FromSeconds(6);

        public INotification CreatePredefinedNotification(string text1, string text2, string text3, ImageSource image = null) =>
            new ToastNotification(new[] { text1, text2, text3 }.Where(t => !string.IsNullOrEmpty(t)).ToArray(), image);

        private sealed class ToastNotification : INotification
        {
            private readonly string[] lines;
            private readonly ImageSource image;
            private Window window;
            private TaskCompletionSource<NotificationResult> result;

            public ToastNotification(string[] lines, ImageSource image)
            {
                this.lines = lines;
                this.image = image;
            }

            public Task<NotificationResult> ShowAsync()
            {
                result = new TaskCompletionSource<NotificationResult>();
                var text = new StackPanel { Margin = new Thickness(10) };
                for (int i = 0; i < lines.Length; i++)
                    text.Children.Add(new TextBlock { Text = lines[i], TextWrapping = TextWrapping.Wrap, FontWeight = i == 0 ? FontWeights.SemiBold : FontWeights.Normal });
                var panel = new DockPanel();
                if (image != null)
                {
                    var picture = new Image { Source = image, Width = 48, Height = 48, Margin = new Thickness(10) };
                    DockPanel.SetDock(picture, Dock.Left);
                    panel.Children.Add(picture);
                }
                panel.Children.Add(text);
                var area = SystemParameters.WorkArea;
                window = new Window
                {
                    Content = new Border { Child = panel, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Background = Brushes.White },
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    ShowInTaskbar = false,
                    Topmost = true,
                    ShowActivated = false,
                    Width = 360,
                    SizeToContent = SizeToContent.Height
                };
                window.MouseLeftButtonUp += (s, e) => Close(NotificationResult.Activated);
                window.Loaded += (s, e) =>
                {
                    window.Left = area.Right - window.ActualWidth - 8;
                    window.Top = area.Bottom - window.ActualHeight - 8;
                };
                window.Show();
                var timer = new DispatcherTimer { Interval = Duration };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Close(NotificationResult.TimedOut);
                };
                timer.Start();
                return result.Task;
            }

            public void Hide() => Close(NotificationResult.ApplicationHidden);

            private void Close(NotificationResult outcome)
            {
                window?.Close();
                window = null;
                result?.TrySetResult(outcome);
            }
        }
    }

    /// <summary>
    /// In this stub false always becomes Collapsed; it has no HiddenInsteadOfCollapsed option as
    /// DevExpress's converter does.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public bool Inverse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool flag = value is bool b && b;
            if (Inverse)
                flag = !flag;
            return flag ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool flag = value is Visibility visibility && visibility == Visibility.Visible;
            return Inverse ? !flag : flag;
        }
    }
}
