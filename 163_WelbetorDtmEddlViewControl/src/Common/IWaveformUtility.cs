namespace Welbetor.Dtm.EddlViewControl.Common
{
    using Welbetor.Dds.Hart;

    /// <summary>
    /// The extension Methods for the IWaveform
    /// </summary>
    public static class IWaveformUtility
    {
        /// <summary>
        ///  Judge whether Waveform's linetype is valid
        /// </summary>
        /// <param name="source">instance of IWaveform</param>
        /// <returns>True if valid.</returns>
        public static bool HasValidLineType(this IWaveform source)
        {
            // Null masks means not available. The bit is the same as for ISource line type.
            return source.masks != null && ((source.masks.attr_avail & 0x00000008) != 0);
        }

        /// <summary>
        ///  Judge whether source's linecolor is valid
        /// </summary>
        /// <param name="source">instance of IWaveform</param>
        /// <returns>True if valid.</returns>
        public static bool HasValidLineColor(this IWaveform source)
        {
            // Null masks means not available. The bit is the same as for ISource line color.
            return source.masks != null && ((source.masks.attr_avail & 0x00000040) != 0);
        }
    }
}
