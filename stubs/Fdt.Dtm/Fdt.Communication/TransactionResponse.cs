// Stand-in for the FDT 2 standard library type Fdt.Communication.TransactionResponse: base of the protocol-specific communication responses; ErrorInformation is null when the transaction succeeded.
namespace Fdt.Communication
{
    public abstract class TransactionResponse
    {
        public CommunicationError ErrorInformation { get; set; }
    }
}
