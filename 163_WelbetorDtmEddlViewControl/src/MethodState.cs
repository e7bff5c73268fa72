namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Mehtod State
    /// </summary>
    public enum MethodState
    {
        /// <summary>
        /// Idle state, no communication is executing.
        /// </summary>
        Standby,

        /// <summary>
        /// I/O communications execution type
        /// </summary>
        Executing,

        /// <summary>
        /// Communications execution of the type suspended
        /// </summary>
        Canceled,

        /// <summary>
        /// Communications execution of the type halted
        /// </summary>
        Suspended,

        /// <summary>
        /// Type with exceptions occurring during communication execution
        /// </summary>
        ExceptionOccurred,

        /// <summary>
        /// The communication execution (both normal and abnormal outcome)
        /// </summary>
        Completed
    }
}
