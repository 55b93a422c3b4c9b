/*
 * Owns the one game window and its renderer, and runs the frame loop. Each loop iteration reads
 * the keyboard and updates the current scene only while this window is focused, then always
 * renders the scene between the renderer's start and end calls. Assigning Scene first gives the
 * scene a reference back to this display, then unloads every cached bitmap so the new scene
 * reloads its images on demand. Scene must be set before Show, since Updata and Render use it
 * without a null check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SharpDX.Windows;

namespace QuickEscaper.Game
{
    /// <summary>Direct2Dのスケッチレンダラー</summary>
    sealed class Display
    {
        public static readonly Display Instance = new Display();
        /// <summary>
        /// Window client area in pixels; the renderer uses the same numbers for its target size and
        /// its text layout box.
        /// </summary>
        public const int DefaultWidth = 440;
        public const int DefaultHeight = 340;
        Form form;
        DisplayRenderer renderer;

        IScene scene;
        public string Name { get { return this.form.Text; } set { this.form.Text = value; } }
        /// <summary>
        /// value.Display is written first, so assigning null throws and leaves the old scene and
        /// its bitmaps in place.
        /// </summary>
        public IScene Scene { get { return this.scene; } set { value.Display = this; this.scene = value; this.ResourceClear(); } }

        private Display()
        {
            this.form = this.CreateForm(DefaultWidth, DefaultHeight);
            this.renderer = new DisplayRenderer(this.form.Handle, DefaultWidth, DefaultHeight);
        }
        private Form CreateForm(int width, int height)
        {
            var form = new Form();
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            // Uses the icon associated with the running executable file.
            form.Icon = Icon.ExtractAssociatedIcon(typeof(Program).Assembly.Location);
            form.ClientSize = new Size(width, height);
            form.MaximizeBox = false;
            return form;
        }
        private void ResourceClear()
        {
            foreach (BitmapResource e in EnumHelper.GetValues<BitmapResource>())
            {
                e.GetAtt().Unload();
            }
            GC.Collect();
        }

        public void Show()
        {
            RenderLoop.Run(this.form, () =>
            {
                // While another window is active, input and game state freeze but drawing
                // continues, so the window still repaints.
                if (Form.ActiveForm == this.form)
                {
                    this.Updata();
                }
                this.Render();
            });
        }
        private void Updata()
        {
            // The keyboard state is refreshed before the scene reads it, so the scene sees this
            // frame's presses.
            KeyboardEvent.Instance.Updata();
            this.scene.Updata(KeyboardEvent.Instance);
        }
        private void Render()
        {
            this.renderer.DrawStart();
            this.scene.Render(this.renderer);
            this.renderer.DrawEnd();
        }
    }
}
