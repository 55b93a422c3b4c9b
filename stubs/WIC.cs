// Stand-in for the Windows Imaging Component (SharpDX.WIC), Windows' image decoder, which cannot
// run here. It decodes with System.Drawing and converts to the pixel format asked for.
using System;
using System.Drawing;
using System.IO;

namespace SharpDX.WIC
{
    public enum DecodeOptions { CacheOnDemand }

    public static class PixelFormat
    {
        public static readonly System.Drawing.Imaging.PixelFormat Format32bppPBGRA = System.Drawing.Imaging.PixelFormat.Format32bppPArgb;
    }

    public class ImagingFactory : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class BitmapFrameDecode
    {
        internal readonly Image Image;

        internal BitmapFrameDecode(Image image)
        {
            this.Image = image;
        }
    }

    public class BitmapDecoder : IDisposable
    {
        readonly Image image;

        public BitmapDecoder(ImagingFactory factory, Stream stream, DecodeOptions options)
        {
            this.image = Image.FromStream(stream);
        }

        public BitmapFrameDecode GetFrame(int index)
        {
            return new BitmapFrameDecode(this.image);
        }

        public void Dispose()
        {
            this.image.Dispose();
        }
    }

    public class FormatConverter : IDisposable
    {
        internal Bitmap Image { get; private set; }

        public FormatConverter(ImagingFactory factory)
        {
        }

        public void Initialize(BitmapFrameDecode source, System.Drawing.Imaging.PixelFormat format)
        {
            var from = source.Image;
            this.Image = new Bitmap(from.Width, from.Height, format);
            using (var g = Graphics.FromImage(this.Image))
            {
                g.DrawImage(from, new System.Drawing.Rectangle(0, 0, from.Width, from.Height));
            }
        }

        public void Dispose()
        {
            if (this.Image != null)
            {
                this.Image.Dispose();
            }
        }
    }
}
