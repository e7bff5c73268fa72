// Stand-in for the FDT 2 standard library type Fdt.Communication.TransactionRequest: base of the protocol-specific communication requests.
namespace Fdt.Communication
{
    public abstract class TransactionRequest
    {
    }
}
