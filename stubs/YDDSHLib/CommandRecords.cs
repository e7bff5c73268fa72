// Stands in for the YDDSHLib COM type library (yddsH HART DD service engine): the flat command records
// (YDDSH_COMMAND and its transactions, packets and indexes; the command list of a variable). The offsets are the
// ones that Welbetor.Dds.Hart reads: a pointer is an int, a list is count, limit, pointer.
namespace YDDSHLib
{
    using System.Runtime.InteropServices;

    /// <summary>Index of a command: index variable and its value. 8 bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0051
    {
        public uint var_id;
        public int value;
    }

    /// <summary>Command entry of a variable: +0 command, +4 transaction, +8 type, +12 indexes. 20 bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0053
    {
        public uint command;
        public uint transaction;
        public uint type;
        /// <summary>List of __MIDL___MIDL_itf_yddsH_0001_0064_0051.</summary>
        public YDDSH_LIST indexes;
    }

    /// <summary>Commands that read or write one variable: +0 variable id, +4 list of commands.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0055
    {
        public uint id;
        /// <summary>List of __MIDL___MIDL_itf_yddsH_0001_0064_0053.</summary>
        public YDDSH_LIST commands;
    }

    /// <summary>Packet element of a request or reply: type, variable, constant, mask. 16 bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0056
    {
        public uint type;
        public uint var_id;
        public uint iconst;
        public uint mask_width;
    }

    /// <summary>Transaction: +0 number, +4 indexes, +12 requests, +20 replies. 28 bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0058
    {
        public uint transaction;
        /// <summary>List of __MIDL___MIDL_itf_yddsH_0001_0064_0051.</summary>
        public YDDSH_LIST indexes;
        /// <summary>List of __MIDL___MIDL_itf_yddsH_0001_0064_0056.</summary>
        public YDDSH_LIST requests;
        /// <summary>List of __MIDL___MIDL_itf_yddsH_0001_0064_0056.</summary>
        public YDDSH_LIST replies;
    }

    /// <summary>YDDSH_COMMAND: +0 id, +4 command number, +8 command type, +12 transactions. 20 bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_yddsH_0001_0064_0060
    {
        public uint id;
        public uint command;
        public uint c_type;
        /// <summary>List of __MIDL___MIDL_itf_yddsH_0001_0064_0058.</summary>
        public YDDSH_LIST transactions;
    }
}
