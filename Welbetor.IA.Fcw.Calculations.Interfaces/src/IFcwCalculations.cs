using System.Collections.Generic;
using System.Globalization;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Fcw.Calculations.Interfaces
{
    /// <summary>
    /// The flow configuration calculations. The wizard's message handlers hold one instance,
    /// loaded by AssemblyUtil from Welbetor.IA.Fcw.Calculations.dll, and read and write the state
    /// of each wizard page through it.
    /// </summary>
    public interface IFcwCalculations
    {
        /// <summary>
        /// Resets the calculation state to its defaults.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Returns the device parameters of the calculation: with isRead true the parameters to
        /// read (values empty), else the parameters with the values to write.
        /// </summary>
        IList<Parameter> GetOfflineParameters(bool isRead);

        /// <summary>
        /// Takes the unit enumerations and device data the host returned.
        /// </summary>
        void InitializeUnits(Dictionary<string, ParameterDataValue> parameters, string busID, int cultureID);

        /// <summary>
        /// Takes the parameter values read from the device and returns the mode selection.
        /// </summary>
        ModeSelectionInformation InitializeFcwCalculations(Dictionary<string, ParameterDataValue> parameters);

        ModeSelectionInformation GetModeSelectionInfo();

        void SetModeSelectionInfo(ModeSelectionInformation modeSelectionInfo);

        SetupModeInformation GetSetupModeInfo();

        void SetSetupModeInfo(SetupModeInformation setupModeInfo);

        PrimaryElementSetupInformation GetPrimaryElementSetupInfo();

        void SetPrimaryElementInfo(PrimaryElementSetupInformation primaryElementInfo);

        PrimaryElementSetupInformation GetPrimaryDeviceCode(PrimaryElementSetupInformation primaryElementInfo, string primaryDeviceName, ref int errorCode);

        FluidSetupInformation GetFluidSetupInfo();

        void SetFluidSetupInfo(FluidSetupInformation fluidSetupInfo);

        void InitializeGasCustom(FluidSetupInformation fluidSetupInfo);

        void InitializeLiquidCustom(FluidSetupInformation fluidSetupInfo);

        void InitializeDensityandViscosityForCustom(FluidSetupInformation fluidSetupInfo);

        void InitializeIsentropicValAndRefDensValue(FluidSetupInformation fluidSetupInfo);

        /// <summary>
        /// Finds the DIPPR chemical position of a fluid name method code; ReturnValue is
        /// SuccessCode.FCW_SUCCESS when found.
        /// </summary>
        ResultInfo GetDipprChemPosition(int fluidNameMethodCode, ref int chemicalPosition);

        void SetFluidNameMethodCode(string fluidName, ref int fluidNameMethodCode);

        NaturalGasSetupInformation GetNaturalGasSetupInfo();

        void SetNaturalGasSetupInfo(NaturalGasSetupInformation naturalGasSetupInfo);

        NaturalGasSetupAgaInformation GetNaturalGasSetupAga();

        void SetNaturalGasSetupAgaInfo(NaturalGasSetupAgaInformation naturalGasSetupAgaInfo);

        void FillXAgaArrayGross1(NaturalGasSetupInformation naturalGasSetupInfo, double co2Mole, double h2Mole, double coMole);

        void FillXAgaArrayGross2(NaturalGasSetupInformation naturalGasSetupInfo, double co2Mole, double h2Mole, double coMole, double n2Mole);

        void FillXAgaArrayIso(NaturalGasSetupInformation naturalGasSetupInfo, double co2Mole, double h2Mole);

        OperatingRangeInformation GetOperatingRangeInfo();

        void FillGlobalVariableForGas(OperatingRangeInformation operatingRangeInfo);

        void FillGlobalVariableForLiquid(OperatingRangeInformation operatingRangeInfo);

        void FillCustomGas(OperatingRangeInformation operatingRangeInfo);

        void FillCustomLiquid(OperatingRangeInformation operatingRangeInfo);

        OperatingRangeInformation CalcUiPhysical(OperatingRangeInformation operatingRangeInfo, ref int result);

        void InitializeErrorCodes();

        void GasTempRangeCheck(string fluidName, ref double criticalTemperature, ref double pseudoCriticalTemperature);

        void LiquidTempRangeCheck(string fluidName, ref double minimumTemperature, ref double maximumTemperature);

        PhysicalPropertySetupInformation GetPhysicalPropertySetupInfo();

        void SetPhysicalPropertySetupInfo(PhysicalPropertySetupInformation physicalPropertySetupInfo);

        PhysicalPropertySetupInformation GetXmtrParam(PhysicalPropertySetupInformation physicalPropertySetupInfo, ref int errorCode);

        PhysicalPropertySetupInformation CalculateMolecularWeight(ref double molecularWeight);

        /// <summary>
        /// Writes the report to filePath and returns the path written.
        /// </summary>
        string SaveReport(string filePath, CultureInfo cultureInfo);

        byte[] WriteBinaryFile();

        string ExportCalc();

        string ExportUI();

        string ExportXmtr();

        /// <summary>
        /// Checks a saved configuration file; ReturnValue 0 means it can be opened.
        /// </summary>
        ResultInfo ValidateBinaryFile(byte[] data);

        ResultInfo OpenBinaryFile(byte[] data);
    }
}
