/*
 * Marks a property as an XML attribute read as a uint, defaulting to 0.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlUInt32AttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// Accepts 0 to 4294967295; "-1" throws OverflowException rather than wrapping around.
        /// </summary>
        static Func<object, object> ConverterFunc = p => Convert.ToUInt32(p);

        /// <summary>
        /// 构造并配置 <see cref="XmlUInt32AttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlUInt32AttributeAttribute(string name, uint defaultValue = 0, bool isRequired = false)
            : base(name, ConverterFunc, defaultValue, isRequired)
        { }
    }
}
