using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;

using Welbetor.Dds.Hart;

using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Dtm.EddlViewControl
{
    /**
    * <summary>
    * Variable view models inherit EddlVariableViewModelBase.
    * It defines information of EDDL VARIABLE.
    * </summary>
    */
    public class EddlVariableViewModelBase : EddlViewModelBase, IFindEddlItem
    {
        private Welbetor.Dtm.EddlViewControl.Controls.HighLightContent hightLightLabel;
        private Visibility foundMarkEnabled = Visibility.Collapsed;

        /// <summary>
        /// The label with the keyword of the last search marked, as DisplayEddlBase shows it.
        /// </summary>
        public Welbetor.Dtm.EddlViewControl.Controls.HighLightContent HightLightLabel
        {
            get
            {
                if (hightLightLabel == null)
                {
                    hightLightLabel = new Welbetor.Dtm.EddlViewControl.Controls.HighLightContent();
                    hightLightLabel.Content = Label;
                }
                return hightLightLabel;
            }
        }

        /// <summary>
        /// Visible while this variable is the item the keyword search found.
        /// </summary>
        public Visibility FoundMarkEnabled
        {
            get
            {
                return foundMarkEnabled;
            }
            set
            {
                foundMarkEnabled = value;
                OnPropertyChanged("FoundMarkEnabled");
            }
        }

        /// <summary>
        /// Replaces the highlight content so the label is shown with KeyWord marked, then notifies
        /// the binding.
        /// </summary>
        public virtual void SetFindMarker(string KeyWord)
        {
            hightLightLabel = new Welbetor.Dtm.EddlViewControl.Controls.HighLightContent();
            hightLightLabel.Content = Label;
            hightLightLabel.KeyWork = KeyWord;
            OnPropertyChanged("HightLightLabel");
        }

        /// <summary>
        /// The Enum Values
        /// </summary>
        protected ObservableCollection<ENUM_VALUE> _enumValues = new ObservableCollection<ENUM_VALUE>();

        /// <summary>
        /// The EditIconVisibility
        /// </summary>
        protected Visibility _editIconVisibility;

        /// <summary>
        /// The processing mode while an item is being uploaded.
        /// </summary>
        protected Visibility _runningUpload;

        /// <summary>
        /// The input data status
        /// </summary>
        protected inputDataStates _inputDataStatus;

        /// <summary>
        /// The input data state icon
        /// </summary>
        protected Dictionary<inputDataStates, ImageSource> inputDataStateIcon;

        /// <summary>
        /// The displayed value
        /// </summary>
        protected string displayValue = "";

        /// <summary>
        /// The value when Upload
        /// </summary>
        protected string orgValue = "";

        /// <summary>
        /// The displayed value when the item is enum type
        /// </summary>
        protected uint displayValueEnum;

        /// <summary>
        /// The value when Upload when the item is enum type
        /// </summary>
        protected uint orgValueEnum;

        /// <summary>
        /// The unit
        /// </summary>
        protected string unit;

        /// <summary>
        /// The error message
        /// </summary>
        protected string errorMessage;

        /// <summary>
        /// The flag of read only
        /// </summary>
        protected bool _isReadOnly = true;

        /// <summary>
        /// The item value
        /// </summary>
        protected byte[] _itemValue;

        /// <summary>
        /// Every instance starts read-only with the grey read-only colours. Create switches to the
        /// editable look only when the item's handling allows writing.
        /// </summary>
        protected EddlVariableViewModelBase()
        {
            // set default values
            DisplayValueColor = new SolidColorBrush(Color.FromArgb(0xff, 0xdf, 0xe4, 0xe8));
            DisplayValueFontColor = new SolidColorBrush(Color.FromArgb(0xff, 0x2d, 0x46, 0x50));
            DisplayValueBorderColor = null;
            RunningUpload = Visibility.Hidden;

            // initialize values
            orgValue = "";
            DisplayValue = "";

            // uint.MaxValue means that no enum entry is selected.
            // EddlEnumVariableViewModel.CheckValidation treats this value as "nothing chosen" and
            // ignores it.
            orgValueEnum = uint.MaxValue;
            DisplayValueEnum = uint.MaxValue;
        }

        #region overridden for EddlVariableViewModelBase

        /// <summary>
        /// Create an instance of EddlVariableViewModelBase.
        /// </summary>
        /// <param name="_item">IItemBaseInformation</param>
        /// <returns>IEddlBaseItem</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlVariableViewModelBase() { BaseItem = _item };
        }

        /// <summary>
        /// Only the second item becomes BaseItem, and the first argument is not used.
        /// </summary>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1, IItemBaseInformation _item2)
        {
            return new EddlVariableViewModelBase() { BaseItem = _item2 };
        }

        #endregion

        #region define Variable for EddlVariable from libEasyAccess

        #region member variable

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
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

        /// <summary>
        /// Gets the item value
        /// </summary>
        /// <value>The item value</value>
        public byte[] ItemValue
        {
            get
            {
                return _itemValue;
            }

            set
            {
                _itemValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the display value
        /// </summary>
        /// <value>
        /// User entry(string)
        /// </value>
        public string DisplayValue
        {
            get { return displayValue; }
            set 
            {
                displayValue = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        /// <summary>
        /// Gets or sets the display value enum.
        /// </summary>
        /// <value>
        /// The add ENUM value.
        /// </value>
        public uint DisplayValueEnum
        {
            get { return displayValueEnum; }
            set 
            {
                displayValueEnum = value;
                OnPropertyChanged("DisplayValueEnum");
            }
        }

        /// <summary>
        /// The value being edited in the edit panel; Upload sets it to the device value.
        /// </summary>
        protected string editingValue = "";

        /// <summary>
        /// The enum value being edited in the edit panel.
        /// </summary>
        protected uint editingValueEnum = uint.MaxValue;

        /// <summary>
        /// The copy of this variable kept in the stored list after a failed write; RestoreValue
        /// shows its entry again.
        /// </summary>
        protected EddlVariableViewModelBase _storedItem;

        /// <summary>
        /// Gets or sets the value being edited
        /// </summary>
        public string EditingValue
        {
            get { return editingValue; }
            set
            {
                editingValue = value;
                OnPropertyChanged("EditingValue");
            }
        }

        /// <summary>
        /// Gets or sets the enum value being edited
        /// </summary>
        public uint EditingValueEnum
        {
            get { return editingValueEnum; }
            set
            {
                editingValueEnum = value;
                OnPropertyChanged("EditingValueEnum");
            }
        }

        /// <summary>
        /// The original (uploaded) value as the edit panel shows it.
        /// </summary>
        public virtual string OrgValueEditPanelDisplay
        {
            get { return orgValue; }
        }

        /// <summary>
        /// True when the displayed value differs from the value being edited.
        /// </summary>
        public virtual bool IsChanged
        {
            get { return DisplayValue != EditingValue; }
        }

        /// <summary>
        /// Shows the stored entry again over the device value and validates it. Without a stored
        /// item only the current display value is validated again.
        /// </summary>
        public virtual void RestoreValue()
        {
            if (_storedItem == null)
            {
                CheckValidation(DisplayValue);
                return;
            }

            ItemValue = _storedItem.ItemValue;
            DisplayValue = _storedItem.DisplayValue;
            CheckValidation(DisplayValue);
            RunningUpload = Visibility.Hidden;
        }

        /// <summary>
        /// Takes this variable's entry (same SymName) from the stored list, if there is one.
        /// </summary>
        public void StoreItem(List<IEddlBaseItem> storedItems)
        {
            if (storedItems == null)
            {
                return;
            }

            foreach (var item in storedItems)
            {
                var variable = item as EddlVariableViewModelBase;
                if (variable != null && variable != this && variable.SymName == SymName)
                {
                    _storedItem = variable;
                }
            }
        }

        /// <summary>
        /// After a write, a Modified variable whose write did not succeed is added to the stored
        /// list, so its entry can be restored when the page is built again. The read-back bytes
        /// become its ItemValue.
        /// </summary>
        public void AddStoredItems(Dictionary<string, byte[]> responses, List<Fdt.Dtm.Infrastructure.DataTypes.OperationResult> operationResults, ref List<IEddlBaseItem> storedItems)
        {
            if (storedItems == null || InputDataStatus != inputDataStates.Modified)
            {
                return;
            }

            var succeeded = false;
            if (operationResults != null)
            {
                foreach (var result in operationResults)
                {
                    if (result != null && result.IsTarget(SymName) && result.IsSucceeded)
                    {
                        succeeded = true;
                    }
                }
            }

            if (succeeded)
            {
                return;
            }

            if (responses != null && responses.ContainsKey(SymName))
            {
                ItemValue = responses[SymName];
            }

            storedItems.Add(this);
        }

        /// <summary>
        /// Forgets the stored entry.
        /// </summary>
        public void ClearStoredItem()
        {
            _storedItem = null;
        }
        #endregion

        #region from from EddlVariable

        /// <summary>
        /// Gets the Actions
        /// </summary>
        /// <value>
        /// The Actions
        /// </value>
        public VAR_ACTIONS Actions { get; protected set; }

        /// <summary>
        /// Gets the Class_attr
        /// </summary>
        /// <value>
        /// The Class_attr
        /// </value>
        public Classes Class_attr { get; protected set; }

        /// <summary>
        /// Gets the Display
        /// </summary>
        /// <value>
        /// The Display
        /// </value>
        public string Display { get; protected set; }

        /// <summary>
        /// Gets the Edit
        /// </summary>
        /// <value>
        /// The Edit
        /// </value>
        public string Edit { get; protected set; }

        /// <summary>
        /// Gets the Enums
        /// </summary>
        /// <value>
        /// The Enums
        /// </value>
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

        /// <summary>
        /// Gets the Handling
        /// </summary>
        /// <value>
        /// The Handling
        /// </value>
        public Handling Handling { get; protected set; }

        /// <summary>
        /// Gets the Index_item_array
        /// </summary>
        /// <value>
        /// The Index_item_array
        /// </value>
        public uint Index_item_array { get; protected set; }

        /// <summary>
        /// Gets the Masks
        /// </summary>
        /// <value>
        /// The Masks
        /// </value>
        public MASKS Masks { get; protected set; }

        /// <summary>
        /// Gets the Misc
        /// </summary>
        /// <value>
        /// The Misc
        /// </value>
        public VAR_MISC Misc { get; protected set; }

        /// <summary>
        /// Gets or sets the QualifierType
        /// </summary>
        /// <value>
        /// The QualifierType
        /// </value>
        public QualifierType Qual { get; set; }
        
        /// <summary>
        /// Gets the Resp_codes
        /// </summary>
        /// <value>
        /// The Resp_codes
        /// </value>
        public uint Resp_codes { get; protected set; }

        /// <summary>
        /// Gets the Type_Size
        /// </summary>
        /// <value>
        /// The Type_Size
        /// </value>
        public TYPE_SIZE Type_size { get; protected set; }

        /// <summary>
        /// Gets the DisplayValueColor
        /// </summary>
        /// <value>
        /// The DisplayValueColor
        /// </value>
        public Brush DisplayValueColor { get; protected set; }

        /// <summary>
        /// Gets the DisplayValueFontColor
        /// </summary>
        /// <value>
        /// The DisplayValueFontColor
        /// </value>
        public Brush DisplayValueFontColor { get; protected set; }

        /// <summary>
        /// Gets the DisplayValueBorderColor
        /// </summary>
        /// <value>
        /// The DisplayValueBorderColor
        /// </value>
        public Brush DisplayValueBorderColor { get; protected set; }

        /// <summary>
        /// Gets the TextAlignment
        /// </summary>
        /// <value>
        /// The TextAlignment
        /// </value>
        public TextAlignment TextAlignment { get; protected set; }

        /// <summary>
        /// Gets the Unit
        /// </summary>
        /// <value>
        /// The Unit
        /// </value>
        public string Unit
        {
            get
            {
                return unit;
            }

            protected internal set
            {
                unit = value;
                OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Gets or sets the error message
        /// </summary>
        /// <value>
        /// The error message
        /// </value>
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

        /// <summary>
        /// Gets the EditIconVisibility
        /// </summary>
        /// <value>The EditIconVisibility</value>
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

        /// <summary>
        /// Gets the EditIconSource
        /// </summary>
        /// <value>The EditIconSource</value>
        public ImageSource EditIcon { get; protected set; }

        /// <summary>
        /// Gets or sets the inputDataStatus
        /// </summary>
        /// <value>
        /// The inputDataStatus
        /// </value>
        public inputDataStates InputDataStatus
        {
            get
            {
                return _inputDataStatus;
            }

            protected set
            {
                _inputDataStatus = value;
                
                // The error states set only the icon and keep ErrorMessage, so CreateErrorMessage
                // must run after the status is assigned. Modified, None and every other state
                // clear the message.
                switch (_inputDataStatus)
                {
                    case inputDataStates.Modified:
                        // icon for modify
                        EditIcon = new BitmapImage(new System.Uri("../image/modify.png", System.UriKind.Relative));

                        // clear error message
                        ErrorMessage = null;
                        break;
                    case inputDataStates.FormatError:
                    case inputDataStates.MinMaxRangeError:
                    case inputDataStates.DataSizeError:
                    case inputDataStates.DateFormatError:
                    case inputDataStates.NotNumberError:
                        // icon for error
                        EditIcon = new BitmapImage(new System.Uri("../image/invalid.png", System.UriKind.Relative));
                        break;
                    // None has no statements of its own and falls through to default, so it clears
                    // both the icon and the message.
                    case inputDataStates.None:
                        // inputData = orgValue
                    default:
                        // clear icon
                        EditIcon = null;

                        // clear error message
                        ErrorMessage = null;
                        break;
                }

                // EditIcon is an auto-property with no notification of its own, so the change is
                // raised here for every status, including a null icon.
                OnPropertyChanged("EditIcon");
            }
        }

        /// <summary>
        /// Gets or sets the RunningUpload
        /// </summary>
        /// <value>The processing mode while an item is being uploaded.</value>
        public Visibility RunningUpload
        {
            get
            {
                return _runningUpload;
            }

            set
            {
                _runningUpload = value;
                OnPropertyChanged("RunningUpload");
            }
        }
        #endregion
        #endregion

        #region define ViewModel Action
        /// <summary>
        /// BaseItem must be an IVariable, otherwise this throws. Several steps depend on running in
        /// this order. Handling sets the editable look first, and the ReadOnlyOnTruncated qualifier
        /// can then force read-only again. Unit is taken from Misc before the Unit qualifier can
        /// blank it.
        /// </summary>
        public override void Create()
        {
            base.Create();

            var varIItem = this.BaseItem as IVariable;
            // Create cannot continue without the variable attributes, so a BaseItem of any other
            // kind stops here.
            if (varIItem == null)
            {
                throw new System.ArgumentNullException("IVariable");
            }

            //Attribute set from varIItem to EddlVariableViewModel
            this.Actions = new VAR_ACTIONS();
            // A null actions block still leaves an empty VAR_ACTIONS. Its action arrays stay null,
            // and ExecutePreEditActions and ExecutePostEditActions return early on null.
            if (varIItem.actions != null)
            {
                this.Actions.post_edit_act = varIItem.actions.post_edit_act;
                this.Actions.post_read_act = varIItem.actions.post_read_act;
                this.Actions.post_write_act = varIItem.actions.post_write_act;
                this.Actions.pre_edit_act = varIItem.actions.pre_edit_act;
                this.Actions.pre_read_act = varIItem.actions.pre_read_act;
                this.Actions.pre_write_act = varIItem.actions.pre_write_act;
                this.Actions.refresh_act = varIItem.actions.refresh_act;
            }

            this.Class_attr = varIItem.class_attr;
            this.Display = varIItem.display;
            this.Edit = varIItem.edit;

            // item.enums
            _enumValues = new ObservableCollection<ENUM_VALUE>();
            ENUM_VALUE wkEnumValue;

            // varIItem.enums is enumerated without a null check, so every variable passed in must
            // provide an enum collection, even an empty one.
            foreach (var wkValue in varIItem.enums)
            {
                wkEnumValue = new ENUM_VALUE();
                wkEnumValue.desc = wkValue.desc;
                wkEnumValue.help = wkValue.help;
                wkEnumValue.value = wkValue.value;
                this.Enums.Add(wkEnumValue);
            }

            // item.handling
            this.Handling = varIItem.handling;

            // setting ForeColor when Handling flag is Write.
            if ((this.Handling & Handling.Write) != 0)
            {
                IsReadOnly = false;
                DisplayValueColor = Brushes.White;
                DisplayValueFontColor = new SolidColorBrush(Color.FromArgb(0xff, 0x2d, 0x46, 0x50));
                DisplayValueBorderColor = new SolidColorBrush(Color.FromArgb(0xff, 0x6f, 0x86, 0x98));
            }

            this.Index_item_array = varIItem.index_item_array;

            this.Masks = new MASKS();
            if (varIItem.masks != null)
            {
                this.Masks.attr_avail = varIItem.masks.attr_avail;
            }

            this.Misc = new VAR_MISC();
            if (varIItem.misc != null)
            {
                // The limit arrays are copied into new arrays, so later changes to the source item
                // do not reach Misc. Either array can stay null when the item has no limits.
                if (varIItem.misc.max_val != null)
                {
                    this.Misc.max_val = new double[varIItem.misc.max_val.Length];
                    System.Array.Copy(varIItem.misc.max_val, Misc.max_val, varIItem.misc.max_val.Length);
                }
                if (varIItem.misc.min_val != null)
                {
                    this.Misc.min_val = new double[varIItem.misc.min_val.Length];
                    System.Array.Copy(varIItem.misc.min_val, Misc.min_val, varIItem.misc.min_val.Length);
                }
                this.Misc.read_time_out = varIItem.misc.read_time_out;
                this.Misc.scale = varIItem.misc.scale;
                this.Misc.unit = varIItem.misc.unit;
                this.Misc.valid = varIItem.misc.valid;
                this.Misc.write_mode = varIItem.misc.write_mode;
                this.Misc.write_time_out = varIItem.misc.write_time_out;
                
                // The unit is set only when misc exists. Without misc, Unit keeps whatever it held
                // before.
                Unit = Misc.unit;
            }

            this.Type_size = new TYPE_SIZE();
            this.Type_size.size = varIItem.type_size.size;
            this.Type_size.type = varIItem.type_size.type;

            // Read qualifier and if label is const then set empty.
            if (this.HasFlag(this.Qual, QualifierType.NO_LABEL_ITEM))
            {
                this.Label = "";
            }

            // Read qualifier and if unit is const then set empty.
            if (this.HasFlag(this.Qual, QualifierType.NO_UNIT_ITEM))
            {
                this.Unit = "";
            }

            // Read qualifier and if data is read only then set readonly.
            if (this.HasFlag(this.Qual, QualifierType.READ_ONLY_ITEM))
            {
                IsReadOnly = true;
                DisplayValueColor = new SolidColorBrush(Color.FromArgb(0xff, 0xdf, 0xe4, 0xe8));
                DisplayValueFontColor = new SolidColorBrush(Color.FromArgb(0xff, 0x2d, 0x46, 0x50));                
            }
        }

        public override void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            this.Create();
            this.MainFrame = _mainFrame;
            this.View = _view;
        }

        /// <summary>
        /// The placeholder goes into both orgValue and DisplayValue, so the field compares as
        /// unmodified while loading. The busy indicator stays visible until an Upload override
        /// hides it.
        /// </summary>
        public override void ResetValues()
        {
            orgValue = "Loading...";
            DisplayValue = "Loading...";
            InputDataStatus = inputDataStates.None;
            RunningUpload = Visibility.Visible;
        }

        /// <summary>
        /// Determines whether has flag.
        /// </summary>
        /// <param name="qual">The qual.</param>
        /// <param name="flag">The flag.</param>
        /// <returns>
        ///   <c>true</c> if the specified qual has flag; otherwise, <c>false</c>.
        /// </returns>
        protected bool HasFlag(QualifierType qual, QualifierType flag)
        {
            if ((qual & flag) == flag)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Capacity of the buffer that receives formatted values.
        /// </summary>
        private const int FormatBufferSize = 512;

        /// <summary>
        /// Builds a printf format for a single numeric value from a DISPLAY or EDIT format.
        /// </summary>
        /// <param name="spec">The format without the leading '%'.</param>
        /// <param name="lengths">The allowed length modifiers.</param>
        /// <param name="conversions">The allowed conversion characters.</param>
        /// <param name="defaultSpec">The format used when spec does not describe a single numeric value.</param>
        /// <returns>printf format</returns>
        private static string BuildFormat(string spec, string lengths, string conversions, string defaultSpec)
        {
            if (spec != null && Regex.IsMatch(spec, @"^[-+ #0]*[0-9]{0,2}(\.[0-9]{0,2})?[" + lengths + "]?[" + conversions + "]$"))
            {
                return '%' + spec;
            }

            return '%' + defaultSpec;
        }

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

        public override bool Download(Dictionary<string, byte[]> resultList)
        {
            return base.Download(resultList);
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

        /// <summary>
        /// Method to replow Qualifier
        /// </summary>
        /// <param name="qual">The qualifier.</param>
        public void OverWriteQualifier(QualifierType qual)
        {
        }

        /// <summary>
        /// Check input data. Override in derived class
        /// </summary>
        /// <param name="inputData"></param>
        public virtual void CheckValidation(string inputData)
        {
        }

        public virtual void CheckValidation(uint inputData)
        {
        }
        /// <summary>
        /// Each index in pre_edit_act is resolved to its symbol name, and all the named methods are
        /// started in one ExecuteMethod call in list order. A null or empty list starts nothing.
        /// </summary>
        public virtual void ExecutePreEditActions()
        {
            uint[] preEdit = this.Actions.pre_edit_act;
            if (preEdit == null)
            {
                return;
            }

            List<string> symNameList = new List<string>();
            IItemBaseInformation itemBaseInformation;
            foreach (var index in preEdit)
            {
                this.MainFrame.ReadEddlItemInformation(index, out itemBaseInformation);
                symNameList.Add(itemBaseInformation.sym_name);
            }

            if (symNameList.Count > 0)
            {
                this.MainFrame.ExecuteMethod(symNameList.ToArray(), null);
            }
        }

        /// <summary>
        /// This does the same as ExecutePreEditActions, but for post_edit_act.
        /// </summary>
        public virtual void ExecutePostEditActions()
        {
            uint[] postEdit = this.Actions.post_edit_act;
            if (postEdit == null)
            {
                return;
            }

            List<string> symNameList = new List<string>();
            IItemBaseInformation itemBaseInformation;
            foreach (var index in postEdit)
            {
                this.MainFrame.ReadEddlItemInformation(index, out itemBaseInformation);
                symNameList.Add(itemBaseInformation.sym_name);
            }

            if (symNameList.Count > 0)
            {
                this.MainFrame.ExecuteMethod(symNameList.ToArray(), null);
            }
        }
        
        #region data handler
        /// <summary>
        /// Converts the bytes to int.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>int value</returns>
        protected string ConvertBytesToInt(ref byte[] bytes)
        {
            //4 byte alignment
            uint alignment = (((Type_size.size - 1) / 4) + 1) * 4;
            byte[] resizeBytes = new byte[Type_size.size];
            System.Array.Copy(bytes, 0, resizeBytes, 0, Type_size.size);
            System.Array.Resize(ref resizeBytes, (int)alignment);
            // The top bytes are filled from the sign bit, so a shorter value is sign-extended.
            if ((resizeBytes[Type_size.size - 1] & 0x80) != 0)
            {
                for (uint i = Type_size.size; i < alignment; i++)
                {
                    resizeBytes[i] = 0xFF;
                }
            }

            // The device value is multiplied by Misc.scale for display. Convert.ToInt32 then
            // rounds to the nearest integer, with halves going to the even neighbour. For example,
            // raw 125 with scale 0.1 gives 12.5, which displays as 12.
            double tmpDisplayValue = BitConverter.ToInt32(resizeBytes, 0) * Misc.scale;
            int retValue = Convert.ToInt32(tmpDisplayValue);

            // An empty Display is replaced with "d" on the instance itself, so later calls see "d"
            // as the stored format.
            if (this.Display == null || this.Display.Equals(string.Empty))
            {
                Display = "d";
            }

            StringBuilder sbOut = new StringBuilder(FormatBufferSize);
            Msvcrt.swprintf(sbOut, BuildFormat(Display, "hl", "diouxX", "d"), retValue);

            return sbOut.ToString();
        }

        /// <summary>
        /// Converts the bytes to uint.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>uint value</returns>
        protected string ConvertBytesToUint(ref byte[] bytes)
        {
            //4 byte alignment       
            uint alignment = (((Type_size.size - 1) / 4) + 1) * 4;
            byte[] resizeBytes = new byte[Type_size.size];
            System.Array.Copy(bytes, 0, resizeBytes, 0, Type_size.size);
            System.Array.Resize(ref resizeBytes, (int)alignment);

            // This uses the same scaling and rounding as ConvertBytesToInt. Convert.ToUInt32
            // throws when the scaled value is negative or above uint.MaxValue.
            double tmpDisplayValue = BitConverter.ToUInt32(resizeBytes, 0) * Misc.scale;
            uint retValue = Convert.ToUInt32(tmpDisplayValue);

            if (this.Display == null || this.Display.Equals(string.Empty))
            {
                Display = "u";
            }

            StringBuilder sbOut = new StringBuilder(FormatBufferSize);

            Msvcrt.swprintf(sbOut, BuildFormat(Display, "hl", "diouxX", "u"), retValue);

            return sbOut.ToString();            
        }

        /// <summary>
        /// Converts the bytes to float.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>float value</returns>
        protected string ConvertBytesToFloat(ref byte[] bytes)
        {
            // 4 byte alignment
            uint alignment = (((Type_size.size - 1) / 4) + 1) * 4;
            byte[] resizeBytes = new byte[Type_size.size];
            System.Array.Copy(bytes, 0, resizeBytes, 0, Type_size.size);
            // Sizes above four are padded to eight, but only the first four bytes are read as a
            // single-precision value.
            System.Array.Resize(ref resizeBytes, (int)alignment);

            double tmpDisplayValue = BitConverter.ToSingle(resizeBytes, 0) * Misc.scale;
            float retValue = Convert.ToSingle(tmpDisplayValue);

            if (this.Display == null || this.Display.Equals(string.Empty))
            {
                Display = "f";
            }

            StringBuilder sbOut = new StringBuilder(FormatBufferSize);

            // The value is widened to double because a printf float conversion reads a double
            // argument.
            Msvcrt.swprintf(sbOut, BuildFormat(Display, "lL", "eEfgG", "f"), (double)retValue);

            return sbOut.ToString();            
        }

        #endregion

        #region data converter

        /// <summary>
        /// Converts the string to bytes.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="byteSize">Size of the byte.</param>
        /// <returns>byte[] type</returns>
        protected byte[] ConvertStrToBytes(string str, int byteSize)
        {
            char[] cc = str.ToCharArray(0, str.Length);
            byte[] bb = new byte[str.Length];
            byte[][] bytes = new byte[str.Length][];

            for (int i = 0; i < cc.Length; i++)
            {
                bytes[i] = BitConverter.GetBytes(cc[i]);
                bb[i] = bytes[i][0];
            }

            System.Array.Resize(ref bb, byteSize);

            return bb;
        }

        /// <summary>
        /// Converts the float bytes.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="byteSize">Size of the byte.</param>
        /// <returns>byte[] type</returns>
        protected byte[] ConvertFloatToBytes(string str, int byteSize)
        {
            // Dividing by Misc.scale reverses the multiplication used for display. For example, an
            // entry of "12.3" with scale 0.1 is stored as 123. byteSize must not exceed 4, or
            // Array.Copy throws.
            double dTemp = (Convert.ToDouble(str) / this.Misc.scale);
            float fTemp = Convert.ToSingle(dTemp);

            byte[] tmpBytes = BitConverter.GetBytes(fTemp);

            byte[] retBytes = new byte[byteSize];
            Array.Copy(tmpBytes, retBytes, byteSize);

            return retBytes;
        }

        /// <summary>
        /// Converts the double bytes.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="byteSize">Size of the byte.</param>
        /// <returns>byte[] type</returns>
        protected byte[] ConvertDoubleToBytes(string str, int byteSize)
        {
            double dTemp = (double)(Convert.ToDouble(str) / this.Misc.scale);

            var tmpBytes = BitConverter.GetBytes(dTemp);
            var retBytes = new byte[byteSize];
            System.Array.Copy(tmpBytes, retBytes, byteSize);

            return retBytes;
        }

        /// <summary>
        /// Converts the string to int bytes.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="byteSize">Size of the byte.</param>
        /// <returns>byte[] type</returns>
        protected byte[] ConvertIntToBytes(string str, int byteSize)
        {
            double dTemp = (double)(Convert.ToDouble(str) / this.Misc.scale);
            int iTemp = Convert.ToInt32(dTemp);

            byte[] tmpBytes = BitConverter.GetBytes(iTemp);

            // upside 1 byte :left endian
            byte[] retBytes = new byte[byteSize];
            Array.Copy(tmpBytes, retBytes, byteSize);
            
            return retBytes;
        }

        /// <summary>
        /// Converts the string to uint bytes.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="byteSize">Size of the byte.</param>
        /// <returns>byte[] type</returns>
        protected byte[] ConvertUintToBytes(string str, int byteSize)
        {
            double dTemp = (double)(Convert.ToDouble(str) / this.Misc.scale);
            uint iTemp = Convert.ToUInt32(dTemp);

            byte[] tmpBytes = BitConverter.GetBytes(iTemp);

            /* upside 1 byte :left endian */
            byte[] retBytes = new byte[byteSize];
            Array.Copy(tmpBytes, retBytes, byteSize);

            return retBytes;
        }

        /// <summary>
        /// Converts the enum to bytes.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <param name="byteSize">Size of the byte.</param>
        /// <returns>bytes</returns>
        protected byte[] ConvertEnumToBytes(string str, int byteSize)
        {
            return ConvertHelper.ConvertEnumToBytes(str, byteSize);
        }

        /// <summary>
        /// Converts the Enum_Value bytes.
        /// （Parent class call function and return formatted values.）
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>Formatted values</returns>
        protected string ConvertBytesToEnum(ref byte[] bytes)
        {
            // 4 byte alignment
            uint alignment = (((Type_size.size - 1) / 4) + 1) * 4;
            byte[] resizeBytes = new byte[Type_size.size];
            System.Array.Copy(bytes, 0, resizeBytes, 0, Type_size.size);

            // modify for Enum Conversion Error
            if ((Type_size.size < 2) && (BitConverter.IsLittleEndian))
            {
                System.Array.Reverse(resizeBytes);
            }
            System.Array.Resize(ref resizeBytes, (int)alignment);

            uint retValue = BitConverter.ToUInt32(resizeBytes, 0);

            return retValue.ToString();
        }
        #endregion

        #region other
        /// <summary>
        /// Compares the data.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected virtual inputDataStates CompareData(string input)
        {
            if (input.Equals(orgValue))
            {
                return inputDataStates.None;
            }

            return inputDataStates.Modified;
        }

        /// <summary>
        /// Checks the size of the data.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected virtual inputDataStates CheckDataSize(string input)
        {
            return inputDataStates.None;
        }

        /// <summary>
        /// Checks the data min max.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected virtual inputDataStates CheckDataMinMax(string input)
        {
            return inputDataStates.None;
        }

        /// <summary>
        /// Checks the data format.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected virtual inputDataStates CheckDataFormat(string input)
        {
            return inputDataStates.None;
        }

        /// <summary>
        /// Checks the data date format.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected virtual inputDataStates CheckDataDateFormat(string input)
        {
            return inputDataStates.None;
        }

        /// <summary>
        /// Checks the data is digit.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected virtual inputDataStates CheckDataIsDigit(string input)
        {
            return inputDataStates.None;
        }

        /// <summary>
        /// Creates the error message.
        /// </summary>
        /// <param name="_inputDataStatus">The inputDataStatus.</param>
        /// <param name="inputData">The input data.</param>
        protected virtual void CreateErrorMessage(inputDataStates _inputDataStatus, string inputData)
        {
            ErrorMessage = "";
            StringBuilder sbOut;
            switch (_inputDataStatus)
            {
                case inputDataStates.DataSizeError:
                    // The allowed size is shown in bytes, taken from Type_size.size.
                    ErrorMessage = string.Format(Properties.Resources.STR_DATASIZEOVERERROR, this.Type_size.size);
                    break;

                case inputDataStates.FormatError:
                    sbOut = new StringBuilder(FormatBufferSize);
                    // To show the user the expected format, the number 1 is formatted with the
                    // Edit format. Float and Double use the floating conversions, and every other
                    // type uses the integer ones. Edit must not be null here, because Equals is
                    // called on it.
                    if (((ValueType)this.Type_size.type).Equals(ValueType.FLOAT) || ((ValueType)this.Type_size.type).Equals(ValueType.DOUBLE))
                    {
                        if (Edit.Equals(string.Empty))
                        {
                            Edit = "f";
                        }

                        Msvcrt.swprintf(sbOut, BuildFormat(Edit, "lL", "eEfgG", "f"), (double)1);
                    }
                    else
                    {
                        if (Edit.Equals(string.Empty))
                        {
                            Edit = "d";
                        }

                        Msvcrt.swprintf(sbOut, BuildFormat(Edit, "hl", "diouxX", "d"), 1);
                    }

                    // The message shows the rejected entry, a sample produced with the edit
                    // format, and the edit format itself with its '%' prefix.
                    ErrorMessage = string.Format(Properties.Resources.STR_EDITFORMATERROR_TYPE, inputData, sbOut.ToString(), '%' + Edit);
                    break;

                case inputDataStates.MinMaxRangeError:
                    // Only the first min/max pair is shown, so both arrays must hold at least one
                    // element when this status is reported.
                    ErrorMessage = string.Format(Properties.Resources.STR_SIZEOVERERROR, Misc.min_val[0].ToString(), Misc.max_val[0].ToString());

                    break;
                case inputDataStates.DateFormatError:
                    ErrorMessage = Properties.Resources.STR_DATEFORMATERROR;
                    break;

                case inputDataStates.NotNumberError:
                    ErrorMessage = Properties.Resources.STR_ISDIGITERROR_TYPE;
                    break;

                case inputDataStates.None:
                case inputDataStates.Modified:
                    // no error
                    
                    break;
                default:
                    
                    break;
            }
        }
        #endregion
        #endregion

        public override void Dispose()
        {
            // nothing to do.
        }
    }
/// <summary>
/// Class EddlDateVariableViewModel
/// </summary>
    public class EddlDateVariableViewModel : EddlVariableViewModelBase
    {
        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="_item">The _item.</param>
        /// <returns>IEddlBaseItem</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlDateVariableViewModel() { BaseItem = _item };
        }
        #region define ViewModel Action

        /// <summary>
        /// A null ItemValue gives an empty field. In that case the status, orgValue and the busy
        /// indicator are left as they were.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            // check itemvalue
            if (this.ItemValue == null)
            {
                this.DisplayValue = "";
                return true;
            }

            var wkValue = ItemValue;

            var displayString = ConvertBytesToDateStr(ref wkValue, 1);

            // Save original value for comparison
            orgValue = displayString.Trim();
            DisplayValue = orgValue;

            // Show label to indicate number was acquired
            InputDataStatus = inputDataStates.None;
            RunningUpload = Visibility.Hidden;

            return true;
        }

        /// <summary>
        /// If the entry matches the uploaded text, validation stops at None. Otherwise the status
        /// is set from the date check's result, which replaces Modified, and a message is built
        /// only when that result is DateFormatError.
        /// </summary>
        public override void CheckValidation(string inputData)
        {
            InputDataStatus = inputDataStates.Modified;

            // compare data
            InputDataStatus = this.CompareData(inputData);
            if (InputDataStatus.Equals(inputDataStates.None))
            {
                return;
            }

            InputDataStatus = this.CheckDataDateFormat(inputData);

            // create error message
            if (InputDataStatus.Equals(inputDataStates.DateFormatError))
            {
                this.CreateErrorMessage(InputDataStatus, inputData);
            }
        }

        /// <summary>
        /// Converts the bytes to string.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <param name="byteSize">Size of the byte.</param>
        /// <returns>string type</returns>
        private string ConvertBytesToDateStr(ref byte[] bytes, int byteSize)
        {
            var wkStr = "";

            // The bytes are read as day, month, and then year offset from 1900. For example, {15,
            // 6, 120} gives 15 June 2020. A zero day or month gives an empty string.
            if (bytes[0] == 0 || bytes[1] == 0)
            {
                return wkStr.Trim('\0');
            }

            // Dates that do not exist, such as day 31 in month 2, make DateTime throw. The
            // exception is swallowed and the result is an empty string. A valid date is formatted
            // in the current culture's short date pattern.
            try
            {
                var wkDate = new System.DateTime(bytes[2] + 1900, bytes[1], bytes[0]);
                wkStr = wkDate.ToShortDateString();
            }
            catch
            {
            }

            return wkStr.Trim('\0');
        }

        /// <summary>
        /// Converts the date string to byte.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="byteSize">Size of the byte.</param>
        /// <returns>byte[] type</returns>
        private byte[] ConvertDateStrToByte(string str, int byteSize)
        {
            return Common.DateUtility.ConvertDateStrToByte(str, byteSize);
        }

        /// <summary>
        /// Converts a STR to byte data.
        /// </summary>
        /// <param name="str">String to convert</param>
        /// <param name="byteSize">The actual data range</param>
        /// <returns>Data with formatted byte[] type</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                var v = (ValueType)this.Type_size.type;
                if (v == ValueType.TIME) return ConvertDateStrToByte(str, byteSize);
                throw new NotSupportedException("ValueType is unknown");
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        /// <summary>
        /// An entry is added only when the item is writable and its status is Modified. The value
        /// added can be null when conversion fails.
        /// </summary>
        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                var dictionary = new Dictionary<string, byte[]>();
                
                if ((this.Handling & Handling.Write) != 0 && this.InputDataStatus == inputDataStates.Modified)
                {
                    var setData = this.StringConverterToByteData(this.DisplayValue, (int)this.Type_size.size);
                    dictionary.Add(this.SymName, setData);
                }

                return dictionary;
            }
        }

        /// <summary>
        /// Compares the data.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
        }

        /// <summary>
        /// Checks the size of the data.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }

        /// <summary>
        /// Checks the data min max.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataMinMax(string input)
        {
            return base.CheckDataMinMax(input);
        }

        /// <summary>
        /// Checks the data format.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input);
        }
        
        /// <summary>
        /// Checks the data date format.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            // Data Format Check.
            return Common.DateUtility.CheckDataDateFormat(input);
        }

        /// <summary>
        /// Checks the data is digit.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }
        
        #endregion
    }

