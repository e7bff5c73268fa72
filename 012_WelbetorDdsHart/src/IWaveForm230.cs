namespace Welbetor.Dds.Hart
{
    using System;

    /// <summary>
    /// Bits run from 0x1 to 0x80000 with none repeated, so all 20 attributes fit in one uint mask.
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
    /// Stored in IWaveform as a plain uint, so a cast is needed and values above 3 are not
    /// rejected.
    /// </summary>
    [Serializable]
    public enum WaveformType : uint
    {
        XY = 0,
        YT = 1,
        HORIZONTAL = 2,
        VERTICAL = 3
    }

    public interface IWaveform : IItemBaseInformation
    {
        uint emphasis { get; set; }

        MEMBER[] members { get; set; }

        uint[] exit_actions { get; set; }

        MASKS masks { get; set; }

        uint line_color { get; set; }

        uint line_type { get; set; }

        uint[] refresh_actions { get; set; }

        Handling handling { get; set; }

        DATA_ITEM[] key_x_values { get; set; }

        DATA_ITEM[] key_y_values { get; set; }

        uint[] init_actions { get; set; }

        uint number_of_points { get; set; }

        DATA_ITEM[] x_values { get; set; }

        /// <summary>
        /// With x_initial, a start of 0 and an increment of 0.5 over 4 points gives the x positions
        /// 0, 0.5, 1.0 and 1.5.
        /// </summary>
        double x_increment { get; set; }

        double x_initial { get; set; }

        DATA_ITEM[] y_values { get; set; }

        uint waveform_type { get; set; }

        uint y_axis { get; set; }
    }
}
