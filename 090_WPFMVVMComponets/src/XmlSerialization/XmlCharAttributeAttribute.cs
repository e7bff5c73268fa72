/*
 * Marks a property as an XML attribute read as a single char, defaulting to '\0'.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlCharAttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// A string must hold exactly one character: "a" gives 'a', while "ab" throws
        /// FormatException.
        /// </summary>
        static Func<object, object> ConverterFunc = p => Convert.ToChar(p); 

        /// <summary>
        /// 构造并配置 <see cref="XmlCharAttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlCharAttributeAttribute(string name, char defaultValue = '\0', bool isRequired = false)
            : base(name, ConverterFunc, defaultValue, isRequired)
        { }
    }
}
