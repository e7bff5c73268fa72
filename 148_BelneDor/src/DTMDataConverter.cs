namespace BelneDor
{
    /// <summary>
    /// The data conversions between device bytes and values (packed ASCII, IEEE float, dates,
    /// hex strings) under the name the module code uses; they are those of ServiceCommonUtils.
    /// </summary>
    public class DTMDataConverter : ServiceCommonUtils.DTMDataConverter
    {
    }
}
