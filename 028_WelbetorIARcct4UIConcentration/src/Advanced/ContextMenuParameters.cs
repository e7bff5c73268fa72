using System;
using System.Globalization;
using System.Windows.Data;

using Welbetor.IA.Rcct4.UI.Concentration.Standard;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;


namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Converts the context menu input parameters
    /// </summary>
    public class ContextMenuParametersConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converter method
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A result object is always returned, even when values is null.
            ContextMenuParameters converted = new ContextMenuParameters();

            if (values == null)
            {
                return converted;
            }
            // Items are matched by type, not by position. If two items have the same type, the
            // last one wins.
            foreach (var item in values)
            {
                if (item is DataGridViewModel)
                {
                    converted.DataContextParam = item as DataGridViewModel;
                }

                //if DataPairViewModel is null, when you click on the CTX when there is no item selected
                if (item is DataPairViewModel)
                {
                    DataPairViewModel selectedItem = item as DataPairViewModel;
                    converted.RowIndexParam = selectedItem;
                }
            }



            return converted;
        }

        /// <summary>
        /// Convert back method
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    // Helper class for Concentration
    public class ContextMenuParameters
    {
        private DataGridViewModel mDataContextParam;
        private DataPairViewModel mRowIndexParam;

        /// <summary>
        /// The user control datacontext
        /// </summary>
        public DataGridViewModel DataContextParam
        {
            // The getters never return null. A missing parameter yields a new default object that
            // is not tied to any grid.
            get
            {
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
        /// The row index of the datagrid that was right-clicked
        /// </summary>
        public DataPairViewModel RowIndexParam
        {
            get
            {
                // A row created here is not a member of any grid's DataCollection.
                if (mRowIndexParam == null)
                {
                    mRowIndexParam = new AdvancedDataPairViewModel();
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
