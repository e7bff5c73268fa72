/*
 * Converts text to uniform CRLF line endings and defines the managed object model for items read
 * from native structures. The model has plain data classes (indexes, packets, transactions,
 * commands, expression parts, variable attributes, menu entries) and wrapper classes for commands,
 * command lists, conditionals, edit displays and variables. Each wrapper has a private constructor
 * and a static Create method that builds the object and at once copies a native record into it
 * through SetFlat or SetStruct. The wrappers' fields are all managed types, so they keep no
 * pointer into the native record. HartManagedManager gathers session state: status codes, a device
 * path, a HartDeviceInfo and a HartCallBackDefine.
 */
#pragma warning disable 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;
[SerializableAttribute]
internal partial class Utility
{
	/// <summary>
	/// Rewrites every line break in str as CRLF. Existing CRLF pairs stay single, and each lone CR
	/// or lone LF becomes CRLF; for example "a\nb\r\nc\r" gives "a\r\nb\r\nc\r\n". A null str
	/// throws NullReferenceException at the first Split, and an empty str returns an empty string.
	/// </summary>
	public static string ComplementCrLf(string str)
	{
		// CRLF pairs are split off first because splitting only on CR and LF would see "\r\n" as
		// two breaks with an empty piece between them, turning "a\r\nb" into "a\r\n\r\nb".
		// StringSplitOptions.None keeps empty pieces, so blank lines survive.
		string[] lines = str.Split(new string[] { "\r\n" }, StringSplitOptions.None);
		string text = "";
		bool first = true;
		foreach (string line in lines)
		{
			// The CRLF removed by the first split is put back between pieces but not before the
			// first one, so a string with no breaks comes back unchanged.
			if (!first)
			{
				text += "\r\n";
			}
			first = false;
			// Inside a piece only a lone CR or LF can remain, and each becomes a CRLF. An LF
			// followed by a CR is not a pair here, so "x\n\ry" becomes "x\r\n\r\ny" with two line
			// breaks.
			string[] parts = line.Split(new string[] { "\r", "\n" }, StringSplitOptions.None);
			text += string.Join("\r\n", parts);
		}
		// A trailing break is kept: "c\r" splits into "c" and an empty piece, so the result ends
		// in CRLF.
		return text;
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Pair of unsigned values kept together; Variable exposes one as type_size, and nothing here ties
/// size to type.
/// </summary>
[SerializableAttribute]
public class TYPE_SIZE
{
	private uint m_type;
	private uint m_size;

	public uint type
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

	public uint size
	{
		get
		{
			return m_size;
		}
		set
		{
			m_size = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// One entry of a value list: a numeric value with a description and help text. Variable.enums and
/// OPERAND.enumlist hold arrays of these, and nothing here checks that the values in one list are
/// distinct.
/// </summary>
[SerializableAttribute]
public class ENUM_VALUE
{
	private string m_desc;
	private string m_help;
	private uint m_value;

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

	public uint value
	{
		get
		{
			return m_value;
		}
		set
		{
			m_value = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Seven independent uint arrays, one per action slot, held by Variable.actions. Each starts null
/// rather than empty, so readers must check for null before taking Length. The setters store the
/// caller's array reference, so later changes to that array show through.
/// </summary>
[SerializableAttribute]
public class VAR_ACTIONS
{
	private uint[] m_pre_edit_act;
	private uint[] m_post_edit_act;
	private uint[] m_pre_read_act;
	private uint[] m_post_read_act;
	private uint[] m_pre_write_act;
	private uint[] m_post_write_act;
	private uint[] m_refresh_act;

	public uint[] pre_edit_act
	{
		get
		{
			return m_pre_edit_act;
		}
		set
		{
			m_pre_edit_act = value;
		}
	}

	public uint[] post_edit_act
	{
		get
		{
			return m_post_edit_act;
		}
		set
		{
			m_post_edit_act = value;
		}
	}

	public uint[] pre_read_act
	{
		get
		{
			return m_pre_read_act;
		}
		set
		{
			m_pre_read_act = value;
		}
	}

	public uint[] post_read_act
	{
		get
		{
			return m_post_read_act;
		}
		set
		{
			m_post_read_act = value;
		}
	}

	public uint[] pre_write_act
	{
		get
		{
			return m_pre_write_act;
		}
		set
		{
			m_pre_write_act = value;
		}
	}

	public uint[] post_write_act
	{
		get
		{
			return m_post_write_act;
		}
		set
		{
			m_post_write_act = value;
		}
	}

	public uint[] refresh_act
	{
		get
		{
			return m_refresh_act;
		}
		set
		{
			m_refresh_act = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Further variable attributes held by Variable.misc: a unit string, two time-out counts, lower and
/// upper value arrays, a scale factor and two more uints. All start at null or zero and are stored
/// without checks.
/// </summary>
[SerializableAttribute]
public class VAR_MISC
{
	private string m_unit;
	private uint m_read_time_out;
	private uint m_write_time_out;
	/// <summary>
	/// min_val and max_val are arrays, so several bounds can be held; nothing here requires the two
	/// arrays to have equal length or ordered values.
	/// </summary>
	private double[] m_min_val;
	private double[] m_max_val;
	private double m_scale;
	private uint m_valid;
	private uint m_write_mode;

	public string unit
	{
		get
		{
			return m_unit;
		}
		set
		{
			m_unit = value;
		}
	}

	public uint read_time_out
	{
		get
		{
			return m_read_time_out;
		}
		set
		{
			m_read_time_out = value;
		}
	}

	public uint write_time_out
	{
		get
		{
			return m_write_time_out;
		}
		set
		{
			m_write_time_out = value;
		}
	}

	public double[] min_val
	{
		get
		{
			return m_min_val;
		}
		set
		{
			m_min_val = value;
		}
	}

	public double[] max_val
	{
		get
		{
			return m_max_val;
		}
		set
		{
			m_max_val = value;
		}
	}

	public double scale
	{
		get
		{
			return m_scale;
		}
		set
		{
			m_scale = value;
		}
	}

	public uint valid
	{
		get
		{
			return m_valid;
		}
		set
		{
			m_valid = value;
		}
	}

	public uint write_mode
	{
		get
		{
			return m_write_mode;
		}
		set
		{
			m_write_mode = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Wraps a single uint so that Variable and EditDisplay share the same masks type; it starts at
/// zero.
/// </summary>
[SerializableAttribute]
public class MASKS
{
	private uint m_attr_avail;

	public uint attr_avail
	{
		get
		{
			return m_attr_avail;
		}
		set
		{
			m_attr_avail = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// One menu entry: a qualifier, a display string, an item id with a subindex, and the item's type.
/// qual and type use enum types, so values outside the named members are still stored as given.
/// </summary>
[SerializableAttribute]
public class MENU_ITEM
{
	private QualifierType m_qual;
	private string m_user_string;
	private uint m_id;
	private uint m_subindex;
	private ItemType m_type;

	public QualifierType qual
	{
		get
		{
			return m_qual;
		}
		set
		{
			m_qual = value;
		}
	}

	public string user_string
	{
		get
		{
			return m_user_string;
		}
		set
		{
			m_user_string = value;
		}
	}

	/// <summary>
	/// Help text given with the user string of the entry; the DDS menu record carries none, so
	/// it stays null unless set.
	/// </summary>
	public string user_help { get; set; }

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

	public uint subindex
	{
		get
		{
			return m_subindex;
		}
		set
		{
			m_subindex = value;
		}
	}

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
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Pairs an unsigned variable id with a signed value. SetFlat and SetStruct fill these from 8-byte
/// native entries, taking var_id from the first four bytes and value from the next four.
/// </summary>
[SerializableAttribute]
public class INDEX
{
	private uint m_var_id;
	private int m_value;

	public uint var_id
	{
		get
		{
			return m_var_id;
		}
		set
		{
			m_var_id = value;
		}
	}

	public int value
	{
		get
		{
			return m_value;
		}
		set
		{
			m_value = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// One command reference as built by CommandOfVariable.SetStruct: command and transaction numbers,
/// a CommandType and the indexes copied with it. After SetStruct, indexes is empty rather than null
/// when the native count is zero.
/// </summary>
[SerializableAttribute]
public class COMMAND
{
	private uint m_command;
	private uint m_transaction;
	private CommandType m_type;
	private INDEX[] m_indexes;

	public uint command
	{
		get
		{
			return m_command;
		}
		set
		{
			m_command = value;
		}
	}

	public uint transaction
	{
		get
		{
			return m_transaction;
		}
		set
		{
			m_transaction = value;
		}
	}

	public CommandType type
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

	public INDEX[] indexes
	{
		get
		{
			return m_indexes;
		}
		set
		{
			m_indexes = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// One field of a request or reply, copied from a 16-byte native entry: type at offset 0, var_id at
/// 4, iconst at 8 and mask_width at 12.
/// </summary>
[SerializableAttribute]
public class PACKET
{
	private CommandDataType m_type;
	private uint m_var_id;
	private uint m_iconst;
	private uint m_mask_width;

	public CommandDataType type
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

	public uint var_id
	{
		get
		{
			return m_var_id;
		}
		set
		{
			m_var_id = value;
		}
	}

	public uint iconst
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

	public uint mask_width
	{
		get
		{
			return m_mask_width;
		}
		set
		{
			m_mask_width = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// One transaction of a Command: its number plus the indexes, request packets and reply packets
/// copied by Command.SetFlat. After SetFlat each of the three arrays is non-null, possibly empty,
/// and keeps the order of the native entries.
/// </summary>
[SerializableAttribute]
public class TRANSACTION
{
	private uint m_transaction;
	private INDEX[] m_indexes;
	private PACKET[] m_requests;
	private PACKET[] m_replies;

	public uint transaction
	{
		get
		{
			return m_transaction;
		}
		set
		{
			m_transaction = value;
		}
	}

	public INDEX[] indexes
	{
		get
		{
			return m_indexes;
		}
		set
		{
			m_indexes = value;
		}
	}

	public PACKET[] requests
	{
		get
		{
			return m_requests;
		}
		set
		{
			m_requests = value;
		}
	}

	public PACKET[] replies
	{
		get
		{
			return m_replies;
		}
		set
		{
			m_replies = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Reference trail record: operand id, subindex, type, block id and instance, a second id and type,
/// and a bit mask, all stored as given.
/// </summary>
[SerializableAttribute]
public class OP_REF_TRAIL
{
	private uint m_op_id;
	private uint m_op_subindex;
	private ItemType m_op_type;
	private uint m_op_block_id;
	private uint m_op_block_instance;
	private uint m_desc_id;
	private ItemType m_desc_type;
	private uint m_bit_mask;
	/// <summary>
	/// trail_count and trail_limit are 16-bit values, and no setter here compares the count with
	/// the limit.
	/// </summary>
	private ushort m_trail_count;
	private ushort m_trail_limit;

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

	public ItemType op_type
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

	public uint op_block_id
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

	public uint op_block_instance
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

	public uint desc_id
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

	public ItemType desc_type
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

	public uint bit_mask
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
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Operand with separate fields for an id, an int, a double, a string and an enum list. All of them
/// can hold values at once; the type of the owning EXPRESSION_ELEMENT is kept beside it, and
/// nothing in this class says which field is meaningful.
/// </summary>
public class OPERAND
{
	private uint m_id;
	private int m_int32const;
	private double m_doubleconst;
	private string m_stringconst;
	private ENUM_VALUE[] m_enumlist;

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

	public int int32const
	{
		get
		{
			return m_int32const;
		}
		set
		{
			m_int32const = value;
		}
	}

	public double doubleconst
	{
		get
		{
			return m_doubleconst;
		}
		set
		{
			m_doubleconst = value;
		}
	}

	public string stringconst
	{
		get
		{
			return m_stringconst;
		}
		set
		{
			m_stringconst = value;
		}
	}

	public ENUM_VALUE[] enumlist
	{
		get
		{
			return m_enumlist;
		}
		set
		{
			m_enumlist = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Pairs a numeric element type with an optional OPERAND; operand starts null.
/// </summary>
public class EXPRESSION_ELEMENT
{
	private uint m_type;
	private OPERAND m_operand;

	public uint type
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

	public OPERAND operand
	{
		get
		{
			return m_operand;
		}
		set
		{
			m_operand = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// One part of a conditional: a type, its own element list and a signed under value. The element
/// arrays here and in CONDITIONAL start null.
/// </summary>
public class EXPRESSION_PART
{
	private uint m_type;
	private EXPRESSION_ELEMENT[] m_condition;
	private int m_under;

	public uint type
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

	public EXPRESSION_ELEMENT[] condition
	{
		get
		{
			return m_condition;
		}
		set
		{
			m_condition = value;
		}
	}

	public int under
	{
		get
		{
			return m_under;
		}
		set
		{
			m_under = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Top of the expression model: a type, a condition held as a flat element array, and its parts,
/// each of which nests its own elements, operands and enum lists. Conditional wraps an array of
/// these.
/// </summary>
public class CONDITIONAL
{
	private uint m_type;
	private EXPRESSION_ELEMENT[] m_condition;
	private EXPRESSION_PART[] m_part;

	public uint type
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

	public EXPRESSION_ELEMENT[] condition
	{
		get
		{
			return m_condition;
		}
		set
		{
			m_condition = value;
		}
	}

	public EXPRESSION_PART[] part
	{
		get
		{
			return m_part;
		}
		set
		{
			m_part = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Holds four pairs of members: hartCommunication, displayMessage, editDeviceValue and
/// selectFromMenu, each beside a CallBack counterpart exposed with a leading underscore. Each
/// member is stored independently, and setting one member of a pair does not set the other.
/// </summary>
public class HartCallBackDefine : global::System.IDisposable
{
	private HartCommunication m_hartCommunication;
	private CallBackHartCommunication m_cbc;
	private DisplayMessage m_displayMessage;
	private CallBackDisplayMessage m_cbd;
	private EditDeviceValue m_editDeviceValue;
	private CallBackEditDeviceValue m_cbe;
	private SelectFromMenu m_selectFromMenu;
	private CallBackSelectFromMenu m_cbs;

	public HartCallBackDefine()
	{
	}

	private void OnDispose()
	{
	}

	private void OnFinalize()
	{
	}

	public HartCommunication hartCommunication
	{
		get
		{
			return m_hartCommunication;
		}
		set
		{
			m_hartCommunication = value;
		}
	}

	public CallBackHartCommunication _cbc
	{
		get
		{
			return m_cbc;
		}
		set
		{
			m_cbc = value;
		}
	}

	public DisplayMessage displayMessage
	{
		get
		{
			return m_displayMessage;
		}
		set
		{
			m_displayMessage = value;
		}
	}

	public CallBackDisplayMessage _cbd
	{
		get
		{
			return m_cbd;
		}
		set
		{
			m_cbd = value;
		}
	}

	public EditDeviceValue editDeviceValue
	{
		get
		{
			return m_editDeviceValue;
		}
		set
		{
			m_editDeviceValue = value;
		}
	}

	public CallBackEditDeviceValue _cbe
	{
		get
		{
			return m_cbe;
		}
		set
		{
			m_cbe = value;
		}
	}

	public SelectFromMenu selectFromMenu
	{
		get
		{
			return m_selectFromMenu;
		}
		set
		{
			m_selectFromMenu = value;
		}
	}

	public CallBackSelectFromMenu _cbs
	{
		get
		{
			return m_cbs;
		}
		set
		{
			m_cbs = value;
		}
	}

	/// <summary>
	/// Empty for both values of disposing, so Dispose leaves all eight members in place.
	/// HandleProcessCorruptedStateExceptions only changes which exceptions catch blocks in this
	/// method can see, and the method has none.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

/// <summary>
/// Key paired with a byte array. The constructor and the setter store the array reference, not a
/// copy, so later writes to the caller's array also change Value; null is accepted for either.
/// </summary>
public class Request
{
	private string m_key;
	private byte[] m_value;

	public Request(string key, byte[] value)
	{
		m_key = key;
		m_value = value;
	}

	public string Key
	{
		get
		{
			return m_key;
		}
		set
		{
			m_key = value;
		}
	}

	public byte[] Value
	{
		get
		{
			return m_value;
		}
		set
		{
			m_value = value;
		}
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;

#pragma warning disable 1591

public partial class HartManagedManager : global::System.IDisposable
{
	/// <summary>
	/// Public unmanaged pointer to a pointer. The constructor sets it to null, so code that
	/// dereferences it must first check that it has been assigned.
	/// </summary>
	public unsafe void** m_pYddsh_;

	private uint m_errorCode;
	private uint m_returnCode;
	private uint m_responseCode;
	private string m_devicePath;
	private HartDeviceInfo m_deviceInfo;
	private HartCallBackDefine m_callBackDefine;
	private Thread MySTAThread;
	private bool bCreateCompleted;

	/// <summary>
	/// Creates a fresh HartDeviceInfo and HartCallBackDefine so that DeviceInfo and CallBackDefine
	/// are non-null right after construction. The setters accept null, so this holds only until a
	/// caller replaces them.
	/// </summary>
	public unsafe HartManagedManager()
	{
		m_pYddsh_ = null;
		m_deviceInfo = new HartDeviceInfo();
		m_callBackDefine = new HartCallBackDefine();
		bCreateCompleted = false;
	}

	private void OnDispose()
	{
	}

	private void OnFinalize()
	{
	}

	/// <summary>
	/// ErrorCode, ReturnCode and ResponseCode are separate stored values. None is cleared or
	/// derived from another here, so a reader sees whatever was last assigned.
	/// </summary>
	public uint ErrorCode
	{
		get
		{
			return m_errorCode;
		}
		set
		{
			m_errorCode = value;
		}
	}

	public uint ReturnCode
	{
		get
		{
			return m_returnCode;
		}
		set
		{
			m_returnCode = value;
		}
	}

	public uint ResponseCode
	{
		get
		{
			return m_responseCode;
		}
		set
		{
			m_responseCode = value;
		}
	}

	public string DevicePath
	{
		get
		{
			return m_devicePath;
		}
		set
		{
			m_devicePath = value;
		}
	}

	public HartDeviceInfo DeviceInfo
	{
		get
		{
			return m_deviceInfo;
		}
		set
		{
			m_deviceInfo = value;
		}
	}

	public HartCallBackDefine CallBackDefine
	{
		get
		{
			return m_callBackDefine;
		}
		set
		{
			m_callBackDefine = value;
		}
	}

	public void xxxItemValue(ValueType RequestList)
	{
	}

	/// <summary>
	/// Dispose pattern split: true, from Dispose, goes to OnDispose, and false goes to OnFinalize.
	/// Both hooks have empty bodies, so disposal changes no field.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			OnDispose();
		}
		else
		{
			OnFinalize();
		}
	}

	/// <summary>
	/// Runs the disposing path and then tells the GC not to run a finalizer for this object.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;
	using YDDSHLib;

#pragma warning disable 1591

/// <summary>
/// Managed copy of one native command record, obtained only through CreateCommand; type always
/// reports ItemType.COMMAND.
/// </summary>
public class Command : IItemBaseInformation, ICommand, global::System.IDisposable
{
	private uint m_id;
	private string m_sym_name;
	private string m_label;
	private string m_help;
	private uint m_validity;
	private uint m_command;
	private CommandType m_c_type;
	private TRANSACTION[] m_transactions;

	/// <summary>
	/// Private, so the only way to get an instance is CreateCommand, which fills it at once.
	/// </summary>
	private Command()
	{
	}

	/// <summary>
	/// Builds a Command and copies pFlat into it. For a null pFlat the result has zero id, command
	/// and validity, and transactions is null.
	/// </summary>
	public static unsafe Command CreateCommand(__MIDL___MIDL_itf_yddsH_0001_0064_0060* pFlat)
	{
		Command command = new Command();
		command.SetFlat(pFlat);
		return command;
	}

	private void OnDispose()
	{
	}

	private void OnFinalize()
	{
	}

	/// <summary>
	/// Copies the record at pFlat into this object. The layout read is: id at offset 0, command at
	/// 4, c_type at 8, a 16-bit transaction count at 12, and at 16 an int taken as the address of
	/// the first transaction record. Each transaction record is 28 bytes long and points to arrays
	/// of 8-byte index entries and 16-byte packet entries. Calling the method again replaces every
	/// array with new ones.
	/// </summary>
	public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0064_0060* pFlat)
	{
		// A null pointer returns at once and leaves every field as it was, validity included.
		if (pFlat == null)
		{
			return;
		}
		id = (uint)(*(int*)pFlat);
		// validity is set to 1 for any non-null record, whatever the data holds; this method does
		// not touch sym_name, label or help.
		validity = 1u;
		command = (uint)(*(int*)((byte*)pFlat + 4L));
		c_type = (CommandType)(*(int*)((byte*)pFlat + 8L));
		// The array is sized from the count before the early return below, so a zero count leaves
		// an empty, non-null transactions array.
		transactions = new TRANSACTION[*(ushort*)((byte*)pFlat + 12L)];
		__MIDL___MIDL_itf_yddsH_0001_0064_0058* transactionRecord = (__MIDL___MIDL_itf_yddsH_0001_0064_0058*)(*(int*)((byte*)pFlat + 16L));
		int transactionIndex = 0;
		// The guard is needed because the do-while below would otherwise read one record even when
		// the count is zero. The count is read again from native memory at each loop test, so the
		// record must stay unchanged until SetFlat returns.
		if (0 >= *(ushort*)((byte*)pFlat + 12L))
		{
			return;
		}
		do
		{
			transactions[transactionIndex] = new TRANSACTION();
			transactions[transactionIndex].transaction = (uint)(*(int*)transactionRecord);
			// In a transaction record the index count is the 16-bit value at offset 4, and the
			// address of the index entries is the int at 8.
			transactions[transactionIndex].indexes = new INDEX[*(ushort*)((byte*)transactionRecord + 4L)];
			__MIDL___MIDL_itf_yddsH_0001_0064_0051* indexArray = (__MIDL___MIDL_itf_yddsH_0001_0064_0051*)(*(int*)((byte*)transactionRecord + 8L));
			int indexEntryIndex = 0;
			if (0 < *(ushort*)((byte*)transactionRecord + 4L))
			{
				__MIDL___MIDL_itf_yddsH_0001_0064_0051* indexEntry = indexArray;
				do
				{
					transactions[transactionIndex].indexes[indexEntryIndex] = new INDEX();
					transactions[transactionIndex].indexes[indexEntryIndex].var_id = (uint)(*(int*)indexEntry);
					transactions[transactionIndex].indexes[indexEntryIndex].value = *(int*)((byte*)indexEntry + 4L);
					// Index entries lie 8 bytes apart: with three entries at address A they are
					// read at A, A+8 and A+16.
					indexEntry = (__MIDL___MIDL_itf_yddsH_0001_0064_0051*)((byte*)indexEntry + 8L);
					indexEntryIndex++;
				}
				while (indexEntryIndex < *(ushort*)((byte*)transactionRecord + 4L));
			}
			// Requests use a 16-bit count at offset 12 and an entry address at 16. As with
			// indexes, a zero count gives an empty array and skips the loop.
			transactions[transactionIndex].requests = new PACKET[*(ushort*)((byte*)transactionRecord + 12L)];
			__MIDL___MIDL_itf_yddsH_0001_0064_0056* requestArray = (__MIDL___MIDL_itf_yddsH_0001_0064_0056*)(*(int*)((byte*)transactionRecord + 16L));
			int requestIndex = 0;
			if (0 < *(ushort*)((byte*)transactionRecord + 12L))
			{
				__MIDL___MIDL_itf_yddsH_0001_0064_0056* requestEntry = requestArray;
				do
				{
					transactions[transactionIndex].requests[requestIndex] = new PACKET();
					transactions[transactionIndex].requests[requestIndex].type = (CommandDataType)(*(int*)requestEntry);
					transactions[transactionIndex].requests[requestIndex].var_id = (uint)(*(int*)((byte*)requestEntry + 4L));
					transactions[transactionIndex].requests[requestIndex].iconst = (uint)(*(int*)((byte*)requestEntry + 8L));
					transactions[transactionIndex].requests[requestIndex].mask_width = (uint)(*(int*)((byte*)requestEntry + 12L));
					// Packet entries lie 16 bytes apart, which matches the four 4-byte fields just
					// read.
					requestEntry = (__MIDL___MIDL_itf_yddsH_0001_0064_0056*)((byte*)requestEntry + 16L);
					requestIndex++;
				}
				while (requestIndex < *(ushort*)((byte*)transactionRecord + 12L));
			}
			// Replies use the same 16-byte packet layout, with the count at offset 20 and the
			// address at 24.
			transactions[transactionIndex].replies = new PACKET[*(ushort*)((byte*)transactionRecord + 20L)];
			__MIDL___MIDL_itf_yddsH_0001_0064_0056* replyArray = (__MIDL___MIDL_itf_yddsH_0001_0064_0056*)(*(int*)((byte*)transactionRecord + 24L));
			int replyIndex = 0;
			if (0 < *(ushort*)((byte*)transactionRecord + 20L))
			{
				__MIDL___MIDL_itf_yddsH_0001_0064_0056* replyEntry = replyArray;
				do
				{
					transactions[transactionIndex].replies[replyIndex] = new PACKET();
					transactions[transactionIndex].replies[replyIndex].type = (CommandDataType)(*(int*)replyEntry);
					transactions[transactionIndex].replies[replyIndex].var_id = (uint)(*(int*)((byte*)replyEntry + 4L));
					transactions[transactionIndex].replies[replyIndex].iconst = (uint)(*(int*)((byte*)replyEntry + 8L));
					transactions[transactionIndex].replies[replyIndex].mask_width = (uint)(*(int*)((byte*)replyEntry + 12L));
					replyEntry = (__MIDL___MIDL_itf_yddsH_0001_0064_0056*)((byte*)replyEntry + 16L);
					replyIndex++;
				}
				while (replyIndex < *(ushort*)((byte*)transactionRecord + 20L));
			}
			// Transaction records lie 28 bytes apart, so the record at index 2 starts at the first
			// record's address plus 56.
			transactionRecord = (__MIDL___MIDL_itf_yddsH_0001_0064_0058*)((byte*)transactionRecord + 28L);
			transactionIndex++;
		}
		while (transactionIndex < *(ushort*)((byte*)pFlat + 12L));
	}

	public virtual uint id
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

	public virtual string sym_name
	{
		get
		{
			return m_sym_name;
		}
		set
		{
			m_sym_name = value;
		}
	}

	public virtual string label
	{
		get
		{
			return m_label;
		}
		set
		{
			m_label = value;
		}
	}

	public virtual string help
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

	public virtual uint validity
	{
		get
		{
			return m_validity;
		}
		set
		{
			m_validity = value;
		}
	}

	/// <summary>
	/// Fixed to ItemType.COMMAND and has no setter, unlike the other interface members.
	/// </summary>
	public virtual ItemType type => ItemType.COMMAND;

	public virtual uint command
	{
		get
		{
			return m_command;
		}
		set
		{
			m_command = value;
		}
	}

	public virtual CommandType c_type
	{
		get
		{
			return m_c_type;
		}
		set
		{
			m_c_type = value;
		}
	}

	public virtual TRANSACTION[] transactions
	{
		get
		{
			return m_transactions;
		}
		set
		{
			m_transactions = value;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;
	using YDDSHLib;

#pragma warning disable 1591

/// <summary>
/// Managed copy of a native list of command references, each with its indexes; it is built only
/// through CreateCommandOfVariable.
/// </summary>
public class CommandOfVariable : ICommandOfVariable, global::System.IDisposable
{
	private COMMAND[] m_commands;

	private CommandOfVariable()
	{
	}

	/// <summary>
	/// Builds the object and fills it; a null pStruct leaves commands null.
	/// </summary>
	public static unsafe CommandOfVariable CreateCommandOfVariable(__MIDL___MIDL_itf_yddsH_0001_0064_0055* pStruct)
	{
		CommandOfVariable commandOfVariable = new CommandOfVariable();
		commandOfVariable.SetStruct(pStruct);
		return commandOfVariable;
	}

	private void OnDispose()
	{
	}

	private void OnFinalize()
	{
	}

	/// <summary>
	/// Reads a 16-bit command count at offset 4 and, at offset 8, an int taken as the address of
	/// the first 20-byte command record; the four bytes at offset 0 are not read. Each command
	/// record holds command at 0, transaction at 4, type at 8, a 16-bit index count at 12 and the
	/// index entry address at 16.
	/// </summary>
	public unsafe void SetStruct(__MIDL___MIDL_itf_yddsH_0001_0064_0055* pStruct)
	{
		if (pStruct == null)
		{
			return;
		}
		commands = new COMMAND[*(ushort*)((byte*)pStruct + 4L)];
		__MIDL___MIDL_itf_yddsH_0001_0064_0053* commandRecord = (__MIDL___MIDL_itf_yddsH_0001_0064_0053*)(*(int*)((byte*)pStruct + 8L));
		int commandIndex = 0;
		// As in Command.SetFlat, the guard stops the do-while from reading a record when the count
		// is zero. By that point commands is already an empty array.
		if (0 >= *(ushort*)((byte*)pStruct + 4L))
		{
			return;
		}
		do
		{
			commands[commandIndex] = new COMMAND();
			commands[commandIndex].command = (uint)(*(int*)commandRecord);
			commands[commandIndex].transaction = (uint)(*(int*)((byte*)commandRecord + 4L));
			commands[commandIndex].type = (CommandType)(*(int*)((byte*)commandRecord + 8L));
			commands[commandIndex].indexes = new INDEX[*(ushort*)((byte*)commandRecord + 12L)];
			__MIDL___MIDL_itf_yddsH_0001_0064_0051* indexArray = (__MIDL___MIDL_itf_yddsH_0001_0064_0051*)(*(int*)((byte*)commandRecord + 16L));
			int indexEntryIndex = 0;
			if (0 < *(ushort*)((byte*)commandRecord + 12L))
			{
				__MIDL___MIDL_itf_yddsH_0001_0064_0051* indexEntry = indexArray;
				do
				{
					commands[commandIndex].indexes[indexEntryIndex] = new INDEX();
					commands[commandIndex].indexes[indexEntryIndex].var_id = (uint)(*(int*)indexEntry);
					commands[commandIndex].indexes[indexEntryIndex].value = *(int*)((byte*)indexEntry + 4L);
					// Uses the same 8-byte index entry stride as Command.SetFlat.
					indexEntry = (__MIDL___MIDL_itf_yddsH_0001_0064_0051*)((byte*)indexEntry + 8L);
					indexEntryIndex++;
				}
				while (indexEntryIndex < *(ushort*)((byte*)commandRecord + 12L));
			}
			// Advances by the 20-byte command record size: with two records at address B, the
			// second is read at B+20.
			commandRecord = (__MIDL___MIDL_itf_yddsH_0001_0064_0053*)((byte*)commandRecord + 20L);
			commandIndex++;
		}
		while (commandIndex < *(ushort*)((byte*)pStruct + 4L));
	}

	public virtual COMMAND[] commands
	{
		get
		{
			return m_commands;
		}
		set
		{
			m_commands = value;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;
	using YDDSHLib;

#pragma warning disable 1591

public partial class Conditional : IConditional, global::System.IDisposable
{
	/// <summary>
	/// Array of CONDITIONAL expression trees, exposed through the conditional property.
	/// </summary>
	private CONDITIONAL[] m_conditional;

	private Conditional()
	{
	}

	/// <summary>
	/// The private constructor plus this factory mean every instance has passed through SetStruct
	/// with pStruct before any caller sees it.
	/// </summary>
	public static unsafe Conditional CreateConditional(__MIDL___MIDL_itf_yddsH_0001_0064_0067* pStruct)
	{
		Conditional conditional = new Conditional();
		conditional.SetStruct(pStruct);
		return conditional;
	}

	private void OnDispose()
	{
	}

	private void OnFinalize()
	{
	}

	public virtual CONDITIONAL[] conditional
	{
		get
		{
			return m_conditional;
		}
		set
		{
			m_conditional = value;
		}
	}

	/// <summary>
	/// Empty for both values of disposing; the object holds only the managed conditional array.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;
	using YDDSHLib;

#pragma warning disable 1591

[SerializableAttribute]
public partial class EditDisplay : IItemBaseInformation, IEditDisplay, global::System.IDisposable
{
	private uint m_id;
	private string m_sym_name;
	private string m_label;
	private string m_help;
	private uint m_validity;
	/// <summary>
	/// masks, the pre-edit and post-edit action id arrays, and the display and edit item id arrays
	/// are stored as given, and each array may be null.
	/// </summary>
	private MASKS m_masks;
	private uint[] m_pre_edit_act;
	private uint[] m_post_edit_act;
	private uint[] m_disp_items;
	private uint[] m_edit_items;

	/// <summary>
	/// Private, so instances come only from CreateEditDisplay, which runs SetFlat on the native
	/// record before returning.
	/// </summary>
	private EditDisplay()
	{
	}

	public static unsafe EditDisplay CreateEditDisplay(__MIDL___MIDL_itf_yddsH_0001_0064_0044* pFlat)
	{
		EditDisplay editDisplay = new EditDisplay();
		editDisplay.SetFlat(pFlat);
		return editDisplay;
	}

	private void OnDispose()
	{
	}

	private void OnFinalize()
	{
	}

	public virtual uint id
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

	public virtual string sym_name
	{
		get
		{
			return m_sym_name;
		}
		set
		{
			m_sym_name = value;
		}
	}

	public virtual string label
	{
		get
		{
			return m_label;
		}
		set
		{
			m_label = value;
		}
	}

	public virtual string help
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

	public virtual uint validity
	{
		get
		{
			return m_validity;
		}
		set
		{
			m_validity = value;
		}
	}

	/// <summary>
	/// Fixed to ItemType.EDIT_DISP and read-only, so an EditDisplay can be told apart from a
	/// Command or a Variable by type alone.
	/// </summary>
	public virtual ItemType type => ItemType.EDIT_DISP;

	public virtual MASKS masks
	{
		get
		{
			return m_masks;
		}
		set
		{
			m_masks = value;
		}
	}

	public virtual uint[] pre_edit_act
	{
		get
		{
			return m_pre_edit_act;
		}
		set
		{
			m_pre_edit_act = value;
		}
	}

	public virtual uint[] post_edit_act
	{
		get
		{
			return m_post_edit_act;
		}
		set
		{
			m_post_edit_act = value;
		}
	}

	public virtual uint[] disp_items
	{
		get
		{
			return m_disp_items;
		}
		set
		{
			m_disp_items = value;
		}
	}

	public virtual uint[] edit_items
	{
		get
		{
			return m_edit_items;
		}
		set
		{
			m_edit_items = value;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

#pragma warning restore 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;
	using YDDSHLib;

#pragma warning disable 1591

[SerializableAttribute]
public partial class Variable : IItemBaseInformation, IVariable, global::System.IDisposable
{
	private uint m_id;
	private string m_sym_name;
	private string m_label;
	private string m_help;
	private uint m_validity;
	private MASKS m_masks;
	private Classes m_class_attr;
	private Handling m_handling;
	private TYPE_SIZE m_type_size;
	private string m_display;
	private string m_edit;
	/// <summary>
	/// enums holds the variable's value list as ENUM_VALUE entries and stays null until assigned.
	/// </summary>
	private ENUM_VALUE[] m_enums;
	private uint m_index_item_array;
	private uint m_resp_codes;
	/// <summary>
	/// actions and misc group further attributes in VAR_ACTIONS and VAR_MISC. Both start null, so
	/// reading misc.unit on an object that was never filled throws NullReferenceException.
	/// </summary>
	private VAR_ACTIONS m_actions;
	private VAR_MISC m_misc;

	/// <summary>
	/// Private, so instances come only from CreateVariable, which runs SetFlat on the native record
	/// before returning.
	/// </summary>
	private Variable()
	{
	}

	public static unsafe Variable CreateVariable(__MIDL___MIDL_itf_yddsH_0001_0064_0013* pFlat)
	{
		Variable variable = new Variable();
		variable.SetFlat(pFlat);
		return variable;
	}

	private void OnDispose()
	{
	}

	private void OnFinalize()
	{
	}

	public virtual uint id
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

	public virtual string sym_name
	{
		get
		{
			return m_sym_name;
		}
		set
		{
			m_sym_name = value;
		}
	}

	public virtual string label
	{
		get
		{
			return m_label;
		}
		set
		{
			m_label = value;
		}
	}

	public virtual string help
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

	public virtual uint validity
	{
		get
		{
			return m_validity;
		}
		set
		{
			m_validity = value;
		}
	}

	/// <summary>
	/// Fixed to ItemType.VARIABLE and has no setter.
	/// </summary>
	public virtual ItemType type => ItemType.VARIABLE;

	public virtual MASKS masks
	{
		get
		{
			return m_masks;
		}
		set
		{
			m_masks = value;
		}
	}

	public virtual Classes class_attr
	{
		get
		{
			return m_class_attr;
		}
		set
		{
			m_class_attr = value;
		}
	}

	public virtual Handling handling
	{
		get
		{
			return m_handling;
		}
		set
		{
			m_handling = value;
		}
	}

	public virtual TYPE_SIZE type_size
	{
		get
		{
			return m_type_size;
		}
		set
		{
			m_type_size = value;
		}
	}

	public virtual string display
	{
		get
		{
			return m_display;
		}
		set
		{
			m_display = value;
		}
	}

	public virtual string edit
	{
		get
		{
			return m_edit;
		}
		set
		{
			m_edit = value;
		}
	}

	public virtual ENUM_VALUE[] enums
	{
		get
		{
			return m_enums;
		}
		set
		{
			m_enums = value;
		}
	}

	public virtual uint index_item_array
	{
		get
		{
			return m_index_item_array;
		}
		set
		{
			m_index_item_array = value;
		}
	}

	public virtual uint resp_codes
	{
		get
		{
			return m_resp_codes;
		}
		set
		{
			m_resp_codes = value;
		}
	}

	public virtual VAR_ACTIONS actions
	{
		get
		{
			return m_actions;
		}
		set
		{
			m_actions = value;
		}
	}

	public virtual VAR_MISC misc
	{
		get
		{
			return m_misc;
		}
		set
		{
			m_misc = value;
		}
	}

	/// <summary>
	/// Empty for both values of disposing; every field is a managed value or reference.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	/// <summary>
	/// Same pattern as the other wrappers: Dispose(true), then GC.SuppressFinalize.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

#pragma warning restore 1591
