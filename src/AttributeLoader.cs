/*
 * Collects the attribute of a given type from each value of an enum, in the order Enum.GetValues
 * returns them. For enums with default consecutive values, such as BitmapResource, the array can
 * then be indexed by the value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QuickEscaper.Game
{
    /// <summary>
    /// 属性をロードするクラス
    /// </summary>
    static class AttributeLoader
    {
        /// <summary>
        /// 列挙子から属性を取得する
        /// </summary>
        /// <typeparam name="TEnum">列挙子の型</typeparam>
        /// <typeparam name="TAtt">取得する属性の型</typeparam>
        /// <returns>属性の配列</returns>
        public static TAtt[] LoadFromEnumAll<TEnum, TAtt>()
            where TEnum : struct
            where TAtt : Attribute
        {
            var ret = new List<TAtt>();
            var enums = EnumHelper.GetValues<TEnum>();
            foreach (var item in enums)
            {
                var field = item
                    .GetType()
                    .GetField(item.ToString());
                var att = Attribute
                    .GetCustomAttribute(field, typeof(TAtt));
                // A member without the attribute adds null here, which keeps each position aligned
                // with its enum value.
                ret.Add((TAtt)att);
            }
            return ret.ToArray();
        }
    }
}
