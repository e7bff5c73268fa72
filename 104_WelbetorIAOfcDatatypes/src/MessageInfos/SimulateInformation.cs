using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.MessageInfos
{
    /// <summary>
    /// Input parameters for Open/Close Simulation.
    /// </summary>
    [DataContract]
    public class SimulateInformation
    {
        #region Differential Pressure

        /// <summary>
        /// Gets or sets DifferentialPressure value.
        /// </summary>
        [DataMember]
        public float DifferentialPressure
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
        public float StaticPressure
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
        public float ExternalTemperature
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
    }
}
