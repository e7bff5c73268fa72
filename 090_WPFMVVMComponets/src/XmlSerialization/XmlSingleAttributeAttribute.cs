/*
 * Marks a property as an XML attribute read as a float, defaulting to 0.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlSingleAttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// A float keeps about seven significant digits, so "16777217" reads back as 16777216;
        /// parsing uses the current culture.
        /// </summary>
        static Func<object, object> ConverterFunc = p => Convert.ToSingle(p); 
        /// <summary>
        /// 构造并配置 <see cref="XmlSingleAttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlSingleAttributeAttribute(string name, float defaultValue = 0, bool isRequired = false)
            : base(name, ConverterFunc, defaultValue, isRequired)
        { }
    }
}
