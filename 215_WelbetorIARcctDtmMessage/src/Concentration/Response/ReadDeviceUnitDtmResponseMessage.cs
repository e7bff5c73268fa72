using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    /// <summary>
    /// FuncId 45410 ReadDeviceUnitDtm
    /// </summary>
    [DataContract]
    public sealed class ReadDeviceUnitDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets or sets the flag of exception
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }
        
        /// <summary>
        /// Gets or sets the error information
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }
        
        /// <summary>
        /// Gets or sets the density unit
        /// </summary>
        [DataMember]
        public int DensityUnitCode { get; private set; }

        /// <summary>
        /// Gets or sets the density Unit
        /// </summary>
        public EnumUnit DensityUnit
        {
            // The cast does not validate the code; a value with no matching EnumUnit member yields
            // an unnamed enum value instead of an error. These computed properties are not data
            // members, so only the int codes cross the wire.
            get { return (EnumUnit)this.DensityUnitCode; }
        }
      
        /// <summary>
        /// Gets or sets the temperature Unit
        /// </summary>
        [DataMember]
        public int TemperatureUnitCode { get; private set; }

        /// <summary>
        /// Gets or sets the temperature Unit
        /// </summary>
        public EnumUnit TemperatureUnit
        {
            get { return (EnumUnit)this.TemperatureUnitCode; }
        }

        /// <summary>
        /// Gets or sets the concentration Unit
        /// </summary>
        [DataMember]
        public int ConcentrationUnitCode { get; private set; }

        /// <summary>
        /// Gets or sets the concentration Unit
        /// </summary>
        public EnumUnit ConcentrationUnit
        {
            // ConcentrationUnitCode defaults to 0 when omitted, so this property then returns
            // whatever EnumUnit value 0 maps to.
            get { return (EnumUnit)this.ConcentrationUnitCode; }
        }

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="densityUnit">density unit</param>
        /// <param name="temperatureUnit">temperature unit</param>
        /// <param name="concentrationUnit">concentration unit</param>
        /// <param name="hasError">flag of exception</param>
        /// <param name="errInfo">exception message</param>
        public ReadDeviceUnitDtmResponseMessage(int densityUnit, int temperatureUnit, int concentrationUnit = 0, bool hasError = false, ErrorInformation errInfo = null)
        {
            // Codes are stored as raw ints and reach the enum only through the getters above.
            this.DensityUnitCode = densityUnit;
            this.TemperatureUnitCode = temperatureUnit;
            this.ConcentrationUnitCode = concentrationUnit;
            this.HasError = hasError;
            this.ErrorInformation = errInfo;
        }
    }
}
