/*
 * Base for each node of an object tree that mirrors an XML document: a subclass parses one XNode
 * into itself and serializes itself back to one. Children live in two lazily created collections,
 * Nodes for every child and Elements for those a subclass chooses to index. AddChild and
 * RemoveChild keep each child's Parent in step with Nodes, and the element types a node may hold
 * are asked of its XmlParser.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Linq;
using WPF.MVVM.Componets.XmlSerialization;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// 可序列化到XML的对象。
    /// </summary>
    public abstract class XmlSerializableObject : ObservableObject
    {
        /// <summary>
        /// XML解析器。
        /// </summary>
        /// <remarks>返回一个满足<see cref="IXmlElementParser"/>接口的解析器。</remarks>
        [Browsable(false)]
        public abstract IXmlElementParser XmlParser { get; }

        /// <summary>
        /// XML内容。
        /// </summary>
        [Browsable(false)]
        public abstract string XmlContent { get; }

        /// <summary>
        /// 解析一个XNode对象。
        /// </summary>
        /// <param name="node">XNode。</param>
        public abstract void Parse(XNode node);

        /// <summary>
        /// 序列化该对象。
        /// </summary>
        /// <returns>返回一个XNode的衍生类。</returns>
        public abstract XNode Serialize();

        /// <summary>
        /// 父结点。
        /// </summary>
        [Browsable(false)]
        public XmlSerializableObject Parent { get; set; }

        /// <summary>
        /// 错误信息。
        /// </summary>
        [Browsable(false)]
        public virtual string Error { get; set; }

        /// <summary>
        /// 子结点集合的属性。
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<XmlSerializableObject> Elements
        {
            get
            {
                // Created on first read, so a leaf never allocates one; the collection raises
                // change notifications for bound views.
                if (elements == null) elements = new ObservableCollection<XmlSerializableObject>();
                return elements;
            }
        }
        private ObservableCollection<XmlSerializableObject> elements = null;
        /// <summary>
        /// 子结点集合的属性。
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<XmlSerializableObject> Nodes
        {
            get
            {
                if (nodes == null) nodes = new ObservableCollection<XmlSerializableObject>();
                return nodes;
            }
        }
        private ObservableCollection<XmlSerializableObject> nodes = null;

        /// <summary>
        /// 构建一个序列化的对象。
        /// </summary>
        /// <returns>返回序列化后XNode子类的对象。</returns>
        public virtual XNode Generate()
        {
            // By default this is the whole subtree; XmlElementObject overrides it to build only
            // the element and its attributes, which its Serialize then fills with children.
            return Serialize();
        }

        /// <summary>
        /// 获取构成当前对象的系列类型。
        /// </summary>
        /// <returns>返回该类对象可能包含的元素类型数组。</returns>
        public virtual Type[] GetElementTypes()
        {
            return XmlParser.GetElementTypes(this.GetType());
        }

        /// <summary>
        /// 添加一个子结点。
        /// </summary>
        /// <param name="node">子结点。</param>
        public virtual void AddChild(XmlSerializableObject node)
        {
            // Parent is set before the add, so CollectionChanged handlers on Nodes already see it;
            // Elements is left to subclasses.
            node.Parent = this;
            Nodes.Add(node);
        }

        /// <summary>
        /// 移除一个子结点。
        /// </summary>
        /// <param name="node">子结点。</param>
        public virtual void RemoveChild(XmlSerializableObject node)
        {
            // Parent is cleared even for a node not in Nodes, where Remove just returns false.
            node.Parent = null;
            Nodes.Remove(node);
        }
    }
}
