/*
 * Marks a property as an XML attribute read as a ulong, defaulting to 0.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlUInt64AttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// Accepts 0 to 18446744073709551615; "-1" throws OverflowException, and a decimal point
        /// throws FormatException.
        /// </summary>
        static Func<object, object> ConverterFunc = p => Convert.ToUInt64(p); 
        /// <summary>
        /// 构造并配置 <see cref="XmlUInt64AttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlUInt64AttributeAttribute(string name, ulong defaultValue = 0, bool isRequired = false)
            : base(name, ConverterFunc, defaultValue, isRequired)
        { }
    }
}
