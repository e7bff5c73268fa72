using System.Collections.Generic;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;
namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// View for Advanced Report
    /// </summary>
    public interface IAdvancedReportView
    {
        /// <summary>
        /// Gets or sets the HeaderName.
        /// </summary>
        string HeaderName { get; set; }

        /// <summary>
        /// Gets or sets the DetectorTypeInfo.
        /// </summary>
        string DetectorTypeInfo { get; set; }

        /// <summary>
        /// Gets or sets the CalibrationInfo.
        /// </summary>
        string CalibrationInfo { get; set; }

        /// <summary>
        /// Gets or sets the DensityUnit.
        /// </summary>
        string DensityUnit { get; set; }

        /// <summary>
        /// Gets or sets the ConcentrationUnit.
        /// </summary>
        string ConcentrationUnit { get; set; }

        /// <summary>
        /// Gets the DataRanges.
        /// </summary>
        List<DataRange> DataRanges { get; }

        /// <summary>
        /// Gets or Sets the viewmodel for the data1.
        /// </summary>
        AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel1 { get; set; }

        /// <summary>
        /// Gets or Sets the viewmodel for the data2.
        /// </summary>
        AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel2 { get; set; }

        /// <summary>
        /// Gets or Sets the viewmodel for the data3.
        /// </summary>
        AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel3 { get; set; }

        /// <summary>
        /// Gets or Sets the viewmodel for the data4.
        /// </summary>
        AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel4 { get; set; }

        /// <summary>
        /// Gets or Sets the viewmodel for the data5.
        /// </summary>
        AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel5 { get; set; }

        /// <summary>
        /// Gets or Sets the viewmodel for the data6.
        /// </summary>
        AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel6 { get; set; }

        /// <summary>
        /// Gets or Sets the viewmodel for the data7.
        /// </summary>
        AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel7 { get; set; }

        /// <summary>
        /// Gets or Sets the viewmodel for the data8.
        /// </summary>
        AdvancedErrorEstCollectionViewModel AdvancedErrorEstCollectionViewModel8 { get; set; }

        /// <summary>
        /// Load Input Report Data
        /// </summary>
        void LoadReport();
    }
}
