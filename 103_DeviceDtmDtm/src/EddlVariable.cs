/*
 * Holds a data-contract copy of a variable item, with its value and data source, and serves that
 * value through IValueAccessable. The copying constructor reads the item as Old.Variable and
 * copies it member by member. It builds new VAR_ACTIONS, ENUM_VALUE, MASKS, VAR_MISC, TYPE_SIZE
 * and DataSource objects, so those parts stand apart from the source. Afterwards the four data
 * source and status accessors all work through the dataSource member, and renew returns the value
 * array.
 */
using System.Linq;
using System.Runtime.Serialization;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;
using Old = Welbetor.DragonX.Hart;

namespace DeviceDtm.Dtm
{
    /// <summary>
    /// Registers each listed type with the data-contract serializer, so members declared by base
    /// type or interface can be written and read back.
    /// </summary>
    [KnownType(typeof(VAR_MISC))]
    [KnownType(typeof(Classes))]
    [KnownType(typeof(ENUM_VALUE))]
    [KnownType(typeof(Old.Variable))]
    [KnownType(typeof(Welbetor.Dds.Hart.Variable))]
    [KnownType(typeof(VAR_ACTIONS))]
    [KnownType(typeof(MASKS))]
    [KnownType(typeof(Handling))]
    [KnownType(typeof(TYPE_SIZE))]
    [KnownType(typeof(ItemType))]
    [KnownType(typeof(DataSource))]
    [KnownType(typeof(DataStatus))]
    [KnownType(typeof(IItemBaseInformation))]
    [DataContract]
    public class EddlVariable : IVariable, IValueAccessable
    {
        public EddlVariable() { }
        /// <summary>
        /// baseItem must be an Old.Variable whose type_size is set, because type_size is read
        /// without a null check. The source's GetDataStatus and GetDataSource seed the new
        /// dataSource.
        /// </summary>
        public EddlVariable(ref IItemBaseInformation baseItem)
        {
            Old.Variable variable = baseItem as Old.Variable;

            // Support for IItemBaseInformation
            this.help = variable.help;
            this.id = variable.id;
            this.label = variable.label;
            this.sym_name = variable.sym_name;
            this.type = variable.type;
            this.validity = variable.validity;

            // Support for IVariable
            this.actions = new VAR_ACTIONS();
            // When the source's actions is null, the new VAR_ACTIONS keeps its default members
            // rather than being left null.
            VAR_ACTIONS act = variable.actions;
            if (act != null)
            {
                this.actions.post_edit_act = act.post_edit_act;
                this.actions.post_read_act = act.post_read_act;
                this.actions.post_write_act = act.post_write_act;
                this.actions.pre_edit_act = act.pre_edit_act;
                this.actions.pre_read_act = act.pre_read_act;
                this.actions.pre_write_act = act.pre_write_act;
                this.actions.refresh_act = act.refresh_act;
            }

            this.class_attr = variable.class_attr;
            this.display = variable.display;
            this.edit = variable.edit;

            // enums is never left null. A null source gives an empty array; otherwise each entry
            // is copied into a new ENUM_VALUE, so two source values give two new objects.
            ENUM_VALUE[] enumValues = variable.enums;

            if (enumValues != null)
            {
                this.enums = new ENUM_VALUE[enumValues.Count()];
                for (int i = 0; i < enumValues.Count(); i++)
                {
                    ENUM_VALUE tmp = new ENUM_VALUE();
                    tmp.desc = enumValues[i].desc;
                    tmp.help = enumValues[i].help;
                    tmp.value = enumValues[i].value;
                    this.enums[i] = tmp;

                }
            }
            else
            {
                this.enums = new ENUM_VALUE[0];
            }
            this.handling = variable.handling;
            this.index_item_array = variable.index_item_array;

            // masks is always a new object, and attr_avail is copied only when the source has
            // masks.
            this.masks = new MASKS();
            MASKS msk = variable.masks;
            if (msk != null)
            {
                this.masks.attr_avail = msk.attr_avail;
            }

            this.misc = new VAR_MISC();
            VAR_MISC mic = variable.misc;
            if (mic != null)
            {
                // ToArray makes new arrays, so later changes to the source's bounds do not reach
                // this copy. A null bound stays at its VAR_MISC default.
                if (null != mic.max_val)
                {
                    this.misc.max_val = mic.max_val.ToArray();
                }
                if (null != mic.min_val)
                {
                    this.misc.min_val = mic.min_val.ToArray();
                }
                this.misc.read_time_out = mic.read_time_out;
                this.misc.scale = mic.scale;
                this.misc.unit = mic.unit;
                this.misc.valid = mic.valid;
                this.misc.write_mode = mic.write_mode;
                this.misc.write_time_out = mic.write_time_out;
            }

            this.resp_codes = variable.resp_codes;

            this.type_size = new TYPE_SIZE();
            this.type_size.type = variable.type_size.type;
            this.type_size.size = variable.type_size.size;

            // Takes the status and the source kind separately through the source's accessors and
            // combines them into one new DataSource.
            this.dataSource = new DataSource();
            this.dataSource.dataStatus = variable.GetDataStatus();
            this.dataSource.dataSource = variable.GetDataSource().dataSource;

            this.value = variable.value;
        }

        #region IVariable メンバ

        [DataMember]
        public string help { get; set; }

        [DataMember]
        public uint id { get; set; }

        [DataMember]
        public string label { get; set; }

        [DataMember]
        public string sym_name { get; set; }

        [DataMember]
        public ItemType type { get; set; }

        [DataMember]
        public uint validity { get; set; }

        [DataMember]
        public VAR_ACTIONS actions { get; set; }

        [DataMember]
        public Classes class_attr { get; set; }

        [DataMember]
        public string display { get; set; }

        [DataMember]
        public string edit { get; set; }

        [DataMember]
        public ENUM_VALUE[] enums { get; set; }

        [DataMember]
        public Handling handling { get; set; }

        [DataMember]
        public uint index_item_array { get; set; }

        [DataMember]
        public MASKS masks { get; set; }

        [DataMember]
        public VAR_MISC misc { get; set; }

        [DataMember]
        public uint resp_codes { get; set; }

        [DataMember]
        public TYPE_SIZE type_size { get; set; }

        #endregion

        #region IValueAccessable メンバ
        public Welbetor.DragonX.Hart.DataSource GetDataSource()
        {
            return dataSource;
        }

        /// <summary>
        /// Reads through dataSource, so dataSource must already be set by the copying constructor
        /// or by SetDataSource. After the parameterless constructor it is null.
        /// </summary>
        public Welbetor.DragonX.Hart.DataStatus GetDataStatus()
        {
            return this.dataSource.dataStatus;
        }

        /// <summary>
        /// Stores the passed object itself, so later SetDataStatus calls change the caller's object
        /// too.
        /// </summary>
        public void SetDataSource(Welbetor.DragonX.Hart.DataSource dataSource)
        {
            this.dataSource = dataSource;
        }

        public void SetDataStatus(Welbetor.DragonX.Hart.DataStatus status)
        {
            this.dataSource.dataStatus = status;
        }

        [DataMember]
        public byte[] value { get; set; }

        [DataMember]
        public Old.DataSource dataSource { get; set; }

        /// <summary>
        /// Read-only view of value that returns the same array instance.
        /// </summary>
        public byte[] renew
        {
            get { return this.value; }
        }

        #endregion
    }
}
