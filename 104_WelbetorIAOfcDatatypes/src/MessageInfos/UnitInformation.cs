using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.MessageInfos
{
    /// <summary>
    /// Input parameters for Unit Information.
    /// </summary>
    [DataContract]
    [KnownType(typeof(UnitItem))]
    public class UnitInformation
    {
        /// <summary>
        /// Gets or sets DifferentialPressureUnits value.
        /// </summary>
        [DataMember]
        public IEnumerable<UnitItem> DifferentialPressureUnits
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets StaticPressureUnits value.
        /// </summary>
        [DataMember]
        public IEnumerable<UnitItem> StaticPressureUnits
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ExternalTemperatureUnits value.
        /// </summary>
        [DataMember]
        public IEnumerable<UnitItem> ExternalTemperatureUnits
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets FlowRateUnits value.
        /// </summary>
        [DataMember]
        public IEnumerable<UnitItem> FlowRateUnits
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets DensityUnits value.
        /// </summary>
        [DataMember]
        public IEnumerable<UnitItem> DensityUnits
        {
            get;
            set;
        }
    }
}
