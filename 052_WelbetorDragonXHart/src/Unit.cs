/*
 * Wraps one XmlUnit record as an IUnit item, in the same way Menu wraps menus. Id, name, var and
 * var_units come straight from the record, while label, help and validity are resolved through the
 * owner when the record gives a condition. var and var_units hold the same parent and child ids
 * that HartDragonXManager.GetUnitParent searches in the raw records. The property setters are
 * empty, so assigning through them has no effect.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
    [DataContract]
    public class Unit : IUnit, IItemBaseInformation
    {
        /// <summary>
        /// Not a DataMember, so after deserialization conditional values need SetOwner before they
        /// are read.
        /// </summary>
        HartDragonXManager hdxManager;

        [DataMember]
        private XmlUnit xmlUnit;

        public Unit(XmlUnit xmlUnit)
        {
            this.xmlUnit = xmlUnit;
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
            get { return this.xmlUnit.id; }
            set { }
        }

        [DataMember]
        public String sym_name
        {
            get { return this.xmlUnit.sym_name; }
            set { }
        }

        [DataMember]
        public String label
        {
            get
            {
                // label is read without a null check, so every unit record must carry one.
                if (this.xmlUnit.label.condition == null)
                {
                    return this.xmlUnit.label.value;
                }

                ConditionalResolver nConditionalResolver;

                nConditionalResolver = new ConditionalResolver(hdxManager, this.xmlUnit.label.condition, false);

                return nConditionalResolver.GetString("");
            }
            set { }
        }

        [DataMember]
        public String help
        {
            get
            {
                // help is null-checked here, like Menu.help, so a unit without help returns an empty string.
                if (this.xmlUnit.help == null)
                {
                    return "";
                }

                if (this.xmlUnit.help.condition == null)
                {
                    return this.xmlUnit.help.value;
                }

                ConditionalResolver nConditionalResolver;

                nConditionalResolver = new ConditionalResolver(hdxManager, this.xmlUnit.help.condition, false);

                return nConditionalResolver.GetString("");
            }
            set { }
        }

        [DataMember]
        public UInt32 validity
        {
            get
            {
                if (this.xmlUnit.validity.condition == null)
                {
                    return this.xmlUnit.validity.value;
                }
                
                ConditionalResolver nConditionalResolver;

                nConditionalResolver = new ConditionalResolver(hdxManager, this.xmlUnit.validity.condition, false);

                // The integer is cast without checking, so a negative result wraps, e.g. -2
                // becomes 4294967294.
                return (UInt32)nConditionalResolver.GetInt(0);
            }
            set { }
        }

        [DataMember]
        public ItemType type
        {
            get { return ItemType.UNIT; }
            set { }
        }

        [DataMember]
        public UInt32 var
        {
            get { return this.xmlUnit.var; }
            set { }
        }

        [DataMember]
        public UInt32[] var_units
        {
            // Returns the record's own array, so changing its elements changes the record.
            get { return xmlUnit.var_units; }
            set { }
        }
    }
}
