using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// XML元素属性标签。
    /// </summary>
    /// <remarks>
    /// 该类为标签类，将必须装饰在每个需要被序列化的XmlElement属性上。
    /// 默认 <see cref="CanConditional"/> 为 true。
    /// </remarks>
    public class XmlAttributeAttribute : Attribute
    {
        /// <summary>
        /// 属性的名称。
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// 默认值。
        /// </summary>
        public object DefaultValue
        {
            get;
            private set;
        }

        /// <summary>
        /// 属性是否必须。
        /// </summary>
        public bool IsRequired
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否可以有条件。
        /// </summary>
        public bool CanConditional
        {
            // This is the only setter that is public, so it can be set as a named argument on the
            // attribute usage. Every constructor defaults it to true.
            get;
            set;
        }

        /// <summary>
        /// 解析该内容的转换器。
        /// </summary>
        public Func<object, object> Converter
        {
            get;
            private set;
        }

        /// <summary>
        /// 构造并配置 <see cref="XmlAttributeAttribute"/> 的新实例。
        /// </summary>
        /// <param name="name">在XML中属性的名称。</param>
        /// <param name="converter">解析该内容的转换器。</param>
        /// <param name="defaultValue">默认值。</param>
        /// <param name="isRequired">属性值是否必选。</param>
        public XmlAttributeAttribute(string name, Func<object, object> converter, object defaultValue, bool isRequired = false)
        {
            // The converter turns the raw XML attribute value into the property type. DefaultValue
            // is used when the attribute is missing, and it must already be of the property type.
            Name = name;
            DefaultValue = defaultValue;
            Converter = converter;
            IsRequired = isRequired;
            // Derived attributes cannot pass this in, so it is always true unless it is set by
            // name on the attribute usage.
            CanConditional = true;
        }
    }
}
