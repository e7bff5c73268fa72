/*
 * Carries a fluid selection from the configuration side. FluidSetupInformation holds the fluid
 * type, category, identity and method names, plus two lists of Dippr records, one for gas and one
 * for liquid. Each Dippr record gives a name, an ID and temperature and pressure bounds. Both
 * classes are plain data with [Serializable] and data contract attributes, and every member is
 * IsRequired, so XML that is missing any member fails to deserialize.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	/// <summary>
	/// For transferring DLL Information
	/// Only required from PCCONFIG side.
	/// </summary>
	[Serializable]
    [System.Runtime.Serialization.DataContractAttribute]
	public class FluidSetupInformation
	{
		//#0 B95
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_FluidType { get; set; } 

		//#1 B96
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_FluidCat { get; set; } 

		//#2 T114
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string UI_ChemID { get; set; } 

		//#3 T115
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string UI_FluidName { get; set; } 

		//#4 B100
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_FluidNameMethodCode { get; set; } 

		//#5 B101
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_PhysicalPropertyCategory { get; set; } 

		//#6 B102
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_Aga8DetailMethodName { get; set; } 

		//#7 B103
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_PhysicalPropertyName { get; set; } 

		//#8 B104
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_OperatingRangeSetupMethod { get; set; } 

		//#9 B105
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_OperatingRangeSetupCategory { get; set; } 

		//#10 B106
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_OperatingRangeSetupLiquid { get; set; } 

		//#11 B107
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_OperatingRangeSetupLiquidCategory { get; set; } 

		//#12 B109
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public List<Dippr> GasDipprList { get; set; } 

		//#13 B110
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public List<Dippr> LiquidDipprList { get; set; } 

		/// <summary>
		/// Sets nothing, so GasDipprList and LiquidDipprList start null and must be created before
		/// entries are added. A null list still serializes as a nil element.
		/// </summary>
		public FluidSetupInformation()
		{
			
		}
	}

	/// <summary>
	/// One Dippr record. The Tmin/Tmax and Pmin/Pmax pairs are independent doubles, and nothing
	/// here checks that each minimum lies below its maximum.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	public class Dippr
	{
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public string DipprName { get; set; }

		/// <summary>
		/// Stored beside DipprName; nothing in this class keeps it unique within a list.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public int DipprID { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public double DipprTmin { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public double DipprTmax { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public double DipprPmin { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public double DipprPmax { get; set; }
	}
}
