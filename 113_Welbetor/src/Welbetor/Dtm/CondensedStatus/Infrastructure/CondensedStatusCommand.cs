/// <summary>
/// CondensedStatus type and commands
/// </summary>
namespace Welbetor.Dtm.CondensedStatus.Infrastructure
{
    /// <summary>
    /// Condensed status Flag parameters.
    /// </summary>
    public enum StatusMap
    {
        /// <summary>
        /// Status used cannot be handled.
        /// </summary>
        NoEffect = 0,

        /// <summary>
        /// M parameter.
        /// </summary>
        M = 1,

        /// <summary>
        /// Reserved parameter (R).
        /// </summary>
        Reserved = 2,

        /// <summary>
        /// F parameter.
        /// </summary>
        F = 3,

        /// <summary>
        /// S parameter.
        /// </summary>
        S = 4,

        /// <summary>
        /// C parameter.
        /// </summary>
        C = 5,

        /// <summary>
        /// When there is no item corresponding to the bit.
        /// </summary>
        NotDefined = 6,
    }

    /// <summary>
    /// Condensed status trigger.
    /// </summary>
    public enum CondensedStatusMapTriggerType
    {
        /// <summary>
        /// Initialize trigger.
        /// </summary>
        Initialize,

        /// <summary>
        /// Update trigger.
        /// </summary>
        Update,

        /// <summary>
        /// Import trigger.
        /// </summary>
        Import,

        /// <summary>
        /// Drag drop trigger.
        /// </summary>
        DragDrop,

        /// <summary>
        /// Reset trigger.
        /// </summary>
        Reset,
        
        /// <summary>
        /// Apply data
        /// </summary>
        Apply,
        
        /// <summary>
        /// Change Simulation mode
        /// </summary>
        ChangeSimulationMode
    }

    /// <summary>
    /// Condensed status map state.
    /// </summary>
    public enum CondensedStatusMapStateType
    {
        /// <summary>
        /// Loaded status type.
        /// </summary>
        Loaded,
        
        /// <summary>
        /// Standby.
        /// </summary>
        Standby,
        
        /// <summary>
        /// Editing type.
        /// </summary>
        Editing,

        /// <summary>
        /// Apply Fail.
        /// </summary>
        ApplyFailed,

        /// <summary>
        /// ApplySucceeded.
        /// </summary>
        ApplySucceeded
    }

    /// <summary>
    /// Use parameter.
    /// </summary>
    public enum Use
    {
        /// <summary>
        /// Used.
        /// </summary>
        Used = 0,

        /// <summary>
        /// Not used.
        /// </summary>
        NotUsed = 1
    }

    /// <summary>
    /// types of Simulation Status enum
    /// </summary>
    public enum SimulationStatusEnum
    {
        /// <summary>
        /// types of operation OFF enum, Simulation is not applied
        /// </summary>
        OFF = 0,

        /// <summary>
        /// types of operation ON enum, Simulation is applied
        /// </summary>
        ON = 1
    }

    /// <summary>
    /// Operation Type
    /// </summary>
    public enum CondensedStatusOperation
    {
        /// <summary>
        /// Read Operation
        /// </summary>
        READ = 0,

        /// <summary>
        /// Write Operation enum
        /// </summary>
        WRITE = 1,
    }
}
