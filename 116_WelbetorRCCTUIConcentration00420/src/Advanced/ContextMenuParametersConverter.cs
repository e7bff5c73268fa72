using System;
using System.Globalization;
using System.Windows.Data;
using Welbetor.RCCT.UI.Concentration_004204.Properties;
using Welbetor.RCCT.UI.Concentration_004204.Standard;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// Use to convert input values into its targettype 
    ///  </summary>
    public class ContextMenuParametersConverter : IMultiValueConverter
    {
        /// <summary>
        /// Use to Cconvert input values into its target type.
        /// </summary>
        /// <param name="values">
        /// An System.Array of values that have been produced by the binding targets in a System.Windows.Data.MultiBinding.
        /// </param>
        /// <param name="targetType">
        /// The type of binding target property.
        /// </param>
        /// <param name="parameter">
        /// The converter parameter to use.
        /// </param>
        /// <param name="culture">
        /// The culture to use in the converter.
        /// </param>
        /// <returns>
        /// A ContextMenuParameters that contains all values from the input values.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Collects the grid and the row from the multi-binding values in any order; anything
            // else is ignored.
            var returnValue = new ContextMenuParameters();

            foreach (var item in values)
            {
                // If several values have the same type, the last one wins.
                if (item is DataGridViewModel)
                {
                    returnValue.DataContextParam = item as DataGridViewModel;
                }
                if (item is DataPairViewModel)
                {
                    var row = item as DataPairViewModel;
                    returnValue.RowIndexParam = row;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Use to Convert target type can not Back
        /// </summary>
        /// <param name="value">
        /// The output value to convert.
        /// </param>
        /// <param name="targetTypes">
        /// An System.Array of types to convert to.  The array length indicates the number and types of values that are 
        /// suggested for the method to return.
        /// </param>
        /// <param name="parameter">
        /// The converter parameter to use.
        /// </param>
        /// <param name="culture">
        /// The culture to use in the converter
        /// </param>
        /// <returns>Not supported exception</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only: the parameters go only from the bindings to the command.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Use to Context Menu Parameters
    /// </summary>
    public class ContextMenuParameters
    {
        private DataGridViewModel mDataContextParam;
        private DataPairViewModel mRowIndexParam;

        /// <summary>
        /// Get or Set DataGrid
        /// </summary>
        public DataGridViewModel DataContextParam
        {
            get
            {
                // When the converter received no grid, reading this returns a new, empty grid view
                // model rather than null; that object is not connected to any view.
                if (mDataContextParam == null)
                {
                    mDataContextParam = new DataGridViewModel();
                }
                return mDataContextParam;
            }
            set
            {
                mDataContextParam = value;
            }
        }

        /// <summary>
        /// Get or Set DataPair 
        /// </summary>
        public DataPairViewModel RowIndexParam
        {
            get
            {
                // Returns a new, unattached row rather than null. That row is not in any
                // collection, so PasteFromClipboard's IndexOf would give -1 for it.
                if (mRowIndexParam == null)
                {
                    mRowIndexParam = new DataPairViewModel();
                }
                return mRowIndexParam;
            }
            set
            {
                mRowIndexParam = value;
            }
        }
    }
}
