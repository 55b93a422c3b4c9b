/*
 * Wraps a Direct2D render target bound to the game window plus a DirectWrite text format, and
 * offers drawing helpers for text, sprites, sprite silhouettes and rectangles. All of a frame's
 * drawing must sit between DrawStart, which begins the frame and clears it to black, and DrawEnd.
 * One shared solid brush is recolored by each helper, and each helper sets the target's transform
 * before drawing, because a transform stays in effect for every later draw.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;

using Factory = SharpDX.Direct2D1.Factory;
using Color = SharpDX.Color;

using TextFactory = SharpDX.DirectWrite.Factory;

namespace QuickEscaper.Game
{
    /// <summary>表示デバイス管理クラス</summary>
    internal sealed class DisplayRenderer
    {
        public Factory Dx2DFactory { get; private set; }
        public WindowRenderTarget RenderTarget { get; private set; }
        public SolidColorBrush Brush { get; private set; }
        public TextFactory DxWriteFactory { get; private set; }
        public TextFormat TextFormatSmall { get; private set; }

        public DisplayRenderer(System.IntPtr hwnd, int width, int height)
        {
            InitDirect2D(hwnd, width, height);
            InitDirectWrite();
        }
        //-------
        private void InitDirect2D(System.IntPtr hwnd, int width, int height)
        {
            var hwndProperties = new HwndRenderTargetProperties
            {
                Hwnd = hwnd,
                PixelSize = new Size2(width, height),
            };
            this.Dx2DFactory = new Factory();
            this.RenderTarget = new WindowRenderTarget(this.Dx2DFactory, new RenderTargetProperties(), hwndProperties);
            this.Brush = new SolidColorBrush(this.RenderTarget, Color.Black);
            // Aliased modes draw shapes and text without edge smoothing; FillOpacityMask also
            // needs the target in aliased mode to draw correctly.
            this.RenderTarget.AntialiasMode = AntialiasMode.Aliased;
            this.RenderTarget.TextAntialiasMode = TextAntialiasMode.Aliased;
        }
        private void InitDirectWrite()
        {
            this.DxWriteFactory = new TextFactory();
            this.TextFormatSmall = new TextFormat(
                this.DxWriteFactory, "MS Gothic", 16f);
        }
        //-------
        public void DrawStart()
        {
            RenderTarget.BeginDraw();
            RenderTarget.Clear(Color.Black);
        }
        public void DrawEnd()
        {
            RenderTarget.EndDraw();
        }
        //-------
        public void DrawSmallText(string text, Color color, float x, float y)
        {
            // The layout box starts at (x, y) and is as large as the whole display, so text wraps
            // only at x + 440, which lies beyond the window whenever x is above zero.
            var layout = new RectangleF(x, y, Display.DefaultWidth, Display.DefaultHeight);
            Brush.Color = color;
            // Resets the transform to identity, undoing any mirroring left by an earlier sprite
            // draw.
            this.RenderTarget.Transform = Matrix3x2.Scaling(1, 1);
            this.RenderTarget.DrawText(text, this.TextFormatSmall, layout, Brush);
        }
        public void DrawBitmap(BitmapResource resource, Direction dir, float x, float y)
        {
            var size = resource.GetAtt().FrameSize;
            var bitmap = resource.GetAtt().Load(this);
            var layout = new RectangleF(x, y, size.Width, size.Height);
            // The mirror pivot is the sprite's horizontal center, so a Left sprite flips in place:
            // with x = 100 and a 20-wide frame the pivot is 110 and each point x maps to 220 − x,
            // so the box 100..120 stays 100..120.
            var center = new Vector2(x + (size.Width / 2), y);
            this.RenderTarget.Transform = Matrix3x2.Scaling(dir.GetDirectionInt(), 1, center);
            // The whole bitmap is stretched into the frame rectangle; nearest-neighbor sampling
            // keeps pixels hard if the bitmap and frame sizes differ.
            this.RenderTarget.DrawBitmap(bitmap, layout, 1, BitmapInterpolationMode.NearestNeighbor);
        }
        public void DrawBitmapMask(BitmapResource resource, Direction dir, Color color, float x, float y)
        {
            var size = resource.GetAtt().FrameSize;
            var bitmap = resource.GetAtt().Load(this);
            var layout = new RectangleF(x, y, size.Width, size.Height);
            var center = new Vector2(x + (size.Width / 2), y);
            Brush.Color = color;
            this.RenderTarget.Transform = Matrix3x2.Scaling(dir.GetDirectionInt(), 1, center);
            // Paints the brush color wherever the bitmap is opaque, giving a solid-colored
            // silhouette with the same mirroring as DrawBitmap.
            this.RenderTarget.FillOpacityMask(bitmap, Brush, OpacityMaskContent.Graphics, layout, null);
        }
        //-------
        public void FillRectangle(Color color, float x, float y, float width, float height)
        {
            Brush.Color = color;
            this.RenderTarget.Transform = Matrix3x2.Scaling(1, 1);
            this.RenderTarget.FillRectangle(new RectangleF(x, y, width, height), Brush);
        }
        public void DrawRectangle(Color color, float x, float y, float width, float height)
        {
            Brush.Color = color;
            this.RenderTarget.Transform = Matrix3x2.Scaling(1, 1);
            // Draws only the outline, with the target's default one-unit stroke.
            this.RenderTarget.DrawRectangle(new RectangleF(x, y, width, height), Brush);
        }
    }
}
