/*
 * Marks a property as an XML attribute kept as text.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlStringAttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// A string comes back unchanged, so the attribute text reaches the property as written;
        /// other objects go through ToString.
        /// </summary>
        static Func<object, object> ConverterFunc = p => Convert.ToString(p); 

        /// <summary>
        /// 构造并配置 <see cref="XmlStringAttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlStringAttributeAttribute(string name, string defaultValue = "", bool isRequired = false)
            : base(name, ConverterFunc, defaultValue, isRequired)
        { }
    }
}
