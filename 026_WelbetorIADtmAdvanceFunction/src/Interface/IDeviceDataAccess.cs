namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    /// <summary>
    /// Reads and writes parameters in the connected device; the function reaches it through
    /// IFunctionAdaptor.DeviceDataAccess.
    /// </summary>
    public interface IDeviceDataAccess : IDataAccess
    {
    }
}
