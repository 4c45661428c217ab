// Stands in for DevExpress.Xpf.Editors.ButtonInfo (DevExpress 21.2): an extra button of a button editor.
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class ButtonInfo : DependencyObject
    {
        public GlyphKind GlyphKind { get; set; }
        public object Content { get; set; }
        public object Tag { get; set; }

        public event RoutedEventHandler Click;

        /// <summary>Raises Click, as pressing the button does.</summary>
        internal void RaiseClick(object source) => Click?.Invoke(source ?? this, new RoutedEventArgs(null, source ?? this));
    }
}
