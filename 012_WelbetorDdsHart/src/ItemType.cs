using System;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// Values 2 to 4 are not defined, so a native value in that range casts to an unnamed member.
    /// </summary>
    [Serializable]
    public enum DataItemType : ushort
    {
        CONSTANT = 0,
        REFERENCE = 1,
        FLOATING = 5
    }

    /// <summary>
    /// Ordered from smallest to largest, so comparing values compares sizes.
    /// </summary>
    [Serializable]
    public enum DisplaySizeType : uint
    {
        XX_SMALL = 0,
        X_SMALL = 1,
        SMALL = 2,
        MEDIUM = 3,
        LARGE = 4,
        X_LARGE = 5,
        XX_LARGE = 6
    }

    /// <summary>
    /// REFERENCE class.
    /// </summary>
    // This item type is used to reference any other item.
    [Serializable]
    public class REFERENCE
    {
        /// <summary>
        /// Kept in the range 0 to 59999, as the comment on the index property says. The setter does
        /// no range check.
        /// </summary>
        private uint m_index;
        /// <summary>
        /// May be null. The setter stores the array it is given, so a caller changing it later
        /// changes this reference too.
        /// </summary>
        private uint[] m_elements;

        // Number of an item. (0.. 59999)
        public uint index
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
            }
        }
        // In case the referenced item is an Array or a Collection , each element may be referred
        // separately. If this property is different of 0xFFFF the items are referred by this property
        // otherwise the item is referred, In case of embedded Arrays only the top level array is
        // relevant. In case of an embedded Collection both numbers are used in sequence for
        // referencing the item. Ex. A[3].C[4].M refers to Member M in Collection C of the fourth
        // element of Array A so the name is stored in the local parameter as 3 pointing to A, 0xFFFF
        // pointing to C, 4 and the indexed identifier of member M.
        public uint[] elements
        {
            get
            {
                return m_elements;
            }
            set
            {
                m_elements = value;
            }
        }
    }
    /// <summary>
    /// DESC_REF class.
    /// </summary>
    // This item refers a description item.
    [Serializable]
    public class DESC_REF
    {
        /// <summary>
        /// The setter does not check the 0 to 59999 range.
        /// </summary>
        private uint m_id;
        private ItemType m_type;

        // Number of an item. (0.. 59999)
        public uint id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }
        // Type of item this refers to. Allowed types are Parameter, Record, Array or Collection
        public ItemType type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
    }
    /// <summary>
    /// BINARY_IMAGE class.
    /// </summary>
    //This item is to be used for storing a  binary image.No further processing is required to
    //retrieve an image this way, ie. it appears as a file for an image viewer to process directly
    [Serializable]
    public class BINARY_IMAGE
    {
        /// <summary>
        /// Nothing ties this to data.Length. Readers should not assume the two always agree.
        /// </summary>
        private uint m_length;
        /// <summary>
        /// Virtual so a derived class can supply the bytes in another way. It may be null when no
        /// image is attached.
        /// </summary>
        private byte[] m_data;

        // Size of the data section in byte
        public uint length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }
        // Binary image data.
        public virtual byte[] data
        {
            get
            {
                return m_data;
            }
            set
            {
                m_data = value;
            }
        }
    }
    /// <summary>
    /// MEMBER class.
    /// </summary>
    // This item represents a member of a Chart, Graph or Grid.
    [Serializable]
    public class MEMBER
    {
        // Only needed for  grids, 0 zero means row major, 1 means column major
        private ushort m_evaled;
        // Name of member. The value of symbol ident(NSSymbolTable) or (if)ident(NSDDL) referenced by the REFERENCE ( else / default ) is used by all tools as the member identifier.
        private uint m_name;
        // Target Reference(Element of the member) Except the case if "type" is Graphics.
        // if type is Graphics and target itemtype can be Image or Razor.
        private DESC_REF m_ref;
        // Description of the member, for display next to part of a plot (legend).   0xFFFF refers to no description.
        private string m_desc;
        // Help text for this member, may span multiple screens.    0xFFFF refers to no help text.
        private string m_help;

        // Only needed for  grids, 0 zero means row major, 1 means column major
        public ushort evaled
        {
            get
            {
                return m_evaled;
            }
            set
            {
                m_evaled = value;
            }
        }
        // Name of member. The value of symbol ident(NSSymbolTable) or (if)ident(NSDDL) referenced by the REFERENCE ( else / default ) is used by all tools as the member identifier.
        public uint name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }
        // Target Reference(Element of the member) Except the case if "type" is Graphics.
        // if type is Graphics and target itemtype can be Image or Razor.
        public DESC_REF @ref
        {
            get
            {
                return m_ref;
            }
            set
            {
                m_ref = value;
            }
        }
        // Description of the member, for display next to part of a plot (legend).   0xFFFF refers to no description.
        public string desc
        {
            get
            {
                return m_desc;
            }
            set
            {
                m_desc = value;
            }
        }
        // Help text for this member, may span multiple screens.    0xFFFF refers to no help text.
        public string help
        {
            get
            {
                return m_help;
            }
            set
            {
                m_help = value;
            }
        }
    }
    /// <summary>
    /// OP_MEMBER class.
    /// </summary>
    // This item represents a member of a Source.
    [Serializable]
    public class OP_MEMBER
    {
        // Only needed for  grids, 0 zero means row major, 1 means column major
        private ushort m_evaled;
        // Name of member. The value of symbol ident(NSSymbolTable) or (if)ident(NSDDL) referenced by the REFERENCE ( else / default ) is used by all tools as the member identifier.
        private uint m_name;
        // Target Reference(Element of the member) Except the case if "type" is Graphics.
        // if type is Graphics and target itemtype can be Image or Razor.
        private OP_REF_TRAIL m_ref;
        // Description of the member, for display next to part of a plot (legend).   0xFFFF refers to no description.
        private string m_desc;
        // Help text for this member, may span multiple screens.    0xFFFF refers to no help text.
        private string m_help;

        // Only needed for  grids, 0 zero means row major, 1 means column major
        public ushort evaled
        {
            get
            {
                return m_evaled;
            }
            set
            {
                m_evaled = value;
            }
        }
        // Name of member. The value of symbol ident(NSSymbolTable) or (if)ident(NSDDL) referenced by the REFERENCE ( else / default ) is used by all tools as the member identifier.
        public uint name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }
        // Target Reference(Element of the member) Except the case if "type" is Graphics.
        // if type is Graphics and target itemtype can be Image or Razor.
        public OP_REF_TRAIL @ref
        {
            get
            {
                return m_ref;
            }
            set
            {
                m_ref = value;
            }
        }
        // Description of the member, for display next to part of a plot (legend).   0xFFFF refers to no description.
        public string desc
        {
            get
            {
                return m_desc;
            }
            set
            {
                m_desc = value;
            }
        }
        // Help text for this member, may span multiple screens.    0xFFFF refers to no help text.
        public string help
        {
            get
            {
                return m_help;
            }
            set
            {
                m_help = value;
            }
        }
    }
    /// <summary>
    /// DATA_ITEM class.
    /// </summary>
    // This item is used to store all of the raw data for a waveform, including the stair displayed
    // SOURCE data.
    [Serializable]
    public class DATA_ITEM
    {
        // Contains the  value or the REFERENCE to the item which has the value if the flags field
        // indicates that it is a reference or a cpp function.
        private double m_data;
        // Indicates if the data is a Constant, a cpp Function or a REFERENCE
        private DataItemType m_type;
        // Normally zero, Flags unused by this release of the specification.
        private ushort m_flags;
        // Normally zero, Contains the bit width of a packed/compressed variable (1.. 48). Applies only
        // if type is 0.
        private ushort m_width;

        // Contains the  value or the REFERENCE to the item which has the value if the flags field
        // indicates that it is a reference or a cpp function.
        public double data
        {
            get
            {
                return m_data;
            }
            set
            {
                m_data = value;
            }
        }
        // Indicates if the data is a Constant, a cpp Function or a REFERENCE
        public DataItemType type
        {
            // FLOATING is 5. Native codes that are not named still cast into this enum.
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
        // Normally zero, Flags unused by this release of the specification.
        public ushort flags
        {
            get
            {
                return m_flags;
            }
            set
            {
                m_flags = value;
            }
        }
        // Normally zero, Contains the bit width of a packed/compressed variable (1.. 48). Applies only
        // if type is 0.
        public ushort width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }
    }
    /// <summary>
    /// OP_REF_ITEM class.
    /// </summary>
    // Only used by SOURCE item type, Same format as the trail part of H_OP_REF_TRAIL.
    [Serializable]
    public class OP_REF_ITEM
    {
        // Identifier of an item
        private uint m_op_id;
        // Lower identifier in the event of referencing a member of a collection
        private uint m_op_subindex;

        // Identifier of an item
        public uint op_id
        {
            get
            {
                return m_op_id;
            }
            set
            {
                m_op_id = value;
            }
        }
        // Lower identifier in the event of referencing a member of a collection
        public uint op_subindex
        {
            get
            {
                return m_op_subindex;
            }
            set
            {
                m_op_subindex = value;
            }
        }
    }
    /// <summary>
    /// H_RESOLVE_INFO class.
    /// </summary>
    // Part of the host structure H_OP_REF_TRAIL. Same format as the trail part of H_OP_REF_TRAIL.
    [Serializable]
    public class H_RESOLVE_INFO
    {
        // The item type. Also used to separate the types of resolve information needed.
        private ushort m_type;
        // If type = desc, this is the desc identifier, else 0.
        private ushort m_id;
        // If type = desc, this is the desc element, else 0.
        private ulong m_element;

        // The item type. Also used to separate the types of resolve information needed.
        public ushort type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
        // If type = desc, this is the desc identifier, else 0.
        public ushort id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }
        // If type = desc, this is the desc element, else 0.
        public ulong element
        {
            get
            {
                return m_element;
            }
            set
            {
                m_element = value;
            }
        }
    }
    /// <summary>
    /// H_OP_REF_TRAIL class.
    /// </summary>
    // Used by SOURCE item type, lightweight implementation of OP_REF_TRAIL.
    [Serializable]
    public class H_OP_REF_TRAIL
    {
        // Identifier of an item
        private ushort m_op_id;
        // Lower identifier in the event of referencing a member of a collection
        private ushort m_op_subindex;
        // Indicates if the refered item is a Variable, Record, Array or Collection
        private ushort m_op_type;
        // Indicates if the block_id is a block_id or a block item id .
        private ushort m_op_block_id;
        // Instance of the block
        private ulong m_op_block_instance;
        // VARIABLE, LIST or RECORD item id
        private ushort m_desc_id;
        // description type
        private ushort m_desc_type;
        // bit mask used for bit enumerated varables.
        private ulong m_bit_mask;
        // number of trail portions actually used
        private ushort m_trail_count;
        // max identifier number
        private ushort m_trail_limit;
        // Trail info.
        private H_RESOLVE_INFO[] m_trail;

        // Identifier of an item
        public ushort op_id
        {
            get
            {
                return m_op_id;
            }
            set
            {
                m_op_id = value;
            }
        }
        // Lower identifier in the event of referencing a member of a collection
        public ushort op_subindex
        {
            get
            {
                return m_op_subindex;
            }
            set
            {
                m_op_subindex = value;
            }
        }
        // Indicates if the refered item is a Variable, Record, Array or Collection
        public ushort op_type
        {
            get
            {
                return m_op_type;
            }
            set
            {
                m_op_type = value;
            }
        }
        // Indicates if the block_id is a block_id or a block item id .
        public ushort op_block_id
        {
            get
            {
                return m_op_block_id;
            }
            set
            {
                m_op_block_id = value;
            }
        }
        // Instance of the block
        public ulong op_block_instance
        {
            get
            {
                return m_op_block_instance;
            }
            set
            {
                m_op_block_instance = value;
            }
        }
        // VARIABLE, LIST or RECORD item id
        public ushort desc_id
        {
            get
            {
                return m_desc_id;
            }
            set
            {
                m_desc_id = value;
            }
        }
        // description type
        public ushort desc_type
        {
            get
            {
                return m_desc_type;
            }
            set
            {
                m_desc_type = value;
            }
        }
        // bit mask used for bit enumerated varables.
        public ulong bit_mask
        {
            get
            {
                return m_bit_mask;
            }
            set
            {
                m_bit_mask = value;
            }
        }
        // number of trail portions actually used
        public ushort trail_count
        {
            get
            {
                return m_trail_count;
            }
            set
            {
                m_trail_count = value;
            }
        }
        // max identifier number
        public ushort trail_limit
        {
            get
            {
                return m_trail_limit;
            }
            set
            {
                m_trail_limit = value;
            }
        }
        // Trail info.
        public H_RESOLVE_INFO[] trail
        {
            get
            {
                return m_trail;
            }
            set
            {
                m_trail = value;
            }
        }
    }
    /// <summary>
    /// H_VECTOR_UNION class.
    /// </summary>
    // Part of host structure H_VECTOR
    [Serializable]
    public class H_VECTOR_UNION
    {
        /// <summary>
        /// Tags which of iconst, fconst, ref or str holds the value. Only that one member should be
        /// read.
        /// </summary>
        private ushort m_type;
        private ulong m_iconst;
        private double m_fconst;
        private H_OP_REF_TRAIL m_ref;
        private string m_str;

        public ushort type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
        public ulong iconst
        {
            get
            {
                return m_iconst;
            }
            set
            {
                m_iconst = value;
            }
        }
        public double fconst
        {
            get
            {
                return m_fconst;
            }
            set
            {
                m_fconst = value;
            }
        }
        public H_OP_REF_TRAIL @ref
        {
            get
            {
                return m_ref;
            }
            set
            {
                m_ref = value;
            }
        }
        public string str
        {
            get
            {
                return m_str;
            }
            set
            {
                m_str = value;
            }
        }
    }
    /// <summary>
    /// H_VECTOR_ITEM class.
    /// </summary>
    // Part of host structure H_VECTOR
    [Serializable]
    public class H_VECTOR_ITEM
    {
        /// <summary>
        /// The type here is separate from vector.type. Both are kept as the native structure gives
        /// them.
        /// </summary>
        private H_VECTOR_UNION m_vector;
        private ushort m_type;

        public H_VECTOR_UNION vector
        {
            get
            {
                return m_vector;
            }
            set
            {
                m_vector = value;
            }
        }
        public ushort type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
    }
    /// <summary>
    /// H_VECTOR class.
    /// </summary>
    // Part of the host structure used for accessing the vector item data of the Grid
    [Serializable]
    public class H_VECTOR
    {
        // Number used
        private ushort m_count;
        // Max number
        private ushort m_limit;
        // For for vector items
        private H_VECTOR_ITEM[] m_list;

        // Number used
        public ushort count
        {
            get
            {
                return m_count;
            }
            set
            {
                m_count = value;
            }
        }
        // Max number
        public ushort limit
        {
            get
            {
                return m_limit;
            }
            set
            {
                m_limit = value;
            }
        }
        // For for vector items
        public H_VECTOR_ITEM[] list
        {
            get
            {
                return m_list;
            }
            set
            {
                m_list = value;
            }
        }
    }
}
