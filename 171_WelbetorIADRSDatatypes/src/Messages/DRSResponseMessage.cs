using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the DRSResponseMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    [System.Runtime.Serialization.KnownType(typeof(TankResultsWriteResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(TankResultsReadResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(GetDtmOnlineStateResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(UIParametersReadResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(UIParametersWriteResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(TankCheckResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(TankCalculationResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(TankCalculateVolumeResponseMessage))]

    public abstract class DRSResponseMessage : AdvanceFunctionResponseMessage
    {   
    }
}
