/*
 * Shows a small notification window with a title and a message that closes itself. On load it
 * plays the show storyboard, waits the display time, then plays the hide storyboard, and that
 * storyboard's Completed handler closes the window. Dismiss starts the hide early.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;

namespace AlnoRex3PL.Windows
{
    public partial class ToastNotificationWindow : DevExpress.Xpf.Core.ThemedWindow
    {
        private readonly Storyboard _show;
        private readonly Storyboard _hide;
        private readonly int _displayMilliseconds;

        public ToastNotificationWindow(string title, string message, int displayMilliseconds = 3500, int Width = 320, int Height = 80)
        {
            InitializeComponent();
            TitleText.Text = title;
            MessageText.Text = message;
            _displayMilliseconds = displayMilliseconds;

            // get storyboards from XAML resources
            _show = (Storyboard)this.Resources["ShowStoryboard"];
            // A missing resource key yields null here, and the Completed subscription below then
            // fails.
            _hide = (Storyboard)this.Resources["HideStoryboard"];
            // The Width and Height parameters shadow the window properties, so this. is needed to
            // assign them.
            this.Width = Width;
            this.Height = Height;

            // when show completes, schedule hide
            this.Loaded += NotificationWindow_Loaded;

            // Closing follows the end of the hide animation, so both the timed hide and Dismiss
            // close the window.
            _hide.Completed += (s, e) => this.Close();
        }

        private async void NotificationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _show.Begin(this);

            // wait then start the hide animation
            try
            {
                await Task.Delay(_displayMilliseconds);
            }
            catch
            {
                // ignore cancellation
            }

            // Ensure hide runs on UI thread
            this.Dispatcher.Invoke(() => _hide.Begin(this));
        }

        // Optional method to request immediate dismissal
        public void Dismiss()
        {
            this.Dispatcher.Invoke(() =>
            {
                // Skips the call while the hide is already running, since Begin would restart it
                // from the start.
                if (_hide.GetCurrentState(this) != ClockState.Active)
                    _hide.Begin(this);
            });
        }
    }
}
