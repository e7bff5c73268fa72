using System;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	namespace Parameter
	{
		/// <summary>
		/// Data structure for FCW Enumeration entries
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute]
		public class FcwEnumEntry
		{
			/// <summary>
			/// index of the enumeration entry
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
			public uint Index { get; private set; }
			/// <summary>
			/// label of the enumeration entry
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
			public string Label { get; private set; }
			/// <summary>
			/// description field of the enumeration entry
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
			public string Descriptor { get; set; }

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="index">Enumeration index</param>
			/// <param name="label">Enumeration label</param>
			public FcwEnumEntry(uint index, string label)
			{
				// Index and Label have private setters, so they are fixed after construction.
				// DataContractSerializer bypasses the constructor and still fills them from the
				// payload.
				Index = index;
				Label = label;
			}

			/// <summary>
			/// Returns Label, so a list or combo box bound to entries shows the label. A null label
			/// shows as empty.
			/// </summary>
			public override string ToString()
			{
				return Label;
			}
		}
	}
}
