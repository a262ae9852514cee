/*
 * Wraps an enum value so list controls and menus show its [Description] text. The constructor
 * looks up the public field named by the value's ToString and takes the attribute text, or the
 * name when there is none. The static properties list every value in Enum.GetValues order and wrap
 * each one. ToString returns the chosen text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Garveren.Fenvazo.Templates
{
    /// <summary>
    /// 枚举值的包装类，以枚举字段的[Description]文本显示该值(如下拉框、菜单项)
    /// </summary>
    /// <typeparam name="T">枚举类型</typeparam>
    public class TEnumWrapper<T>
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="value">包装的枚举值</param>
        public TEnumWrapper(T value)
        {
            Value = value;
            // 字段没有[Description]特性时使用字段名
            string name = value.ToString();
            // A value with no matching field, such as an undefined number whose ToString is "5",
            // makes GetField return null, and that string itself becomes the description.
            var field = typeof(T).GetField(name);
            var attr = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            Description = attr == null ? name : attr.Description;
        }
        /// <summary>包装的枚举值</summary>
        public T Value { get; private set; }
        /// <summary>枚举值的说明文本</summary>
        public string Description { get; private set; }
        /// <summary>枚举的所有值，按枚举的顺序</summary>
        public static IList<T> AllValues { get { return Enum.GetValues(typeof(T)).Cast<T>().ToList(); } }
        /// <summary>枚举所有值的包装，按枚举的顺序</summary>
        public static IList<TEnumWrapper<T>> AllWrappers { get { return AllValues.Select(v => new TEnumWrapper<T>(v)).ToList(); } }
        /// <summary>显示说明文本</summary>
        public override string ToString()
        {
            return Description;
        }
        /// <summary>取出包装的枚举值</summary>
        public static explicit operator T(TEnumWrapper<T> wrapper)
        {
            // The wrapper is dereferenced directly, so casting a null wrapper throws
            // NullReferenceException.
            return wrapper.Value;
        }
    }
}
