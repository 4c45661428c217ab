using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Threading.Tasks;
using DevExpress.Xpf.Core;

namespace AlnoRexWMS.Windows
{
    public partial class ToastNotificationWindow : ThemedWindow
    {
        private readonly Storyboard _show;
        private readonly Storyboard _hide;
        private readonly int _displayMilliseconds;

        /// <summary>
        /// The Width and Height parameters hide the window properties of the same name, so they are
        /// assigned through base. Defaults are 320 by 80 and 3500 ms.
        /// </summary>
        public ToastNotificationWindow(string title, string message, int displayMilliseconds = 3500, int Width=320, int Height=80)
        {
            InitializeComponent();

            TitleText.Text = title;
            MessageText.Text = message;
            _displayMilliseconds = displayMilliseconds;

            // grab your storyboards from the window's Resources
            _show = (Storyboard)Resources["ShowStoryboard"];
            _hide = (Storyboard)Resources["HideStoryboard"];

            base.Width = Width;
            base.Height = Height;

            // attach Loaded handler
            Loaded += NotificationWindow_Loaded;

            // when hide completes, close the window
            _hide.Completed += (s, e) => Close();
        }

        private async void NotificationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // start showing storyboard immediately
            _show.Begin(this);

            // wait for the display duration
            try
            {
                // -1 waits forever. Other negative values throw, the catch swallows the exception,
                // and the hide starts at once.
                await Task.Delay(_displayMilliseconds);
            }
            catch
            {
                // ignore cancellation / delay errors
            }

            // now play hide storyboard on UI thread
            Dispatcher.Invoke(() => _hide.Begin(this));
        }

        /// <summary>
        /// Can be called from any thread. When the hide is already active, it is not restarted,
        /// which avoids a second Completed and a second Close.
        /// </summary>
        public void Dismiss()
        {
            Dispatcher.Invoke(() =>
            {
                if (_hide.GetCurrentState(this) != ClockState.Active)
                    _hide.Begin(this);
            });
        }
    }
}
