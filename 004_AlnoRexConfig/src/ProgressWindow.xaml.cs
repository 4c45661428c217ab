/*
 * A DevExpress themed window whose content and layout come from its XAML, loaded by
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlnoRex.Config
{
    /// <summary>
    /// Логика взаимодействия для ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : DevExpress.Xpf.Core.ThemedWindow
    {
        public ProgressWindow()
        {
            InitializeComponent();
        }
    }
}
