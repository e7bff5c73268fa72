namespace Welbetor.IA.Rcct4.Dtm.Handler
{
    /// <summary>
    /// Ids of device parameters that the handlers request by name.
    /// </summary>
    public static class RcctParameterConstant
    {
        /// <summary>
        /// RcctParameter ids read by the Tu/HC verification handlers.
        /// </summary>
        public enum SpecificParameterId
        {
            /// <summary>Tu/HC current result number (which of the 20 results was written last).</summary>
            RequestTuHCCurrentResultNumber = 7002071,

            /// <summary>Progress of the running Tu/HC procedure, in percent.</summary>
            RequestTuHCProcedureProgressPercentage = 7002253
        }
    }
}
