using Welbetor.IA.SELVATRA.Maintenance.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    /// <summary>
    /// Band type
    /// </summary>
    public enum BandTypes
    {
        /// <summary>
        /// Unknown type
        ///</summary>
        Unknown = 0,
        /// <summary>
        /// Max band type
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_MaxBand")]
        MaxBand,
        /// <summary>
        /// NR Calibration band 1
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_NRCalBand1")]
        NRcalBand1,
        /// <summary>
        /// NR Calibration band 2
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_NRCalBand2")]
        NRcalBand2,
    }

    /// <summary>
    /// Latch switch type
    /// </summary>
    public enum LatchSwitchTypes
    {
        /// <summary>
        /// Not latched status
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "AmpLatchTypes_NOT_LATCHED")]
        NOT_LATCHED = 0,
        /// <summary>
        /// Latch now
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "AmpLatchTypes_LATCH_NOW")]
        LATCH_NOW = 1,
        /// <summary>
        /// Alarm record 1
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "AmpLatchTypes_ALARM_REC_1")]
        ALARM_REC_1 = 2,
        /// <summary>
        /// Alarm record 2
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "AmpLatchTypes_ALARM_REC_2")]
        ALARM_REC_2 = 3,
        /// <summary>
        /// Alarm record 3
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "AmpLatchTypes_ALARM_REC_3")]
        ALARM_REC_3 = 4,
        /// <summary>
        /// Alarm record 4
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "AmpLatchTypes_ALARM_REC_4")]
        ALARM_REC_4 = 5,
        /// <summary>
        /// Alarm record 5
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "AmpLatchTypes_ALARM_REC_5")]
        ALARM_REC_5 = 6,
        /// <summary>
        /// No latch switch chosen: nothing is written to the device
        /// </summary>
        NO_CHANGE = 7,
    }

    /// <summary>
    /// Execution of prognosis types
    /// </summary>
    public enum PrognosisExecutionTypes
    {
        /// <summary>
        /// Does not execute prognosis
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisNotExecution")]
        Not_Execute = 0,
        /// <summary>
        /// Execute prognosis
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisExecution")]
        Execute = 1,
    }

    /// <summary>
    /// Prognosis select types
    /// </summary>
    public enum PrognosisSelectTypes
    {
        /// <summary>
        /// Not selected
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisSelectTypes_Not_Selected")]
        NOT_Selected = 6,

        /// <summary>
        /// X1
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisSelectTypes_X1")]
        X1 = 0,

        /// <summary>
        /// X2
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisSelectTypes_X2")]
        X2 = 1,

        /// <summary>
        /// Signal A
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisSelectTypes_Signal_A")]
        SIGNAL_A = 2,

        /// <summary>
        /// Signal B
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisSelectTypes_Signal_B")]
        SIGNAL_B = 3,

        /// <summary>
        /// Signal C
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisSelectTypes_Signal_C")]
        SIGNAL_C = 4,
    }

    /// <summary>
    /// Prognosis calculation method type
    /// </summary>
    public enum PrognosisTypeTypes
    {
        /// <summary>
        /// Type 1 calculation method
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisTypes_Type1")]
        Type_1 = 0,

        /// <summary>
        /// Type 2 calculation method
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisTypes_Type2")]
        Type_2 = 1,

        /// <summary>
        /// Type 3 calculation method
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisTypes_Type3")]
        Type_3 = 2,

        /// <summary>
        /// Not selected calculation method
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "PrognosisTypes_Not_Selected")]
        NOT_Selected = 3,
    }

    /// <summary>
    /// Prognosis result codes read from the device's "Prognosis result" parameter
    /// </summary>
    public enum PrognosisResultTypes
    {
        PRGU_RESULT_UNKNOWN = 0,
        PRGU_RESULT_PASS = 1,
        PRGU_RESULT_FAILURE = 2,
    }

    /// <summary>
    /// System menu command flags
    /// </summary>
    public enum SystemMenus
    {
        /// <summary>
        /// Values of the Win32 system-menu command identifiers; SystemMenuUtility is passed
        /// SC_CLOSE from these, so the numbers must not change.
        /// </summary>
        SC_SIZE = 0xF000,
        SC_MOVE = 0xF010,
        SC_MINIMIZE = 0xF020,
        SC_MAXIMIZE = 0xF030,
        SC_NEXTWINDOW = 0xF040,
        SC_PREVWINDOW = 0xF050,
        SC_CLOSE = 0xF060,
        SC_VSCROLL = 0xF070,
        SC_HSCROLL = 0xF080,
        SC_MOUSEMENU = 0xF090,
        SC_KEYMENU = 0xF100,
        SC_ARRANGE = 0xF110,
        SC_RESTORE = 0xF120,
        SC_TASKLIST = 0XF130,
        SC_SCREENSAVE = 0xF140,
        SC_HOTKEY = 0xF150
    }
}
