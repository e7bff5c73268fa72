/*
 * Read-only view of an XmlImage as an IItemBaseInformation item of type IMAGE. Plain values come
 * straight from the wrapped XML object. When the XML carries a condition, label, help and validity
 * are resolved through a ConditionalResolver bound to the owning HartDragonXManager, so SetOwner
 * must be called before those are read. Every setter is empty: assigned values are dropped, and
 * reads still come from the XML object.
 */
using Welbetor.Dds.Hart;

using System.Runtime.Serialization;

namespace Welbetor.DragonX.Hart
{
    [DataContractAttribute]
    public class Image : IItemBaseInformation, IImage
    {
        /// <summary>
        /// Not marked as a data member, so DataContract serialization leaves it out, and a
        /// deserialised instance has no owner until SetOwner is called again.
        /// </summary>
        HartDragonXManager hdxManager;

        /// <summary>
        /// Every getter reads from this field; on deserialisation the empty property setters ignore
        /// their values, so this field alone carries the data back.
        /// </summary>
        [DataMemberAttribute]
        private XmlImage xmlImage;

        public Image(XmlImage xmlImage)
        {
            this.xmlImage = xmlImage;
        }

        public void SetOwner(HartDragonXManager hdxManager)
        {
            this.hdxManager = hdxManager;
        }

        public HartDragonXManager GetOwner()
        {
            return hdxManager;
        }

        [DataMemberAttribute]
        public uint id
        {
            get
            {
                return xmlImage.id;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public string sym_name
        {
            get
            {
                return xmlImage.sym_name;
            }
            set
            {

            }
        }

        [DataMemberAttribute]
        public string label
        {
            get
            {
                // Without a condition the static value is returned; with one, a new resolver is
                // built on each read and GetString is called with an empty string.
                if (xmlImage.label.condition == null)
                {
                    return xmlImage.label.value;
                }

                ConditionalResolver x = new ConditionalResolver(hdxManager, xmlImage.label.condition, false);
                return x.GetString("");
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public string help
        {
            get
            {
                // A missing help element reads as an empty string rather than null.
                if (xmlImage.help == null)
                {
                    return "";
                }

                if (xmlImage.help.condition == null)
                {
                    return xmlImage.help.value;
                }

                ConditionalResolver x = new ConditionalResolver(hdxManager, xmlImage.help.condition, false);
                return x.GetString("");
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint validity
        {
            get
            {
                if (xmlImage.validity.condition == null)
                {
                    return xmlImage.validity.value;
                }

                ConditionalResolver x = new ConditionalResolver(hdxManager, xmlImage.validity.condition, false);
                // The resolver's int is cast to uint, so in an unchecked context a negative result
                // wraps; for example -1 becomes 4294967295.
                return (uint)x.GetInt(0);
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public ItemType type
        {
            get
            {
                // Fixed to IMAGE whatever the XML contains.
                return ItemType.IMAGE;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public string path
        {
            get
            {
                return xmlImage.path;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public MASKS masks
        {
            get
            {
                return xmlImage.masks;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public DESC_REF link
        {
            get
            {
                return xmlImage.link;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public BINARY_IMAGE entry
        {
            get
            {
                return xmlImage.entry;
            }

            set
            {

            }
        }
    }
}
