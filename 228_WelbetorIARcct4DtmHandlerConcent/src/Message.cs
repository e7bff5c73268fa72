namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    /// <summary>
    /// Error texts the concentration handlers put in their responses.
    /// </summary>
    internal static class Message
    {
        internal const string ERR_CONFIG_WRITE_DENS_TEMP_UNIT_FAILED_TITLE = "Write Unit";
        internal const string ERR_CONFIG_WRITE_DENS_TEMP_UNIT_FAILED_MESSAGE = "Writing the density and temperature unit to the device failed.";
    }
}
