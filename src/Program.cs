/*
 * Entry point: loads key bindings, runs the window's frame loop starting from the title scene, and
 * saves the bindings once the loop returns.
 */
namespace QuickEscaper.Game
{
    static class Program
    {
        public const string Title = "クイックエスケーパー";
        public const string Copyright = "ほしかげ工房 (C) 2016";

        static void Main()
        {
            ConfigData.Load();
            Run();
            ConfigData.Save();
        }
        static void Run()
        {
            Display Display = Display.Instance;
            Display.Name = Title;
            Display.Scene = new TitleScene();
            Display.Show();
        }
    }
}
