/*
 * Keeps a second, offline (dataset) copy of a variable next to the device copy handled by the base
 * view model. Create copies the offline format, handling, limits, unit and type from EditBaseItem,
 * so EditBaseItem, and QualOffline if used, must be set before Create, which throws when
 * EditBaseItem is not an IVariable. Device text and the user's offline entry are saved to and
 * restored from PersistentData entries keyed by SymName. CopyLoadVariables2OfflineVariables copies
 * the device view into the offline view and revalidates it, and SetParameterState compares an
 * entry with CurrentEditValue to mark it Default or Added. The protected helpers convert between
 * bytes and text with the offline size and scale, and the virtual hooks here return null, false or
 * nothing for variable types to override.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using System.Windows;
using System.Windows.Controls;

using System.Text;
using Fdt.Dtm.Infrastructure;
using System.Windows.Resources;
using Welbetor.Dtm.EddlViewControl.Properties;



namespace Welbetor.Dtm.EddlViewControl
{
    //This class assume ddo,easyblock, genericblock;
    public class EddlOfflineVariableViewModelBase : EddlVariableViewModelBase
    {
        protected const int OFFLINE_DRAGONX_REF_FUNCTION_ID = 3002;

        /// <summary>
        /// Text of the offline value; its property raises a change notification on every set.
        /// </summary>
        protected string displayValueOffline = "";
        /// <summary>
        /// Display value is text data for indicating to user.
        /// </summary>
        public string DisplayValueOffline
        {
            get
            {
                return displayValueOffline;
            }
            set
            {
                displayValueOffline = value;
                OnPropertyChanged("DisplayValueOffline");
            }
        }

        /// <summary>
        /// Offline Variable data.
        /// </summary>
        protected byte[] _itemValueOffline;
        /// <summary>
        /// Unlike the other offline properties, this one raises no change notification.
        /// </summary>
        public byte[] ItemValueOffline
        {
            get
            {
                return _itemValueOffline;
            }
            set
            {
                _itemValueOffline = value;
            }
        }

        /// <summary>
        /// used in verify and offline for indicating data from online device
        /// </summary>
        protected string orgValueOffline = "";
        /// <summary>
        /// used in verify and offline for indicating enum index from online device
        /// </summary>
        protected uint orgValueEnumOffline = (0xffffffff);
        /// <summary>
        /// 0xffffffff is the starting value of both offline enum indexes, and the constructor sets
        /// it again.
        /// </summary>
        protected uint displayValueEnumOffline = (0xffffffff);
        public uint DisplayValueEnumOffline
        {
            get
            {
                return displayValueEnumOffline;
            }
            set
            {
                displayValueEnumOffline = value;
                OnPropertyChanged("DisplayValueEnumOffline");
            }
        }
        protected string unitOffline;
        public string UnitOffline
        {
            get
            {
                return unitOffline;
            }
            protected set
            {
                unitOffline = value;
                OnPropertyChanged("UnitOffline");
            }
        }

        protected bool copyButtonEnabled = true;
        public bool CopyButtonEnabled
        {
            get
            {
                return copyButtonEnabled;
            }
            set
            {
                copyButtonEnabled = value;
                OnPropertyChanged("CopyButtonEnabled");
            }
        }

        public QualifierType QualOffline { get; set; }
        /// <summary>
        /// Indicates the flag whether target Device status is read only or not.
        /// True when read only.
        /// </summary>
        public bool IsReadOnlyOffline
        {
            // The flag shares the inherited _isReadOnly field and raises "IsReadOnly", so the
            // device and offline read-only states are the same storage.
            get
            {
                return _isReadOnly;
            }
            protected set
            {
                _isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
        }

        /// <summary>
        /// Indicates blittable structure for VARIABLE type description
        /// </summary>
        public VAR_ACTIONS ActionsOffline { get; protected set; }
        /// <summary>
        /// Indicates class attribute informations for this item.
        /// </summary>
        public Classes Class_attrOffline { get; protected set; }
        /// <summary>
        /// Display format of VARIABLE
        /// </summary>
        public string DisplayOffline { get; protected set; }
        /// <summary>
        /// Edit format of VARIABLE
        /// </summary>
        public string EditOffline { get; protected set; }



        /// <summary>
        /// Indicates handling types of this item.
        /// </summary>
        public Handling HandlingOffline { get; protected set; }

        /// <summary>
        /// target reference object to refer when this variable is an reference object.
        /// plese see DD_API_SPEC.
        /// </summary>
        public uint Index_item_arrayOffline { get; protected set; }

        /// <summary>
        /// Mask data for this variable object to represent attribute usage.
        /// </summary>
        public MASKS MasksOffline { get; protected set; }
        /// <summary>
        /// Misc data to represents valid/write mode etc for this variable.
        /// </summary>
        public VAR_MISC MiscOffline { get; protected set; }
        /// <summary>
        /// target response of read operation.
        /// </summary>
        public uint Resp_codesOffline { get; protected set; }
        /// <summary>
        /// type size of this variable(BOOLEAN/INTEGER/UNSIGNED/FLOAT/DOUBLE/STRING)
        /// </summary>
        public TYPE_SIZE Type_sizeOffline { get; protected set; }

        /// <summary>
        /// This must be an IVariable by the time Create runs, and its validity drives EditValidity.
        /// </summary>
        public Welbetor.Dds.Hart.IItemBaseInformation EditBaseItem { get; set; }

        protected Validations _editValidity;
        public Validations EditValidity
        {
            get
            {
                return _editValidity;
            }
            set
            {
                _editValidity = value;
                OnPropertyChanged("EditValidity");
            }
        }

        /// <summary>
        /// Both device and offline values start empty with enum 0xffffffff. The offline setters
        /// raise change notifications as they do so.
        /// </summary>
        protected EddlOfflineVariableViewModelBase()
        {
            orgValue = "";
            DisplayValue = "";
            orgValueEnum = 0xffffffff;
            DisplayValueEnum = 0xffffffff;
            
            orgValueOffline = "";
            DisplayValueOffline = "";
            orgValueEnumOffline = 0xffffffff;
            DisplayValueEnumOffline = 0xffffffff;
        }

        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlOfflineVariableViewModelBase()
            {
                BaseItem = _item
            };
        }

        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1 ,IItemBaseInformation _item2)
        {
            return new EddlOfflineVariableViewModelBase()
            {
                BaseItem = _item2
            };
        }

        public override void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            // base.Create runs first, so the Label, colours and read-only flag set below take the
            // last word.
            base.Create(ref _mainFrame, ref _view);

            var buffer = EditBaseItem as IVariable;


            // A null EditBaseItem and one that is not an IVariable both end here.
            if (null == buffer)
            {
                throw new ArgumentNullException("IVariable");
            }

            // A fresh VAR_ACTIONS is filled only when the source has actions; otherwise it keeps
            // its defaults.
            ActionsOffline = new VAR_ACTIONS();

            if (null != buffer.actions)
            {
                ActionsOffline.post_edit_act = buffer.actions.post_edit_act;
                ActionsOffline.post_read_act = buffer.actions.post_read_act;
                ActionsOffline.post_write_act = buffer.actions.post_write_act;
                ActionsOffline.pre_edit_act = buffer.actions.pre_edit_act;
                ActionsOffline.pre_read_act = buffer.actions.pre_read_act;
                ActionsOffline.pre_write_act = buffer.actions.pre_write_act;
                ActionsOffline.refresh_act = buffer.actions.refresh_act;
            }
            Class_attrOffline = buffer.class_attr;
            DisplayOffline = buffer.display;
            EditOffline = buffer.edit;


            HandlingOffline = buffer.handling;
            // A writable offline item becomes editable, with a white background. The
            // READ_ONLY_ITEM qualifier below can still turn it back to read-only.
            if ((HandlingOffline & Handling.WRITE) !=0)
            {
                IsReadOnlyOffline = false;
                DisplayValueColor = System.Windows.Media.Brushes.White;
                DisplayValueFontColor = new SolidColorBrush(Color.FromArgb(0xFF, 0x2D, 0x46, 0x50));
                DisplayValueBorderColor = new SolidColorBrush(Color.FromArgb(0xFF, 0x6F, 0x86, 0x98));
            }



            Index_item_arrayOffline = buffer.index_item_array;

            MasksOffline = new MASKS();
            if (null != buffer.masks)
            {
                MasksOffline.attr_avail = buffer.masks.attr_avail;
            }
            MiscOffline = new VAR_MISC();
            if (null != buffer.misc)
            {
                if(null != buffer.misc.max_val)
                {
                    // The limit arrays are copied into new arrays, so later changes to the source
                    // arrays do not reach MiscOffline.
                    MiscOffline.max_val = new double[buffer.misc.max_val.Length];
                    System.Array.Copy(buffer.misc.max_val, MiscOffline.max_val, buffer.misc.max_val.Length);
                }
                if (null != buffer.misc.min_val)
                {
                    MiscOffline.min_val = new double[buffer.misc.min_val.Length];
                    System.Array.Copy(buffer.misc.min_val, MiscOffline.min_val, buffer.misc.min_val.Length);
                }

                MiscOffline.read_time_out = buffer.misc.read_time_out;
                MiscOffline.scale = buffer.misc.scale;
                MiscOffline.unit = buffer.misc.unit;
                MiscOffline.valid = buffer.misc.valid;
                MiscOffline.write_mode = buffer.misc.write_mode;
                MiscOffline.write_time_out = buffer.misc.write_time_out;

                // UnitOffline is only set when the source has a misc block.
                UnitOffline = MiscOffline.unit;
            }
            Type_sizeOffline = new TYPE_SIZE();

            Type_sizeOffline.size = buffer.type_size.size;
            Type_sizeOffline.type = buffer.type_size.type;

            // QualOffline is only read here, so qualifiers assigned after Create have no effect on
            // these settings.
            if (HasFlag(QualOffline, QualifierType.NO_LABEL_ITEM))
            {
                // This clears the shared Label, which the device view uses as well.
                Label = "";
            }
            if (HasFlag(QualOffline, QualifierType.NO_UNIT_ITEM))
            {
                UnitOffline = "";
            }
            // This runs after the Handling check, so the read-only qualifier wins even for an item
            // whose Handling allows writing.
            if (HasFlag(QualOffline, QualifierType.READ_ONLY_ITEM))
            {
                IsReadOnlyOffline = true;
                DisplayValueColor = new SolidColorBrush(Color.FromArgb(0xFF, 0xDF, 0xE4, 0xE8));
                DisplayValueFontColor = new SolidColorBrush(Color.FromArgb(0xFF, 0x2D, 0x46, 0x50));
            }

            // Validity zero means Invalid and anything else Valid, the same rule UpdateBaseItem
            // applies.
            EditValidity = (EditBaseItem.validity == (uint)0)? Validations.Invalid : Validations.Valid;

        }

        public override void ResetValues()
        {
            // Both orgValue and DisplayValue show "Loading..." while an upload runs, and the copy
            // button stays off until something turns it back on.
            orgValue = "Loading...";
            DisplayValue = "Loading...";
            RunningUpload = Visibility.Visible;
            CopyButtonEnabled = false;

        }

        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            // Without an entry for SymName, nothing changes.
            if (!persistentData.ContainsKey(SymName))
            {
                return;
            }

            orgValueOffline = "";
            // The offline originals are cleared, so CompareData treats any non-empty restored
            // entry as Modified. Example: a restored "" equals "" and ends as None.
            orgValueEnumOffline = 0;
            DisplayValue = persistentData[SymName].DeviceValue;
            Unit = persistentData[SymName].Unit;
            DisplayValueOffline = persistentData[SymName].UserInputValue;
            // The restored user entry is validated at once, so its status and error message match
            // what was saved.
            CheckValidation(DisplayValueOffline);
        }

        public override void SavePersistentData(Dictionary<string, PersistentData> persistentData)
        {
            if (persistentData == null)
            {
                return;
            }
            // The entry holds the device text, unit and offline entry under SymName, with fixed
            // "0" and "" values in the other fields. It replaces any earlier entry for the same
            // SymName.
            PersistentData d = new PersistentData(
                "0",
                "", 
                SymName, 
                "0", 
                Label,
                DisplayValue, 
                Unit,
                DisplayValueOffline);
            persistentData[SymName] = d;
        }

        public virtual void CopyLoadVariables2OfflineVariables()
        {
            DisplayValueOffline = DisplayValue;            
            DisplayValueEnumOffline = DisplayValueEnum;
            // Both the text and the enum index are validated after the copy, through the
            // CheckValidation overloads for string and uint.
            CheckValidation(DisplayValueOffline);
            CheckValidation(DisplayValueEnumOffline);
        }
        /// <summary>
        /// These DragonX hooks do nothing here; variable types override them.
        /// </summary>
        public virtual void UploadDragonXData()
        {
            return;
        }
        public virtual void UploadRefDragonXData()
        {
            return;
        }
        /// <summary>
        /// Set from the dataset; SetParameterState compares new entries against this value.
        /// </summary>
        protected string currentEditValue = "";

        /// <summary>
        /// The edit value the dataset holds now, as last read from it.
        /// </summary>
        public string CurrentEditValue
        {
            get { return currentEditValue; }
            set
            {
                currentEditValue = value;
                OnPropertyChanged("CurrentEditValue");
            }
        }

        /// <summary>
        /// The offline value the user entered last (recorded by SetParameterState).
        /// </summary>
        public string LastEditValue { get; protected set; }

        protected Fdt.Dtm.Ui.ParametersSummaryState _parameterState = Fdt.Dtm.Ui.ParametersSummaryState.Default;

        /// <summary>
        /// Where this parameter stands in the offline dataset (entered, preset, checked...).
        /// </summary>
        public Fdt.Dtm.Ui.ParametersSummaryState ParameterState
        {
            get { return _parameterState; }
            set
            {
                _parameterState = value;
                OnPropertyChanged("ParameterState");
            }
        }

        /// <summary>
        /// Records the value the user entered. An empty entry, or one equal to the dataset's
        /// current edit value, leaves nothing to apply (Default); any other entry is Added.
        /// </summary>
        public void SetParameterState(string editValue)
        {
            // LastEditValue is recorded first, even when the state ends as Default. Example: with
            // CurrentEditValue "5", "5" or "" gives Default and "6" gives Added.
            LastEditValue = editValue;
            if (string.IsNullOrEmpty(editValue) || editValue == CurrentEditValue)
            {
                ParameterState = Fdt.Dtm.Ui.ParametersSummaryState.Default;
            }
            else
            {
                ParameterState = Fdt.Dtm.Ui.ParametersSummaryState.Added;
            }
        }

        /// <summary>
        /// The copy button (device value to offline value) is usable when the offline value is
        /// writable and a device value has been read.
        /// </summary>
        protected bool IsCopyButtonEnabled()
        {
            // Example: a writable offline item whose DisplayValue is still "" keeps the button
            // off.
            return (HandlingOffline & Handling.Write) != 0 && !string.IsNullOrEmpty(DisplayValue);
        }

        /// <summary>
        /// Takes the items read again after a dataset update: the device item and the offline
        /// (edit) item, whose validity decides EditValidity (zero is Invalid).
        /// </summary>
        public void UpdateBaseItem(IItemBaseInformation baseItem, IItemBaseInformation editBaseItem)
        {
            // A null argument keeps the current item, so either item can be replaced on its own.
            if (baseItem != null)
            {
                BaseItem = baseItem;
            }
            if (editBaseItem != null)
            {
                EditBaseItem = editBaseItem;
                EditValidity = (editBaseItem.validity == (uint)0) ? Validations.Invalid : Validations.Valid;
            }
        }

        public virtual void PresetDragonXData()
        {
            return;
        }

        /// <summary>
        /// Upload after a dataset update; the plain Upload unless a variable type reads the
        /// dataset values its own way.
        /// </summary>
        public virtual bool UploadForDatasetUpdate(bool all_parameter = true)
        {
            // By default this is the plain Upload, with the flag passed through unchanged.
            return Upload(all_parameter);
        }

        /// <summary>
        /// The edited (offline) value as bytes; null where a variable type has no conversion.
        /// </summary>
        public virtual byte[] GetEditValueBuffer()
        {
            return null;
        }

        /// <summary>
        /// The displayed value as bytes; null where a variable type has no conversion.
        /// </summary>
        public virtual byte[] GetDisplayValueBuffer()
        {
            return null;
        }

        /// <summary>
        /// Whether the edited value can be applied to the dataset; only variable types that can
        /// convert their value say yes.
        /// </summary>
        public virtual bool CanApplyToDataset()
        {
            return false;
        }
        
        protected string ConvertBytesToIntOffline(ref byte[] bytes)
        {
            // copyLen rounds the byte size up to a multiple of four: sizes 1 to 4 give 4, and 5
            // gives 8. Only the first four bytes are read afterwards.
            uint copyLen = (((Type_sizeOffline.size - 1) / 4) + 1) * 4;
            byte[] intByte = new byte[Type_sizeOffline.size];
            Array.Copy(bytes, 0, intByte, 0, (int)Type_sizeOffline.size);
            Array.Resize<byte>(ref intByte, (int)copyLen);


            // Sign-extends a value shorter than four bytes, so a negative value stays negative.
            for (int i = (int)Type_sizeOffline.size; i < (int)copyLen; i++)
            {
                intByte[i] = (byte)(((intByte[Type_sizeOffline.size - 1] & 0x80) != 0) ? 0xFF : 0x00);
            }
            // Example on a little-endian machine: size 2 with bytes FE FF is extended to FE FF FF
            // FF, which is -2. With scale 0.5 that is -1, and "%d" prints "-1".
            double buf = (BitConverter.ToInt32(intByte, 0)) * MiscOffline.scale;

            // Convert.ToInt32 rounds to the nearest integer, ties to even. Example: 3 times scale
            // 0.5 is 1.5, which becomes 2.
            int base_ = Convert.ToInt32(buf);

            if (DisplayOffline == null || DisplayOffline.Equals(""))
            {
                // The default "d" is stored back into DisplayOffline for later conversions.
                DisplayOffline = "d";
            }

            StringBuilder buffer = new StringBuilder();
            Msvcrt.swprintf(buffer, '%' + DisplayOffline, base_);
            return buffer.ToString();
        }

        protected string ConvertBytesToUintOffline(ref byte[] bytes)
        {
            uint copyLen = (((Type_sizeOffline.size - 1) / 4) + 1) * 4;
            byte[] intByte = new byte[Type_sizeOffline.size];
            Array.Copy(bytes, 0, intByte, 0, (int)Type_sizeOffline.size);
            // Array.Resize pads with zero bytes and there is no sign extension. Example: size 2
            // with bytes FE FF reads as 65534 on a little-endian machine.
            Array.Resize<byte>(ref intByte, (int)copyLen);


            double buf = (BitConverter.ToUInt32(intByte, 0)) * MiscOffline.scale;

            // Convert.ToUInt32 rounds like the signed case and throws OverflowException for a
            // negative scaled value.
            uint base_ = Convert.ToUInt32(buf);

            if (DisplayOffline == null || DisplayOffline.Equals(""))
            {
                DisplayOffline = "u";
            }

            StringBuilder buffer = new StringBuilder();
            Msvcrt.swprintf(buffer, '%' + DisplayOffline, base_);
            return buffer.ToString();
        }
        
        protected byte[] ConvertFloatToBytesOffline(string str, int byteSize)
        {
            double buffer = Convert.ToDouble(str) / MiscOffline.scale;
            float buffer_f = Convert.ToSingle(buffer);
            byte[] base_bytes = BitConverter.GetBytes(buffer_f);
            byte[] res = new byte[byteSize];
            // byteSize picks how many leading bytes are kept. A size above the four bytes of a
            // float makes Array.Copy throw.
            Array.Copy(base_bytes, res, byteSize);
            return res;
        }

        protected byte[] ConvertDoubleToBytesOffline(string str, int byteSize)
        {
            double buffer = Convert.ToDouble(str) / MiscOffline.scale;
            byte[] base_bytes = BitConverter.GetBytes(buffer);
            byte[] res = new byte[byteSize];
            // Same as the float case, with up to eight bytes of a double.
            Array.Copy(base_bytes, res, byteSize);
            return res;
        }

        protected byte[] ConvertIntToBytesOffline(string str, int byteSize)
        {
            double buffer = Convert.ToDouble(str) / MiscOffline.scale;
            // Convert.ToInt32 rounds to the nearest integer, ties to even. Example on a
            // little-endian machine: "-1" with scale 1 and byteSize 2 gives FF FF.
            int buffer_i = Convert.ToInt32(buffer);
            byte[] base_bytes = BitConverter.GetBytes(buffer_i);
            byte[] res = new byte[byteSize];
            Array.Copy(base_bytes, res, byteSize);
            return res;
        }

        protected byte[] ConvertUintToBytesOffline(string str, int byteSize)
        {
            double buffer = Convert.ToDouble(str) / MiscOffline.scale;
            // A negative result makes Convert.ToUInt32 throw OverflowException.
            uint buffer_u = Convert.ToUInt32(buffer);
            byte[] base_bytes = BitConverter.GetBytes(buffer_u);
            byte[] res = new byte[byteSize];
            Array.Copy(base_bytes, res, byteSize);
            return res;
        }

        protected byte[] ConvertEnumToBytesOffline(string str, int byteSize)
        {
            return ConvertHelper.ConvertEnumToBytes(str, byteSize);
        }

        protected string ConvertBytesToEnumOffline(ref byte[] bytes)
        {
            uint copyLen = (((Type_sizeOffline.size - 1) / 4) + 1) * 4;
            byte[] intByte = new byte[Type_sizeOffline.size];
            Array.Copy(bytes, 0, intByte, 0, (int)Type_sizeOffline.size);
            if (Type_sizeOffline.size < 2 && BitConverter.IsLittleEndian)
            {
                Array.Reverse(intByte);
            }
            Array.Resize<byte>(ref intByte, (int)copyLen);

            // The bytes are zero-padded to copyLen and read as an unsigned number. Example: size 1
            // with byte 03 gives "3".
            return BitConverter.ToUInt32(intByte, 0).ToString();
        }


        protected override inputDataStates CompareData(string input)
        {
            // Exact string comparison against the offline original, not the device value. Example:
            // " 5" and "5" differ and count as Modified.
            if (input.Equals(orgValueOffline))
            {
                return inputDataStates.None;
            }
            return inputDataStates.Modified;
        }

        protected override void CreateErrorMessage(inputDataStates _inputDataStatus, string inputData)
        {
            // The message is cleared first, so a status with no case below leaves it empty.
            ErrorMessage = "";
            switch (_inputDataStatus)
            {
                case inputDataStates.DataSizeError:
                    ErrorMessage = string.Format(Resources.STR_DATASIZEOVERERROR, Type_sizeOffline.size);
                    break;
                case inputDataStates.FormatError:
                    // The message shows a sample: 1 or 1.0 printed with the edit format. Example:
                    // ".2f" gives "1.00", and the message lists the input, "1.00" and "%.2f".
                    StringBuilder x = new StringBuilder();
                    if (((Welbetor.Dds.Hart.ValueType)Type_sizeOffline.type).Equals(Welbetor.Dds.Hart.ValueType.DOUBLE) ||
                        ((Welbetor.Dds.Hart.ValueType)Type_sizeOffline.type).Equals(Welbetor.Dds.Hart.ValueType.FLOAT))
                    {
                        if (string.IsNullOrEmpty(EditOffline))
                        {
                            // A missing edit format falls back to "f" for floating types and "d"
                            // otherwise, and is stored back into EditOffline.
                            EditOffline = "f";
                        }
                        Msvcrt.swprintf(x, '%' + EditOffline, 1.0);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(EditOffline))
                        {
                            EditOffline = "d";
                        }
                        Msvcrt.swprintf(x, '%' + EditOffline, 1);
                    }

                    ErrorMessage = string.Format(Resources.STR_EDITFORMATERROR_TYPE, inputData, x.ToString(), '%' + EditOffline);
                    break;
                case inputDataStates.MinMaxRangeError:
                    // Only the first entries of min_val and max_val appear in the message.
                    ErrorMessage = string.Format(Resources.STR_SIZEOVERERROR, MiscOffline.min_val[0].ToString(), MiscOffline.max_val[0].ToString());
                    break;
                case inputDataStates.DateFormatError:
                    ErrorMessage = Resources.STR_DATEFORMATERROR;
                    break;
                case inputDataStates.NotNumberError:
                    ErrorMessage = Resources.STR_ISDIGITERROR_TYPE;
                    break;
                default:
                    break;
            }
        }
    }
}
