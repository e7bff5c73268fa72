/*
 * Builds a tree of serializable element types from attributes and creates objects from it.
 * Initialize clears the registry, takes the first exported type carrying XmlRootElementAttribute
 * and walks it. ParserTypeTree reads the type's XmlElementAttribute and registers the node in
 * NodeTypes, keyed by CLR type. ParseSubElementType then follows each XmlSubElementAttribute,
 * reusing a registered node or recursing into a new one. Because a node is registered before its
 * children are parsed, a type that lists itself or an ancestor reuses the existing node instead of
 * recursing again. CreateRootElement and CreateElement look nodes up by type and child element
 * name and build instances through public parameterless constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// The type of Dds Element
    /// </summary>
    public class XmlElementType
    {
        //----------------------------------------
        //
        // Properties
        //
        //----------------------------------------
        #region Properties

        public XmlElementType Parent
        {
            get { return parent; }
            private set { parent = value; }
        }
        /// <summary>
        /// Set only by the constructors. A node reached from several parents is one shared object
        /// that keeps the parent it was first created under.
        /// </summary>
        private XmlElementType parent;

        public Type ElementType
        {
            get { return elementType; }
            set { elementType = value; }
        }
        private Type elementType;

        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }
        private string elementName;

        public bool Inherit
        {
            get { return inherit; }
            set { inherit = value; }
        }
        /// <summary>
        /// ParserTypeTree copies this from XmlElementAttribute.Inherit before GetXmlSubElements is
        /// called. It decides whether XmlSubElement attributes on base classes are included.
        /// </summary>
        private bool inherit;

        public IList<XmlElementType> ElementTypes
        {
            get { return elementTypes; }
            private set { elementTypes = value; }
        }
        private IList<XmlElementType> elementTypes;

        #endregion Properties

        //----------------------------------------
        //
        // Constructors
        //
        //----------------------------------------
        #region Constructors

        public XmlElementType( XmlElementType parent, Type type )
        {
            this.Parent = parent;
            this.ElementType = type;

            this.ElementTypes = new List<XmlElementType>();
        }
        public XmlElementType(XmlElementType parent, Type type, IList<XmlElementType> subElementTypes)
        {
            this.Parent = parent;
            this.ElementType = type;

            // Keeps the caller's list object rather than a copy, so children the parser adds later
            // appear in that list too.
            this.ElementTypes = subElementTypes;
        }


        #endregion Constructors
        //----------------------------------------
        //
        // Public Methods
        //
        //----------------------------------------
        #region Public Methods

        public XmlElementAttribute GetXmlElement()
        {
            // With inherit false, only an attribute declared on the type itself counts, but
            // subclasses of XmlElementAttribute such as XmlRootElementAttribute match.
            Object[] attrs = this.ElementType.GetCustomAttributes(typeof(XmlElementAttribute), false);
            if (attrs.Count() > 0)
                return attrs[0] as XmlElementAttribute;
            else
                return null;
        }

        public object[] GetXmlSubElements()
        {
            return this.ElementType.GetCustomAttributes(typeof(XmlSubElementAttribute), this.Inherit);
        }

        public XmlElementType GetSubElementType(Type type)
        {
            // Returns the first child with exactly that CLR type, or null.
            return this.ElementTypes.FirstOrDefault(node => node.ElementType == type);
        }

        public XmlElementType GetSubElementType(string elementName)
        {
            // Matches by element name, and the first hit wins. Children whose type has no
            // XmlElementAttribute have a null name.
            return this.ElementTypes.FirstOrDefault(node => node.ElementName == elementName);
        }

        public static string GetElementName(Type type)
        {
            // Unlike GetXmlElement, Attribute.GetCustomAttributes also returns attributes
            // inherited from base classes.
            var attr = Attribute.GetCustomAttributes(type).FirstOrDefault(a => a is XmlElementAttribute) as XmlElementAttribute;
            if (attr != null)
                return attr.ElementName;
            else
                return null;
        }

        #endregion Public Methods

    }

    public class XmlElementParser : IXmlElementParser
    {
        //----------------------------------------
        //
        // Constructors
        //
        //----------------------------------------
        #region Constructors

        public XmlElementParser()
        {
            this.NodeTypes = new Dictionary<Type, XmlElementType>();
        }

        #endregion Constructors


        //----------------------------------------
        //
        // Properties
        //
        //----------------------------------------
        #region Properties

        /// <summary>
        /// Root Node
        /// </summary>
        public XmlElementType RootType
        {
            get { return rootType; }
            private set { rootType = value; }
        }
        private XmlElementType rootType;

        /// <summary>
        /// Node Types Defination
        /// </summary>
        public Dictionary<Type, XmlElementType> NodeTypes
        {
            get { return nodeTypes; }
            private set { nodeTypes = value; }
        }
        private Dictionary<Type, XmlElementType> nodeTypes;


        #endregion Properties
        //----------------------------------------
        //
        // Public Methods
        //
        //----------------------------------------
        #region Public Methods

        //初始化API
        public virtual void Initialize(Assembly ddsAssembly)
        {
            // Clearing first keeps types from an earlier assembly out of the registry. RootType is
            // replaced, and it becomes null when no root type is found.
            NodeTypes.Clear();
            ParseRootType(ddsAssembly);
        }

        protected void ParseRootType( Assembly ddsAssembly )
        {
            // Only attributes declared on the type itself count, and the first match in
            // GetExportedTypes order becomes the root.
            Type rootType = ddsAssembly.GetExportedTypes().FirstOrDefault(t => 
                t.GetCustomAttributes(typeof(XmlRootElementAttribute), false).Count() > 0);
            this.RootType = ParseType( rootType );
        }
        //获得该节点类型的子节点类型有多少
        public XmlElementType ParseType(Type type)
        {
            try
            {
                XmlElementType xmlType = null;
                // A null type, as when the assembly has no root, yields null instead of a node.
                if (type != null)
                {
                    xmlType = new XmlElementType(null, type);
                    this.ParserTypeTree(xmlType);
                }

                return xmlType;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region IDdsElementParser Members

        //返回类型的子类型
        public virtual Type[] GetElementTypes(Type parentType)
        {
            List<Type> elementTypeList = new List<Type>();

            // A parent that was never registered yields an empty array.
            if (this.NodeTypes.ContainsKey(parentType))
            {
                XmlElementType elementType = this.NodeTypes[parentType];
                foreach (XmlElementType subElementType in elementType.ElementTypes)
                {
                    elementTypeList.Add(subElementType.ElementType);
                }
            }

            return elementTypeList.ToArray();
        }

        //把type注册到全局表之中
        public virtual void RegisteType(XmlElementType type)
        {
            // The first node registered for a CLR type wins; later ones are ignored.
            if(this.GetElementType(type.ElementType) == null)
                this.NodeTypes.Add(type.ElementType, type);
        }

        public bool HasElementType(XmlElementType type)
        {
            return this.NodeTypes.ContainsKey(type.ElementType);
        }
        //返回全局类型表里的type
        public XmlElementType GetElementType(Type type)
        {
            if (this.NodeTypes.ContainsKey(type))
                return this.NodeTypes[type];
            else
                return null;
        }
        //根据给定类型创建Object
        public static XmlSerializableObject CreateObject(Type type)
        {
            // Only a public constructor without parameters is found. The result is null when there
            // is none, or when the instance is not an XmlSerializableObject.
            ConstructorInfo ci = type.GetConstructor(new Type[0]);
            if (ci != null)
                return ci.Invoke(null) as XmlSerializableObject;
            else
                return null;
        }
        #endregion

        //把该层和在该层之下的都插入到全局表里去
        //1、insert一次
        //2、解析SubElementType的一个XmlElement
        //3、递归该函数，若subElementType为空，则直接跳出
        public virtual void  ParserTypeTree(XmlElementType type)
        {
            XmlElementAttribute element = type.GetXmlElement();
            // A type without XmlElementAttribute is not named, registered or searched for
            // children, though a parent may still list it.
            if (element != null)
            {
                type.ElementName = element.ElementName;
                Console.WriteLine(type.ElementName);
                // Inherit must be set here, before ParseSubElementType reads it through
                // GetXmlSubElements.
                type.Inherit = element.Inherit;
                //判断该XmlElementType是否已经注册过了
                this.RegisteType(type);
                //把对应的SubElementType写入到XmlElementType的ElementTypes里。
                this.ParseSubElementType(type);
            }
        }

        //注意:XmlSubElement只标记一级
        //解析子节点并且加入到ElementTypes里
        private void ParseSubElementType(XmlElementType type)
        {
            Object[] attrs = type.GetXmlSubElements();

            foreach (Object attr in attrs)
            {
                XmlSubElementAttribute subEleAttr = attr as XmlSubElementAttribute;
                if (subEleAttr != null)
                {
                    // A type already in NodeTypes is shared rather than parsed again, so its
                    // children are only those found the first time.
                    XmlElementType xmlSubEleType = this.GetElementType(subEleAttr.SubElementType);
                    if (xmlSubEleType == null)
                    {
                        // The new node records the current type as its parent before its own
                        // subtree is parsed.
                        xmlSubEleType = new XmlElementType(type, subEleAttr.SubElementType);
                        this.ParserTypeTree(xmlSubEleType);
                    }

                    // The child is added even when its type has no XmlElementAttribute, so
                    // GetElementTypes still reports it.
                    type.ElementTypes.Add(xmlSubEleType);
                }
            }
        }

        #region IXmlElementParser Members

        //返回某个元素的父类型的类型名字子类型
        public virtual XmlSerializableObject CreateElement(Type parentType, string name)
        {
            // For example, with parent type P registered and a child whose element name is "Item",
            // CreateElement(P, "Item") returns a new instance of that child type. An unknown
            // parent or name returns null.
            XmlElementType elementType = this.GetElementType(parentType);
            if (elementType != null)
            {
                XmlElementType subElementType = elementType.GetSubElementType(name);
                if (subElementType != null)
                {
                    return CreateObject(subElementType.ElementType);
                }
            }

            return null;
        }

        //返回一个可以进行序列化的对象
        public virtual XmlSerializableObject CreateRootElement()
        {
            // Null until Initialize has found a root type.
            if (this.RootType != null)
            {
                return CreateObject(this.RootType.ElementType);
            }
            else
            {
                return null;
            }
        }

        #endregion
        #endregion Public Methods
    }
}
