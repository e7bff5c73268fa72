/*
 * Wraps one XmlMenu record as an IMenu item. Id, symbol name, masks and style are read straight
 * from the record. label, help and validity return the record's fixed value or, when a condition
 * is present, resolve it through a ConditionalResolver built with the owning HartDragonXManager,
 * which SetOwner supplies. The property setters are empty, so assigning through them has no
 * effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
    [DataContract]
    public class Menu : IMenu, IItemBaseInformation
    {
        /// <summary>
        /// Not a DataMember, so a deserialized Menu has no owner until SetOwner is called.
        /// </summary>
        HartDragonXManager hdxManager;

        [DataMember]
        private XmlMenu xmlMenu;

        public Menu(XmlMenu xmlMenu)
        {
            this.xmlMenu = xmlMenu;
        }

        public void SetOwner(HartDragonXManager hdxManager)
        {
            this.hdxManager = hdxManager;
        }

        public HartDragonXManager GetOwner()
        {
            return this.hdxManager;
        }

        [DataMember]
        public UInt32 id
        {
            get { return this.xmlMenu.id; }
            set { }
        }

        [DataMember]
        public String sym_name
        {
            get { return this.xmlMenu.sym_name; }
            set { }
        }

        [DataMember]
        public String label
        {
            get
            {
                // Unlike help, label is read without a null check, so the record must carry one.
                if (this.xmlMenu.label.condition == null)
                {
                    return this.xmlMenu.label.value;
                }

                ConditionalResolver nConditionalResolver;

                nConditionalResolver = new ConditionalResolver(hdxManager, this.xmlMenu.label.condition, false);

                return nConditionalResolver.GetString("");
            }
            set { }
        }

        [DataMember]
        public String help
        {
            get
            {
                if (this.xmlMenu.help == null)
                {
                    return "";
                }

                if (this.xmlMenu.help.condition == null)
                {
                    return this.xmlMenu.help.value;
                }

                ConditionalResolver nConditionalResolver;

                nConditionalResolver = new ConditionalResolver(hdxManager, this.xmlMenu.help.condition, false);

                return nConditionalResolver.GetString("");
            }
            set { }
        }

        [DataMember]
        public UInt32 validity
        {
            get
            {
                if (this.xmlMenu.validity.condition == null)
                {
                    return this.xmlMenu.validity.value;
                }

                ConditionalResolver nConditionalResolver;

                nConditionalResolver = new ConditionalResolver(hdxManager, this.xmlMenu.validity.condition, false);

                // The resolver's integer is cast without checking, so a result of -1 becomes
                // 4294967295.
                return (UInt32)nConditionalResolver.GetInt(0);
            }
            set { }
        }

        [DataMember]
        public ItemType type
        {
            get { return ItemType.MENU; }
            set { }
        }

        [DataMember]
        public MASKS masks
        {
            get { return this.xmlMenu.masks; }
            set { }
        }

        [DataMember]
        public MenuStyle style
        {
            get { return this.xmlMenu.style; }
            set { }
        }

        [DataMember]
        public String style_string
        {
            get { return this.xmlMenu.style_string; }
            set { }
        }

        [DataMember]
        public MENU_ITEM[] items
        {
            get 
            {
                List<MENU_ITEM> nResult = new List<MENU_ITEM>();

                // Only items whose condition is exactly "true" are returned, in record order. Any
                // other text, including "True", drops the item.
                foreach( menu_item item in this.xmlMenu.items )
                {
                    if( item.condition == "true" )
                    {
                        nResult.Add( item.value );
                    }
                }

                return nResult.ToArray();
            }
            set { }
        }
    }
}
