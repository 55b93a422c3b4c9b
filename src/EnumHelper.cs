using System;

namespace QuickEscaper.Game
{
    /// <summary>
    /// 列挙型に関する処理を行うクラス
    /// </summary>
    static class EnumHelper
    {
        /// <summary>
        /// 列挙型の要素をすべて返すメソッド
        /// </summary>
        /// <typeparam name="TEnum">列挙型の型</typeparam>
        /// <returns>列挙型の配列</returns>
        public static TEnum[] GetValues<TEnum>()
            where TEnum : struct
        {
            // The cast only holds when TEnum is an enum; the struct constraint alone also admits
            // types such as int, which make Enum.GetValues throw.
            return (TEnum[])Enum.GetValues(typeof(TEnum));
        }

        /// <summary>
        /// テキストを列挙型にパースするメソッド
        /// </summary>
        /// <typeparam name="TEnum">列挙型の型</typeparam>
        /// <param name="text">パースする対象の文字列</param>
        /// <returns>列挙型の値</returns>
        public static TEnum Parse<TEnum>(this string text)
            where TEnum : struct
        {
            // Matching is case-sensitive, and text naming no member throws rather than returning a
            // default.
            return (TEnum)Enum.Parse(typeof(TEnum), text);
        }
    }
}
