// Stands in for the YDDSHLib COM type library (yddsH HART DD service engine): the flat records of the DD items
// variable, menu, edit display, method and unit, and the conditional list of an attribute. A pointer is an int.
namespace YDDSHLib
{
    using System.Runtime.InteropServices;

    /// <summary>YDDSH_VARIABLE.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0013
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        public uint class_attr;
        public uint handling;
        public uint type;
        public uint size;
        public YDDSH_STRING display;
        public YDDSH_STRING edit;
        /// <summary>List of YDDSH_ENUM_VALUE.</summary>
        public YDDSH_LIST enums;
        public uint index_item_array;
        public uint resp_codes;
        /// <summary>Lists of item ids (uint).</summary>
        public YDDSH_LIST pre_edit_act;
        public YDDSH_LIST post_edit_act;
        public YDDSH_LIST pre_read_act;
        public YDDSH_LIST post_read_act;
        public YDDSH_LIST pre_write_act;
        public YDDSH_LIST post_write_act;
        public YDDSH_LIST refresh_act;
        public YDDSH_STRING unit;
        public uint read_time_out;
        public uint write_time_out;
        /// <summary>Lists of double.</summary>
        public YDDSH_LIST min_val;
        public YDDSH_LIST max_val;
        public double scale;
        public uint valid;
        public uint write_mode;
    }

    /// <summary>YDDSH_MENU.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0018
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        public int style;
        public YDDSH_STRING style_string;
        /// <summary>List of YDDSH_MENU_ITEM.</summary>
        public YDDSH_LIST items;
    }

    /// <summary>YDDSH_EDIT_DISPLAY.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0044
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint masks;
        /// <summary>Lists of item ids (uint).</summary>
        public YDDSH_LIST pre_edit_act;
        public YDDSH_LIST post_edit_act;
        public YDDSH_LIST disp_items;
        public YDDSH_LIST edit_items;
    }

    /// <summary>YDDSH_METHOD, at the offsets that Method.SetFlat reads. 100 bytes.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 100)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0046
    {
        [FieldOffset(0)] public uint id;
        [FieldOffset(4)] public YDDSH_STRING sym_name;
        [FieldOffset(32)] public uint masks;
        [FieldOffset(40)] public uint class_attr;
        [FieldOffset(52)] public YDDSH_STRING help;
        [FieldOffset(72)] public YDDSH_STRING label;
        [FieldOffset(92)] public uint validity;
        [FieldOffset(96)] public uint scope;
    }

    /// <summary>YDDSH_UNIT: a unit relation.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0050
    {
        public uint id;
        public YDDSH_STRING sym_name;
        public YDDSH_STRING label;
        public YDDSH_STRING help;
        public uint validity;
        public uint var;
        /// <summary>List of item ids (uint).</summary>
        public YDDSH_LIST var_units;
    }

    /// <summary>Conditional list of one attribute of an item.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0067
    {
        public uint id;
        public uint attr;
        /// <summary>List of YDDSH_CONDITIONAL.</summary>
        public YDDSH_LIST conditional;
    }
}
