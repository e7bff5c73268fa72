/*
 * Exposes one HART variable from a parsed DDL definition, resolving its conditional attributes on
 * every read and holding its device value in an attached byte buffer. Getters return the plain XML
 * value when no condition is attached; otherwise they build a ConditionalResolver over the owner
 * and record its evaluation objects under an AttributeNo key for GetEvaluationObject. Reads of
 * value fall back to a default built from the default expression, and writes copy into the
 * fixed-length buffer. renew first sends a read command through the owner's callback. SetOwner
 * must run before most getters.
 */
namespace Welbetor.DragonX.Hart
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Welbetor.Dds.Hart;

    /// <summary>
    /// Represent VariableType.
    /// </summary>
    [DataContractAttribute]
    public class Variable : IVariable, IItemBaseInformation, IValueAccessable, ICommandLinkable, IUnitRelatable, IEvaluationKnowable
    {
        /// <summary>
        /// Parsed definition that every property reads from; it is set only by the constructor.
        /// </summary>
        [DataMemberAttribute]
        private XmlVariable xmlVariable;
        /// <summary>
        /// Null until SetOwner runs; getters that resolve conditions, translate text or communicate
        /// use it, so SetOwner must come first.
        /// </summary>
        [DataMemberAttribute]
        private HartDragonXManager hdxManager;

        /// <summary>
        /// Holds the evaluation objects from each attribute's last read. The entry is null when
        /// that read used no condition, and there is no key at all until the attribute has been
        /// read once.
        /// </summary>
        Dictionary<AttributeNo, IItemBaseInformation[]> EvaluationDictionary = new Dictionary<AttributeNo, IItemBaseInformation[]>();
        /// <summary>
        /// Keys for EvaluationDictionary: scale and unit are filled while misc is built, and
        /// default_value by GetDefaultValue.
        /// </summary>
        public enum AttributeNo : uint
        {
            label = 0,
            help = 1,
            validity = 2,
            class_attr = 3,
            display = 4,
            edit = 5,
            handling = 6,
            unit = 7,
            scale = 8,
            default_value = 9,
            enums = 10,
        }
        /// <summary>
        /// Stores only the definition; the owner arrives later through SetOwner.
        /// </summary>
        public Variable(XmlVariable xmlVariable)
        {
            this.xmlVariable = xmlVariable;
        }
        public void SetOwner(HartDragonXManager hdxManager)
        {
            this.hdxManager = hdxManager;
        }
        public HartDragonXManager GetOwner()
        {
            return this.hdxManager;
        }
        /// <summary>
        /// Builds the default value as little- or big-endian bytes per BitConverter on this
        /// machine. INTEGER and BOOLEAN_T give 4 bytes, FLOAT 4, DOUBLE 8; any other type, or
        /// a missing or Unknown default expression, gives an empty array.
        /// </summary>
        public byte[] GetDefaultValue()
        {
            byte[] buf = new byte[0];
            // The resolver is built and its objects recorded before the check below, so the
            // default_value entry belongs to this call whichever branch returns.
            ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlVariable.DefaultValue, false);
            this.EvaluationDictionary[AttributeNo.default_value] = resolver.EvaluationObjectList.ToArray();
            if (this.xmlVariable.DefaultValue == null || this.xmlVariable.DefaultValue.Type == ExpressionType.Unknown)
            {
                return buf;
            }

            // The width comes from the declared type: an INTEGER whose default resolves to 5 gives
            // BitConverter.GetBytes(5), four bytes, while a DOUBLE gives eight.
            switch ((Welbetor.Dds.Hart.ValueType)type_size.type)
            {
                // BOOLEAN_T shares the integer path, so a boolean default is stored as a four-byte
                // int.
                case Dds.Hart.ValueType.BOOLEAN_T:
                case Dds.Hart.ValueType.INTEGER:
                int vi = resolver.GetInt(0);
                buf = BitConverter.GetBytes(vi);
                break;
                case Dds.Hart.ValueType.FLOAT:
                // The default is resolved as a double and narrowed to float before becoming four
                // bytes, so precision beyond single precision is lost.
                float vf = (float)resolver.GetDouble(0);
                buf = BitConverter.GetBytes(vf);
                break;
                case Dds.Hart.ValueType.DOUBLE:
                double vd = resolver.GetDouble(0);
                buf = BitConverter.GetBytes(vd);
                break;
            }
            return buf;
        }


        [DataMemberAttribute]
        public uint id
        {
            get
            {
                return this.xmlVariable.id;
            }
            // The empty setter lets the property serve as a data contract member; assigned values
            // are dropped, and the getter always reads the definition.
            set { }
        }

        [DataMemberAttribute]
        public string sym_name
        {
            get
            {
                return this.xmlVariable.sym_name;
            }
            set { }
        }

        /// <summary>
        /// Label attribute
        /// </summary>
        [DataMemberAttribute]
        public string label
        {
            get
            {
                // The entry is cleared first, so a read without a condition leaves null rather
                // than objects from an earlier conditional read.
                this.EvaluationDictionary[AttributeNo.label] = null;

                if (this.xmlVariable.label.condition == null)
                {
                    return this.xmlVariable.label.value;
                }
                // Every conditional attribute follows this pattern: resolve with the owner, record
                // the evaluation objects under the attribute's key, then pass the plain value to
                // the typed getter.
                ConditionalResolver resolver = new ConditionalResolver(hdxManager, this.xmlVariable.label.condition, false);
                this.EvaluationDictionary[AttributeNo.label] = resolver.EvaluationObjectList.ToArray();
                return resolver.GetString(this.xmlVariable.label.value);
            }
            set { }
        }

        /// <summary>
        /// Help attribute
        /// </summary>
        [DataMemberAttribute]
        public string help
        {
            get
            {
                this.EvaluationDictionary[AttributeNo.help] = null;
                if (this.xmlVariable.help.condition == null)
                {
                    return this.xmlVariable.help.value;
                }
                ConditionalResolver resolver = new ConditionalResolver(hdxManager, this.xmlVariable.help.condition, false);
                this.EvaluationDictionary[AttributeNo.help] = resolver.EvaluationObjectList.ToArray();
                return resolver.GetString(this.xmlVariable.help.value);
            }
            set { }
        }

        /// <summary>
        /// Validity attribute
        /// </summary>
        [DataMemberAttribute]
        public uint validity
        {
            get
            {
                this.EvaluationDictionary[AttributeNo.validity] = null;

                if (this.xmlVariable.validity.condition == null)
                {
                    return this.xmlVariable.validity.value;
                }

                ConditionalResolver resolver = new ConditionalResolver(hdxManager, this.xmlVariable.validity.condition, false);
                this.EvaluationDictionary[AttributeNo.validity] = resolver.EvaluationObjectList.ToArray();
                // The plain uint is passed as int and the result is cast back, so values above
                // int.MaxValue become negative in between.
                return (uint)resolver.GetInt((int)this.xmlVariable.validity.value);
            }
            set { }
        }

        /// <summary>
        /// Type attribute
        /// </summary>
        [DataMemberAttribute]
        public ItemType type
        {
            get
            {
                // Fixed value: every instance reports VARIABLE, whatever the definition says.
                return ItemType.VARIABLE;
            }
            set { }
        }

        [DataMemberAttribute]
        public VAR_ACTIONS actions
        {
            get
            {
                return this.xmlVariable.actions;
            }
            set { }
        }

        /// <summary>
        /// Class attribute
        /// </summary>
        [DataMemberAttribute]
        public Welbetor.Dds.Hart.Classes class_attr
        {
            get
            {
                this.EvaluationDictionary[AttributeNo.class_attr] = null;

                if (this.xmlVariable.class_attr.condition == null)
                {
                    return this.xmlVariable.class_attr.value;
                }
                ConditionalResolver resolver = new ConditionalResolver(hdxManager, this.xmlVariable.class_attr.condition, false);
                this.EvaluationDictionary[AttributeNo.class_attr] = resolver.EvaluationObjectList.ToArray();
                return (Welbetor.Dds.Hart.Classes)resolver.GetInt((int)this.xmlVariable.class_attr.value);
            }
            set { }
        }

        /// <summary>
        /// Display attribute
        /// </summary>
        [DataMemberAttribute]
        public string display
        {
            get
            {
                this.EvaluationDictionary[AttributeNo.display] = null;

                if (this.xmlVariable.display.condition == null)
                {
                    return this.xmlVariable.display.value;
                }
                ConditionalResolver resolver = new ConditionalResolver(hdxManager, this.xmlVariable.display.condition, false);
                this.EvaluationDictionary[AttributeNo.display] = resolver.EvaluationObjectList.ToArray();
                return resolver.GetString(this.xmlVariable.display.value);
            }
            set { }
        }

        /// <summary>
        /// Edit attribute
        /// </summary>
        [DataMemberAttribute]
        public string edit
        {
            get
            {
                this.EvaluationDictionary[AttributeNo.edit] = null;

                if (this.xmlVariable.edit.condition == null)
                {
                    return this.xmlVariable.edit.value;
                }
                ConditionalResolver resolver = new ConditionalResolver(hdxManager, this.xmlVariable.edit.condition, false);
                this.EvaluationDictionary[AttributeNo.edit] = resolver.EvaluationObjectList.ToArray();
                return resolver.GetString(this.xmlVariable.edit.value);
            }
            set { }
        }

        /// <summary>
        /// Enums attribute
        /// </summary>
        [DataMemberAttribute]
        public ENUM_VALUE[] enums
        {
            get
            {
                // Starts empty, so a definition with no enum values yields an empty array, not
                // null.
                List<ENUM_VALUE> enumList = new List<ENUM_VALUE>();
                this.EvaluationDictionary[AttributeNo.enums] = null; 

                if (this.xmlVariable.enums.value != null)
                {
                    // A single condition is used when it carries an actual Condition; otherwise
                    // the condition list is tried.
                    if (this.xmlVariable.enums.condition != null && this.xmlVariable.enums.condition.Condition != null)
                    {
                        ConditionalResolver resolver = new ConditionalResolver(hdxManager, this.xmlVariable.enums.condition, false);
                        EvaluationDictionary[AttributeNo.enums] = resolver.EvaluationObjectList.ToArray();
                        enumList = resolver.GetEnums(this.xmlVariable.enums.value).ToList();
                    }
                    else if (this.xmlVariable.enums.conditionList != null && this.xmlVariable.enums.conditionList.Count() != 0)
                    {
                        ENUM_VALUE[] vals = this.xmlVariable.enums.value;
                        // The conditions run in sequence, and each takes the previous output as
                        // its input: with two entries, the second resolver receives the array the
                        // first returned. The dictionary entry ends up holding only the last
                        // resolver's objects.
                        for (int i = 0; i < this.xmlVariable.enums.conditionList.Count(); i++)
                        {
                            ConditionalResolver resolver = new ConditionalResolver(hdxManager, this.xmlVariable.enums.conditionList[i], false);
                            EvaluationDictionary[AttributeNo.enums] = resolver.EvaluationObjectList.ToArray();
                            enumList = resolver.GetEnums(vals).ToList();
                            vals = enumList.ToArray();
                        }
                    }
                    else
                    {
                        // With no condition, the list holds the definition's own ENUM_VALUE
                        // objects.
                        enumList = this.xmlVariable.enums.value.ToList();
                    }
                }

                // Translation writes into the objects the list holds. ENUM_VALUE is a reference
                // type, since its fields are assigned inside foreach, so in the unconditional case
                // the writes go into the definition's own objects.
                foreach (ENUM_VALUE item in enumList)
                {
                    item.desc = hdxManager.Translate(item.desc);
                    item.help = hdxManager.Translate(item.help);
                }
                return enumList.ToArray();
            }
            set { }
        }

        /// <summary>
        /// Handling attribute
        /// </summary>
        [DataMemberAttribute]
        public Handling handling
        {
            get
            {
                this.EvaluationDictionary[AttributeNo.handling] = null;

                if (this.xmlVariable.handling.condition == null)
                {
                    return this.xmlVariable.handling.value;
                }
                ConditionalResolver resolver = new ConditionalResolver(hdxManager, this.xmlVariable.handling.condition, false);
                this.EvaluationDictionary[AttributeNo.handling] = resolver.EvaluationObjectList.ToArray();
                return (Handling)resolver.GetInt((int)this.xmlVariable.handling.value);
            }
            set { }
        }

        [DataMemberAttribute]
        public uint index_item_array
        {
            get
            {
                return this.xmlVariable.index_item_array;
            }
            set { }
        }

        [DataMemberAttribute]
        public MASKS masks
        {
            get
            {
                return this.xmlVariable.masks;
            }
            set { }
        }

        /// <summary>
        /// Misc attribute
        /// </summary>
        [DataMemberAttribute]
        public VAR_MISC misc
        {
            get
            {
                // A new VAR_MISC is built on every read, so scale and unit are resolved again, and
                // assignments to the returned object's fields do not reach the definition.
                return NewMisc(this.xmlVariable.misc);
            }
            set { }
        }

        [DataMemberAttribute]
        public uint resp_codes
        {
            get
            {
                return this.xmlVariable.resp_codes;
            }
            set { }
        }

        [DataMemberAttribute]
        public TYPE_SIZE type_size
        {
            get
            {
                return this.xmlVariable.type_size;
            }
            set { }
        }

        /// <summary>
        /// Copies the fixed fields and resolves scale and unit with the same condition pattern as
        /// the top-level attributes.
        /// </summary>
        private VAR_MISC NewMisc(var_misc vm)
        {
            VAR_MISC temp = new VAR_MISC();
            temp.max_val = vm.max_val;
            temp.min_val = vm.min_val;
            temp.read_time_out = vm.read_time_out;

            // The entry is cleared before the branch, so a scale without a condition leaves null.
            this.EvaluationDictionary[AttributeNo.scale] = null;
            if (vm.scale.condition == null)
            {   
                temp.scale = vm.scale.value;
            }
            else
            {
                ConditionalResolver resolver = new ConditionalResolver(hdxManager, vm.scale.condition, false);
                this.EvaluationDictionary[AttributeNo.scale] = resolver.EvaluationObjectList.ToArray();
                temp.scale = resolver.GetDouble(vm.scale.value);
            }

            string uni;
            // A unit from a related unit item takes precedence. In that case the definition's own
            // unit and its condition are not consulted, and the unit entry of EvaluationDictionary
            // is left as it was.
            if (GetUnit(out uni))
            {
                temp.unit = uni;
            }
            else
            {
                this.EvaluationDictionary[AttributeNo.unit] = null;
                if (vm.unit.condition == null)
                {
                    temp.unit = hdxManager.Translate(vm.unit.value);
                }
                else
                {
                    ConditionalResolver resolver = new ConditionalResolver(hdxManager, vm.unit.condition, false);
                    this.EvaluationDictionary[AttributeNo.unit] = resolver.EvaluationObjectList.ToArray(); 
                    // The unit text is translated before resolution, so the resolver receives the
                    // translated text.
                    temp.unit = resolver.GetString(hdxManager.Translate(vm.unit.value));
                }
            }

            temp.valid = vm.valid;
            temp.write_mode = vm.write_mode;
            temp.write_time_out = vm.write_time_out;

            return temp;
        }

        [DataMemberAttribute]
        public byte[] value
        {
            get{ 
                // With no data source nothing is held, so the default is rebuilt on every read.
                if (dataSource == null)
                {
                    return GetDefaultValue();
                }

                // On the first read of an empty source, assigning value goes through the setter
                // below, which copies the default into the buffer and marks it Set. The next
                // statement then overrides that status with Default, so the order of the two
                // matters.
                if (dataSource.dataStatus == DataStatus.None)
                {
                    // If data source is blank (value no exists), the default value is transmitted. 
                    value = GetDefaultValue();
                    dataSource.dataStatus = DataStatus.Default;
                }

                // Returns the held array itself, so a caller that modifies it changes the held
                // value.
                return dataSource.dataSource; 
            }
            set
            {
                // Here value is the assigned array, not this property. The data source fixes the
                // buffer length: with a 4-byte buffer, an 8-byte double keeps only its first four
                // bytes, and a 2-byte input is followed by two zero bytes. A data source must be
                // attached first.
                byte[] buf = value;
                if (buf.Length >= dataSource.dataSource.Length)
                {
                    Buffer.BlockCopy(buf, 0, dataSource.dataSource, 0, dataSource.dataSource.Length);
                }
                else
                {
                    Buffer.BlockCopy(buf, 0, dataSource.dataSource, 0, buf.Length);
                    int pad = dataSource.dataSource.Length - buf.Length;
                    // Zeroes the tail so that bytes from an earlier, longer value do not survive.
                    Buffer.BlockCopy(new byte[pad], 0, dataSource.dataSource, buf.Length, pad);
                }
                // Any write, including the default fill in the getter, marks the value Set until
                // something changes it.
                dataSource.dataStatus = DataStatus.Set;
            }
        }

        public byte[] renew
        {
            get 
            {
                // A Set value is returned without talking to the device; None, Default and
                // ValueNarrow all go on to a read.
                if (dataSource != null && dataSource.dataStatus == DataStatus.Set)
                {
                    return value;
                }

                // Without a communication callback, the held or default bytes are returned
                // unchanged. The owner is dereferenced here, so it must already be set.
                if (hdxManager.callBackCommunication != null)
                {
                    // The owner chooses the read command for this variable; a null packet means no
                    // read is attempted.
                    CommunicationData packet = hdxManager.GetPacket(this, Dds.Hart.CommandType.Read);
                    if (packet == null)
                    {
                        return value;
                    }

                    byte[] resPacket;
                    // The callback receives the command number and request bytes and fills
                    // resPacket. On success, the response replaces the request data and goes back
                    // to the owner through SetPacket; on false, the held bytes are returned as
                    // they were.
                    if (hdxManager.callBackCommunication((ushort)packet.CommandNo, packet.PacketData, out resPacket))
                    {
                        packet.PacketData = resPacket;
                        hdxManager.SetPacket(packet);
                    }
                }
                // Reading through the value getter means an empty source still receives its
                // default here.
                return value; 
            }
        }

        /// <summary>
        /// Shared by value, renew, GetDataStatus and SetDataStatus; null until SetDataSource runs.
        /// </summary>
        DataSource dataSource = null;
        public void SetDataSource(DataSource dataSource)
        {
            // Only the first non-null data source is kept; once one is held, later calls are
            // ignored.
            if (this.dataSource == null)
            {
                this.dataSource = dataSource;
            }
        }

        public DataSource GetDataSource()
        {
            return dataSource;
        }

        public DataStatus GetDataStatus() 
        {
            // Reads the status from the attached source, so SetDataSource must have run.
            return dataSource.dataStatus;
        }

        public void SetDataStatus(DataStatus status)
        {
            dataSource.dataStatus = status;
        }

        [DataMemberAttribute]
        public Welbetor.Dds.Hart.COMMAND[] commands 
        { 
            get
            {
                return this.xmlVariable.use_command;
            } 
            set { }
        }

        public bool GetUnit(out string unit)
        {
            unit = null;
            // The owner maps this variable's id to the item that supplies its unit; a result that
            // is not a variable counts as no relation.
            var relatedItem = hdxManager.GetUnitParent(this.id) as IVariable;

            if (relatedItem == null)
            {
                return false;
            }

            IValueAccessable access = relatedItem as IValueAccessable;

            if (access == null)
            {
                return false;
            }

            // renew may send a device read for the related item before its bytes are converted
            // into the index used to pick an enum entry.
            uint index = BytesConverter.FromByteArray(access.renew);

            // Picks the entry whose value equals that index: if the related bytes convert to 32,
            // the entry with value 32 supplies the unit. Its desc was already translated by the
            // related item's enums getter.
            var unitQuery = relatedItem.enums.Where(one => one.value == index).Select(one => one.desc);

            // When a relation exists but no entry matches, the unit is empty and true is still
            // returned, so the caller does not fall back to its own unit.
            if (unitQuery.Count() == 0)
            {
                unit = string.Empty;
                return true;
            }

            // If several entries share the value, the first match wins.
            unit = unitQuery.ToArray()[0];
            return true;
        }

        public IItemBaseInformation[] GetEvaluationObject(Variable.AttributeNo MemberNo)
        {
            // Returns the entry from the attribute's most recent read. The matching property, such
            // as label, must be read first, or the dictionary indexer throws KeyNotFoundException.
            return this.EvaluationDictionary[MemberNo];
        }
    }
}
