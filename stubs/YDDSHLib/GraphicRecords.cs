// Stands in for the YDDSHLib COM type library (yddsH HART DD service engine): the flat records of the DD items
// image, chart, graph, grid, source, waveform, axis and refresh. A pointer is an int.
namespace YDDSHLib
{
    using System.Runtime.InteropServices;

    /// <summary>YDDSH_IMAGE.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0066_0021
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        public YDDSH_STRING path;
        public YDDSH_DESC_REF link;
        public YDDSH_BINARY entry;
    }

    /// <summary>YDDSH_CHART.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0066_0024
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        /// <summary>List of YDDSH_MEMBER.</summary>
        public YDDSH_LIST members;
        public uint height;
        public uint width;
        public uint cycle_time;
        public uint length;
        public uint chart_type;
    }

    /// <summary>YDDSH_GRAPH.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0066_0025
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        /// <summary>List of YDDSH_MEMBER.</summary>
        public YDDSH_LIST members;
        public uint height;
        public uint width;
        public uint x_axis;
        public uint cycle_time;
    }

    /// <summary>YDDSH_GRID.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0066_0032
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        /// <summary>List of vectors; each vector is a YDDSH_LIST of YDDSH_VECTOR_ITEM.</summary>
        public YDDSH_LIST vectors;
        public uint height;
        public uint width;
        public uint orient;
        public uint handling;
    }

    /// <summary>YDDSH_SOURCE.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0066_0036
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        /// <summary>List of YDDSH_OP_MEMBER.</summary>
        public YDDSH_LIST members;
        public uint emphasis;
        public uint y_axis;
        public uint line_type;
        public uint line_color;
        /// <summary>Lists of item ids (uint).</summary>
        public YDDSH_LIST init_actions;
        public YDDSH_LIST refresh_actions;
        public YDDSH_LIST exit_actions;
    }

    /// <summary>YDDSH_WAVEFORM.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0066_0041
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        /// <summary>List of YDDSH_MEMBER.</summary>
        public YDDSH_LIST members;
        public uint emphasis;
        public uint line_type;
        public uint handling;
        /// <summary>Lists of item ids (uint).</summary>
        public YDDSH_LIST init_actions;
        public YDDSH_LIST refresh_actions;
        public YDDSH_LIST exit_actions;
        public uint waveform_type;
        public double x_initial;
        public double x_increment;
        public uint number_of_points;
        /// <summary>Lists of YDDSH_DATA_ITEM.</summary>
        public YDDSH_LIST x_values;
        public YDDSH_LIST y_values;
        public YDDSH_LIST key_x_values;
        public YDDSH_LIST key_y_values;
        public uint line_color;
        public uint y_axis;
    }

    /// <summary>YDDSH_AXIS.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0066_0043
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        public double min_value;
        public double max_value;
        public int scaling;
        public YDDSH_STRING constant_unit;
    }

    /// <summary>YDDSH_REFRESH.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0066_0050
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        /// <summary>Lists of YDDSH_OP_REF.</summary>
        public YDDSH_LIST depend_items;
        public YDDSH_LIST update_items;
    }
}
