namespace Fdt.Dtm.Infrastructure.DataTypes
{
    /// <summary>
    /// Results start in Standby; the other states are reached from Executing.
    /// </summary>
    public enum ExecutionState
    {
        Standby,
        /// <summary>
        /// executing
        /// Standby -> Executing
        /// </summary>
        Executing,
        /// <summary>
        /// cancel.
        /// Executing -> Canceled
        /// </summary>
        Canceled,
        /// <summary>
        /// suspend
        /// Executing -> Suspended
        /// </summary>
        Suspended,//reserved

        /// <summary>
        /// exception occurred
        /// Executing -> ExceptionOccurred
        /// </summary>
        ExceptionOccurred,

        /// <summary>
        /// completed
        /// Executing -> Completed
        /// </summary>
        Completed,
    }
}
