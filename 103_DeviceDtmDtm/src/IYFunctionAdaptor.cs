/*
 * Exposes one read-only property that yields a YFunctionAdaptor instance.
 */
namespace DeviceDtm.Dtm
{
    // YFunctionAdapter Interface
    public interface IYFunctionAdaptor
    {
        YFunctionAdaptor GetYFunctionAdaptor { get; }
    }
}
