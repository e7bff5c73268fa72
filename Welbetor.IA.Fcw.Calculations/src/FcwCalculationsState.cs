/*
 * Holds every wizard page in one serializable object, and the data contract members are what the
 * binary file stores. Copy gives a second object over the same pages. CreateDefault builds the
 * starting state, with empty lists and unentered values set to FcwCalculations.NoValue. The
 * KnownType entries let the serializer handle FcwEnumEntry values and an expanded mode selection
 * in ModeSelection.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Fcw.Calculations
{
    using Aga8 = Welbetor.IA.Dyf.Fcw.Calculations.Aga8;

    /// <summary>
    /// Everything the wizard set up, as one object: WriteBinaryFile stores it and OpenBinaryFile
    /// reads it back.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FcwEnumEntry))]
    [KnownType(typeof(Datatypes.Expand.ModeSelectionInformation))]
    public class FcwCalculationsState
    {
        /// <summary>
        /// Declared as the base page, but FcwCalculations2 stores its expanded subclass here, which
        /// the KnownType attribute above lets the serializer handle.
        /// </summary>
        [DataMember]
        public ModeSelectionInformation ModeSelection { get; set; }

        [DataMember]
        public SetupModeInformation SetupMode { get; set; }

        /// <summary>
        /// FcwCalculations2 replaces this with its expanded subclass in Initialize and
        /// RestoreState.
        /// </summary>
        [DataMember]
        public PrimaryElementSetupInformation PrimaryElement { get; set; }

        [DataMember]
        public FluidSetupInformation FluidSetup { get; set; }

        [DataMember]
        public NaturalGasSetupInformation NaturalGas { get; set; }

        [DataMember]
        public NaturalGasSetupAgaInformation NaturalGasAga { get; set; }

        [DataMember]
        public OperatingRangeInformation OperatingRange { get; set; }

        [DataMember]
        public PhysicalPropertySetupInformation PhysicalProperty { get; set; }

        /// <summary>
        /// Deviation factor of a gas that GetXmtrParam worked out (1 for an ideal gas).
        /// </summary>
        [DataMember]
        public double XmtrGasDeviation { get; set; }

        [DataMember]
        public string Tag { get; set; }

        /// <summary>
        /// A shallow copy: the pages are shared.
        /// </summary>
        public FcwCalculationsState Copy()
        {
            // Replacing a page on the copy leaves the original alone, but editing a field of a
            // page changes both.
            return (FcwCalculationsState)this.MemberwiseClone();
        }

        /// <summary>
        /// Returns a state with every page at its defaults: the 21 AGA8 mole fractions at zero,
        /// empty unit and DIPPR lists, the values not entered yet at FcwCalculations.NoValue.
        /// </summary>
        public static FcwCalculationsState CreateDefault()
        {
            FcwCalculationsState state = new FcwCalculationsState();
            state.ModeSelection = new ModeSelectionInformation();
            // The unit lists start empty rather than null, and the five setup values start at
            // NoValue.
            state.SetupMode = new SetupModeInformation()
            {
                StaticPressureUnits = new List<FcwEnumEntry>(),
                TemperatureUnits = new List<FcwEnumEntry>(),
                Xmtr_SimpleRefTemp = FcwCalculations.NoValue,
                Xmtr_SimpleRefStaticPress = FcwCalculations.NoValue,
                Xmtr_SimpleFlowCalcFixedVar = FcwCalculations.NoValue,
                Xmtr_SimpleTempK1ForLqdVar = FcwCalculations.NoValue,
                Xmtr_SimpleDensityBase = FcwCalculations.NoValue
            };
            state.PrimaryElement = new PrimaryElementSetupInformation();
            // Both DIPPR lists start empty rather than null.
            state.FluidSetup = new FluidSetupInformation() { GasDipprList = new List<Dippr>(), LiquidDipprList = new List<Dippr>() };
            state.NaturalGas = new NaturalGasSetupInformation();
            // Gives a list of Aga8.ComponentCount entries, all zero because a new double array is
            // zero-filled, and NewAgaSetup starts true.
            state.NaturalGasAga = new NaturalGasSetupAgaInformation() { Y21 = new List<double>(new double[Aga8.ComponentCount]), NewAgaSetup = true };
            // A fresh Dippr, with the range, atmospheric and reference values at NoValue.
            state.OperatingRange = new OperatingRangeInformation()
            {
                DipprInfo = new Dippr(),
                UI_RangeT1 = FcwCalculations.NoValue,
                UI_RangeT2 = FcwCalculations.NoValue,
                UI_RangeP1 = FcwCalculations.NoValue,
                UI_RangeP2 = FcwCalculations.NoValue,
                UI_AtmPress = FcwCalculations.NoValue,
                UI_TempRef = FcwCalculations.NoValue,
                UI_PressRef = FcwCalculations.NoValue
            };
            // All ten viscosity and density tables start empty, and the four single values start
            // at NoValue.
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
                UI_MolWeight = FcwCalculations.NoValue,
                UI_RefDensValue = FcwCalculations.NoValue,
                UI_RefDensValueStandard = FcwCalculations.NoValue
            };
            // Starts at the ideal gas value until GetXmtrParam works out a deviation.
            state.XmtrGasDeviation = 1.0;
            return state;
        }
    }
}
