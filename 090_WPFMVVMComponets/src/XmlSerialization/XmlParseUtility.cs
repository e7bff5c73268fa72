/*
 * Extension methods for reading XML into objects. Attributes and element content are looked up,
 * converted, and either returned or replaced by a default. A missing value throws only when
 * isRequired is true, but a value that fails conversion always throws. Each failure is thrown as a
 * plain Exception whose message names the attribute and quotes a short abstract of the element
 * built by MakeAbstract. The last ParseAttribute overload combines these steps with reflection to
 * fill a property from an XmlAttributeAttribute.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace WPF.MVVM.Componets.XmlSerialization
{
    public static  class XmlParseUtility
    {
        #region Parse Attribute

        public static T ParseEnumAttribute<T>(this XElement element, string attributeName, T defValue, bool isRequired)
        {
            T value = defValue;

            XAttribute attr = element.Attribute(attributeName);
            if (attr != null)
            {
                try
                {
                    // Parsing ignores case, and Enum.Parse also accepts numeric text, so "2" gives
                    // whatever value 2 maps to. A parse failure, an ArgumentException, becomes the
                    // wrong-definition error.
                    value = (T)Enum.Parse(typeof(T), attr.Value, true);
                }
                catch (System.ArgumentException)
                {
                    throw new Exception(string.Format("The property '{1}' has wrong defination.\r\n{0}", MakeAbstract(element), attributeName));
                }
            }
            else
            {
                if (isRequired)
                {
                    throw new Exception(string.Format("The property '{1}' is required, but has not found.\r\n{0}", MakeAbstract(element), attributeName));
                }
            }

            return value;
        }

        public static Object ParseEnumAttribute(this XElement element, string attributeName, Type enumType, Object defValue, bool isRequired)
        {
            Object value = defValue;

            XAttribute attr = element.Attribute(attributeName);
            if (attr != null)
            {
                try
                {
                    // Same rules as the generic overload, but the enum type is passed at run time
                    // and the result is boxed.
                    value = Enum.Parse(enumType, attr.Value, true);
                }
                catch (System.ArgumentException)
                {
                    throw new Exception(string.Format("The property '{1}' has wrong defination.\r\n{0}", MakeAbstract(element), attributeName));
                }
            }
            else
            {
                if (isRequired)
                {
                    throw new Exception(string.Format("The property '{1}' is required, but has not found.\r\n{0}", MakeAbstract(element), attributeName));
                }
            }

            return value;
        }

        //把element中的attributeName转化为字符串并返回
            public static string ParseAttribute(this XElement element, string attributeName, string defValue, bool isRequired)
        {
            string value = defValue;

            XAttribute attr = element.Attribute(attributeName);
            if (attr != null)
            {
                // An attribute present with an empty value is returned as the empty string, not
                // replaced by defValue.
                value = attr.Value.ToString();
            }
            else
            {
                if (isRequired)
                {
                    throw new Exception(string.Format("The property '{1}' is required, but has not found.\r\n{0}", MakeAbstract(element), attributeName));
                }
            }

            return value;
        }

        public static Object ParseAttribute(this XElement element, string attributeName, Func<Object, Object> convertor, Object defValue, bool isRequired)
        {
            Object value = defValue;

            XAttribute attr = element.Attribute(attributeName);
            if (attr != null)
            {
                try
                {
                    // The convertor receives the raw attribute text, and any exception it throws
                    // is replaced by the wrong-definition error.
                    value = convertor(attr.Value);
                }
                catch (Exception)
                {
                    throw new Exception(string.Format("The property '{1}' has wrong defination.\r\n{0}", MakeAbstract(element), attributeName));
                }
            }
            else
            {
                if (isRequired)
                {
                    throw new Exception(string.Format("The property '{1}' is required, but has not found.\r\n{0}", MakeAbstract(element), attributeName));
                }
            }

            return value;
        }

        public static Object ParseElementContent(this XElement element, Func<Object, Object> convertor, Object defValue, bool isRequired)
        {
            Object value = defValue;

            // element.Value joins the text of all descendants. Unlike attributes, empty content
            // counts as missing, so defValue is returned or the required error is thrown.
            if (!string.IsNullOrEmpty(element.Value))
            {
                try
                {
                    value = convertor(element.Value);
                }
                catch (Exception)
                {
                    throw new Exception(string.Format("The element content has wrong defination.\r\n{0}", MakeAbstract(element)));
                }
            }
            else
            {
                if (isRequired)
                {
                    throw new Exception(string.Format("The element content is required, but has not found.\r\n{0}", MakeAbstract(element)));
                }
            }

            return value;
        }

        /// <summary>
        /// The convertor runs once on the raw text; a missing attribute yields defValue
        /// unconverted.
        /// </summary>
        public static T ParseAttribute<T>(this XElement element, string attributeName, T defValue, Func<object, T> convertor, bool isRequired)
        {
            Object obj = ParseAttribute(element, attributeName, p => convertor(p), defValue, isRequired);

            return (T)obj;
        }
        #endregion Parse Attribute

        #region Parse Element

        public static XElement GetRequiredElement(this XContainer container, string elementName)
        {
            // Finds the first direct child with that name and no namespace.
            XElement element = container.Element(elementName);
            if (element == null)
            {
                throw new Exception(string.Format("The element '{1}' is required, but has not found.\r\n{0}", MakeAbstract(container), elementName));
            }
            return element;
        }

        public static string MakeAbstract(XNode node)
        {
            // XNode.ToString returns indented XML, so a multi-line element is shortened to its
            // first two lines and its last line.
            return MakeAbstract(node.ToString());
        }

        public static string MakeAbstract(string content)
        {
            string[] lines = content.Split('\n');
            // Content of up to four lines is returned whole.
            if (lines.Count() <= 4)
            {
                return content;
            }

            var sb = new StringBuilder();
            // For example, six lines a to f give a and b appended one after the other, then "...
            // ..." and a line break, then f; lines c to e are dropped.
            sb.Append(lines[0]);
            sb.Append(lines[1]);
            sb.AppendLine("... ...");
            sb.Append(lines.Last());

            return sb.ToString();
        }
        #endregion Parse Element

        #region Parse Component
        public static void ParseAttribute(this XElement element, XmlAttributeAttribute attr, System.Reflection.PropertyInfo propertyInfo, Object owner)
        {
            // A null attr leaves the property untouched.
            XmlAttributeAttribute xmlAttr = attr as XmlAttributeAttribute;
            if (xmlAttr != null)
            {
                // The name, converter, default and required flag all come from the attribute. A
                // missing optional attribute writes DefaultValue into the property.
                Object value = element.ParseAttribute(xmlAttr.Name, xmlAttr.Converter, xmlAttr.DefaultValue, xmlAttr.IsRequired);
                propertyInfo.SetValue(owner, value, null);
            }
        }
        #endregion
    }
}
