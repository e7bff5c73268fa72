/*
 * Holds the flow configuration as one data-contract object whose page objects and strings are
 * serialized as data members, with FcwEnumEntry registered as a known type for the serializer.
 * CreateDefault builds a fresh instance with every page object present, so callers start from a
 * filled state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Dyf.Fcw.Calculations
{
    /// <summary>
    /// Everything the wizard set up, as one object: WriteBinaryFile stores it and OpenBinaryFile
    /// reads it back.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FcwEnumEntry))]
    public class FcwCalculationsState
    {
        [DataMember]
        public ModeSelectionInformation ModeSelection { get; set; }

        [DataMember]
        public FluidSetupInformation FluidSetup { get; set; }

        [DataMember]
        public SetupModeInformation SetupMode { get; set; }

        [DataMember]
        public PrimaryElementSetupInformation PrimaryElement { get; set; }

        [DataMember]
        public NaturalGasSetupInformation NaturalGas { get; set; }

        [DataMember]
        public NaturalGasSetupAgaInformation NaturalGasAga { get; set; }

        [DataMember]
        public OperatingRangeInformation OperatingRange { get; set; }

        [DataMember]
        public PhysicalPropertySetupInformation PhysicalProperty { get; set; }

        /// <summary>
        /// Tag and the three Config strings are plain data members; CreateDefault leaves them null.
        /// </summary>
        [DataMember]
        public string Tag { get; set; }

        [DataMember]
        public string ConfigSoftRev { get; set; }

        [DataMember]
        public string ConfigDate { get; set; }

        [DataMember]
        public string ConfigWho { get; set; }

        /// <summary>
        /// Returns a state with every page at its defaults: no arithmetic type, the 21 AGA8
        /// mole fractions at zero, empty unit and DIPPR lists.
        /// </summary>
        public static FcwCalculationsState CreateDefault()
        {
            FcwCalculationsState state = new FcwCalculationsState();
            // Both unit lists are created empty, so a default state carries no null lists for mode
            // selection units.
            state.ModeSelection = new ModeSelectionInformation() { FlowUnits = new List<FcwEnumEntry>(), OutputRangeUnits = new List<FcwEnumEntry>() };
            // Besides its five empty lists, DYF_Deviation is set to 1.0 here, while the other
            // properties of this page keep whatever the type itself gives them.
            state.FluidSetup = new FluidSetupInformation()
            {
                GasDipprList = new List<Dippr>(),
                LiquidDipprList = new List<Dippr>(),
                BaseTemperatureUnits = new List<FcwEnumEntry>(),
                BasePressureUnits = new List<FcwEnumEntry>(),
                BaseDensityUnits = new List<FcwEnumEntry>(),
                DYF_Deviation = 1.0
            };
            state.SetupMode = new SetupModeInformation();
            state.PrimaryElement = new PrimaryElementSetupInformation();
            state.NaturalGas = new NaturalGasSetupInformation();
            // new double[n] is zero-filled, so Y21 holds exactly Aga8.ComponentCount entries; an
            // index from 0 to that count minus one is valid without growing the list.
            state.NaturalGasAga = new NaturalGasSetupAgaInformation() { Y21 = new List<double>(new double[Aga8.ComponentCount]), NewAgaSetup = true };
            // DipprInfo gets an empty Dippr object rather than being left null.
            state.OperatingRange = new OperatingRangeInformation() { DipprInfo = new Dippr() };
            // The ten UI lists start empty, and the isentropic exponent and molecular weight start
            // at FcwCalculations.NoValue, so zero stays distinct from not entered.
            state.PhysicalProperty = new PhysicalPropertySetupInformation()
            {
                UI_ViscTemp = new List<double>(),
                UI_ViscTempStandard = new List<double>(),
                UI_Visc = new List<double>(),
                UI_ViscStandard = new List<double>(),
                UI_DensTemp = new List<double>(),
                UI_DensTempStandard = new List<double>(),
                UI_DensAbsPress = new List<double>(),
                UI_DensAbsPressStandard = new List<double>(),
                UI_Dens = new List<double>(),
                UI_DensStandard = new List<double>(),
                UI_IsenExpValue = FcwCalculations.NoValue,
                UI_MolWeight = FcwCalculations.NoValue
            };
            // Each call returns a new instance, so no page object is shared between defaults.
            return state;
        }
    }
}
