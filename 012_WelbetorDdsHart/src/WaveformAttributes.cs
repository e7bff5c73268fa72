/*
 * Defines WaveformAttributes, single-bit flags for a waveform's attributes, and WaveformType,
 * plain values choosing XY, YT, HORIZONTAL or VERTICAL.
 */
namespace Welbetor.Dds.Hart
{
    using System;

    /// <summary>
    /// Each member is a distinct single bit, so sets combine with OR; for example LABEL_ID |
    /// HELP_ID | EMPHASIS_ID is 7.
    /// </summary>
    [Serializable, Flags]
    public enum WaveformAttributes : uint
    {
        EMPHASIS_ID = 4,
        EXIT_ACTIONS_ID = 0x40000,
        HANDLING_ID = 0x2000,
        HELP_ID = 2,
        INIT_ACTIONS_ID = 0x20,
        LABEL_ID = 1,
        LINE_COLOR_ID = 0x4000,
        LINE_TYPE_ID = 8,
        KEY_X_VALUES_ID = 0x10000,
        KEY_Y_VALUES_ID = 0x8000,
        NUMBER_OF_POINTS_ID = 0x400,
        REFRESH_ACTIONS_ID = 0x40,
        TYPE_ID = 0x80,
        VALID_ID = 0x80000,
        X_INCREMENT_ID = 0x200,
        X_INITIAL_ID = 0x100,
        Y_AXIS_ID = 0x20000,
        Y_VALUES_ID = 0x800,
        X_VALUES_ID = 0x1000
    }

    /// <summary>
    /// Not a Flags enum; XY is 0, so it is the default of an unset WaveformType.
    /// </summary>
    [Serializable]
    public enum WaveformType : uint
    {
        XY = 0,
        YT = 1,
        HORIZONTAL = 2,
        VERTICAL = 3
    }
}
