/*
 * Holds a CDATA section's text in XmlValue, inheriting XmlTextObject's null parser and content
 * property. Parse accepts only an XCData, throwing XmlSerializationException for any other node,
 * and Serialize wraps XmlValue in a new XCData, so CDATA stays CDATA on a round trip.
 */
using System.Xml.Linq;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlCDataObject : XmlTextObject
    {
        /// <summary>
        /// 解析一个XNode对象。
        /// </summary>
        /// <param name="node">XNode。</param>
        public override void Parse(XNode node)
        {
            XCData comment = node as XCData;
            if (comment != null)
                XmlValue = comment.Value;
            else
                throw new XmlSerializationException(string.Format("Can not parse the unknown content.\r\n{0}", XmlParseUtility.MakeAbstract(node.ToString())));
        }
        /// <summary>
        /// 序列化该对象。
        /// </summary>
        /// <returns>返回一个XNode的衍生类。</returns>
        public override XNode Serialize()
        {
            return new XCData(XmlValue);
        }
    }
}
