using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Asks the driver to activate; it carries no data beyond the base request id.
    /// </summary>
    public partial class ActivateDtmRequestMessage:VerificationToolRequestMessage
    {
    }
}
