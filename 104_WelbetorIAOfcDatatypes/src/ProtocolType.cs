using System.Linq;

namespace Welbetor.IA.Ofc.Datatypes
{
    /// <summary>
    /// The message box types.
    /// </summary>
    public enum MessageBoxType
    {
        /// <summary>
        /// Message box type: OK - Error.
        /// </summary>
        OKError,

        /// <summary>
        /// Message box type: OK - Warning.
        /// </summary>
        OKWarning,

        /// <summary>
        /// Message box type: OK - Information.
        /// </summary>
        OKInformation,

        /// <summary>
        /// Message box type: OK, Cancel - Error.
        /// </summary>
        OKCancelError,

        /// <summary>
        /// Message box type: OK, Cancel - Warning.
        /// </summary>
        OKCancelWarning,

        /// <summary>
        /// Message box type: OK, Cancel - Information.
        /// </summary>
        OKCancelInformation,

        /// <summary>
        /// Message box type: Yes, No - Error.
        /// </summary>
        YesNoError,

        /// <summary>
        /// Message box type: Yes, No - Question.
        /// </summary>
        YesNoQuestion,

        /// <summary>
        /// Message box type: Yes, No - Warning.
        /// </summary>
        YesNoWarning,

        /// <summary>
        /// Message box type: Yes, No, Cancel - Error.
        /// </summary>
        YesNoCancelError,

        /// <summary>
        /// Message box type: Yes, No, Cancel - Question.
        /// </summary>
        YesNoCancelQuestion,

        /// <summary>
        /// Message box type: Yes, No, Cancel - Warning.
        /// </summary>
        YesNoCancelWarning,
    }

    /// <summary>
    /// Static pressure type enum.
    /// </summary>
    /// <remarks> Use this to set pressure type of the static pressure data value in unit configuration. </remarks>
    public enum PressureType
    {
        /// <summary>
        /// Absolute
        /// </summary>
        [YDisplay("(abs)", Name = "(abs)")]
        Abs,

        /// <summary>
        /// Gauge
        /// </summary>
        [YDisplay("(gauge)", Name = "(gauge)")]
        Gauge
    }

    /// <summary>
    /// The two types of input where the flow coefficient value can be gotten: the one that is from the sensors
    /// and the value shown when simulating.
    /// </summary>
    public enum FlowCoefficientInputType
    {
        /// <summary>
        /// Sensor Data
        /// </summary>
        SensorData,

        /// <summary>
        /// Simulated value
        /// </summary>
        SimulatedValue
    }

    /// <summary>
    /// The protocol type uses for communication with the field devices.
    /// </summary>
    public enum ProtocolType
    {
        /// <summary>
        /// FF
        /// </summary>
        FF,

        /// <summary>
        /// HART
        /// </summary>
        HART
    }

    /// <summary>
    /// The type of command to execute IShellExecuteEx.Show method.
    /// </summary>
    public enum ShowCommandType 
    {
        /// <summary> Hides the window. </summary>
        SW_HIDE,

        /// <summary> Displays a window in its most recent size and position. </summary>
        SW_SHOWNORMAL,

        /// <summary> Alias for SW_SHOWNORMAL. </summary>
        SW_NORMAL = 1,

        /// <summary> Displays the window as a minimized window. </summary>
        SW_SHOWMINIMIZED,

        /// <summary> Displays the window as a maximized window. </summary>
        SW_SHOWMAXIMIZED,

        /// <summary> Alias for SW_SHOWMAXIMIZED. </summary>
        SW_MAXIMIZE = 3,

        /// <summary> Displays the window at its most recent size and position. The active window remains active. </summary>
        SW_SHOWNOACTIVATE,

        /// <summary> Displays the window in its current size and position. </summary>
        SW_SHOW,

        /// <summary> Minimizes the window and activates the next top-level window in the Z order. </summary>
        SW_MINIMIZE,

        /// <summary> Displays the window as a minimized window. The active window remains active. </summary>
        SW_SHOWMINNOACTIVE,

        /// <summary> Displays the window in its current state. The active window remains active. </summary>
        SW_SHOWNA,

        /// <summary> Activates and displays the window. If the window is minimized or maximized, the system restores it to its original size and position. </summary>
        SW_RESTORE,

        /// <summary> Sets the show state based on the state of the starting program. </summary>
        SW_SHOWDEFAULT,

        /// <summary> Minimizes a window, even if the thread that owns the window is hung. </summary>
        SW_FORCEMINIMIZE,

        /// <summary> Alias for SW_FORCEMINIMIZE. </summary>
        SW_MAX = 11
    }
}
