using System.ComponentModel;
using System.Xml.Linq;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// Holds raw text content. It has no parser because text nodes have no children.
    /// </summary>
    public class XmlTextObject : XmlSerializableObject
    {
        /// <summary>
        /// XML解析器。
        /// </summary>
        /// <remarks>返回一个满足<see cref="IXmlElementParser"/>接口的解析器。</remarks>
        [Browsable(false)]
        public override IXmlElementParser XmlParser
        {
            get 
            {
                return null;
            }
        }

        /// <summary>
        /// XML值。
        /// </summary>
        [Browsable(false)]
        public string XmlValue
        {
            get;
            protected set;
        }

        /// <summary>
        /// XML内容。
        /// </summary>
        [Browsable(false)]
        public override string XmlContent
        {
            get
            {
                return XmlValue;
            }
        }
        /// <summary>
        /// 解析一个XNode对象。
        /// </summary>
        /// <param name="node">XNode。</param>
        public override void Parse(XNode node)
        {
            // ToString on a text node gives its escaped XML form, not the decoded value. For
            // example a&lt;b stays with the entity in it.
            XmlValue = node.ToString();
        }
        /// <summary>
        /// 序列化该对象。
        /// </summary>
        /// <returns>返回一个XNode的衍生类。</returns>
        public override XNode Serialize()
        {
            // XText escapes again when written, so a value read by Parse above gets escaped twice
            // on output.
            return new XText(XmlValue);
        }
    }
}