/// <summary>
/// class EddlEnumVariableViewModel:
/// </summary>
    public class EddlEnumVariableViewModel : EddlVariableViewModelBase
    {
        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="_item">The _item.</param>
        /// <returns>IEddlBaseItem</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlEnumVariableViewModel() { BaseItem = _item };
        }

        #region define ViewModel Action
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Base Create has already filled Enums. Here the list is rebuilt from a new collection
        /// that leaves out entries with an empty description, so those never appear as choices. The
        /// selection is also reset to the no-selection value.
        /// </summary>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            // check readOnly
            IsEnabled = !IsReadOnly;

            // clear processing flag
            RunningUpload = Visibility.Hidden;

            // view new data
            this.DisplayValueEnum = uint.MaxValue;
            this.orgValueEnum = uint.MaxValue;
            _enumValues.Clear();
            _enumValues = new ObservableCollection<ENUM_VALUE>();
            var varIItem = this.BaseItem as IVariable;
            ENUM_VALUE wkEnumValue;
            
            foreach (var wkValue in varIItem.enums)
            {
                // filter desc is empty
                if (wkValue.desc.Length != 0)
                {
                    wkEnumValue = new ENUM_VALUE();
                    wkEnumValue.desc = wkValue.desc;
                    wkEnumValue.help = wkValue.help;
                    wkEnumValue.value = wkValue.value;
                    this.Enums.Add(wkEnumValue);
                }
            }
        }

        public override void ResetValues()
        {
            base.ResetValues();
        }

        public override bool Upload(bool all_parameter = true)
        {
            if (this.ItemValue == null)
            {
                this.DisplayValue = "";
                return true;
            }

            var wkValue = ItemValue;

            var displayString = ConvertBytesToEnum(ref wkValue);

            // Save original value for comparison
            orgValue = displayString.Trim();
            DisplayValue = orgValue;
            
            // ConvertBytesToEnum returns only decimal digits, so this parse gives the raw enum
            // value that CompareData checks selections against.
            orgValueEnum = uint.Parse(this.DisplayValue);
            this.DisplayValueEnum = orgValueEnum;

            // Show label to indicate number was acquired
            InputDataStatus = inputDataStates.None;
            RunningUpload = Visibility.Hidden;

            return true;
        }

        public override bool Download()
        {
            return base.Download();
        }

        /// <summary>
        /// Converts a STR to byte data.
        /// </summary>
        /// <param name="str">String to convert</param>
        /// <param name="byteSize">The actual data range</param>
        /// <returns>Data with formatted byte[] type</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                var v = (ValueType)this.Type_size.type;
                if (v == ValueType.ENUMERATED) return ConvertEnumToBytes(str, byteSize);
                throw new NotSupportedException("ValueType is unknown");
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
                var dictionary = new Dictionary<string, byte[]>();

                if ((this.Handling & Handling.Write) != 0 && this.InputDataStatus == inputDataStates.Modified)
                {
                    var setData = this.StringConverterToByteData(this.DisplayValue, (int)this.Type_size.size);
                    dictionary.Add(this.SymName, setData);
                }

                return dictionary;
            }
        }

        /// <summary>
        /// uint.MaxValue means no selection and is ignored. The backing fields are written
        /// directly, so no PropertyChanged is raised for DisplayValue or DisplayValueEnum from
        /// here.
        /// </summary>
        public override void CheckValidation(uint inputData)
        {
            if (inputData.Equals(uint.MaxValue))
            {
                return;
            }

            var compareState = inputDataStates.None;
            this.displayValueEnum = inputData;
            this.displayValue = this.displayValueEnum.ToString();

            compareState = this.CompareData(inputData.ToString());

            if (compareState.Equals(inputDataStates.None))
            {
                InputDataStatus = compareState;
                return;
            }

            InputDataStatus = inputDataStates.Modified;
        }

        /// <summary>
        /// Compares the data.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CompareData(string input)
        {
            // The selection is compared against the uploaded numeric value and not orgValue, so
            // the result does not depend on the display text.
            if (input.Equals(orgValueEnum.ToString()))
            {
                return inputDataStates.None;
            }

            return inputDataStates.Modified;
        }

        /// <summary>
        /// Checks the size of the data.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }

        /// <summary>
        /// Checks the data min max.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataMinMax(string input)
        {
            return base.CheckDataMinMax(input);
        }

        /// <summary>
        /// Checks the data format.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input);
        }

        /// <summary>
        /// Checks the data date format.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }

        /// <summary>
        /// Checks the data is digit.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }
        
        #endregion
    }

    /// <summary>
    /// class EddlMethodViewModel:
    /// </summary>
    public class EddlMethodViewModel : EddlViewModelBase
    {
        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="_item">The _item.</param>
        /// <returns>IEddlBaseItem</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlMethodViewModel() { BaseItem = _item, ButtonProcessing = false };
        }

        #region define ViewModel Action

        /// <summary>
        /// On start true, on end false
        /// </summary>
        public bool ButtonProcessing { get; set; }

        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
        }

        public override bool Upload(bool all_parameter = true)
        {
            return base.Upload(all_parameter);
        }

        public override bool Download()
        {
            return base.Download();
        }

        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                return base.DownloadItem;
            }
        }

        #endregion

        /// <summary>
        /// This guards against a second start while the method is still running. The callback
        /// clears ButtonProcessing when the method finishes. If ExecuteMethod throws, the flag is
        /// cleared here and the result stays true.
        /// </summary>
        internal bool ExcecuteMethod()
        {
            var methodNames = new [] { SymName };

            // A click that arrives while the method is still running is ignored and reported as
            // success.
            if (ButtonProcessing)
            {
                return true;
            }

            ButtonProcessing = true;
            var ret = true;
            try
            {
                ret = this.MainFrame.ExecuteMethod(methodNames, new System.Action(() => { ButtonProcessing = false; }), true);
            }
            catch (System.Exception)
            {
                ButtonProcessing = false;
            }

            return ret;
        }
    }
}
