using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Welbetor.IA.SELVATRA.Maintenance.Datatypes
{
    /// <summary>
    /// One sub-band condition entry of ReadSubBandConditionInfoResponseMessage.
    /// </summary>
    [DataContract]
    public class I_M_SubbandCondition
    {
    }

    /// <summary>
    /// The summary of the sub-band conditions.
    /// </summary>
    [DataContract]
    public class I_M_SubbandConditionResult
    {
    }

    /// <summary>
    /// The base or latch sub-band conditions.
    /// </summary>
    [CollectionDataContract]
    public class I_M_SubbandConditionList : List<I_M_SubbandCondition>
    {
    }
}
