using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.MessageInfos
{
    /// <summary>
    /// Input parameters for Current Unit Information.
    /// </summary>
    [DataContract]
    public class CurrentUnitInformation
    {
        /// <summary>
        /// Sets DifferentialPressureUnit value.
        /// </summary>
        [DataMember]
        public uint DifferentialPressureUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Sets StaticPressureUnit value.
        /// </summary>
        [DataMember]
        public uint StaticPressureUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Sets ExternalTemperatureUnit value.
        /// </summary>
        [DataMember]
        public uint ExternalTemperatureUnit
        {
            get;
            set;
        }
    }
}
