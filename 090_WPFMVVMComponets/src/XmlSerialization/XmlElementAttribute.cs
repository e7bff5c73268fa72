/*
 * Attributes that describe the XML mapping of classes. XmlElementAttribute gives a class its
 * element name and Inherit flag, and XmlRootElementAttribute marks the root type that
 * XmlElementParser searches for. XmlSubElementAttribute, which may be repeated, lists the child
 * element types.
 */
using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public class XmlElementAttribute : Attribute
    {
        //----------------------------------------
        //
        // Properties
        //
        //----------------------------------------
        #region Properties


        public bool Inherit
        {
            get { return inherit; }
            set { inherit = value; }
        }
        /// <summary>
        /// XmlElementParser copies this into XmlElementType.Inherit. When it is true, XmlSubElement
        /// attributes declared on base classes count as well.
        /// </summary>
        private bool inherit = false;

        public string ElementName
        {
            get { return elementName; }
            protected set { elementName = value; }
        }
        private string elementName;


        #endregion Properties

        //----------------------------------------
        //
        // Constructors
        //
        //----------------------------------------
        #region Constructors

        public XmlElementAttribute( string elementName )
        {
            this.ElementName = elementName;
        }


        #endregion Constructors


    }

    //--------------------------------------------------------------- XmlRootElementAttribute
    public class XmlRootElementAttribute : XmlElementAttribute
    {
        /// <summary>
        /// Because it derives from XmlElementAttribute, it also satisfies lookups for that
        /// attribute, so the root type gets its element name from it.
        /// </summary>
        public XmlRootElementAttribute(string elementName)
            : base(elementName)
        {
        }
    }



    /// <summary>
    /// Attribute for Marking derived xml sub-element
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class XmlSubElementAttribute : Attribute
    {
        public Type SubElementType
        {
            get { return subElementType; }
            protected set { subElementType = value; }
        }
        private Type subElementType;

        public XmlSubElementAttribute(Type subElementType)
        {
            this.SubElementType = subElementType;
        }

    }
}
