/*
 * Splash screen whose logo fades in as its progress bar advances.
 */
namespace AlnoRexWMS {
    using System.Windows;
    using System.Windows.Controls;

    public partial class SplashScreenView : UserControl {
        public SplashScreenView() {
            InitializeComponent();
        }

        private void progressBar_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e) {
            // With a 0–100 range, value 50 gives opacity 0.5.
            imLogo.Opacity = progressBar.Value * 0.01;
        }
    }
}
