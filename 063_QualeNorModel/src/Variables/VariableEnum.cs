/*
 * Wraps a separate value variable and presents its number as a labelled choice from an enum list.
 * Bytes, write requests, Value and ParameterInfo all pass through to ValueVariable. This class
 * keeps the selected EnumInfo in step by matching the value variable's display text against each
 * item's numeric value. The list comes from the base class or, when NeedReadEnumItems is set, from
 * the device through CommInterface on the first Read. ValueVariable must be assigned before any of
 * these members are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QualeNor.Model.Resource;

namespace QualeNor.Model.Variables
{
    public class VariableEnum : Variable, IEnumVariable
    {
        /// <summary>
        /// The 'value' variable determines the enum 'variable'.
        /// This property is used to read / write the 'value' variable.
        /// </summary>
        public Variable ValueVariable
        {
            get;
            set;
        }

        /// <summary>
        /// The Variable Containe The Enum ComboBox Info
        /// </summary>
        public override ParameterInfo ParameterInfo
        {
            get
            {
                // Both get and set delegate, so a null ValueVariable makes this throw.
                return ValueVariable.ParameterInfo;
            }
            set
            {
                ValueVariable.ParameterInfo = value;
            }
        }

        public override void ResetVariable(bool toDefaultValue)
        {
            base.ResetVariable(toDefaultValue);

            // Only a reset to defaults drops the selection; otherwise the previous choice is kept.
            if (toDefaultValue)
            {
                selectedEnum = null;
                RaisePropertyChanged("SelectedEnum");
            }
        }

        private EnumInfo selectedEnum = null;
        /// <summary>
        /// Selected Enum Item
        /// </summary>
        public EnumInfo SelectedEnum
        {
            get
            {
                return selectedEnum;
            }
            set
            {
                // This is a reference comparison. The change notice fires even when
                // SetSelectedEnum rejects the item, in which case the selection has become null.
                if (this.selectedEnum != value)
                {
                    this.SetSelectedEnum(value);
                    RaisePropertyChanged("SelectedEnum");
                }
            }
        }

        public override List<EnumInfo> EnumList
        {
            get
            {
                // The device-read list stays null until ReadEnumList has filled it.
                if (NeedReadEnumItems)
                {
                    return enumList;
                }
                else
                {
                    return base.EnumList;
                }
            }
        }

        private List<EnumInfo> enumList = null;

        /// <summary>
        /// Whether the variable is associated with enum items read out from the device
        /// </summary>
        public bool NeedReadEnumItems
        {
            get;
            set;
        }

        public override bool Read()
        {
            bool ret = true;
            // The list is fetched once and cached, and base.Read runs only after that step
            // succeeds. For constant variables ReadEnumList returns without filling the list, so
            // this fetch is attempted again on every Read.
            if (NeedReadEnumItems && enumList == null)
            {
                ret = ReadEnumList();
                RaisePropertyChanged("EnumList");
            }

            if (ret)
            {
                ret = base.Read();
            }
            return ret;
        }

        /// <summary>
        /// Read the enum items from the device
        /// </summary>
        private bool ReadEnumList()
        {
            if (IsConstant)
            {
                return true;
            }
            
            //read enum combo list from the device
            List<CommEnumListItem> commEnumItemList =
                new List<CommEnumListItem>();

            string strSymbol =  Variable.FormatParamSymbol
                        (this.BlockTag, this.ParameterName, this.SubParameterName);
            // A missing sub-parameter is passed as an empty string, and the formatted symbol is
            // used only in the error message. A negative return code throws instead of returning
            // false.
            int iRet = CommInterface.GetEnumList(
                this.BlockTag,
                this.ParameterName,
                    string.IsNullOrEmpty(this.SubParameterName) ? "" : this.SubParameterName,
                commEnumItemList);
            if (iRet < 0)
            {
                string strMsg = string.Format(Strings.Error_FailedToReadEnumListOfParameter, strSymbol);
                throw new VariableCommException(strMsg);
            }
            // Each device item becomes an EnumInfo with its label and its 32-bit value widened to
            // ulong; a fresh list replaces any earlier one.
            enumList = new List<EnumInfo>();
            foreach (CommEnumListItem comboItem in commEnumItemList)
            {
                enumList.Add(new EnumInfo(comboItem.strEnum, (ulong)comboItem.u32Val));
            }

            return true;
        }

        public override object Value
        {
            get
            {
                return ValueVariable.Value;
            }
        }

        /// <summary>
        /// Translate the local value in raw data type to the display value in String type
        /// </summary>
        /// <returns></returns>
        protected override string ConvertToDisplayValue()
        {
            EnumInfo currentEnum = GetCurrentEnum();
            if (currentEnum == null)
            {
                return "";
            }
            return currentEnum.Label;
        }

        /// <summary>
        /// Create the write request byte array of the variable 'value'
        /// </summary>
        /// <returns></returns>
        public override byte[] CreateWriteRequest()
        {
            return ValueVariable.CreateWriteRequest();
        }

        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            // ValueVariable parses the bytes first. The selection is then recomputed from its new
            // value and becomes null if no item matches.
            bool retFlag = ValueVariable.OnReadResponse(byteArray);
            if (retFlag)
            {
                selectedEnum = GetCurrentEnum();
                RaisePropertyChanged("SelectedEnum");
            }
            return retFlag;
        }


        protected override bool ConvertToLocalValue(string value)
        {
            
            if (this.EnumList != null)
            {
                // Matching is by exact, case-sensitive label, taking the first item if labels
                // repeat.
                EnumInfo newEnum = EnumList.FirstOrDefault(e => e.Label == value);
                if (newEnum != null)
                {
                    return SetSelectedEnum(newEnum);
                }
            }
            return false;
        }

        public bool SetSelectedEnum(EnumInfo item)
        {
            if (this.selectedEnum == item)
            {
                return true;
            }
            // The selection is cleared before validation, so an item not in EnumList, or a null
            // list, leaves nothing selected and returns false.
            selectedEnum = null;
            if (EnumList != null && EnumList.Contains(item))
            {
                selectedEnum = item;
                DisplayValue = selectedEnum.Label;
                // The item's numeric value is written as text into ValueVariable.DisplayValue, the
                // same text GetCurrentEnum later parses.
                ValueVariable.DisplayValue = selectedEnum.Value.ToString();
                return true;
            }
            return false;
        }

        public EnumInfo GetCurrentEnum()
        {
            if (EnumList != null)
            {
                UInt64 iNum = 0;
                // Both sides are compared as UInt64 parsed from text, so display text "3" matches
                // an item whose Value prints as 3. Text that is not an unsigned integer, such as
                // "-1" or empty, yields null, as does a value with no matching item.
                if (UInt64.TryParse(ValueVariable.DisplayValue, out iNum))
                {
                    foreach (EnumInfo enumInfo in EnumList)
                    {
                        UInt64 iValue = 0;
                        if (UInt64.TryParse(enumInfo.Value.ToString(), out iValue) && (iNum == iValue))
                        {
                            return enumInfo;
                        }
                    }
                }
            }
            return null;
        }

        public List<EnumInfo> GetEnumList()
        {
            return this.EnumList;
        }
    }
}
