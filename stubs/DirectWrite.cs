// Stand-in for DirectWrite (SharpDX.DirectWrite), Windows' text engine, which cannot run here.
// A text format is a System.Drawing font of the family, sized in pixels; where the family is not
// installed, an installed font stands in for it.
namespace SharpDX.DirectWrite
{
    public class Factory
    {
    }

    public class TextFormat
    {
        internal readonly System.Drawing.Font Font;

        public TextFormat(Factory factory, string fontFamilyName, float fontSize)
        {
            this.Font = new System.Drawing.Font(fontFamilyName, fontSize, System.Drawing.GraphicsUnit.Pixel);
        }
    }
}
