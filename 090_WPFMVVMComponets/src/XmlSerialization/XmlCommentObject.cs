/*
 * Represents an XML comment in the serializable tree: Parse copies an XComment's text into
 * XmlComment, and Serialize rebuilds an XComment from it, so comments survive a parse and save. It
 * reports no parser and uses the comment text as its content. XmlElementObject creates one for
 * each comment child it meets.
 */
using System.ComponentModel;
using System.Xml.Linq;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlCommentObject : XmlSerializableObject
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
        /// XmlComment。
        /// </summary>
        [Browsable(false)]
        public string XmlComment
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
                return XmlComment;
            }
        }
        /// <summary>
        /// 解析一个XNode对象。
        /// </summary>
        /// <param name="node">XNode。</param>
        public override void Parse(XNode node)
        {
            // Any other node kind throws XmlSerializationException, whose message includes the
            // node's XML passed through XmlParseUtility.MakeAbstract.
            XComment comment = node as XComment;
            if(comment != null)
                XmlComment = comment.Value;
            else
                throw new XmlSerializationException(string.Format("Can not parse the unknown content.\r\n{0}", XmlParseUtility.MakeAbstract(node.ToString())));
        }
        /// <summary>
        /// 序列化该对象。
        /// </summary>
        /// <returns>返回一个XNode的衍生类。</returns>
        public override XNode Serialize()
        {
            return new XComment(XmlComment);
        }
    }
}
