// Stands in for DevExpress.Xpf.Core.ThemedWindow (DevExpress 21.2): a plain WPF Window.
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public class ThemedWindow : Window
    {
        /// <summary>Whether themed windows draw rounded corners (a look setting; plain windows keep theirs).</summary>
        public static bool RoundCorners { get; set; }
    }
}
