/*
 * Maps an XML element onto an object whose public properties tagged with XmlAttributeAttribute
 * hold its attributes and whose children are further serializable objects. Parse fills the tagged
 * properties through XmlParseUtility first, then turns each child node into an object: elements
 * come from the XmlParser factory given this runtime type and the child's name, and CDATA and
 * comments come from fixed wrapper classes. Every child lands in Nodes, and element children also
 * land in Elements. Serialize reverses the walk, building an element named by the type's
 * XmlElementAttribute, writing each tagged property as an attribute, then appending each entry of
 * Nodes in order.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using System.Xml.Linq;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// 表示一个元素结点的类。
    /// </summary>
    public abstract class XmlElementObject : XmlSerializableObject
    {
        /// <summary>
        /// 获取对象的元素名称。
        /// </summary>
        /// <param name="type">Type。</param>
        /// <returns>返回该对象的元素名称，如果没有则返回空。</returns>
        public static string GetElementName(Type type)
        {
            // Inherited attributes are included when the attribute type allows it, and the first
            // XmlElementAttribute found gives the name.
            object[] atts = type.GetCustomAttributes(true);
            XmlElementAttribute att = atts.FirstOrDefault(a => a is XmlElementAttribute) as XmlElementAttribute;
            if (att != null) return att.ElementName;
            return null;
        }

        /// <summary>
        /// 元素名称。
        /// </summary>
        [Browsable(false)]
        public string XmlElementName
        {
            // Looked up by reflection from the runtime type on each read, so a subclass with its
            // own XmlElementAttribute reports its own name.
            get
            {
                return GetElementName(this.GetType());
            }
        }

        /// <summary>
        /// XML内容。
        /// </summary>
        [Browsable(false)]
        public override string XmlContent
        {
            get
            {
                // An element's content is its tag name, not its text or attribute values.
                return this.XmlElementName;
            }
        }

        /// <summary>
        /// 添加一个子结点。
        /// </summary>
        /// <param name="node">子结点。</param>
        /// <remarks>
        /// 如果是添加的子结点是<see cref="XmlElementObject"/>类的对象，那将会把子结点放到Elements集合中。
        /// 如果是添加的子结点是<see cref="XmlSerializableObject"/>类的对象，如：<see cref="XmlCDataObject"/>类的对象和<see cref="XmlCommentObject"/>类的对象，
        /// 则不进行处理。
        /// </remarks>
        public override void AddChild(XmlSerializableObject node)
        {
            // The base call sets Parent and appends to Nodes, so Nodes keeps every child in
            // document order while Elements gets element children only; an element, a comment and
            // an element give counts of 3 and 2.
            base.AddChild(node);
            if (node is XmlElementObject)
                this.Elements.Add(node);
        }

        /// <summary>
        /// 移除一个子结点。
        /// </summary>
        /// <param name="node">子结点。</param>
        /// <remarks>
        /// 如果是添加的子结点是<see cref="XmlElementObject"/>类的对象，那将会把子结点从Elements集合中移除。
        /// 如果是添加的子结点是<see cref="XmlSerializableObject"/>类的对象，如：<see cref="XmlCDataObject"/>类的对象和<see cref="XmlCommentObject"/>类的对象，
        /// 则不进行处理。
        /// </remarks>
        public override void RemoveChild(XmlSerializableObject node)
        {
            base.RemoveChild(node);
            if (node is XmlElementObject)
                this.Elements.Remove(node);
        }

        /// <summary>
        /// 解析一个XNode对象。
        /// </summary>
        /// <param name="node">XNode。</param>
        public override void Parse(XNode node)
        {
            XElement element = node as XElement;
            if(element == null)
                throw new XmlSerializationException(string.Format("Can not parse the unknown content.\r\n{0}", XmlParseUtility.MakeAbstract(node.ToString())));

            // Attributes are read before any child, so overrides of ParseChildNode or ParseElement
            // already see this object's attribute-backed properties.
            this.ParseAttribute(element);

            XmlSerializableObject child;
            // Plain text inside an element, as in <a>x</a>, reaches ParseChildNode and throws,
            // since only elements, CDATA and comments are accepted.
            foreach(XNode n in element.Nodes())
            {
                // The built-in paths either return an object or throw, so a null is skipped only
                // when an override returns one.
                child = this.ParseChildNode(n);
                if (child != null)
                    this.AddChild(child);
            }
        }

        /// <summary>
        /// 解析属性。
        /// </summary>
        /// <param name="element">XElement。</param>
        public virtual void ParseAttribute(XElement element)
        {
            // GetProperties returns public properties only, so a tagged non-public property is
            // neither parsed nor serialized.
            PropertyInfo[] infos = GetType().GetProperties();
            foreach (PropertyInfo info in infos)
            {
                // The type filter also matches derived attributes such as
                // XmlInt32AttributeAttribute; only the first one on a property is used.
                XmlAttributeAttribute att = info.GetCustomAttributes(typeof(XmlAttributeAttribute), false).FirstOrDefault() as XmlAttributeAttribute;
                if (att != null)
                    XmlParseUtility.ParseAttribute(element, att, info, this);
            }
        }
        /// <summary>
        /// 解析一个子结点。
        /// </summary>
        /// <param name="node">子结点。</param>
        /// <returns>返回一个XmlSerializableObject类的对象。</returns>
        /// <remarks>该方法主要的作用是针对不同类型的XNode解析出其对应的XmlSerializableObject，然后在每个类中存储该内容。</remarks>
        public virtual XmlSerializableObject ParseChildNode(XNode node)
        {
            XmlSerializableObject child = null;
            if(node is XElement)
            {
                child = ParseElement(node as XElement);
                // When the factory has no object for this name under this parent type, the whole
                // parse stops with an exception whose message includes the node's XML.
                if (child == null)
                    throw new XmlSerializationException(string.Format("Can not parse the unknown content.\r\n{0}", XmlParseUtility.MakeAbstract(node.ToString())));
            }
            else if(node is XCData)
            {
                child = this.ParseCData(node as XCData);
            }
            else if(node is XComment)
            {
                child = this.ParseComment(node as XComment);
            }
            else
            {
                throw new XmlSerializationException(string.Format("Can not parse the unknown content.\r\n{0}", XmlParseUtility.MakeAbstract(node.ToString())));
            }
            return child;
        }
        /// <summary>
        /// 解析一个XElement对象。
        /// </summary>
        /// <param name="node">XElement对象。</param>
        /// <returns>返回一个XmlSerializableObject类的对象。</returns>
        /// <remarks>该方法用于解析子元素，解析出其对应的XmlSerializableObject类的对象。</remarks>
        public virtual XmlSerializableObject ParseElement(XElement node)
        {
            // The child name comes from XName.ToString, which puts any namespace in braces, e.g.
            // {urn:x}item, so a namespaced child is looked up under that form.
            XmlSerializableObject child = this.XmlParser.CreateElement(this.GetType(), node.Name.ToString());
            if (child != null)
            {
                // Parent is set before Parse, so it is available while the child parses its own
                // subtree; the caller's AddChild sets it again.
                child.Parent = this;
                child.Parse(node);
            }
            return child;
        }
        /// <summary>
        /// 解析一个CData。
        /// </summary>
        /// <param name="parent">父对象，该对象必须是<see cref="XmlElementObject"/>。</param>
        /// <param name="node">XCData对象。</param>
        /// <returns>返回一个<see cref="XmlSerializableObject"/>对象。</returns>
        public static XmlSerializableObject ParseCData(XmlElementObject parent, XCData node)
        {
            // The static form works for any parent; the virtual overload below passes this, and
            // overriding that overload changes what ParseChildNode yields for CDATA.
            XmlCDataObject child = new XmlCDataObject();
            if (child != null)
            {
                child.Parent = parent;
                child.Parse(node);
            }
            return child;
        }
        /// <summary>
        /// 解析一个CData。
        /// </summary>
        /// <param name="node">XCData对象。</param>
        /// <returns>返回一个<see cref="XmlSerializableObject"/>对象。</returns>
        public virtual XmlSerializableObject ParseCData(XCData node)
        {
            return ParseCData(this, node);
        }
        /// <summary>
        /// 解析一个备注。
        /// </summary>
        /// <param name="parent">父对象，该对象必须是<see cref="XmlElementObject"/>。</param>
        /// <param name="node">XComment对象。</param>
        /// <returns>返回一个<see cref="XmlSerializableObject"/>对象。</returns>
        public static XmlSerializableObject ParseComment(XmlElementObject parent, XComment node)
        {
            // Same pattern as ParseCData: Parent is set before Parse, with a virtual overload for
            // subclasses to replace.
            XmlCommentObject child = new XmlCommentObject();
            if (child != null)
            {
                child.Parent = parent;
                child.Parse(node);
            }
            return child;
        }
        /// <summary>
        /// 解析一个备注。
        /// </summary>
        /// <param name="node">XComment对象。</param>
        /// <returns>返回一个<see cref="XmlSerializableObject"/>对象。</returns>
        public virtual XmlSerializableObject ParseComment(XComment node)
        {
            return ParseComment(this, node);
        }

        /// <summary>
        /// 序列化该对象。
        /// </summary>
        /// <returns>返回一个XNode的衍生类。</returns>
        public override XNode Generate()
        {
            // Only the shell with attributes is built; a type without an XmlElementAttribute
            // yields a null name, which the XElement constructor rejects.
            XElement element = new XElement(this.XmlElementName);
            this.SerializeAttribute(element);
            return element;
        }

        /// <summary>
        /// 序列化该对象所有的结构。
        /// </summary>
        /// <returns>返回一个XNode的衍生类。</returns>
        public override XNode Serialize()
        {
            // SetAttributeValue replaces existing attributes, so running SerializeAttribute again
            // over Generate's element writes each attribute once, with its current value.
            XElement element = Generate() as XElement;
            this.SerializeAttribute(element);
            // Children follow in Nodes order, so comments and CDATA come back where they were
            // parsed.
            this.SerializeNodes(element);
            return element;
        }
        /// <summary>
        /// 序列化所有子结点。
        /// </summary>
        /// <param name="element">父结点。</param>
        protected virtual void SerializeNodes(XElement element)
        {
            // Each child serializes its whole subtree, so the recursion is as deep as the tree.
            foreach (XmlSerializableObject node in this.Nodes)
            {
                element.Add(node.Serialize());
            }
        }

        /// <summary>
        /// 序列化属性。
        /// </summary>
        /// <param name="element">XElement。</param>
        protected virtual void SerializeAttribute(XElement element)
        {

            PropertyInfo[] infos = GetType().GetProperties();
            foreach (PropertyInfo info in infos)
            {
                // Here inherit is true, while ParseAttribute passes false. For property
                // attributes, reflection ignores the inherit flag, so both behave the same. A null
                // property value leaves the attribute out.
                XmlAttributeAttribute att = info.GetCustomAttributes(typeof(XmlAttributeAttribute), true).FirstOrDefault() as XmlAttributeAttribute;
                if (att != null)
                {
                    // Values become text via ToString: true is written as True, which
                    // Convert.ToBoolean reads back, enums are written by name, and doubles use the
                    // current culture.
                    object value = info.GetValue(this, null);
                    element.SetAttributeValue(att.Name, value == null ? null : value.ToString());
                }
            }
        }
    }
}
