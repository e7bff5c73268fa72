/*
 * Marks a property as an XML attribute read as a short, defaulting to 0.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlInt16AttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// Strings parse with the current culture into -32768 to 32767; "40000" throws
        /// OverflowException and "1.0" throws FormatException.
        /// </summary>
        static Func<object, object> ConverterFunc = p => Convert.ToInt16(p);

        /// <summary>
        /// 构造并配置 <see cref="XmlInt16AttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlInt16AttributeAttribute(string name, short defaultValue = 0, bool isRequired = false)
            : base(name, ConverterFunc, defaultValue, isRequired)
        { }
    }
}
