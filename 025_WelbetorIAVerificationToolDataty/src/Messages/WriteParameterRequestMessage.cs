using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Write request; it carries no data beyond the base request id.
    /// </summary>
    public partial class WriteParameterRequestMessage: VerificationToolRequestMessage
    {
    }
}
