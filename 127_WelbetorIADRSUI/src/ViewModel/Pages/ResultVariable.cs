/*
 * Holds one editable result number with validation and a modified flag measured against a
 * baseline. SetInitValue sets the baseline rounded to three decimals and feeds the value through
 * EditingValue, which parses, rounds, range-checks level points and only then updates ResultValue.
 * IsModified compares the baseline with ResultValue, and ResetModifiedState moves the baseline to
 * the current value. Each accepted ResultValue change calls RefreshAction when one is set.
 */
using System;
using WPF.MVVM.Componets;
using Welbetor.IA.DRS.UI.Resources;
using Welbetor.IA.DRS.UI.Model;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public class ResultVariable : DataErrorInfoObject
    {
        /// <summary>
        /// -1 is the baseline when none has been taken; IsModified then reads true unless
        /// ResultValue is itself -1.
        /// </summary>
        private double originalValue = -1;
        private ResultPointType pointType;
        private double resultValue;
        private double editingValue;
        private bool isIncreasedValue = true;

        public Action RefreshAction { get; set; }

        private bool isEditable = true;
        private string resultUnit;

        public string Name { get; set; }

        public double OriginalValue
        {
            get { return originalValue; }
        }

        public ResultPointType PointType
        {
            get { return pointType; }
            set { pointType = value; }
        }

        public void ResetModifiedState()
        {
            originalValue = ResultValue; 
            RaisePropertyChanged("IsModified");
        }

        public void SetInitValue(double value, bool modified = false, ResultPointType pointType = ResultPointType.Normal)
        {
            this.PointType = pointType;
            // Example: SetInitValue(1.23456) stores baseline 1.235; EditingValue rounds the same
            // input to 1.235, so IsModified is false. With modified true the baseline is -1,
            // forcing IsModified true.
            originalValue = modified ? -1 : double.Parse(value.ToString("F3"));
            EditingValue = value.ToString();
            RaisePropertyChanged("ResultValue");
            RaisePropertyChanged("EditingValue");
            RaisePropertyChanged("IsModified");
            RaisePropertyChanged("IsIncreasedValue");
        }

        public double ResultValue
        {
            get { return resultValue; }
            set
            {
                // Setting ResultValue directly skips parsing, rounding and the range check.
                resultValue = value;
                RaisePropertyChanged("ResultValue");
                if (RefreshAction != null)
                {
                    RefreshAction();
                }
            }
        }

        public string EditingValue
        {
            get
            {
                return editingValue.ToString("F3");
            }
            set
            {
                double resultValue;
                // Unparsable text leaves the value alone; raising the change makes the binding
                // re-read the current formatted value.
                if (!double.TryParse(value, out resultValue))
                {
                    RaisePropertyChanged("EditingValue");
                    return;
                }
                resultValue = double.Parse(resultValue.ToString("F3"));
                // editingValue is stored before the range check, so a rejected level value still
                // shows as text while ResultValue keeps its old number.
                editingValue = resultValue;
                if(PointType == ResultPointType.LevelPoint)
                {
                    // Level points must lie strictly between 0 and the shared FullPoint; for
                    // FullPoint 10, both 10.000 and 0.000 are rejected.
                    if(resultValue <= 0.000 || resultValue >= UIParameters.Instance.Parameters.FullPoint)
                    {
                        AddDataError("EditingValue", string.Format(Strings.ErrorMsg_RangeOfValue, Name, (0.000).ToString("F3") , (UIParameters.Instance.Parameters.FullPoint).ToString("F3")));
                        RaisePropertyChanged("EditingValue");
                        return;
                    }
                }
                RemoveDataError("EditingValue");
                ResultValue = editingValue;
                RaisePropertyChanged("EditingValue");
                RaisePropertyChanged("IsModified");
                RaisePropertyChanged("IsIncreasedValue");
            }
        }

        public bool IsIncreasedValue
        {
            get { return isIncreasedValue; }
            set
            {
                isIncreasedValue = value;
                RaisePropertyChanged("IsIncreasedValue");
            }
        }

        public bool IsModified
        {
            get
            {
                return !(originalValue == ResultValue);
            }
        }

        public bool IsEditable
        {
            get
            {
                return isEditable;
            }
            set
            {
                isEditable = value;
                RaisePropertyChanged("IsEditable");
            }
        }

        public string ResultUnit
        {
            get
            {
                return resultUnit;
            }
            set
            {
                resultUnit = value;
                RaisePropertyChanged("ResultUnit");
            }
        }
    }
}
