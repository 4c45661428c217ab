/*
 * Splash screen control whose logo fades in as its progress bar advances.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Core;

namespace AlnoRex3PL
{
	/// <summary>
	/// Splash screen view.
	/// </summary>
	public partial class SplashScreenView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		public SplashScreenView()
		{
			InitializeComponent();
		}

		private void progressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// Scales the value by 0.01, so a bar at 40 shows the logo at 0.4 opacity.
			imLogo.Opacity = progressBar.Value * 0.01;
		}
	}
}
