/*
 * Marks a property as an XML attribute read as a long, defaulting to 0.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlInt64AttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// Integer text up to 9223372036854775807 parses; one more throws OverflowException, and a
        /// decimal point throws FormatException.
        /// </summary>
        static Func<object, object> ConverterFunc = p => Convert.ToInt64(p); 

        /// <summary>
        /// 构造并配置 <see cref="XmlInt64AttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlInt64AttributeAttribute(string name, long defaultValue = 0, bool isRequired = false)
            : base(name, ConverterFunc, defaultValue, isRequired)
        { }
    }
}
