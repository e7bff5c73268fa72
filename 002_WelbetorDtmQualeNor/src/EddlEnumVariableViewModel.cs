/*
 * Shows an enumerated EDDL variable as a single choice from its enum list, with an empty
 * placeholder entry of value uint.MaxValue first. Create rebuilds _enumValues with that
 * placeholder at the front and resets both selected values to it. Upload decodes ItemValue into
 * orgValue and orgValueEnum. CheckValidation compares the chosen value with orgValueEnum and
 * ignores the placeholder. DownloadItem encodes an edited value for writing.
 */
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Dtm.QualeNor
{
    public class EddlEnumVariableViewModel : EddlVariableViewModelBase
    {
        #region [PublicInstanceMethods]

        #region [Create]
        /// <summary>
        /// Only sets BaseItem; Create must follow, as it reads BaseItem as an IVariable.
        /// </summary>
        public static Fdt.Dtm.Infrastructure.IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlEnumVariableViewModel
            {
                BaseItem = _item,
            };
        }

        public bool IsEnabled { get; set; }

        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
            IsEnabled = !IsReadOnly;

            RunningUpload = System.Windows.Visibility.Hidden;
            //Initialize selected enum, override base class initialize
            DisplayValueEnum = uint.MaxValue;
            // Like DisplayValueEnum above, set to the value of the placeholder entry added below,
            // so both refer to it until Upload reads the device.
            orgValueEnum = uint.MaxValue;

            // The list the base Create just filled is emptied and then replaced, so the
            // placeholder comes first and the enum entries follow in their original order.
            _enumValues.Clear();
            //Set collection initialize values
            _enumValues = new System.Collections.ObjectModel.ObservableCollection<ENUM_VALUE>();
            ENUM_VALUE _tempEnum = new ENUM_VALUE();
            _tempEnum.value = uint.MaxValue;
            _tempEnum.help = "";
            _tempEnum.desc = "";
            _enumValues.Add(_tempEnum);

            // BaseItem is known to be an IVariable here, because the base Create throws otherwise.
            IVariable _temp = BaseItem as IVariable;

            foreach (ENUM_VALUE _tmp in _temp.enums)
            {
                _tempEnum = new ENUM_VALUE();

                _tempEnum.desc = _tmp.desc;
                _tempEnum.help = _tmp.help;
                _tempEnum.value = _tmp.value;

                _enumValues.Add(_tempEnum);
            }
        }
        #endregion
        public override void ResetValues()
        {
            base.ResetValues();
        }

        public override bool Upload(bool all_parameter = true)
        {
            // With no device data only DisplayValue is cleared; orgValue and orgValueEnum keep
            // their earlier values.
            if (ItemValue == null)
            {
                DisplayValue = "";
                return true;
            }

            // Unlike the bit-enum model, the bytes are decoded in the order received.
            byte[] _tmp = ItemValue;

            string _tmpStr = ConvertBytesToEnum(ref _tmp);

            orgValue = _tmpStr.Trim();
            DisplayValue = orgValue;
            // ConvertBytesToEnum returns the decimal text of a uint, so the parse here only sees
            // digits.
            orgValueEnum = uint.Parse(DisplayValue);
            DisplayValueEnum = orgValueEnum;
            InputDataStatus = inputDataStates.None;
            RunningUpload = System.Windows.Visibility.Hidden;
            return true;
        }

        public override bool Download()
        {
            return base.Download();
        }

        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                // Only ENUMERATED is encoded; every other type, bit-enumerated included, throws
                // NotSupportedException, which the catch turns into null along with any other
                // conversion failure. A null string throws before the try and reaches the caller.
                switch ((ValueType)Type_size.type)
                {
                    case ValueType.ENUMERATED:
                        return ConvertEnumToBytes(str, byteSize);
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> _downloadItem = new Dictionary<string, byte[]>();
                if (InputDataStatus == inputDataStates.Modified)
                {
                    byte[] _tmpByteData = StringConverterToByteData(DisplayValue, (int)Type_size.size);
                    // The bytes are stored under SymName as returned, without the reversal the
                    // bit-enum model applies.
                    _downloadItem.Add(SymName, _tmpByteData);
                }
                return _downloadItem;
            }
        }

        public override void CheckValidation(uint inputData)
        {
            // The placeholder value means no choice, so it neither marks the item modified nor
            // changes the edited value.
            if (inputData.Equals(uint.MaxValue))
                return;
            inputDataStates _inputDataStatus = inputDataStates.None;

            // Example: with orgValueEnum 3, choosing 3 gives None and choosing 4 gives Modified.
            // The fields are written directly, without a change notice.
            displayValueEnum = inputData;
            displayValue = displayValueEnum.ToString();
            _inputDataStatus = CompareData(inputData.ToString());
            if (_inputDataStatus.Equals(inputDataStates.None))
            {
                InputDataStatus = _inputDataStatus;
                return;
            }
            InputDataStatus = inputDataStates.Modified;
            return;
        }

        protected override inputDataStates CompareData(string input)
        {
            if (input.Equals(orgValueEnum.ToString()))
            {
                return inputDataStates.None;
            }

            return inputDataStates.Modified;
        }

        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }
        protected override inputDataStates CheckDataMinMax(string input)
        {
            return base.CheckDataMinMax(input);
        }
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input);
        }
        #endregion
    }
}
