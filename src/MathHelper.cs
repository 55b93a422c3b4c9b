using System;

namespace QuickEscaper.Game
{
    /// <summary>
    /// 数学に関する処理をするクラス
    /// </summary>
    static class MathHelper
    {
        /// <summary>
        /// システム共有の疑似乱数発生器
        /// </summary>
        public static readonly Random Random = new Random();

        /// <summary>
        /// ランダムな整数を生成する
        /// </summary>
        /// <param name="max">[0..max-1]の範囲で整数を返す</param>
        /// <returns>ランダムな値</returns>
        public static int GetRandValue(int max)
        {
            // A max of 0 returns 0, and a negative max throws; the single shared instance avoids
            // repeated values from instances seeded close together.
            return Random.Next(max);
        }
    }
}
