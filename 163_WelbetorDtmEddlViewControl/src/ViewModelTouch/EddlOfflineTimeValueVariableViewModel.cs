/*
 * Handles a time-value variable in offline editing, where two values are kept: the device-side
 * value (ItemValue, from BaseItem) and the edited offline value (ItemValueOffline, from
 * EditBaseItem). Bytes are converted to and from time strings by ConvertHelper, using the size,
 * scale and display format that belong to each side. User input is saved to and restored from
 * PersistentData keyed by SymName. A modified offline value can be reported in DownloadItem or
 * pushed to the main frame through the preset and dataset calls. Create must run before the
 * methods that use MainFrame or the offline type information.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Ui;
using Fdt.Dtm.Infrastructure;
using System;
using System.Globalization;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Windows.Controls;
using System.Windows;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// EddlOfflineTimeValueVariableViewModel is the offline view model of EddlTimeValueVariableViewModel. 
    /// </summary>
    public class EddlOfflineTimeValueVariableViewModel : EddlOfflineVariableViewModelBase
    {
        /// <summary>
        /// The constructor is protected, so instances are obtained through CreateInstance.
        /// </summary>
        protected EddlOfflineTimeValueVariableViewModel()
            : base()
        {
        }

        /// <summary>
        /// Create an EddlOfflineTimeValueVariableViewModel 
        /// </summary>
        /// <param name="_item1">Online variable information.</param>
        /// <param name="_item2">Editing variable information.</param>
        /// <returns>New EddlOfflineTimeValueVariableViewModel</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1, IItemBaseInformation _item2)
        {
            // The first argument becomes the online item and the second becomes the editing item
            // that the offline properties read from.
            var item = new EddlOfflineTimeValueVariableViewModel()
            {
                BaseItem = _item1,
                EditBaseItem = _item2
            };
            return item;
        }

        /// <summary>
        /// Controls the IsEnabled which is decided by TouchEditFields xml.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Load persistent data 
        /// </summary>
        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            // When there is no entry for this SymName, the current values are kept. A non-empty
            // UserInputValue takes precedence over DeviceValue. Example: if UserInputValue is
            // empty and DeviceValue is X, DisplayValue becomes X. CheckValidation then recomputes
            // InputDataStatus from the restored text.
            if (!persistentData.ContainsKey(this.SymName))
            {
                return;
            }
            this.DisplayValue = string.IsNullOrEmpty(persistentData[this.SymName].UserInputValue) ? persistentData[this.SymName].DeviceValue : persistentData[this.SymName].UserInputValue;
            this.Unit = persistentData[this.SymName].Unit;
            this.CheckValidation(this.DisplayValue);
        }
        /// <summary>
        /// Save persistent data 
        /// </summary>
        public override void SavePersistentData(Dictionary<string, PersistentData> persistentData)
        {
            // A null dictionary is ignored. Otherwise the entry for SymName is always overwritten.
            if (persistentData == null)
            {
                return;
            }
            // Only a Modified value keeps the user's text. In every other case an empty user value
            // is stored, so a later LoadPersistentData falls back to the device value.
            if (this.InputDataStatus == inputDataStates.Modified)
            {
                // if change yes -> update EditPanelSettingInfo 
                PersistentData item = new PersistentData("0",
                                                      "",
                                                      this.SymName,
                                                      "0",
                                                      this.Label,
                                                      this.OrgValueEditPanelDisplay,
                                                      this.Unit,
                                                      this.DisplayValue);
                persistentData[this.SymName] = item;
            }
            else
            {
                // if change no -> store EditPanelSettingInfo without user input value
                PersistentData item = new PersistentData("0",
                                                      "",
                                                      this.SymName,
                                                      "0",
                                                      this.Label,
                                                      this.OrgValueEditPanelDisplay,
                                                      this.Unit,
                                                      "");

                persistentData[this.SymName] = item;
            }
        }

        /// <summary>
        /// create for EDD */
        /// </summary>
        /// <param name="_view">ViewControl.</param>
        /// <param name="mainFrame">call back function.</param>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            // EditBaseItem must be an IVariable, because the offline unit is read through this
            // cast.
            UnitOffline = ((IVariable)EditBaseItem).misc.unit;
            // The field is editable exactly when the base class reports that it is not read-only.
            IsEnabled = !IsReadOnly;

            CopyButtonEnabled = IsCopyButtonEnabled();
        }

        /// <summary>
        /// Upload 
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            StringBuilder _newTExtStr = new StringBuilder();
            // Work Original value and editting value 
            if (this.ItemValue == null)
            {
                // Missing device bytes produce empty original and display values rather than an
                // error.
                this.orgValue = "";
                this.DisplayValue = "";
            }
            else
            {
                byte[] _item = this.ItemValue;
                // The size, scale and display format all come from the online item.
                string tmpStr = ConvertHelper.ConvertBytesToTimeValueStr(this.Type_size.size, this.Misc.scale, this.Display, ref _item);
                this.orgValue = tmpStr.Trim();
                this.DisplayValue = this.orgValue;
            }
            // The online values just computed are copied into the offline fields, so offline
            // comparisons start from the device value.
            orgValueOffline = orgValue;
            orgValueEnumOffline = orgValueEnum;
            displayValueOffline = displayValue;

            // Work Original value and editting value (Offline) 
            _newTExtStr.Clear();
            if (this.ItemValueOffline != null)
            {
                byte[] _item = this.ItemValueOffline;
                // The offline bytes are decoded with the offline item's size, scale and display
                // format, which can differ from the online ones.
                string tmpStr = ConvertHelper.ConvertBytesToTimeValueStr(this.Type_sizeOffline.size, this.MiscOffline.scale, this.DisplayOffline, ref _item);
                this.CurrentEditValue = tmpStr.Trim();
                this.DisplayValueOffline = tmpStr.Trim();

                if (string.IsNullOrEmpty(this.DisplayValueOffline))
                {
                    this.DisplayValueOffline = _newTExtStr.ToString();
                }
                // The offline bytes are cleared once converted. A later upload without new offline
                // bytes leaves the current offline text unchanged.
                this.ItemValueOffline = null;
            }
            this.RunningUpload = Visibility.Hidden;

            // The copy button state is recomputed because both the online and the offline values
            // may have changed.
            CopyButtonEnabled = IsCopyButtonEnabled();

            return true;
        }

        /// <summary>
        /// UploadForDatasetUpdate
        /// </summary>
        public override bool UploadForDatasetUpdate(bool all_parameter = true)
        {
            // Does the same decoding as Upload, but does not copy the online values into
            // orgValueOffline, orgValueEnumOffline or displayValueOffline.
            StringBuilder _newTExtStr = new StringBuilder();

            //Get Original value and editting value from EddlDevice
            if (this.ItemValue == null)
            {
                this.orgValue = "";
                this.DisplayValue = "";
            }
            else
            {
                byte[] _item = this.ItemValue;
                string tmpStr = ConvertHelper.ConvertBytesToTimeValueStr(this.Type_size.size, this.Misc.scale, this.Display, ref _item);
                this.orgValue = tmpStr.Trim();
                this.DisplayValue = this.orgValue;
            }

            //Get Original offline values
            _newTExtStr.Clear();
            if (this.ItemValueOffline != null)
            {
                byte[] _item = this.ItemValueOffline;
                string tmpStr = ConvertHelper.ConvertBytesToTimeValueStr(this.Type_sizeOffline.size, this.MiscOffline.scale, this.DisplayOffline, ref _item);
                this.CurrentEditValue = tmpStr.Trim();
                this.DisplayValueOffline = tmpStr.Trim();
                this.ItemValueOffline = null;
            }
            this.RunningUpload = Visibility.Hidden;

            CopyButtonEnabled = IsCopyButtonEnabled();

            return true;
        }

        /// <summary>
        /// ResultCheck 
        /// </summary>
        public override bool Download(Dictionary<string, Byte[]> resultList)
        {
            // The device's result is compared with what DownloadItem produces now. DownloadItem
            // only has an entry when the item is writable and Modified. In every other case
            // control falls to the else branch, which accepts the current offline text as the new
            // original and clears the status.
            if (resultList.ContainsKey(this.symName) && DownloadItem.ContainsKey(this.symName) && !ByteArrayEquals(resultList[this.symName], DownloadItem[this.symName]))
            {
                // OffLine input value != DragonXValue
                this.InputDataStatus = inputDataStates.Modified;
            }
            else
            {
                // OffLine input value = DragonXValue
                this.orgValueOffline = this.displayValueOffline;
                this.InputDataStatus = inputDataStates.None;
            }

            return true;
        }

        /// <summary>
        /// DownloadItem for EDD */
        /// </summary>
        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> _ret = new Dictionary<string, byte[]>();
                // An entry is produced only when the Write bit is set in Handling and the input is
                // Modified. The bytes come from the offline text at the offline size.
                if ((this.Handling & Handling.Write) == Handling.Write && this.InputDataStatus == inputDataStates.Modified)
                {
                    byte[] byteValue = ConvertHelper.ConvertTimeValueStrToByte(this.DisplayValueOffline, (int)this.Type_sizeOffline.size);
                    _ret.Add(this.SymName, byteValue);
                }
                return _ret;
            }
        }

        /// <summary>
        /// Change DragonX Data
        /// </summary>
        public override void UploadDragonXData()
        {
            // A blank offline value sends nothing. This check comes before the MainFrame check, so
            // a missing frame is only reported when there is something to send.
            if (String.IsNullOrWhiteSpace(DisplayValueOffline))
            {
                return;
            }

            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Sends only when the item is writable and its summary state is UpdatedNotUpload. The
            // same conditions are evaluated by CanApplyToDataset.
            if ((this.Handling & Handling.Write) == Handling.Write &&
                this.ParameterState == ParametersSummaryState.UpdatedNotUpload)
            {
                byte[] byteValue = ConvertHelper.ConvertTimeValueStrToByte(this.DisplayValueOffline, (int)this.Type_sizeOffline.size);
                
                // The preset call goes first, then the dataset is set with the same bytes.
                this.MainFrame.PreSetItemValue(this.MainFrame.FunctionId, this.SymName, byteValue);
                this.MainFrame.SetDatasetValue(this.SymName, byteValue);
            }
        }

        /// <summary>
        /// Pre Change DragonX Data
        /// </summary>
        public override void PresetDragonXData()
        {
            // Unlike UploadDragonXData, this ignores ParameterState and only presets the value,
            // without writing the dataset.
            if (String.IsNullOrWhiteSpace(DisplayValueOffline))
            {
                return;
            }

            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            if ((this.Handling & Handling.Write) == Handling.Write)
            {
                byte[] byteValue = ConvertHelper.ConvertTimeValueStrToByte(this.DisplayValueOffline, (int)this.Type_sizeOffline.size);
                
                this.MainFrame.PreSetItemValue(this.MainFrame.FunctionId, this.SymName, byteValue);
            }
        }

        /// <summary>
        /// Change DragonX Ref Data
        /// </summary>
        public override void UploadRefDragonXData()
        {
            // Works on the online DisplayValue and the online type size, not the offline ones.
            // MainFrame is checked before anything else.
            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            if (!String.IsNullOrWhiteSpace(this.DisplayValue))
            {
                if ((this.Handling & Handling.Write) == Handling.Write && this.InputDataStatus == inputDataStates.Modified)
                {
                    byte[] byteValue = ConvertHelper.ConvertTimeValueStrToByte(this.DisplayValue, (int)this.Type_size.size);
                    // The value is preset under OFFLINE_DRAGONX_REF_FUNCTION_ID rather than the
                    // frame's own FunctionId.
                    this.MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, this.SymName, byteValue);
                    IOfflineCommunicateFunction mainFrame = this.MainFrame as IOfflineCommunicateFunction;
                    mainFrame.SetDatasetRefValue(this.SymName, byteValue, false);
                }
            }
            else
            {
                // A blank reference value that is still Modified is sent as an empty byte array
                // with the flag set to true, instead of being converted.
                if ((this.Handling & Handling.Write) == Handling.Write && this.InputDataStatus == inputDataStates.Modified)
                {
                    IOfflineCommunicateFunction mainFrame = this.MainFrame as IOfflineCommunicateFunction;
                    byte[] byteValue = new byte[0];
                    mainFrame.SetDatasetRefValue(this.SymName, byteValue, true);
                }
            }
        }

        /// <summary>
        /// Get edit byte value from editting time value string on Offline view
        /// </summary>
        public override byte[] GetEditValueBuffer()
        {
            // Encodes the offline text at the offline type size.
            byte[] byteValue = ConvertHelper.ConvertTimeValueStrToByte(this.DisplayValueOffline, (int)this.Type_sizeOffline.size);
            return byteValue;
        }

        /// <summary>
        /// Get original byte value from Display value on Offline view
        /// </summary>
        public override byte[] GetDisplayValueBuffer()
        {
            // Encodes the online display text at the online type size.
            byte[] byteValue = ConvertHelper.ConvertTimeValueStrToByte(this.DisplayValue.ToString(CultureInfo.InvariantCulture), (int)this.Type_size.size);
            return byteValue;
        }

        /// <summary>
        /// Check whether the value can apply to dataset*/
        /// </summary>
        /// <returns></returns>
        public override bool CanApplyToDataset()
        {
            // Returns true under the same conditions in which UploadDragonXData would write the
            // dataset: a non-blank offline value, the Write handling bit set, and UpdatedNotUpload
            // state.
            if(String.IsNullOrWhiteSpace(DisplayValueOffline))
            {
                return false;
            }

            if ((this.Handling & Handling.Write) == Handling.Write &&
                this.ParameterState == ParametersSummaryState.UpdatedNotUpload)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compare The Value
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CompareData(string input)
        {
            // Delegates to the base class unchanged. So do the size, min/max, format and digit
            // checks below.
            return base.CompareData(input);
        } // end CompareData

        /// <summary>
        /// checkDataSize
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataSize(string input)// checkDataSize
        {
            return base.CheckDataSize(input);
        }// end checkDataSize

        /// <summary>
        /// Check Data Min and Max
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataMinMax(string input)// CheckMinMax
        {
            return base.CheckDataMinMax(input);
        }
        /// <summary>
        /// Check Data Format (default: success!!)
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input); 
        }

        protected override inputDataStates CheckDataDateFormat(string input)
        {
            // Time format is validated by DateUtility.CheckDataTimeFormat instead of the base
            // class date check.
            return DateUtility.CheckDataTimeFormat(input);
        }

        /// <summary>
        /// Check Data Is Digit
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        } 
    } //  EddlOfflineTimeValueVariableViewModel  Class
} // namespac
