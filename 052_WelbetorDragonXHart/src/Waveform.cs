/*
 * Read-only view of an XmlWaveform as an IItemBaseInformation item of type WAVEFORM. Most
 * properties, including the point data arrays, handling and action lists, pass straight through
 * from the wrapped XML object. When a condition is present, label, help and validity are resolved
 * with a ConditionalResolver bound to the owning HartDragonXManager. SetOwner must therefore run
 * before those three are read, and assignments to any property are ignored.
 */
using Welbetor.Dds.Hart;

using System.Runtime.Serialization;
using System.Text;

namespace Welbetor.DragonX.Hart
{
    [DataContractAttribute]
    public class Waveform : IItemBaseInformation
    {
        /// <summary>
        /// Carries no DataMember attribute, so serialization drops it and a deserialised Waveform
        /// needs SetOwner before conditional properties can be resolved.
        /// </summary>
        HartDragonXManager hdxManager;

        /// <summary>
        /// The single source every getter reads; after deserialisation this field alone restores
        /// the data, because the property setters discard their values.
        /// </summary>
        [DataMemberAttribute]
        private XmlWaveform xmlWaveform;

        public Waveform(XmlWaveform xmlWaveform)
        {
            this.xmlWaveform = xmlWaveform;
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
                return xmlWaveform.id;
            }

            // Empty setter: the DataMember property needs one for the serializer, but the value is
            // dropped and id keeps coming from xmlWaveform.
            set
            {

            }
        }

        [DataMemberAttribute]
        public string sym_name
        {
            get
            {
                return xmlWaveform.sym_name;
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
                // A plain label is returned directly; a conditional one builds a new resolver on
                // every read and calls GetString with an empty string.
                if (xmlWaveform.label.condition == null)
                {
                    return xmlWaveform.label.value;
                }

                ConditionalResolver x = new ConditionalResolver(hdxManager, xmlWaveform.label.condition, false);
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
                // No help element means an empty string, never null.
                if (xmlWaveform.help == null)
                {
                    return "";
                }

                if (xmlWaveform.help.condition == null)
                {
                    return xmlWaveform.help.value;
                }

                ConditionalResolver x = new ConditionalResolver(hdxManager, xmlWaveform.help.condition, false);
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
                if (xmlWaveform.validity.condition == null)
                {
                    return xmlWaveform.validity.value;
                }

                ConditionalResolver x = new ConditionalResolver(hdxManager, xmlWaveform.validity.condition, false);
                // Cast from the resolver's int, so in an unchecked context a negative result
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
                // Fixed to WAVEFORM whatever the XML contains.
                return ItemType.WAVEFORM;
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
                // From here on, every getter returns the wrapped object's value unchanged and
                // every setter does nothing.
                return xmlWaveform.masks;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public MEMBER[] members
        {
            get
            {
                return xmlWaveform.members;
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
                return xmlWaveform.emphasis;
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
                return xmlWaveform.line_type;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public Handling handling
        {
            get
            {
                // The handling value is handed back as stored; this class does not enforce it,
                // since its setters already ignore all writes.
                return xmlWaveform.handling;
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
                // Init, refresh and exit action id lists are passed through; nothing here runs
                // them.
                return xmlWaveform.init_actions;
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
                return xmlWaveform.refresh_actions;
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
                return xmlWaveform.exit_actions;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint waveform_type
        {
            get
            {
                // The waveform type is passed through as a plain number without interpretation.
                return xmlWaveform.waveform_type;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public double x_initial
        {
            get
            {
                // Returned as stored doubles; this class does no arithmetic with x_initial or
                // x_increment.
                return xmlWaveform.x_initial;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public double x_increment
        {
            get
            {
                return xmlWaveform.x_increment;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public uint number_of_points
        {
            get
            {
                // No relation between number_of_points and the lengths of x_values or y_values is
                // enforced here.
                return xmlWaveform.number_of_points;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public DATA_ITEM[] x_values
        {
            get
            {
                return xmlWaveform.x_values;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public DATA_ITEM[] y_values
        {
            get
            {
                return xmlWaveform.y_values;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public DATA_ITEM[] key_x_values
        {
            get
            {
                // The key point arrays are returned exactly as the XML object holds them, like the
                // main value arrays.
                return xmlWaveform.key_x_values;
            }

            set
            {

            }
        }

        [DataMemberAttribute]
        public DATA_ITEM[] key_y_values
        {
            get
            {
                return xmlWaveform.key_y_values;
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
                // Line colour and y axis are read on each access, so they follow any later change
                // to the wrapped XmlWaveform.
                return xmlWaveform.line_color;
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
                return xmlWaveform.y_axis;
            }

            set
            {

            }
        }
    }
}
