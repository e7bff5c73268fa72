namespace Welbetor.IA.EJX910.Service.Datatypes.Parameter
{
    /// <summary>
    /// How a service parameter value is decoded for display (see ServiceParameterConverter.Convert).
    /// </summary>
    public enum DisplayFormats
    {
        Hex,
        Float,
        Unsigned8,
        Unsigned16,
        Unsigned32,
        IntervalTime,
        TotalSec,
        String,
        Date,
        ErrorRecord
    }
}
