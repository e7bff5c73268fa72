/*
 * Enums for diagnostic mode, sensitivity presets and alert states.
 */
namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    /// <summary>
    /// The byte backing makes each mode value fit in one byte.
    /// </summary>
    public enum DiagModeEnumType : byte
    {
        Stop = 0,
        Calculation = 1,
        Reference = 2,
    }

    public enum SensitivityTypes
    {
        Custom,
        High,
        Median,
        Low,
    }

    public enum AlertStatus
    {
        None,
        Warn,
        Skip
    }
}
