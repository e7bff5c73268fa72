/*
 * Lists the kinds of value a parameter can hold, with Custom as the zero default.
 */
using System;
using Fdt.Datatypes;

using Welbetor.IA.FlowNavigator.FF.Datatypes;

namespace Welbetor.IA.FlowNavigator.FF.Datatypes
{
	public enum ParameterValueType
	{
		Custom = 0,
		PackedAscii,
		Date,
		DateTime,
		Int,
		UInt32,
		Float,
		Double,
		Byte,
		String,
		Long,
		Short,
		Enum,
		BitEnum,
		PrimitiveValue,
		/// <summary>
		/// Shares the underlying value of PackedAscii, so the two names compare equal.
		/// </summary>
		PackedAsciiString = PackedAscii
	}
}
