/*
 * View model for an enumerated variable: the raw value is decoded to a number and shown as the
 * matching enum description. Create fills the option list from the variable's enums and marks the
 * current and original selections with uint.MaxValue as a no-value sentinel. Upload and
 * RestoreValue then set the numeric selection. CheckValidation compares a chosen number with the
 * original to set InputDataStatus, and DownloadItem emits the encoded selection only when the
 * variable is writable and the status is Modified.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    public class EddlEnumVariableViewModel : EddlVariableViewModelBase
    {
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlEnumVariableViewModel eddlVariable = new EddlEnumVariableViewModel();
            eddlVariable.BaseItem = _item;

            return eddlVariable;
        }

        /// <summary>
        /// Set in Create to the inverse of IsReadOnly.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Returns the description of the first enum entry whose value equals orgValueEnum, or an
        /// empty string when none matches.
        /// </summary>
        public override string OrgValueEditPanelDisplay
        {
            get
            {
                IEnumerable<ENUM_VALUE> enumItems;
                enumItems = from t in Enums where t.value == this.orgValueEnum select t;
                if (enumItems.FirstOrDefault() != null)
                {
                    return enumItems.FirstOrDefault().desc;
                }
                return "";
            }
        }

        /// <summary>
        /// Compares the numeric selections, not their descriptions.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                return !(this.DisplayValueEnum == this.EditingValueEnum);
            }
        }

        /// <summary>
        /// Entries with an empty description are left out of the option list.
        /// </summary>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            IsEnabled = !IsReadOnly;
            this.RunningUpload = Visibility.Hidden;
            // uint.MaxValue stands for no value yet, and CheckValidation ignores it.
            this.DisplayValueEnum = uint.MaxValue;
            this.orgValueEnum = uint.MaxValue;
            _enumValues.Clear();
            this._enumValues = new ObservableCollection<ENUM_VALUE>(); 

            var eddlItem = this.BaseItem as IVariable;
            foreach (var item in eddlItem.enums)
            {
                if (item.desc.Length != 0)
                {
                    var hartItem = new ENUM_VALUE();
                    hartItem.desc = item.desc;
                    hartItem.help = item.help;
                    hartItem.value = item.value;
                    this._enumValues.Add(hartItem);
                }
            }
        }

        public override void ResetValues()
        {
            base.ResetValues();
        }

        /// <summary>
        /// The decoded string must be a decimal number or uint.Parse throws. A null ItemValue only
        /// clears DisplayValue.
        /// </summary>
        public override bool Upload(bool all_parameter=true)
        {
            if (ItemValue == null)
            {
                this.DisplayValue = "";
                return true;
            }

            var bytes = ItemValue;

            string value = ConvertBytesToEnum(ref bytes);
            this.orgValue = value.Trim();

            this.DisplayValue = orgValue;
            this.EditingValue = orgValue;
            this.orgValueEnum = uint.Parse(this.DisplayValue);
            this.DisplayValueEnum = this.orgValueEnum;
            this.EditingValueEnum = this.orgValueEnum;

            this.InputDataStatus = inputDataStates.None;

            RunningUpload = Visibility.Hidden;
            // OrgValueEditPanelDisplay depends on orgValueEnum, so its change is announced after
            // orgValueEnum is set.
            this.OnPropertyChanged("OrgValueEditPanelDisplay");

            return true;
        }
        public override bool Download()
        {
            return base.Download();
        }
        /// <summary>
        /// Only ENUMERATED variables convert; other types return null through the caught
        /// NotSupportedException, and null input throws before the try.
        /// </summary>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null) throw new ArgumentNullException();
            try
            {
                Welbetor.Dds.Hart.ValueType type = (Welbetor.Dds.Hart.ValueType)(int)Type_size.type;
                switch (type)
                {
                    case Welbetor.Dds.Hart.ValueType.ENUMERATED:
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

        public override sealed Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> returnList = new Dictionary<string, byte[]>();

                // Writable and Modified only. The numeric selection is turned into decimal text
                // before encoding; for example, selection 3 becomes "3" for ConvertEnumToBytes.
                if (((int)Handling & (int)Welbetor.Dds.Hart.Handling.Write) != 0 && this.InputDataStatus == inputDataStates.Modified)
                {
                    byte[] downloadValue = StringConverterToByteData(this.DisplayValueEnum.ToString(), (int)Type_size.size);
                    returnList.Add(this.SymName, downloadValue);
                }
                return returnList;
            }
        }
        
        /// <summary>
        /// Takes the original value from the stored bytes and the selection from the stored item's
        /// DisplayValueEnum. CheckValidation then decides whether the restored selection is still a
        /// modification.
        /// </summary>
        public override void RestoreValue()
        {
            if(_storedItem == null)
            {
                return;
            }

            this.ItemValue = _storedItem.ItemValue;
            if (ItemValue == null)
            {
                this.orgValue = "";
                this.DisplayValue = "";
                this.RunningUpload = Visibility.Hidden;
                return;
            }

            var bytes = ItemValue;

            string value = ConvertBytesToEnum(ref bytes);
            orgValue = value.Trim();           
            orgValueEnum = uint.Parse(orgValue);
            this.DisplayValueEnum = ((EddlVariableViewModelBase)_storedItem).DisplayValueEnum;
            // Notify PropertyChange
            this.DisplayValue = this.DisplayValueEnum.ToString();
            CheckValidation(this.DisplayValueEnum);

            RunningUpload = Visibility.Hidden;
        }

        /// <summary>
        /// uint.MaxValue is ignored and leaves the status unchanged. Otherwise displayValueEnum and
        /// displayValue are overwritten, and the status becomes None when the number matches
        /// orgValueEnum and Modified otherwise. With orgValueEnum 3, input 5 gives Modified and
        /// input 3 gives None.
        /// </summary>
        public override void CheckValidation(uint inputData)
        {
            if(inputData.Equals(uint.MaxValue))
            {
                return;
            }
            inputDataStates ret = inputDataStates.None;
            this.displayValueEnum = inputData;
            // Notify PropertyChange
            this.displayValue = this.displayValueEnum.ToString(); 

            ret = this.CompareData(inputData.ToString());
            if (ret.Equals(inputDataStates.None))
            {
                this.InputDataStatus = ret;
                return;
            }
            this.InputDataStatus = inputDataStates.Modified;
        }

        /// <summary>
        /// The comparison is on decimal text, so "3" matches orgValueEnum 3.
        /// </summary>
        protected override inputDataStates CompareData(string input)
        {
            if (input.Equals(this.orgValueEnum.ToString()))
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
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }
    }
}
