namespace Welbetor.Dds.Hart
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using YDDSHLib;

	/// <summary>
	/// Device values through the yddsH DD service: the engine holds the values of the device (the
	/// stored list); a value it does not hold is read with the variable's read command, a value set
	/// is stored and sent with its write command. Commands go out through
	/// CallBackDefine.hartCommunication, whose reply is [response code, device status, data...]
	/// and is taken apart by the reply list of the transaction. Values are held in machine byte
	/// order; on the wire numbers are big-endian. A packed ASCII variable is held as its text
	/// (size / 3 * 4 characters; the DD size is its bytes on the wire).
	/// </summary>
	public partial class HartManagedManager
	{
		/// <summary>
		/// Forgets the device values the engine holds, so the next read goes to the device.
		/// </summary>
		public void ClearStoredList()
		{
			ReturnCode = (uint)Engine.ClearCacheData();
		}

		/// <summary>
		/// Runs an EDDL method of the DD; the method calls the display, edit and select callbacks
		/// of CallBackDefine while it runs.
		/// </summary>
		public void ExecMethod(string symName)
		{
			uint id;
			GetSymbolName2SymbolId(symName, out id);
			if (ReturnCode == 0)
			{
				ReturnCode = (uint)Engine.ExecMethod(id);
			}
		}

		/// <summary>
		/// The value of a variable: the held one, else the one read from the device. errorCode is
		/// the engine result (0 is success); value is null when the read failed.
		/// </summary>
		public void GetItemValue(string symName, out int errorCode, out byte[] value)
		{
			ReturnCode = (uint)Engine.GetCacheData(symName, out value);
			if (ReturnCode != 0)
			{
				ReturnCode = Transfer(symName, CommandType.Read);
				if (ReturnCode == 0)
				{
					ReturnCode = (uint)Engine.GetCacheData(symName, out value);
				}
			}
			errorCode = (int)ReturnCode;
		}

		/// <summary>
		/// Stores each value and writes it to the device with the variable's write command; stops
		/// at the first failure, which ReturnCode keeps.
		/// </summary>
		public void SetItemValue(Request[] requests)
		{
			foreach (Request request in requests)
			{
				ReturnCode = (uint)Engine.SetCacheData(request.Key, request.Value);
				if (ReturnCode == 0)
				{
					ReturnCode = Transfer(request.Key, CommandType.Write);
				}
				if (ReturnCode != 0)
				{
					return;
				}
			}
		}

		/// <summary>
		/// Sends the read or write command of a variable and stores the values of its reply.
		/// </summary>
		private uint Transfer(string symName, CommandType type)
		{
			uint id;
			GetSymbolName2SymbolId(symName, out id);
			if (ReturnCode != 0)
			{
				return ReturnCode;
			}
			ICommandOfVariable commandOfVariable;
			GetCommandOfVariable(id, out commandOfVariable);
			COMMAND entry = (ReturnCode != 0 || commandOfVariable.commands == null) ? null : commandOfVariable.commands.FirstOrDefault(one => one.type == type);
			HartCommunication communication = CallBackDefine.hartCommunication;
			if (entry == null || communication == null)
			{
				return unchecked((uint)YddsH.E_NO_ITEM);
			}
			Command command = FindCommand(entry.command);
			TRANSACTION transaction = (command == null || command.transactions == null) ? null
				: (command.transactions.FirstOrDefault(one => one.transaction == entry.transaction) ?? command.transactions.FirstOrDefault());
			if (transaction == null)
			{
				return unchecked((uint)YddsH.E_NO_ITEM);
			}

			List<byte> request = new List<byte>();
			foreach (PACKET packet in transaction.requests ?? new PACKET[0])
			{
				request.AddRange(packet.type == CommandDataType.Const ? new byte[] { (byte)packet.iconst } : HeldValue(packet.var_id));
			}
			byte[] send = request.ToArray();
			short size = 0;
			byte[] reply = null;
			int result = communication((int)entry.command, (short)send.Length, ref send, ref size, ref reply, 0);
			if (result != 0 || reply == null || reply.Length < 2)
			{
				return (uint)(result != 0 ? result : YddsH.E_NO_DEVICE);
			}
			ResponseCode = reply[0];
			if (ResponseCode != 0)
			{
				return ResponseCode;
			}

			int index = 0;
			foreach (PACKET packet in transaction.replies ?? new PACKET[0])
			{
				if (packet.type == CommandDataType.Const)
				{
					index++;
					continue;
				}
				IItemBaseInformation item;
				GetItemBaseInformation(packet.var_id, out item);
				Variable variable = item as Variable;
				if (variable == null)
				{
					continue;
				}
				int length = (int)variable.type_size.size;
				if (index + length > reply.Length)
				{
					break;
				}
				byte[] data = new byte[length];
				Array.Copy(reply, index, data, 0, length);
				index += length;
				Engine.SetCacheData(variable.sym_name, (ValueType)variable.type_size.type == ValueType.PACKED_ASCII ? Unpack(data) : ToWire(variable, data));
			}
			return 0;
		}

		/// <summary>
		/// The command item of a command number; null when the DD has none.
		/// </summary>
		private Command FindCommand(uint number)
		{
			uint[] ids;
			GetCommandList(out ids);
			foreach (uint id in ids)
			{
				IItemBaseInformation item;
				GetItemBaseInformation(id, out item);
				Command command = item as Command;
				if (command != null && command.command == number)
				{
					return command;
				}
			}
			return null;
		}

		/// <summary>
		/// The held value of a variable in wire order, sized to the variable (zeros when none is held).
		/// </summary>
		private byte[] HeldValue(uint id)
		{
			IItemBaseInformation item;
			GetItemBaseInformation(id, out item);
			Variable variable = item as Variable;
			if (variable == null)
			{
				return new byte[0];
			}
			byte[] value;
			Engine.GetCacheData(variable.sym_name, out value);
			bool packed = (ValueType)variable.type_size.type == ValueType.PACKED_ASCII;
			byte[] data = new byte[packed ? variable.type_size.size / 3 * 4 : variable.type_size.size];
			if (value != null)
			{
				Array.Copy(value, data, Math.Min(value.Length, data.Length));
			}
			return packed ? Pack(data) : ToWire(variable, data);
		}

		/// <summary>
		/// HART packed ASCII: the text up to its first zero byte, upper-cased and padded with spaces,
		/// six bits a character, four characters in three bytes.
		/// </summary>
		private static byte[] Pack(byte[] text)
		{
			string padded = Encoding.ASCII.GetString(text).Split('\0')[0].ToUpperInvariant().PadRight(text.Length);
			byte[] data = new byte[text.Length / 4 * 3];
			for (int i = 0; i < data.Length; i += 3)
			{
				int bits = 0;
				for (int j = 0; j < 4; j++)
				{
					bits = bits << 6 | (padded[i / 3 * 4 + j] & 0x3F);
				}
				data[i] = (byte)(bits >> 16);
				data[i + 1] = (byte)(bits >> 8);
				data[i + 2] = (byte)bits;
			}
			return data;
		}

		/// <summary>
		/// The text of HART packed ASCII bytes: a 6-bit code with bit 5 clear is '@'..'_', else ' '..'?'.
		/// </summary>
		private static byte[] Unpack(byte[] data)
		{
			byte[] text = new byte[data.Length / 3 * 4];
			for (int i = 0; i < text.Length; i++)
			{
				int bits = data[i / 4 * 3] << 16 | data[i / 4 * 3 + 1] << 8 | data[i / 4 * 3 + 2];
				int c = bits >> (18 - i % 4 * 6) & 0x3F;
				text[i] = (byte)((c & 0x20) == 0 ? c | 0x40 : c);
			}
			return text;
		}

		/// <summary>
		/// Swaps the byte order of a number between machine and wire order; other types keep theirs.
		/// </summary>
		private static byte[] ToWire(Variable variable, byte[] data)
		{
			switch ((ValueType)variable.type_size.type)
			{
				case ValueType.INTEGER:
				case ValueType.UNSIGNED:
				case ValueType.FLOAT:
				case ValueType.DOUBLE:
				case ValueType.ENUMERATED:
				case ValueType.BIT_ENUMERATED:
				case ValueType.INDEX:
					return data.Reverse().ToArray();
				default:
					return data;
			}
		}
	}
}
