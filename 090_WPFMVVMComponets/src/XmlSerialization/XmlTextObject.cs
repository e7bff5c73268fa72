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
            // A text node's Value gives its decoded text; other nodes keep their XML form.
            XmlValue = node is XText ? ((XText)node).Value : node.ToString();
        }
        /// <summary>
        /// 序列化该对象。
        /// </summary>
        /// <returns>返回一个XNode的衍生类。</returns>
        public override XNode Serialize()
        {
            // XText escapes the value when written.
            return new XText(XmlValue);
        }
    }
}
