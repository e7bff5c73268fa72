namespace Welbetor.Dtm.EddlViewControl.Common
{
    using Welbetor.Dds.Hart;

    /// <summary>
    /// The extension Methods for the ISource
    /// </summary>
    public static class ISourceUtility
    {
        /// <summary>
        /// Judge whether source's linetype is valid
        /// </summary>
        /// <param name="source">instance of ISource</param>
        /// <returns>True if valid.</returns>
        public static bool HasValidLineType(this ISource source)
        {
            // Null masks means not available. Only bit 0x8 is tested, the same bit
            // IWaveformUtility uses.
            return source.masks != null && ((source.masks.attr_avail & 0x00000008) != 0);
        }

        /// <summary>
        /// Judge whether source's linecolor is valid
        /// </summary>
        /// <param name="source">instance of ISource</param>
        /// <returns>True if valid.</returns>

        public static bool HasValidLineColor(this ISource source)
        {
            // Null masks means not available. Only bit 0x40 is tested.
            return source.masks != null && ((source.masks.attr_avail & 0x00000040) != 0);
        }
    }
}
