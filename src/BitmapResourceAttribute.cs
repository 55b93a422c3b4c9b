/*
 * Attaches an image file and a frame size to each BitmapResource enum value, and turns that file
 * into a Direct2D bitmap on first use. GetAtt finds the attribute by using the enum's integer
 * value as an index into an array that a static initializer fills, so every enum value cast to int
 * must be a valid index into it. Load caches the decoded bitmap in the attribute until Unload
 * disposes it, so each image is decoded at most once per load/unload cycle.
 */
using System;
using System.IO;

using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.WIC;

using Bitmap = SharpDX.Direct2D1.Bitmap;
using PixelFormat = SharpDX.WIC.PixelFormat;

namespace QuickEscaper.Game
{
    static class BitmapResourceEx
    {
        public static BitmapResourceAttribute GetAtt(this BitmapResource e) { return BitmapResourceAttribute.GetAtt(e); }
    }

    sealed class BitmapResourceAttribute : Attribute
    {
        static BitmapResourceAttribute[] ary = AttributeLoader.LoadFromEnumAll<BitmapResource, BitmapResourceAttribute>();
        public static BitmapResourceAttribute GetAtt(BitmapResource e) { return ary[(int)e]; }


        Bitmap bitmap;


        public string Path { get; private set; }
        public Size2F FrameSize { get; private set; }


        public BitmapResourceAttribute(string name, int frameWidth, int frameHeight)
        {
            // The path is relative, so it resolves against the process's current directory rather
            // than the executable's folder.
            this.Path = "リソース/" + name + ".png";
            this.FrameSize = new Size2F(frameWidth, frameHeight);
        }
        
        public Bitmap Load(DisplayRenderer dr)
        {
            // The render target passed on later calls is ignored; the first bitmap is returned
            // until Unload clears the field.
            if (this.bitmap == null)
            {
                this.bitmap = this.LoadImage(dr);
            }
            return this.bitmap;
        }
        public void Unload()
        {
            // A using block on a null value skips Dispose, so Unload does nothing harmful when no
            // bitmap was loaded.
            using (this.bitmap) this.bitmap = null;
        }
        //Direct2Dはbitmap.pngを読み込めない
        public Bitmap LoadImage(DisplayRenderer dr)
        {
            using (var s = new FileStream(this.Path, FileMode.Open, FileAccess.Read))
            using (var f = new ImagingFactory())
            using (var d = new BitmapDecoder(f, s, DecodeOptions.CacheOnDemand))
            using (var c = new FormatConverter(f))
            {
                // Only the first frame is used; converting it to premultiplied 32-bit BGRA gives a
                // pixel format Direct2D can build a bitmap from.
                c.Initialize(d.GetFrame(0), PixelFormat.Format32bppPBGRA);
                return Bitmap.FromWicBitmap(dr.RenderTarget, c);
            }
        }
    }
}
