/*
 * Saves an image in the given format into a new memory stream and rewinds it to position 0, so a
 * reader starts at the first byte. The method does not dispose the stream, so the caller must.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TalriRel.Functions
{
  internal class ToStream
  {
    public static Stream ImageToStream(Image image, ImageFormat format)
    {
      Stream stream = new MemoryStream();
      image.Save(stream, format);
      stream.Position = 0L;
      return stream;
    }
  }
}
