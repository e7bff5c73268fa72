using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// XmlElement解析器接口。
    /// </summary>
    public interface IXmlElementParser
    {
        /// <summary>
        /// 根据节点名称和父对象类型创建元素。
        /// </summary>
        /// <param name="parentType">父对象类型。</param>
        /// <param name="elementName">XmlElement节点名称。</param>
        /// <returns>返回XmlElementObject。</returns>
        XmlSerializableObject CreateElement(Type parentType, string elementName);
        
        /// <summary>
        /// 创建根节点的元素。
        /// </summary>
        /// <returns>返回XmlElementObject。</returns>
        XmlSerializableObject CreateRootElement();

        /// <summary>
        /// 获取构成该类型的元素类型。
        /// </summary>
        /// <returns>返回构成类型的XmlElement对象。</returns>
        /// <remarks>通过该方法该解析器可形成一库树。</remarks>
        Type[] GetElementTypes(Type type);
    }
}
