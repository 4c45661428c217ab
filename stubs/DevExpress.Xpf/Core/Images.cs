// Stands in for the DevExpress 21.2 image gallery (DXImage markup extension, DXImageHelper, WpfSvgRenderer). The
// gallery's icons are not shipped with this suite, so each named image is a blank 16x16 placeholder.
using System;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevExpress.Xpf.Core
{
    [MarkupExtensionReturnType(typeof(ImageSource))]
    public class DXImageExtension : MarkupExtension
    {
        public DXImageExtension()
        {
        }

        public DXImageExtension(string image)
        {
            Image = image;
        }

        /// <summary>The gallery name, e.g. "SvgImages/Print/Print.svg" or "Save_16x16.png".</summary>
        public string Image { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) => Native.WpfSvgRenderer.Placeholder(16);
    }

    public static class DXImageHelper
    {
        public static Uri GetImageUri(string image) =>
            new Uri("pack://application:,,,/DevExpress.Images;component/" + (image ?? "").Replace('\\', '/').TrimStart('/'), UriKind.Absolute);
    }
}

namespace DevExpress.Xpf.Core.Native
{
    public static class WpfSvgRenderer
    {
        /// <summary>The image of a gallery SVG: a blank placeholder of the asked size (16 by default).</summary>
        public static ImageSource CreateImageSource(Uri uri, double? size = null, object palette = null, object state = null, object owner = null,
            object context = null, bool usePalette = true, bool autoSize = true) => Placeholder(size ?? 16);

        internal static ImageSource Placeholder(double size)
        {
            int pixels = Math.Max(1, (int)Math.Round(size));
            var bitmap = BitmapSource.Create(pixels, pixels, 96, 96, PixelFormats.Bgra32, null, new byte[pixels * pixels * 4], pixels * 4);
            bitmap.Freeze();
            return bitmap;
        }
    }
}
