/*
 * Marks a property as an XML attribute read as an int, defaulting to 0.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlInt32AttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// Only integer text parses: "3.0" throws FormatException, and values beyond 2147483647
        /// throw OverflowException.
        /// </summary>
        static Func<object, object> ConverterFunc = p => Convert.ToInt32(p);

        /// <summary>
        /// 构造并配置 <see cref="XmlInt32AttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlInt32AttributeAttribute(string name, int defaultValue = 0, bool isRequired = false)
            : base(name, ConverterFunc, defaultValue, isRequired)
        { }
    }
}
