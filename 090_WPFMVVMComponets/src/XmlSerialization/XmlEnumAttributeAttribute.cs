using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// XML的Enum属性标签。
    /// </summary>
    public class XmlEnumAttributeAttribute : XmlAttributeAttribute
    {
        /// <summary>
        /// 构造并配置 <see cref="XmlEnumAttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="enumType">Enum类型。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="ignoreCase">忽略大小写。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlEnumAttributeAttribute(string name, Type enumType, object defaultValue, bool ignoreCase = true, bool isRequired = false)
            : base(name, p => Enum.Parse(enumType, p.ToString(), ignoreCase), defaultValue, isRequired)
        { }
    }
}
