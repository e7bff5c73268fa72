using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.Fcw.Calculations.Interfaces
{
    /// <summary>
    /// The expanded flow configuration calculations: flow coefficient and gas expansion setup, and
    /// the file format that carries them. The ExpandFcw handlers cast the IFcwCalculations they
    /// hold to this interface.
    /// </summary>
    public interface IFcwCalculations2 : IFcwCalculations
    {
        int GetPrimaryDeviceCode();

        FlowCoefficientSetupInfo GetFlowCoefficientSetupInfo();

        void SetFlowCoefficientInfo(FlowCoefficientSetupInfo flowCoefficientSetupInfo);

        GasExpansionSetupInfo GetGasExpansionSetupInfo();

        void SetGasExpansionInfo(GasExpansionSetupInfo gasExpansionInfo);

        byte[] WriteBinaryFile2();

        /// <summary>
        /// Checks a saved expanded configuration file; ReturnValue 0 means it can be opened.
        /// </summary>
        ResultInfo ValidateBinaryFile2(byte[] data);

        ResultInfo OpenBinaryFile2(byte[] data);
    }
}
