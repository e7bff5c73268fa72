using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    /// <summary>
    /// Represents dtm request message to Write Density and Temperature
    /// </summary>
    [DataContract]
    public sealed class WriteDensTempUnitDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Gets the Temperature unit
        /// </summary>
        [DataMember]
        public EnumUnit TemperatureUnit { get; private set; }
        /// <summary>
        /// Gets the Density unit
        /// </summary>
        [DataMember]
        public EnumUnit DensityUnit { get; private set; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="invokeId"></param>
        /// <param name="densityUnit"></param>
        /// <param name="temperatureUnit"></param>
        public WriteDensTempUnitDtmRequestMessage(Guid invokeId,EnumUnit densityUnit, EnumUnit temperatureUnit) : base(invokeId)
        {
            // The constructor takes density before temperature while the properties are declared
            // the other way round; swapping the two arguments compiles without any error.
            DensityUnit = densityUnit;
            TemperatureUnit = temperatureUnit;
        }
    }
}
