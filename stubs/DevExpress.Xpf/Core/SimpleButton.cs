// Stands in for DevExpress.Xpf.Core.SimpleButton and DropDownButton (DevExpress 21.2): WPF Buttons whose Glyph is
// shown before the content.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public class SimpleButton : Button
    {
        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register(
            nameof(Glyph), typeof(ImageSource), typeof(SimpleButton), new PropertyMetadata(null, (d, e) => ((SimpleButton)d).UpdateGlyph()));

        private bool glyphTemplateSet;

        public ImageSource Glyph
        {
            get => (ImageSource)GetValue(GlyphProperty);
            set => SetValue(GlyphProperty, value);
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            UpdateGlyph();
        }

        private void UpdateGlyph()
        {
            if (Glyph == null)
            {
                if (glyphTemplateSet)
                    ContentTemplate = null;
                glyphTemplateSet = false;
                return;
            }
            // The glyph and the content side by side, through a template so that Content keeps its value.
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetValue(Image.SourceProperty, Glyph);
            // This stub caps the glyph at 16 by 16 pixels and always puts it before the content.
            // The real SimpleButton sizes the glyph by GlyphWidth and GlyphHeight and places it by
            // GlyphAlignment.
            image.SetValue(Image.MaxHeightProperty, 16.0);
            image.SetValue(Image.MaxWidthProperty, 16.0);
            image.SetValue(MarginProperty, new Thickness(0, 0, Content == null ? 0 : 4, 0));
            panel.AppendChild(image);
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetValue(ContentPresenter.ContentProperty, Content);
            presenter.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(presenter);
            glyphTemplateSet = true;
            ContentTemplate = new DataTemplate { VisualTree = panel };
        }
    }

    /// <summary>A button that opens its PopupContent under itself when clicked.</summary>
    public class DropDownButton : SimpleButton
    {
        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
            nameof(PopupContent), typeof(object), typeof(DropDownButton), new PropertyMetadata(null, (d, e) => ((DropDownButton)d).popup.Child = e.NewValue as UIElement ?? new ContentControl { Content = e.NewValue }));

        private readonly Popup popup;

        public DropDownButton()
        {
            popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
        }

        public object PopupContent
        {
            get => GetValue(PopupContentProperty);
            set => SetValue(PopupContentProperty, value);
        }

        protected override void OnClick()
        {
            base.OnClick();
            popup.IsOpen = !popup.IsOpen;
        }
    }
}
