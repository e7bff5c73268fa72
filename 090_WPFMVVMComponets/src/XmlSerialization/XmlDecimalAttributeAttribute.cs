/*
 * Marks a property as an XML attribute read as a decimal.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// Attribute arguments cannot be decimal, so the default arrives as a double and is cast: 0.1
    /// becomes 0.1m, and a default above about 7.9e28 throws OverflowException.
    /// </summary>
    public class XmlDecimalAttributeAttribute : XmlAttributeAttribute
    {
        static Func<object, object> ConverterFunc = p => Convert.ToDecimal(p); 

        /// <summary>
        /// 构造并配置 <see cref="XmlDecimalAttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlDecimalAttributeAttribute(string name, double defaultValue = 0, bool isRequired = false)
            : base(name, ConverterFunc, (decimal)defaultValue, isRequired)
        { }
    }
}
