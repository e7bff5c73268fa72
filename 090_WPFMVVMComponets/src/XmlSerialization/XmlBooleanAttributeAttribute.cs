using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// XML的Boolean属性标签。
    /// </summary>
    public class XmlBooleanAttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// Convert.ToBoolean on a string accepts only "True" or "False", in any letter case. Input
        /// such as "1" or "yes" throws FormatException.
        /// </summary>
        static Func<object, object> ConverterFunc = p => Convert.ToBoolean(p);

        /// <summary>
        /// 构造并配置 <see cref="XmlBooleanAttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlBooleanAttributeAttribute(string name, bool defaultValue = false, bool isRequired = false)
            : base(name, ConverterFunc, defaultValue, isRequired)
        { }
    }
}
