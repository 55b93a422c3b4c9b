/*
 * Saves and restores the key bound to each UseKeyButton as one text line per button, in the order
 * EnumHelper.GetValues yields the buttons. Load reads the lines back in that same order, so line N
 * belongs to the Nth button; when the file is absent every binding is reset instead.
 */
using System.IO;
using SharpDX.DirectInput;

namespace QuickEscaper.Game
{
    static class ConfigData
    {
        const string path = @"config.txt";
        public static void Load()
        {
            if (File.Exists(path))
            {
                using (var sr = new StreamReader(path))
                {
                    foreach (UseKeyButton e in EnumHelper.GetValues<UseKeyButton>())
                    {
                        // Changing the set or order of UseKeyButton values shifts which saved line
                        // each button receives.
                        e.GetAtt().NowKey = sr.ReadLine().Parse<Key>();
                    }
                }
            }
            else
            {
                foreach (UseKeyButton e in EnumHelper.GetValues<UseKeyButton>())
                {
                    e.GetAtt().Reset();
                }
            }
        }
        public static void Save()
        {
            // The StreamWriter replaces any existing file rather than appending to it.
            using (var sw = new StreamWriter(path))
            {
                foreach (UseKeyButton e in EnumHelper.GetValues<UseKeyButton>())
                {
                    sw.WriteLine(e.GetAtt().NowKey);
                }
            }
        }
    }
}
