using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.MessageInfos
{
    /// <summary>
    /// Input parameters for Output Information.
    /// </summary>
    [DataContract]
    public class OutputInformation
    {
        #region Differential Pressure

        /// <summary>
        /// Gets or sets DifferentialPressure value.
        /// </summary>
        [DataMember]
        public double DifferentialPressure
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets DifferentialPressureUnit value.
        /// </summary>
        [DataMember]
        public uint DifferentialPressureUnit
        {
            get;
            set;
        }

        #endregion

        #region Static Pressure

        /// <summary>
        /// Gets or sets StaticPressure value.
        /// </summary>
        [DataMember]
        public double StaticPressure
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets StaticPressureUnit value.
        /// </summary>
        [DataMember]
        public uint StaticPressureUnit
        {
            get;
            set;
        }
        #endregion

        #region External Temperature

        /// <summary>
        /// Gets or sets ExternalTemperature value.
        /// </summary>
        [DataMember]
        public double ExternalTemperature
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ExternalTemperatureUnit value.
        /// </summary>
        [DataMember]
        public uint ExternalTemperatureUnit
        {
            get;
            set;
        }

        #endregion

        #region FlowRate

        /// <summary>
        /// Gets or sets FlowRate value.
        /// </summary>
        [DataMember]
        public double FlowRate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets FlowRateUnit value.
        /// </summary>
        [DataMember]
        public uint FlowRateUnit
        {
            get;
            set;
        }

        #endregion

        #region Density

        /// <summary>
        /// Gets or sets DensityUnit value.
        /// </summary>
        [DataMember]
        public uint DensityUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Density value.
        /// </summary>
        [DataMember]
        public double Density
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Gets or sets DischargeCofficient value.
        /// </summary>
        [DataMember]
        public double DischargeCofficient
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets GasExpansionFactor value.
        /// </summary>
        [DataMember]
        public double GasExpansionFactor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ReynoldsNumber value.
        /// </summary>
        [DataMember]
        public double ReynoldsNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Viscosity value.
        /// </summary>
        [DataMember]
        public double Viscosity
        {
            get;
            set;
        }
    }
}
