/*
 * Defines two data carriers for exchange with a calculation library. ResultInfo is a plain pair of
 * a return code and a message. FcwInformation is a flat record of fluid, primary element, pipe,
 * unit, gas composition, density, viscosity and configuration values. Neither type has behaviour:
 * callers fill the properties and pass the object on. Only FcwInformation carries data contract
 * and [Serializable] attributes; ResultInfo has no serialization attributes at all.
 */
using System;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	//Result Information class
	public class ResultInfo
	{
		//Return Value from Calculation DLL. Range -1000 to 1000
		public int ReturnValue { get; set; }

		//Additional Info related to Return Value. Max Size (pl. see ENG # for this).
		public string ErrorInfo { get; set; }

		/// <summary>
		/// Leaves both properties at their defaults, with ReturnValue at 0 and ErrorInfo null. The
		/// setter does not clamp ReturnValue, so keeping it in the -1000 to 1000 range from its
		/// comment is up to whoever assigns it.
		/// </summary>
		public ResultInfo()
		{
			
		}
	}

	/// <summary>
	/// Every member is IsRequired, so DataContractSerializer throws a SerializationException when
	/// reading XML that lacks any one of them. Adding a property therefore makes data written
	/// before it unreadable. The members have no Order, so the serializer writes them in
	/// alphabetical order of name, not in the #n order of the comments. A null string or list is
	/// still written, as a nil element, and that satisfies IsRequired. No constructor is declared,
	/// so every list starts null. A binary formatter would use [Serializable] and store the
	/// auto-property backing fields instead.
	/// </summary>
	[Serializable]
    [System.Runtime.Serialization.DataContractAttribute]
	public class FcwInformation
	{
		//#0 B95
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Xmtr_SimpleFluidTypeCode { get; set; } 

		//#1 T10
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Xmtr_FluidTypeCode { get; set; } 

		//#2 B125
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Xmtr_SimpleFlowCalcMode { get; set; } 

		//#3 B160
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double Xmtr_SimpleRefTemp { get; set; } 

		//#4 B190
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<string> TemperatureUnits { get; set; } 

		//#4-1
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<int> TemperatureUnitIndexes { get; set; } 

		//#5 B225
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Xmtr_SimpleTempUnit { get; set; } 

		//#6 B265
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double Xmtr_SimpleRefStaticPress { get; set; } 

		//#7 B295
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<string> RefStaticPressureUnits { get; set; } 

		//#7-1
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<int> RefStaticPressureUnitIndexes { get; set; } 

		//#8 B330
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Xmtr_SimpleStaticPressUnit { get; set; } 

		//#9 B335
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double Xmtr_SimpleFlowCalcFixedVar { get; set; } 

		//#10 B90
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double Xmtr_SimpleTempK1ForLqdVar { get; set; } 

		//#11 B91
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double Xmtr_SimpleDensityBase { get; set; } 

		//#12 B424
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int XmtrFF_FtbTempUnitCode { get; set; } 

		//#13 B425
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int XmtrFF_FtbStaticPressUnit { get; set; } 

		//#14 B877
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Xmtr_CONFIG_SOFT_REV { get; set; } 

		//#15 B876
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Mgt_CfgSoftRev { get; set; } 

		//#16 B879
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Xmtr_CONFIG_DATE { get; set; } 

		//#17 B880
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Mgt_ConfDate { get; set; } 

		//#18 B878
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Xmtr_CONFIG_WHO { get; set; } 

		//#19 B891
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Mgt_UserName { get; set; } 

		//#20 B31
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Mgt_ConfigCompleteFlag { get; set; } 

		//#21 B899
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string strFlowNaviPCLocation { get; set; } 

		//#22 B23
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Xmtr_PDCode { get; set; } 

		//#23 B900
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string BusID { get; set; } 

		//#24 T57
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_PEType { get; set; } 

		//#25 T58
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_PEPrimaryDeviceCode { get; set; } 

		//#26 T29
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_PESubcode { get; set; } 

		//#27 T52
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PEDisCoeff { get; set; } 

		//#28 T51
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PEGasExpFac { get; set; } 

		//#29 T35
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PEDiameter { get; set; } 

		//#30 T40
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_PEDiameterUnit { get; set; } 

		//#31 T43
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PETemp { get; set; } 

		//#32 T44
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_PETempUnit { get; set; } 

		//#33 T36
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string UI_PEMaterial { get; set; } 

		//#34 T39
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PEPipeDiameter { get; set; } 

		//#35 T42
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_PEPipeDiameterUnit { get; set; } 

		//#36 T45
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PipeTemperature { get; set; } 

		//#37 T46
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_PipeTemperatureUnit { get; set; } 

		//#38 T37
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string UI_PipeMaterial { get; set; } 

		//#39 B29
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_NeverUsedRecord { get; set; } 

		//#40 T121
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PEDiameterStandard { get; set; } 

		//#41 T122
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PEPipeDiameterStandard { get; set; } 

		//#42 T130
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string UI_PESubCodeName { get; set; } 

		//#43 T120
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PETempStandard { get; set; } 

		//#44 T123
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PEPipeTempStandard { get; set; } 

		//#45 T59
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string UI_PEName { get; set; } 

		//#46 T56
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_FluidType { get; set; } 

		//#47 T15
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string UI_FluidName { get; set; } 

		//#48 B26
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_FluidNameMethodCode { get; set; } 

		//#49 T113
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_Aga8DetailMethodName { get; set; } 

		//#50 T109
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_OperatingRangeSetupLiquid { get; set; } 

		//#51 T108
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_OperatingRangeSetupLiquidCategory { get; set; } 

		//#52 T144
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_PhysicalPropertyCategory { get; set; } 

		//#53 T112
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_PhysicalPropertyName { get; set; } 

		//#54 T128
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_OperatingRangeSetupMethod { get; set; } 

		//#55 T106
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_OperatingRangeSetupCategory { get; set; } 

		//#56 T180
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_VgHvStandard { get; set; } 

		//#57 T182
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RgRelDens { get; set; } 

		//#58 T183
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_CO2Mole { get; set; } 

		//#59 T96
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_VgHv { get; set; } 

		//#60 T93
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_VgHvUnit { get; set; } 

		//#61 T177
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_H2Mole { get; set; } 

		//#62 T174
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_COMole { get; set; } 

		//#63 T178
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_N2Mole { get; set; } 

		//#64 T187
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RangeT1Standard { get; set; } 

		//#65 T105
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RangeT1 { get; set; } 

		//#66 T188
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RangeT2Standard { get; set; } 

		//#67 T102
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RangeT2 { get; set; } 

		//#68 T104
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_TempRef { get; set; } 

		//#69 T186
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_TempRefStandard { get; set; } 

		//#70 T94
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public short UI_RangeTUnit { get; set; } 

		//#71 T98
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_TempRefUnit { get; set; } 

		//#72 T72
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RangeP1 { get; set; } 

		//#73 T73
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RangeP2 { get; set; } 

		//#74 T75
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_AtmPress { get; set; } 

		//#75 T77
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PressRef { get; set; } 

		//#76 T78
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_RangePUnit { get; set; } 

		//#77 T76
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_AtmPressUnit { get; set; } 

		//#78 T79
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_PressRefUnit { get; set; } 

		//#79 T55
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_FluidCat { get; set; } 

		//#80 B33
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Mgt_DebugModeFlag { get; set; } 

		//#81 T63
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string UI_ChemID { get; set; } 

		//#82 T176
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_AtmPressStandard { get; set; } 

		//#83 T185
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_PressRefStandard { get; set; } 

		//#84 T184
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RangeP1Standard { get; set; } 

		//#85 T189
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RangeP2Standard { get; set; } 

		//#86 B877
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_ErrorMessage { get; set; } 

		//#87 B40
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Gbl_ErrorCode { get; set; } 

		//#88 B41
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Gbl_ErrorSubCode { get; set; } 

		//#89 B81
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Mgt_GasDensPressDiv { get; set; } 

		//#90 B82
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Mgt_GasDensTempDiv { get; set; } 

		//#91 B84
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Mgt_LqdDensTempDiv { get; set; } 

		//#92 B130
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> Y21 { get; set; } 

		//#93 T139
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlMethaneMole { get; set; } 

		//#94 T141
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlN2Mole { get; set; } 

		//#95 T140
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlCO2Mole { get; set; } 

		//#96 T142
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlEthaneMole { get; set; } 

		//#97 T143
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlPropaneMole { get; set; } 

		//#98 T153
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlWaterMole { get; set; } 

		//#99 T147
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlH2SMole { get; set; } 

		//#100 T151
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlH2Mole { get; set; } 

		//#101 T150
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlCOMole { get; set; } 

		//#102 T154
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlO2Mole { get; set; } 

		//#103 T159
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlIsobutaneMole { get; set; } 

		//#104 T160
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlButaneMole { get; set; } 

		//#105 T165
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlIsoPentaneMole { get; set; } 

		//#106 T166
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlPentaneMole { get; set; } 

		//#107 T167
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlHexaneMole { get; set; } 

		//#108 T168
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlHeptaneMole { get; set; } 

		//#109 T169
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlOctaneMole { get; set; } 

		//#110 T170
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlNonaneMole { get; set; } 

		//#111 T171
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlDecaneMole { get; set; } 

		//#112 T155
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlHe4Mole { get; set; } 

		//#113 T158
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlArMole { get; set; } 

		//#114 T173
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_DtlTotalMole { get; set; } 

		//#115 B97
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public bool NewAgaSetup { get; set; } 

		//#116 T28
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_DensUnit { get; set; } 

		//#117 T26
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_ViscUnit { get; set; } 

		//#118 T20
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int UI_RefDensUnit { get; set; } 

		//#119 T17
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RefDensValue { get; set; } 

		//#120 T16
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_RefDensValueStandard { get; set; } 

		//#121 T23
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_IsenExpValue { get; set; } 

		//#122 B95
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Mgt_GasVisTempDiv { get; set; } 

		//#123 B97
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public int Mgt_LqdVisTempDiv { get; set; } 

		//#124 T22
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> UI_ViscTemp { get; set; } 

		//#125 T21
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> UI_ViscStandard { get; set; } 

		//#126 B23
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> UI_Visc { get; set; } 

		//#127 B22
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> UI_DensAbsPress { get; set; } 

		//#128 T32
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> UI_DensTemp { get; set; } 

		//#129 T34
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> UI_Dens { get; set; } 

		//#130 T31
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> UI_DensStandard { get; set; } 

		//#131 B31
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> UI_DensAbsPressStandard { get; set; } 

		//#132 T30
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public System.Collections.Generic.List<double> UI_DensTempStandard { get; set; } 

		//#133 T33
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public double UI_MolWeight { get; set; } 

		//#134 B87
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public bool Gbl_ReadyToSave { get; set; } 

		//#135 B85
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public bool Gbl_ReadyToDownload { get; set; } 

		//#136 B810
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public string Gbl_SaveBinaryFilePath { get; set; } 

		//#137 B1261
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)] 
		public bool ClickViaFile { get; set; } 
        
	}
}
