using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes
{
    /// <summary>
    /// Abstract base class <c>DownloadResponse</c>
    /// </summary>
    [DataContract]
    public abstract class DownloadResponse
    {
        #region Public Members

        /// <summary>
        /// Gets or sets the bool value which is displayed in the result page to know whether the coefficient is existing
        /// or not
        /// </summary>
        [DataMember]
        public bool IsCoefficientExisting { get; set; }

        /// <summary>
        /// Gets or sets the bool value which is displayed in the result page to know whether the Density Unit is conflict
        /// or not
        /// </summary>
        [DataMember]
        public bool IsDensityUnitConflict { get; set; }

        /// <summary>
        /// Gets or sets the bool value which is displayed in the result page to know whether the Temperature Unit is conflict
        /// or not
        /// </summary>
        [DataMember]
        public bool IsTemperatureUnitConflict { get; set; }

        /// <summary>
        /// Gets or sets the bool value which is displayed in the result page to know whether the Temperature in the file
        /// has SI Unit or Not
        /// </summary>
        [DataMember]
        public bool IsTemperatureSIUnitViolation { get; set; }

        /// <summary>
        /// Gets or sets the bool value which is displayed in the result page to know whether the Density in the file has
        /// SI Unit or Not
        /// </summary>
        [DataMember]
        public bool IsDensitySIUnitViolation { get; set; }

        /// <summary>
        /// Gets or sets the bool value which is displayed in the result page to know whether the Concentration in the file
        /// has SI Unit or Not
        /// </summary>
        [DataMember]
        public bool IsConcentrationSIUnitViolation { get; set; }

        /// <summary>
        /// Gets or sets the exception message which is displayed in the result page when an exception is thrown
        /// while downloading the coefficients
        /// </summary>
        [DataMember]
        public string DownloadException { get; set; }

        #endregion Public Members
    }
}
