/*
 * Base view model for one EDDL variable, holding its metadata, values and input state. It copies
 * the metadata (handling, enums, limits, scale, type and size) out of the IVariable in BaseItem.
 * It keeps the value read from the device (orgValue, orgValueEnum) beside the value being edited
 * (displayValue, displayValueEnum), and tracks an input state that picks the edit icon and error
 * text. Derived models override Create, Upload, CheckValidation, CompareData and DownloadItem.
 * They use the protected helpers here to turn device bytes into text and text into bytes, applying
 * Misc.scale both ways. Create must run before any helper, since they read Type_size, Misc and
 * Display.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Collections.Generic;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.QualeNor.Properties;
using Welbetor.Dtm.QualeNor.Common;
using System.Collections.ObjectModel;
using ValueType = Welbetor.Dds.Hart.ValueType;


namespace Welbetor.Dtm.QualeNor
{
    public class EddlVariableViewModelBase : EddlViewModelBase
    {
        /// <summary>
        /// displayValue is the edited text and orgValue the text last read from the device;
        /// CompareData compares the two to decide whether the item is modified.
        /// </summary>
        protected string displayValue = "";
        /// <summary>
        /// Numeric forms of the same two values for enumerated items; the constructor starts both
        /// at uint.MaxValue.
        /// </summary>
        protected uint displayValueEnum;
        protected string orgValue = "";
        protected uint orgValueEnum;

        protected Visibility _editIconVisibility;
        protected Visibility _runningUpload;
        protected inputDataStates _inputDataStatus;
        protected Dictionary<inputDataStates, ImageSource> inputDataStateIcon;
        /// <summary>
        /// Starts read-only; Create clears it only when the variable's handling includes WRITE, and
        /// the READ_ONLY_ITEM qualifier sets it again.
        /// </summary>
        protected bool _isReadOnly = true;

        protected string unit;
        protected string errorMessage;
        protected ObservableCollection<ENUM_VALUE> _enumValues;
        /// <summary>
        /// Raw bytes from the device, decoded by derived Upload methods; they treat null as no
        /// data.
        /// </summary>
        protected byte[] _itemValue;

        #region [Constructer]
        protected EddlVariableViewModelBase()
        {
            // Until Create finds a writable variable, the field uses the same colours Create gives
            // read-only items, with no border.
            DisplayValueColor = new SolidColorBrush(Color.FromArgb(255, 223, 228, 232));
            DisplayValueFontColor = new SolidColorBrush(Color.FromArgb(255, 45, 70, 80));
            DisplayValueBorderColor = null;
            RunningUpload = Visibility.Hidden;

            // Placeholder texts shown before the first upload, with uint.MaxValue as the numeric
            // counterpart.
            orgValue = "Loading...";
            DisplayValue = "Loading...";
            orgValueEnum = uint.MaxValue;
            DisplayValueEnum = uint.MaxValue;
        }
        #endregion

        #region [PublicInstanceMethods]
        #region [Create]
        /// <summary>
        /// Only sets BaseItem; Create reads it afterwards and throws if it is not an IVariable.
        /// </summary>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlVariableViewModelBase
            {
                BaseItem = _item,
            };
        }
        #endregion

        /// <summary>
        /// Setting it raises no change notice; derived Upload methods read it and publish the
        /// decoded text themselves.
        /// </summary>
        public byte[] ItemValue
        {
            get { return _itemValue; }
            set { _itemValue = value; }
        }

        public string DisplayValue
        {
            get
            {
                return displayValue;
            }
            set
            {
                displayValue = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        public uint DisplayValueEnum
        {
            get
            {
                return displayValueEnum;
            }
            set
            {
                displayValueEnum = value;
                OnPropertyChanged("DisplayValueEnum");
            }
        }

        /// <summary>
        /// Read by Create, so it has to be assigned before Create runs to take effect.
        /// </summary>
        public QualifierType Qual { get; set; }

        public bool IsReadOnly
        {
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
        public VAR_ACTIONS Actions { get; protected set; }
        public Classes Class_attr { get; protected set; }
        public string Display { get; protected set; }
        public string Edit { get; protected set; }

        public ObservableCollection<ENUM_VALUE> Enums
        {
            get
            {
                return _enumValues;
            }
            protected set
            {
                _enumValues = value;
            }
        }
        public Handling Handling { get; protected set; }
        public uint Index_item_array { get; protected set; }
        public MASKS Masks { get; protected set; }
        public VAR_MISC Misc { get; protected set; }
        public uint Resp_codes { get; protected set; }
        /// <summary>
        /// Type_size.size is the value's byte count and Type_size.type selects the conversion; the
        /// byte helpers and the derived encoders read both.
        /// </summary>
        public TYPE_SIZE Type_size { get; protected set; }

        public Brush DisplayValueColor { get; protected set; }
        public Brush DisplayValueFontColor { get; protected set; }
        public Brush DisplayValueBorderColor { get; protected set; }
        public TextAlignment TextAlignment { get; protected set; }

        public string Unit
        {
            get
            {
                return unit;
            }

            protected set
            {
                unit = value;
                OnPropertyChanged("Unit");
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public Visibility EditIconVisibility
        {
            get
            {
                return _editIconVisibility;
            }

            protected set
            {
                _editIconVisibility = value;
                OnPropertyChanged("EditIconVisibility");
            }
        }

        public ImageSource EditIcon { get; protected set; }

        public inputDataStates InputDataStatus
        {
            get
            {
                return _inputDataStatus;
            }
            protected set
            {
                _inputDataStatus = value;
                // The icon depends on the state: modify.png for Modified, invalid.png for the
                // error states, none for None or any other value. Modified and None clear
                // ErrorMessage, while error states keep whatever CreateErrorMessage set.
                switch (_inputDataStatus)
                {
                    case inputDataStates.Modified:
                        EditIcon = new BitmapImage(new Uri("../image/modify.png", UriKind.Relative));
                        ErrorMessage = null;
                        break;
                    case inputDataStates.FormatError:
                    case inputDataStates.MinMaxRangeError:
                    case inputDataStates.DataSizeError:
                    case inputDataStates.DateFormatError:
                    case inputDataStates.NotNumberError:
                        EditIcon = new BitmapImage(new Uri("../image/invalid.png", UriKind.Relative));
                        break;
                    case inputDataStates.None:
                    default:
                        EditIcon = null;
                        ErrorMessage = null;
                        break;
                }
                // EditIcon is a plain auto-property, so its change is announced here.
                OnPropertyChanged("EditIcon");
            }
        }

        public Visibility RunningUpload
        {
            get
            {
                return _runningUpload;
            }

            protected set
            {
                _runningUpload = value;
                OnPropertyChanged("RunningUpload");
            }
        }
        #endregion

        #region [Create]
        public override void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            base.Create(ref _mainFrame, ref _view);

            // Every metadata step below needs the IVariable; any other item type is rejected
            // before anything is copied.
            IVariable _temp = BaseItem as IVariable;
            if (_temp == null)
            {
                throw new ArgumentNullException("IVariable");
            }

            // Actions is never null after Create; its fields are copied only when the variable has
            // actions.
            Actions = new VAR_ACTIONS();
            if (_temp.actions != null)
            {
                Actions.post_edit_act = _temp.actions.post_edit_act;
                Actions.post_read_act = _temp.actions.post_read_act;
                Actions.post_write_act = _temp.actions.post_write_act;
                Actions.pre_edit_act = _temp.actions.pre_edit_act;
                Actions.pre_read_act = _temp.actions.pre_read_act;
                Actions.pre_write_act = _temp.actions.pre_write_act;
                Actions.refresh_act = _temp.actions.refresh_act;
            }
            Class_attr = _temp.class_attr;
            Display = _temp.display;
            Edit = _temp.edit;
            // A new collection of new ENUM_VALUE objects, so changes here leave the variable's own
            // enum list untouched.
            _enumValues = new ObservableCollection<ENUM_VALUE>();
            ENUM_VALUE _tempEnum;
            foreach (ENUM_VALUE _tmp in _temp.enums)
            {
                _tempEnum = new ENUM_VALUE();

                _tempEnum.desc = _tmp.desc;
                _tempEnum.help = _tmp.help;
                _tempEnum.value = _tmp.value;

                _enumValues.Add(_tempEnum);
            }

            Handling = _temp.handling;
            // WRITE is one bit of Handling; when set, the item becomes editable and gets the white
            // field with a border.
            if ((Handling & Handling.WRITE) != 0)
            {
                IsReadOnly = false;
                DisplayValueColor = Brushes.White;
                DisplayValueFontColor = new SolidColorBrush(Color.FromArgb(255, 45, 70, 80));
                DisplayValueBorderColor = new SolidColorBrush(Color.FromArgb(255, 111, 134, 152));
            }            
            Index_item_array = _temp.index_item_array;
            Masks = new MASKS();
            if (_temp.masks != null)
            {
                Masks.attr_avail = _temp.masks.attr_avail;
            }
            // Without misc data Misc stays a newly created VAR_MISC and Unit is not set. The min
            // and max arrays are copied, so the item does not share them with the variable.
            Misc = new VAR_MISC();
            if (_temp.misc != null)
            {
                if (_temp.misc.max_val != null)
                {
                    Misc.max_val = new double[_temp.misc.max_val.Length];
                    Array.Copy(_temp.misc.max_val, Misc.max_val, _temp.misc.max_val.Length);
                }
                if (_temp.misc.min_val != null)
                {
                    Misc.min_val = new double[_temp.misc.min_val.Length];
                    Array.Copy(_temp.misc.min_val, Misc.min_val, _temp.misc.min_val.Length);
                }
                Misc.read_time_out = _temp.misc.read_time_out;
                Misc.scale = _temp.misc.scale;
                Misc.unit = _temp.misc.unit;
                Misc.valid = _temp.misc.valid;
                Misc.write_mode = _temp.misc.write_mode;
                Misc.write_time_out = _temp.misc.write_time_out;
                Unit = Misc.unit;
            }
            Type_size = new TYPE_SIZE();
            Type_size.size = _temp.type_size.size;
            Type_size.type = _temp.type_size.type;

            // NO_LABEL_ITEM and NO_UNIT_ITEM blank the texts set above.
            if (HasFlag(Qual, QualifierType.NO_LABEL_ITEM))
            {
                Label = "";
            }
            if (HasFlag(Qual, QualifierType.NO_UNIT_ITEM))
            {
                Unit = "";
            }

            // Qualifiers are applied after the handling, so READ_ONLY_ITEM makes even a writable
            // variable read-only again.
            if (HasFlag(Qual, QualifierType.READ_ONLY_ITEM))
            {
                IsReadOnly = true;
                DisplayValueColor = new SolidColorBrush(Color.FromArgb(255, 223, 228, 232));
                DisplayValueFontColor = new SolidColorBrush(Color.FromArgb(255, 45, 70, 80));
            }
        }
        #endregion

        public override void ResetValues()
        {
            InputDataStatus = inputDataStates.None;
            // Shows the running-upload indicator; the derived Upload methods hide it again when
            // they finish.
            RunningUpload = Visibility.Visible;
        }

        private bool HasFlag(QualifierType qual, QualifierType flag)
        {
            // True only when all bits of flag are set in qual; a zero flag therefore always
            // matches.
            if ((qual & flag) == flag)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A variable has nothing to load, so this always reports success.
        /// </summary>
        public override bool Load()
        {
            return true;
        }

        public override bool Upload(bool all_parameter = true)
        {
            return base.Upload(all_parameter);
        }

        public override bool Download()
        {
            return base.Download();
        }

        public override bool Refresh()
        {
            return base.Refresh();
        }

        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                return base.DownloadItem;
            }
        }

        public void OverWriteQualifier(QualifierType qual)
        {

        }

        /// <summary>
        /// Empty hooks here; the enum models override the uint form to set the edited value and the
        /// status.
        /// </summary>
        public virtual void CheckValidation(string inputData)
        {

        }

        public virtual void CheckValidation(uint inputData)
        {

        }

        protected string ConvertBytesToInt(ref byte[] bytes)
        {
            // The byte count is rounded up to a multiple of four: 1 to 4 bytes give 4, and 5 to 8
            // give 8. The bytes array must hold at least Type_size.size bytes, or Array.Copy
            // throws.
            uint _size = ((Type_size.size - 1) / 4 + 1) * 4;
            byte[] temp = new byte[Type_size.size];

            Array.Copy(bytes, 0, temp, 0, Type_size.size);
            Array.Resize(ref temp, (int)_size);
            // The top bytes are filled from the sign bit, so a shorter value is sign-extended.
            if ((temp[Type_size.size - 1] & 0x80) != 0)
            {
                for (uint i = Type_size.size; i < _size; i++)
                {
                    temp[i] = 0xFF;
                }
            }

            // Only the first four bytes are read. Example: size 2 with bytes {0xFE, 0xFF} is
            // extended to {0xFE, 0xFF, 0xFF, 0xFF}, read as -2 on a little-endian host, then
            // multiplied by Misc.scale.
            double _temp = BitConverter.ToInt32(temp, 0) * Misc.scale;

            // Convert.ToInt32 rounds to the nearest integer, halves to even, and throws
            // OverflowException outside the int range.
            int _value = Convert.ToInt32(_temp);
            // An empty Display is replaced by "d" on the item itself, so later calls see "d" too.
            if ((Display == null) || (Display.Equals("")))
            {
                Display = "d";
            }
            StringBuilder _str = new StringBuilder(FormatBufferSize);
            // Display becomes the format only when PrintfFormat accepts it with an integer
            // conversion; otherwise "%d" is used.
            Msvcrt.swprintf(_str, PrintfFormat(Display, "diouxX", "d"), _value);

            return _str.ToString();

        }

        protected string ConvertBytesToUint(ref byte[] bytes)
        {
            uint _size = ((Type_size.size - 1) / 4 + 1) * 4;
            byte[] temp = new byte[Type_size.size];

            Array.Copy(bytes, 0, temp, 0, Type_size.size);
            // Resizing pads with zeros, so the value is zero-extended: {0xFE, 0xFF} reads as
            // 65534, not -2.
            Array.Resize(ref temp, (int)_size);

            double _temp = BitConverter.ToUInt32(temp, 0) * Misc.scale;

            // Convert.ToUInt32 rounds the scaled value and throws OverflowException if it is
            // negative or above uint.MaxValue.
            uint _value = Convert.ToUInt32(_temp);
            if ((Display == null) || (Display.Equals("")))
            {
                Display = "u";
            }
            StringBuilder _str = new StringBuilder(FormatBufferSize);
            Msvcrt.swprintf(_str, PrintfFormat(Display, "diouxX", "u"), _value);

            return _str.ToString();

        }

        private const int FormatBufferSize = 2048;

        private static string PrintfFormat(string spec, string conversions, string fallback)
        {
            // The spec may hold flags, a width of up to three digits, an optional precision, one h
            // or l, and then exactly one allowed conversion letter. Example: "5.2f" with "eEfgG"
            // gives "%5.2f", while "lld", "s" or "%d" fall back. With a single conversion, the
            // format consumes just the one value passed, and \z also rejects a trailing newline.
            if (spec != null && Regex.IsMatch(spec, "^[-+ #0]*[0-9]{0,3}(\\.[0-9]{0,3})?[hl]?[" + conversions + "]\\z"))
            {
                return "%" + spec;
            }
            return "%" + fallback;
        }

        protected byte[] ConvertStrToBytes(string str, int byteSize)
        {
            byte[] _bytes;
            byte[][] _unicodeBytes;
            // Each UTF-16 character keeps only the first byte from BitConverter, which is the low
            // byte on little-endian hosts.
            char[] strToChar = str.ToCharArray(0, str.Length);
            _bytes = new byte[str.Length];
            _unicodeBytes = new byte[str.Length][];
            for (int i = 0; i < strToChar.Length; i++)
            {
                _unicodeBytes[i] = BitConverter.GetBytes(strToChar[i]);
                _bytes[i] = _unicodeBytes[i][0];
            }
            // Resizing truncates or pads with zeros: "AB" with byteSize 4 becomes {0x41, 0x42, 0,
            // 0}.
            Array.Resize(ref _bytes, byteSize);

            return _bytes;
        }

        protected byte[] ConvertFloatToBytes(string str, int byteSize)
        {
            // Dividing by Misc.scale undoes the multiply used when reading. byteSize must not
            // exceed 4, the length of a float, or Array.Copy throws.
            double _convertedScale = Convert.ToDouble(str) / Misc.scale;
            float _floatValue = Convert.ToSingle(_convertedScale);
            byte[] _bytes = BitConverter.GetBytes(_floatValue);
            byte[] _value = new byte[byteSize];
            Array.Copy(_bytes, _value, byteSize);

            return _value;
        }

        protected byte[] ConvertDoubleToBytes(string str, int byteSize)
        {
            // Scaled as for floats; here byteSize may be at most 8.
            double _doubleValue = Convert.ToDouble(str) / Misc.scale;

            byte[] _bytes = BitConverter.GetBytes(_doubleValue);
            byte[] _value = new byte[byteSize];
            Array.Copy(_bytes, _value, byteSize);

            return _value;
        }

        protected byte[] ConvertIntToBytes(string str, int byteSize)
        {
            // chenge [string] -> [double] -> [scale] -> [int] -> [bytes].
            double _convertedScale = Convert.ToDouble(str) / Misc.scale;
            // Example: "10" with scale 0.5 becomes 20. Convert.ToInt32 rounds halves to even and
            // throws on values outside the int range.
            int _intValue = Convert.ToInt32(_convertedScale);
            byte[] _bytes = BitConverter.GetBytes(_intValue);
            byte[] _value = new byte[byteSize];
            // Copying byteSize bytes keeps the low-order end on little-endian hosts; a byteSize
            // above 4 throws.
            Array.Copy(_bytes, _value, byteSize);

            return _value;
        }

        protected byte[] ConvertUintToBytes(string str, int byteSize)
        {
            double _convertedScale = Convert.ToDouble(str) / Misc.scale;
            // Negative or too large scaled values throw OverflowException from Convert.ToUInt32.
            uint _uintValue = Convert.ToUInt32(_convertedScale);
            byte[] _bytes = BitConverter.GetBytes(_uintValue);
            byte[] _value = new byte[byteSize];
            Array.Copy(_bytes, _value, byteSize);

            return _value;
        }

        protected byte[] ConvertEnumToBytes(string str, int byteSize)
        {
            // The enum models call this from StringConverterToByteData with DisplayValue and
            // Type_size.size.
            return ConvertHelper.ConvertEnumToBytes(str, byteSize);
        }

        protected string ConvertBytesToEnum(ref byte[] bytes)
        {
            // Same rounding up to four bytes as the integer helpers, but without scale or sign
            // extension, so the result is an unsigned decimal string. Example: size 2 with {0x05,
            // 0x00} gives "5".
            uint _size = ((Type_size.size - 1) / 4 + 1) * 4;
            byte[] temp = new byte[Type_size.size];

            Array.Copy(bytes, 0, temp, 0, Type_size.size);
            if ((Type_size.size < 2) && (BitConverter.IsLittleEndian))
            {
                Array.Reverse(temp);
            }
            Array.Resize(ref temp, (int)_size);

            return BitConverter.ToUInt32(temp, 0).ToString();
        }

        protected virtual inputDataStates CompareData(string input)
        {
            // The default test compares text with orgValue; the enum models compare against
            // orgValueEnum instead.
            if (input.Equals(orgValue))
            {
                return inputDataStates.None;
            }

            return inputDataStates.Modified;
        }

        /// <summary>
        /// These validation hooks accept every input unless a derived model overrides them.
        /// </summary>
        protected virtual inputDataStates CheckDataSize(string input)
        {
            return inputDataStates.None;
        }
        protected virtual inputDataStates CheckDataMinMax(string input)
        {
            return inputDataStates.None;
        }
        protected virtual inputDataStates CheckDataFormat(string input)
        {
            return inputDataStates.None;
        }
        protected virtual inputDataStates CheckDataDateFormat(string input)
        {
            return inputDataStates.None;
        }
        protected virtual inputDataStates CheckDataIsDigit(string input)
        {
            return inputDataStates.None;
        }

        protected void CreateErrorMessage(inputDataStates _inputDataStatus, string inputData)
        {
            // Cleared first, so Modified, None and any other state without a message leave an
            // empty string rather than null.
            ErrorMessage = "";
            switch (_inputDataStatus)
            {
                case inputDataStates.DataSizeError:
                    ErrorMessage = string.Format(Resources.STR_DATASIZEOVERERROR, Type_size.size);
                    break;
                case inputDataStates.FormatError:
                    StringBuilder _sb = new StringBuilder(FormatBufferSize);
                    // The sample shows how the edit format renders: 1.0 with a floating-point
                    // conversion for FLOAT and DOUBLE, and 1 with an integer one for other types.
                    // An empty Edit defaults to "f" or "d" and is stored back on the item.
                    if (((ValueType)Type_size.type).Equals(ValueType.FLOAT) || ((ValueType)Type_size.type).Equals(ValueType.DOUBLE))
                    {
                        if (Edit.Equals(string.Empty))
                        {
                            Edit = "f";
                        }
                            Msvcrt.swprintf(_sb, PrintfFormat(Edit, "eEfgG", "f"), 1.0);
                    }
                    else
                    {
                        if (Edit.Equals(string.Empty))
                        {
                            Edit = "d";
                        }
                        Msvcrt.swprintf(_sb, PrintfFormat(Edit, "diouxX", "d"), 1);
                    }
                    // The message gets the rejected input, the sample text and the raw spec with a
                    // percent sign in front.
                    ErrorMessage = string.Format(Resources.STR_EDITFORMATERROR_TYPE, inputData, _sb.ToString(), '%' + Edit);
                    break;
                case inputDataStates.MinMaxRangeError:
                    // Only the first entries of the min and max arrays are shown.
                    ErrorMessage = string.Format(Resources.STR_SIZEOVERERROR, Misc.min_val[0].ToString(), Misc.max_val[0].ToString());
                    break;
                case inputDataStates.DateFormatError:
                    ErrorMessage = Resources.STR_DATEFORMATERROR;
                    break;
                case inputDataStates.NotNumberError:
                    ErrorMessage = Resources.STR_ISDIGITERROR_TYPE;
                    break;
                case inputDataStates.Modified:
                case inputDataStates.None:
                default:
                    break;                   
            }
        }
    }
}
