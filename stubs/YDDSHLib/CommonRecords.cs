// Stands in for the YDDSHLib COM type library (yddsH HART DD service engine): the common flat records that the
// item records of the engine hold or point to. Layout as the 32-bit engine gives it: a pointer is an int.
namespace YDDSHLib
{
    using System.Runtime.InteropServices;

    /// <summary>A DD string: pointer to the characters and their count.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_STRING
    {
        public int str;
        public ushort len;
        public ushort flags;
    }

    /// <summary>A list: entries used, entries allocated and a pointer to the first entry.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_LIST
    {
        public ushort count;
        public ushort limit;
        public int list;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_ENUM_VALUE
    {
        public YDDSH_STRING desc;
        public YDDSH_STRING help;
        public uint value;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_MENU_ITEM
    {
        public uint qual;
        public YDDSH_STRING user_string;
        public uint id;
        public uint subindex;
        public uint type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_DESC_REF
    {
        public uint id;
        public uint type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_MEMBER
    {
        public ushort evaled;
        public uint name;
        public YDDSH_DESC_REF @ref;
        public YDDSH_STRING desc;
        public YDDSH_STRING help;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_OP_REF_TRAIL
    {
        public uint op_id;
        public uint op_subindex;
        public uint op_type;
        public uint op_block_id;
        public uint op_block_instance;
        public uint desc_id;
        public uint desc_type;
        public uint bit_mask;
        public ushort trail_count;
        public ushort trail_limit;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_OP_MEMBER
    {
        public ushort evaled;
        public uint name;
        public YDDSH_OP_REF_TRAIL @ref;
        public YDDSH_STRING desc;
        public YDDSH_STRING help;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_OP_REF
    {
        public uint op_id;
        public uint op_subindex;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_DATA_ITEM
    {
        public double data;
        public ushort type;
        public ushort flags;
        public ushort width;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_RESOLVE_INFO
    {
        public ushort type;
        public ushort id;
        public ulong element;
    }

    /// <summary>Host reference trail of a grid vector; trail points to trail_count YDDSH_RESOLVE_INFO entries.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_H_OP_REF_TRAIL
    {
        public ushort op_id;
        public ushort op_subindex;
        public ushort op_type;
        public ushort op_block_id;
        public ulong op_block_instance;
        public ushort desc_id;
        public ushort desc_type;
        public ulong bit_mask;
        public ushort trail_count;
        public ushort trail_limit;
        public int trail;
    }

    /// <summary>Value of a grid vector entry; type tells which of iconst, fconst, ref (pointer) or str holds it.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_VECTOR_UNION
    {
        public ushort type;
        public ulong iconst;
        public double fconst;
        public int @ref;
        public YDDSH_STRING str;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_VECTOR_ITEM
    {
        public YDDSH_VECTOR_UNION vector;
        public ushort type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_BINARY
    {
        public uint length;
        public int data;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_OPERAND
    {
        public uint id;
        public int int32const;
        public double doubleconst;
        public YDDSH_STRING stringconst;
        /// <summary>List of YDDSH_ENUM_VALUE.</summary>
        public YDDSH_LIST enumlist;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_EXPRESSION_ELEMENT
    {
        public uint type;
        public YDDSH_OPERAND operand;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_EXPRESSION_PART
    {
        public uint type;
        /// <summary>List of YDDSH_EXPRESSION_ELEMENT.</summary>
        public YDDSH_LIST condition;
        public int under;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct YDDSH_CONDITIONAL
    {
        public uint type;
        /// <summary>List of YDDSH_EXPRESSION_ELEMENT.</summary>
        public YDDSH_LIST condition;
        /// <summary>List of YDDSH_EXPRESSION_PART.</summary>
        public YDDSH_LIST part;
    }
}
