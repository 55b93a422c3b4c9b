/*
 * Turns a Direction into a sign, -1 for Left and 1 for Right, used to scale speeds and to mirror
 * sprites; any other value throws.
 */
namespace QuickEscaper.Game
{
    static class DirectionEx
    {
        public static float GetDirectionInt(this Direction ex)
        {
            switch (ex)
            {
                case Direction.Left: return -1;
                case Direction.Right: return 1;
                default: throw new System.ArgumentOutOfRangeException("ex");
            }
        }
    }
}
