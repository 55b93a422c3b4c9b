// Stand-in for SharpDX.Windows.RenderLoop (the SharpDX.Desktop package, not served here).
using System;
using System.Windows.Forms;

namespace SharpDX.Windows
{
    public static class RenderLoop
    {
        /// <summary>Shows the form and calls the callback again and again until the form is closed.</summary>
        public static void Run(Form form, Action renderCallback)
        {
            var closed = false;
            form.FormClosed += (sender, e) => closed = true;
            form.Show();
            while (true)
            {
                Application.DoEvents();
                if (closed || form.IsDisposed)
                {
                    return;
                }
                renderCallback();
            }
        }
    }
}
