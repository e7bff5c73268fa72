/*
 * Read-only view of an XmlSource as an IItemBaseInformation and ISource item of type SOURCE.
 * Identity, mask, member, display and action values pass straight through from the wrapped XML
 * object. When the XML attaches a condition, label, help and validity are evaluated through a
 * ConditionalResolver bound to the owning HartDragonXManager. SetOwner therefore has to be called
 * before conditional properties are read, and none of the setters store anything.
 */
using Welbetor.Dds.Hart;

using System.Runtime.Serialization;

namespace Welbetor.DragonX.Hart
{
    [DataContractAttribute]
    public class Source : IItemBaseInformation, ISource
    {
        /// <summary>
        /// Excluded from DataContract serialization because it has no DataMember attribute; a
        /// deserialised Source needs SetOwner before conditional properties work.
        /// </summary>
        HartDragonXManager hdxManager;

        /// <summary>
        /// 「値アクセス可能な定数」として扱う
        /// 「全ての動的プロパティは定数値を返す」
        /// </summary>
        [DataMemberAttribute]
        private XmlSource xmlSource;

        public Source(XmlSource xmlSource)
        {
            this.xmlSource = xmlSource;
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
                return xmlSource.id;
            }

            // Empty setter: the DataMember property needs one for the serializer, but the value is
            // dropped and id keeps coming from xmlSource.
            set
            {

            }
        }

        [DataMemberAttribute]
        public string sym_name
        {
            get
            {
                return xmlSource.sym_name;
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
                // A null condition means a fixed label; otherwise a fresh resolver evaluates it on
                // every read, with GetString given an empty string.
                if (xmlSource.label.condition == null)
                {
                    return xmlSource.label.value;
                }

                ConditionalResolver x = new ConditionalResolver(hdxManager, xmlSource.label.condition, false);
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
                // No help element yields an empty string instead of null.
                if (xmlSource.help == null)
                {
                    return "";
                }

                if (xmlSource.help.condition == null)
                {
                    // An unconditional help text is returned as stored.
                    return xmlSource.help.value;
                }

                ConditionalResolver x = new ConditionalResolver(hdxManager, xmlSource.help.condition, false);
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
                if (xmlSource.validity.condition == null)
                {
                    return xmlSource.validity.value;
                }

                ConditionalResolver x = new ConditionalResolver(hdxManager, xmlSource.validity.condition, false);
                // The int from the resolver is cast to uint, so in an unchecked context a negative
                // result such as -1 becomes 4294967295.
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
                // Constant SOURCE; the XML has no say in the item type.
                return ItemType.SOURCE;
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
                // Returned as stored in xmlSource, like every remaining property below; none of
                // them converts or checks its value.
                return xmlSource.masks;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public OP_MEMBER[] members
        {
            get
            {
                // The OP_MEMBER entries are handed back exactly as the XML object holds them.
                return xmlSource.members;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint emphasis
        {
            get
            {
                return xmlSource.emphasis;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint y_axis
        {
            get
            {
                return xmlSource.y_axis;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint line_type
        {
            get
            {
                // Display settings such as line type and colour are read on each access, so they
                // follow any later change to the wrapped XmlSource.
                return xmlSource.line_type;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint line_color
        {
            get
            {
                return xmlSource.line_color;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint valid
        {
            get
            {
                return xmlSource.valid;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint[] init_actions
        {
            get
            {
                // The init, refresh and exit action id lists are passed through unchanged; nothing
                // in this class runs them.
                return xmlSource.init_actions;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint[] refresh_actions
        {
            get
            {
                return xmlSource.refresh_actions;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint[] exit_actions
        {
            get
            {
                return xmlSource.exit_actions;
            }

            set
            {

            }
        }
    }
}
