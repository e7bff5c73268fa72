using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.MessageInfos
{
    /// <summary>
    /// Input parameters for Absolute Pressure.
    /// </summary>
    [DataContract]
    public class AbsoluteInformation
    {
        /// <summary>
        /// Sets absolutes value.
        /// </summary>
        [DataMember]
        public uint Value
        {
            get;
            set;
        }
    }
}
