/*
 * Names whether a parameter is a single variable, a record or an array.
 */
using System;
using Fdt.Datatypes;

using Welbetor.IA.FlowNavigator.FF.Datatypes;
using Welbetor.IA.FlowNavigator.FF.Interfaces;

namespace Welbetor.IA.FlowNavigator.FF
{
	public enum ParameterType
	{
		/// <summary>
		/// First member, so it is the default when no type is set.
		/// </summary>
		Variable,
		Record,
		Array
	}
}
