using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    /// <summary>
    /// FuncId15005 WriteDensTempConUnitRequest
    /// </summary>
    [DataContract]
    public sealed class WriteDensTempConUnitRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Gets or sets temperature unit
        /// </summary>
        [DataMember]
        public EnumUnit TemperatureUnit { get; private set; }

        /// <summary>
        /// Gets or sets density unit
        /// </summary>
        [DataMember]
        public EnumUnit DensityUnit { get; private set; }

        /// <summary>
        /// Gets or sets concentration unit
        /// </summary>
        [DataMember]
        public EnumUnit ConcentrationUnit { get; private set; }

        /// <summary>
        /// Gets or sets setnumber
        /// </summary>
        [DataMember]
        public int SetNumber { get; private set; }

        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        /// <param name="densityUnit"></param>
        /// <param name="temperatureUnit"></param>
        /// <param name="concentrationUnit"></param>
        /// <param name="setNumber"></param>
        public WriteDensTempConUnitRequestMessage(Guid invokeId, EnumUnit densityUnit, EnumUnit temperatureUnit, EnumUnit concentrationUnit, int setNumber)
            : base(invokeId)
        {
            // Assignment order does not match the parameter list: density, temperature and
            // concentration are passed positionally, so swapping arguments at a call site silently
            // writes the wrong units.
            this.DensityUnit = densityUnit;
            this.TemperatureUnit = temperatureUnit;
            this.ConcentrationUnit = concentrationUnit;
            // SetNumber is not range-checked here.
            this.SetNumber = setNumber;
        }
    }
}
