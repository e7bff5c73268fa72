using System;
using System.Collections.Generic;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	namespace Parameter
	{
		/// <summary>
		/// Data structure for available FCW Enumeration
		/// </summary>
        [System.Runtime.Serialization.KnownType(typeof(FcwEnumEntry))]
        [System.Runtime.Serialization.KnownType(typeof(FcwEnumType))]
        [System.Runtime.Serialization.KnownType(typeof(ParameterDataValueType))]
		[System.Runtime.Serialization.DataContractAttribute]
		public class FcwEnumInfo
		{
			/// <summary>
			/// Type identifier of FCW Enumerator
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] 
			public FcwEnumType Type { get; set; }
			/// <summary>
			/// Datatype of FCW Enumerator, e.g. id, size, ...
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] 
			public ParameterDataValueType Datatype { get; set; }
			/// <summary>
			/// Enumeration date storage
			/// List of FcwEnumEntries
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute]
			public List<FcwEnumEntry> EnumEntries { get; set; }

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="type">Enumeration identifier</param>
			/// <param name="datatype">Enumeration datatype</param>
			/// <param name="enumEntries">enumeration entries</param>
			public FcwEnumInfo(FcwEnumType type, ParameterDataValueType datatype, List<FcwEnumEntry> enumEntries)
			{
				// Stores the list reference as given, so later changes by the caller show through.
				// Null and empty lists are accepted.
				Type = type;
				// Datatype is not checked against Type or against the entries.
				Datatype = datatype;
				EnumEntries = enumEntries;
			}
		}
	}
}
