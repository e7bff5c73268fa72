namespace Welbetor.IA.DRS.Service.UI.ViewModel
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
        PackedASCII,
        Date,
        ErrorRecord
    }

    /// <summary>
    /// The two modules of the DRS: Module1 reads the plain variable names, Module2 the names with
    /// the suffix "2".
    /// </summary>
    public enum Modules
    {
        Module1,
        Module2
    }
}
