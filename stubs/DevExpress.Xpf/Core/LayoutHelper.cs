// Stands in for the DevExpress 21.2 tree helper extension GetParent (DevExpress.Xpf.Core): the logical
// parent of an element, or its visual parent when it has none.
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public static class LayoutHelper
    {
        public static DependencyObject GetParent(this DependencyObject element)
        {
            if (element == null)
                return null;
            var parent = LogicalTreeHelper.GetParent(element);
            if (parent != null)
                return parent;
            return element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : null;
        }
    }
}
