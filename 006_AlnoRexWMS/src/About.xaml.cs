using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace AlnoRexWMS
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : UserControl
    {     
        public About()
        {
            InitializeComponent();
        }
    }
}
