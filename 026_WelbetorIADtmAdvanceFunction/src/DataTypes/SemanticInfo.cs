/*
 * Abstract base for protocol-specific parameter addressing. Its KnownType attributes register the
 * FF, PROFIBUS and HART classes, so a SemanticInfo member can carry any of them.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Communication.FF;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Communication.HART;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Communication.Profibus;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [KnownType(typeof(FFSemanticInfo))]
    [DataContract]
    [KnownType(typeof(ProfibusSemanticInfo))]
    [KnownType(typeof(HartSemanticInfo))]
    public abstract class SemanticInfo
    {
    }
}
