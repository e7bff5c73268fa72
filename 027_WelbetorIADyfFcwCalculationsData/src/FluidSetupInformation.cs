using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Dyf.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// This datatype defines the fluid type setup of the DYF calculations in GetFluidSetupInfo and
    /// SetFluidSetupInfo: the fluid type, category and name, the base conditions of the arithmetic
    /// block (AR_BASE_TEMP, AR_BASE_PRESSURE_ABS, AR_DEVIATION, AR_BASE_DENSITY, AR_FIRST_TEMP_COEF,
    /// AR_SECOND_TEMP_COEF) with their unit lists, and the DIPPR fluid lists.
    /// </summary>
    [Serializable]
    [DataContract]
    public class FluidSetupInformation
    {
        /// <summary>
        /// Gets or sets the fluid type (1 liquid, 2 gas).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_FluidType { get; set; }

        /// <summary>
        /// Gets or sets the fluid category.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_FluidCat { get; set; }

        /// <summary>
        /// Gets or sets significant information that specifies the individual fluid.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UI_ChemID { get; set; }

        /// <summary>
        /// Gets or sets the fluid name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UI_FluidName { get; set; }

        /// <summary>
        /// Gets or sets the physical property method code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UI_FluidNameMethodCode { get; set; }

        /// <summary>
        /// Gets or sets category of the used physical property.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_PhysicalPropertyCategory { get; set; }

        /// <summary>
        /// Gets or sets the AGA8 detail method name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_Aga8DetailMethodName { get; set; }

        /// <summary>
        /// Gets or sets the used physical property.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_PhysicalPropertyName { get; set; }

        /// <summary>
        /// Gets or sets the operating range method.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_OperatingRangeSetupMethod { get; set; }

        /// <summary>
        /// Gets or sets the category of the operating range method.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_OperatingRangeSetupCategory { get; set; }

        /// <summary>
        /// Gets or sets the liquid of the operating range setup.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_OperatingRangeSetupLiquid { get; set; }

        /// <summary>
        /// Gets or sets the liquid category of the operating range setup.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gbl_OperatingRangeSetupLiquidCategory { get; set; }

        /// <summary>
        /// Gets or sets the DIPPR gas list.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Dippr> GasDipprList { get; set; }

        /// <summary>
        /// Gets or sets the DIPPR liquid list.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Dippr> LiquidDipprList { get; set; }

        /// <summary>
        /// Gets or sets the arithmetic type (ARITH_TYPE).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DYF_ArithType { get; set; }

        /// <summary>
        /// Gets or sets the output range unit (OUT_RANGE.UNITS_INDEX).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DYF_OutRangeUnit { get; set; }

        /// <summary>
        /// Gets or sets the base temperature (AR_BASE_TEMP).
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DYF_BaseTemperature { get; set; }

        /// <summary>
        /// Gets or sets the unit of the base temperature (AR_TEMP_UNIT).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DYF_BaseTemperatureUnit { get; set; }

        /// <summary>
        /// Gets or sets the absolute base pressure (AR_BASE_PRESSURE_ABS).
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DYF_BasePressureAbs { get; set; }

        /// <summary>
        /// Gets or sets the unit of the base pressure (AR_PRESSURE_UNIT).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DYF_BasePressureUnit { get; set; }

        /// <summary>
        /// Gets or sets the deviation factor (AR_DEVIATION).
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DYF_Deviation { get; set; }

        /// <summary>
        /// Gets or sets the base density (AR_BASE_DENSITY).
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DYF_BaseDensity { get; set; }

        /// <summary>
        /// Gets or sets the unit of the base density (AR_DENSITY_UNIT).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DYF_BaseDensityUnit { get; set; }

        /// <summary>
        /// Gets or sets the first temperature coefficient (AR_FIRST_TEMP_COEF).
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DYF_FirstTempCoef { get; set; }

        /// <summary>
        /// Gets or sets the second temperature coefficient (AR_SECOND_TEMP_COEF).
        /// </summary>
        [DataMember(IsRequired = true)]
        public double DYF_SecondTempCoef { get; set; }

        /// <summary>
        /// Gets or sets the units the base temperature can take.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<FcwEnumEntry> BaseTemperatureUnits { get; set; }

        /// <summary>
        /// Gets or sets the units the base pressure can take.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<FcwEnumEntry> BasePressureUnits { get; set; }

        /// <summary>
        /// Gets or sets the units the base density can take.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<FcwEnumEntry> BaseDensityUnits { get; set; }
    }
}
