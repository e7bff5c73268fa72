using System.Collections.Generic;
using Welbetor.IA.DRS.Datatypes.Data;
using System.Runtime.Serialization;

namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// Response Message for Reading Tank calculation results
    /// </summary>
    [DataContract]
    [KnownType(typeof(TankCalculationResult))]
    public class TankResultsReadResponseMessage : DRSResponseMessage
    {
        /// <summary>
        /// Is the reading succeeed
        /// </summary>
        [DataMember]
        public bool IsSucceed { get; set; }

        /// <summary>
        /// Memo name of the tank. Only valid when IsSucceed is true.
        /// </summary>
        [DataMember]
        public string TankMemo { get; set; }

        /// <summary>
        /// Number of points in the historical data returned in the response. Only valid when IsSucceed is true.
        /// </summary>
        [DataMember]
        public int NumOfPoints { get; set; }

        /// <summary>
        /// Historical data. Only valid when IsSucceed is true
        /// </summary>
        [DataMember]
        public IList<TankCalculationResult> Results { get; set; }
    }
}
