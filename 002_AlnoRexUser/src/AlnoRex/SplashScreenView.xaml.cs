/*
 * Code-behind for a splash screen control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace AlnoRex
{
    public partial class SplashScreenView : UserControl
    {
        public SplashScreenView()
        {
            InitializeComponent();
        }
    }
}
