/*
 * Models natural-gas mole composition entries for a data grid. MoleItemInfo carries one
 * component's number, name, allowed percent range, out-of-range message and current percent.
 * MoleComponentTypeInfo groups such items under a method ID and name,
 * MoleComponentTypeInfoConfiguration holds a list of those groups, and all three are marked for
 * data-contract serialization. A MoleViewModel is built from one MoleItemInfo, checks its percent
 * against the range when binding asks for errors, and reports each result through the
 * OnDataGridChanged callback; MoleComponentViewModel exposes a collection of these rows with a
 * read-only flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes;
using System.Windows.Controls;
using System.Windows;
using Welbetor.IA.FlowNavigator.Help;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using System.ComponentModel;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.NaturalGasSetup
{
    [DataContract]
    [KnownType(typeof(MoleItemInfo))]
    public class MoleComponentTypeInfo
    {
        [DataMember]
        private int methodId;

        [DataMember]
        private string methodName;

        [DataMember]
        private List<MoleItemInfo> moleItemInfos;

        public MoleComponentTypeInfo(int methodId, string methodName, List<MoleItemInfo> moleItemInfos)
        {
            this.methodId = methodId;
            this.methodName = methodName;
            this.moleItemInfos = moleItemInfos;
        }

        public int MethodId
        {
            get { return methodId; }
        }

        public string MethodName
        {
            get { return methodName; }
        }

        public IEnumerable<MoleItemInfo> MoleItemInfos
        {
            get { return moleItemInfos; }
        }
    }

    [DataContract]
    [KnownType(typeof(MoleComponentTypeInfo))]
    public class MoleComponentTypeInfoConfiguration
    {
        [DataMember]
        private List<MoleComponentTypeInfo> moleComponentTypeInfos;

        public MoleComponentTypeInfoConfiguration(List<MoleComponentTypeInfo> moleComponentTypeInfos)
        {
            this.moleComponentTypeInfos = moleComponentTypeInfos;
        }

        public IEnumerable<MoleComponentTypeInfo> MoleComponentTypeInfos
        {
            get { return moleComponentTypeInfos; }
        }
    }

    /// <summary>
    /// Derives from the FlowNavigator.Help ViewModelBase, while MoleViewModel below derives from
    /// the Fcw.Datatypes one; the names are written in full because both namespaces are imported.
    /// </summary>
    public class MoleComponentViewModel : Welbetor.IA.FlowNavigator.Help.ViewModelBase
    {
        private bool isReadOnly;

        private ObservableCollection<MoleViewModel> moleComponent;

        [Validate("MoleComponent")]
        public ObservableCollection<MoleViewModel> MoleComponent
        {
            get
            {
                return moleComponent;
            }
            set
            {
                moleComponent = value;
                OnPropertyChanged("MoleComponent");
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
        }        
    }

    [DataContract]
    public class MoleItemInfo
    {
        [DataMember]
        private string componentName;

        [DataMember]
        private int componentNumber;

        [DataMember]
        private string errorMessage;

        [DataMember]
        private decimal lowerRange;

        [DataMember]
        private decimal upperRange;


        /// <summary>
        /// upperRange comes before lowerRange in the parameters, so swapping the two arguments
        /// inverts the range and makes every value fail the check in MoleViewModel.
        /// </summary>
        public MoleItemInfo(int componentNumber, string componentName, decimal upperRange, decimal lowerRange, string errorMessage, decimal molePercent)
        {
            this.componentNumber = componentNumber;
            this.componentName = componentName;
            this.upperRange = upperRange;
            this.lowerRange = lowerRange;
            this.errorMessage = errorMessage;
            this.MolePercent = molePercent;
        }

        /// <summary>
        /// MolePercent is the only member with a public setter and the only public DataMember
        /// property; the other values are private fields behind getters.
        /// </summary>
        [DataMember]
        public decimal MolePercent { get; set; }

        public int ComponentNumber
        {
            get
            {
                return componentNumber;
            }
        }

        public string ComponentName
        {
            get
            {
                return componentName;
            }
        }

        public decimal UpperRange
        {
            get
            {
                return upperRange;
            }
        }

        public decimal LowerRange
        {
            get
            {
                return lowerRange;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
        }  


    }

    public class MoleViewModel : Welbetor.IA.Fcw.Datatypes.ViewModelBase, IDataErrorInfo
    {
        private decimal molePercent;
        private readonly decimal upperRange;
        private readonly decimal lowerRange;
        private readonly string errorMessage;

        public bool IsValid
        {
            get
            {
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }

        public DataGridChanged OnDataGridChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Receives the component number, with true when the percent is outside its range and false
        /// when it is inside.
        /// </summary>
        public delegate void DataGridChanged(int componentNumber, bool isReadOnly);

        public int Number { get; set; }

        [Validate("MolePercent")]
        public decimal MolePercent
        {
            get
            {
                return molePercent;
            }
            set
            {
                // Raises PropertyChanged only on a real change, so assigning the same value raises
                // nothing.
                if (value != molePercent)
                {
                    molePercent = value;
                    OnPropertyChanged("MolePercent");
                }
            }
        }

        public string ComponentName { get; set; }

        /// <summary>
        /// Leaves both range bounds at zero and the message null, so only a percent of exactly 0
        /// passes the range check.
        /// </summary>
        public MoleViewModel()
        {
        }

        public MoleViewModel(MoleItemInfo moleInfo)
        {
            if (moleInfo == null)
            {
                throw new ArgumentNullException("moleInfo");
            }

            this.Number = moleInfo.ComponentNumber;
            this.ComponentName = moleInfo.ComponentName;
            // Writes the backing field directly, so construction raises no PropertyChanged.
            this.molePercent = moleInfo.MolePercent;
            this.upperRange = moleInfo.UpperRange;
            this.lowerRange = moleInfo.LowerRange;
            this.errorMessage = moleInfo.ErrorMessage;
        }

        public string Error { get; private set; }

        public string this[string propertyName]
        {
            get
            {
                return PerformValidation(propertyName);
            }
        }

        private string PerformValidation(string propertyName)
        {
            // Cleared on every call, so a message from an earlier failing check does not remain
            // once the value is back in range or another property is queried.
            Error = null;
            if (propertyName == "MolePercent")
            {
                // Both bounds are inclusive: with lowerRange 0 and upperRange 100, a value of 100
                // passes, while 100.5 sets Error and reports true. OnDataGridChanged is invoked
                // with no null check, so it has to be assigned before the binding asks about
                // MolePercent.
                if (MolePercent < lowerRange || MolePercent > upperRange)
                {
                    Error = errorMessage;
                    OnDataGridChanged(Number, true);
                }
                else
                {
                    OnDataGridChanged(Number, false);
                }
            }
            return Error;
        }
    }
}
