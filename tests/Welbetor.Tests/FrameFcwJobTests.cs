using System;
using System.Collections.Generic;
using System.IO;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The flow configuration wizard (FCW) through the frame stand-in: AFP.config names function 20005 (part 018's
    /// FcwDtmFunction), the frame opens it and sends the wizard pages' requests to it (handlers of part 110, engine
    /// Welbetor.IA.Fcw.Calculations). Natural gas 0.9 CH4 + 0.1 N2: M = 0.9 * 16.043 + 0.1 * 28.0135 g/mol, ideal gas
    /// densities rho = p M / (R T), R = 8.314462618 J/(mol K); 100..500 kPa gauge over 101.325 kPa, 20..80 degC in
    /// three steps; reference 20 degC, 101.325 kPa.
    /// </summary>
    public class FrameFcwJobTests
    {
        private const string GasTable =
            "molecular weight 17.2401 g/mol, reference density 0.7167 kg/m3\n" +
            "20.00 degC 201.325 kPa abs: 1.4240 kg/m3\n" +
            "20.00 degC 601.325 kPa abs: 4.2533 kg/m3\n" +
            "50.00 degC 201.325 kPa abs: 1.2918 kg/m3\n" +
            "50.00 degC 601.325 kPa abs: 3.8584 kg/m3\n" +
            "80.00 degC 201.325 kPa abs: 1.1821 kg/m3\n" +
            "80.00 degC 601.325 kPa abs: 3.5306 kg/m3\n";

        [Fact]
        public void NaturalGasOperatingRangeGivesTheIdealGasDensitiesOfTheMixture()
        {
            Assert.Equal("operating range: 0 \n" + GasTable,
                FdtFrame.Program.Run("fcwnaturalgas", "QualeNor 375D", "0.9", "0.1", "100", "500", "20", "80"));
        }

        [Fact]
        public void LiquidDensityTableGivesTheTransmitterBaseDensityAndTemperatureCoefficient()
        {
            Assert.Equal("table: 20.00, 50.00, 80.00 degC\ntransmitter parameters: 0\n" +
                "base density 850.0000 kg/m3, temperature coefficient -0.000700 1/degC, fluid type 1\n",
                FdtFrame.Program.Run("fcwliquid", "QualeNor 375D", "850", "-0.0007", "20", "80"));
        }

        [Fact]
        public void SavedWizardFileOpensInASecondFunctionWithTheSameGas()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".fcw");
            string text = FdtFrame.Program.Run("fcwfile", "QualeNor 375D", path, "0.9", "0.1", "100", "500", "20", "80");
            Assert.StartsWith("saved ", text);
            Assert.Contains(" bytes, opened: Succeed \nfluid: Natural gas (type 2, category 4)\n" + GasTable, text);
            Assert.Equal(new FileInfo(path).Length.ToString(), text.Split(' ')[1]);
            File.Delete(path);
        }
    }

    /// <summary>
    /// The DYF flow configuration wizard through the frame stand-in playing FlowNavigator FF (the DYF wizard is no
    /// AFP function): the back end wired as 058's MainViewModel does, over 037's AdvanceFunctionAdaptor and 075's
    /// CommInterface (one connection per process: hence the collection). ISO method: N2 so that the mixture has the
    /// relative density, G * 28.9625 = x_CO2 44.01 + x_N2 28.0135 + (1 - x_CO2 - x_N2) 16.043. Custom gas: rho = rho_b
    /// (P / P_b) (T_b / T), base 0 degC, 101.325 kPa.
    /// </summary>
    [Collection("Field device connection")]
    public class FrameDyfFcwJobTests : IDisposable
    {
        public void Dispose()
        {
            CommInterface.SetDevice(null);
            CommInterface.SetUserInfo(null);
            CommInterface.StoreDataSet(new ManagedDataSet[0]);
        }

        [Fact]
        public void IsoMethodFillsNitrogenForTheRelativeDensity()
        {
            Assert.Equal("CH4 0.901881, N2 0.088119, CO2 0.010000, H2 0.000000, total 1.000000\nmolecular weight 17.3775 g/mol\n",
                FdtFrame.Program.Run("dyfiso", "QualeNor 375D", "0.6", "0.01", "0"));
        }

        [Fact]
        public void CustomGasOperatingRangeGivesDensitiesFromTheBaseConditions()
        {
            Assert.Equal("operating range: 0 \n" +
                "293.15 Kelvin, 201.325 kPa abs: 2.2216 kg/m3\n" +
                "293.15 Kelvin, 601.325 kPa abs: 6.6357 kg/m3\n" +
                "323.15 Kelvin, 201.325 kPa abs: 2.0154 kg/m3\n" +
                "323.15 Kelvin, 601.325 kPa abs: 6.0196 kg/m3\n" +
                "353.15 Kelvin, 201.325 kPa abs: 1.8442 kg/m3\n" +
                "353.15 Kelvin, 601.325 kPa abs: 5.5083 kg/m3\n",
                FdtFrame.Program.Run("dyfgas", "QualeNor 375D", "1.2", "100", "500", "20", "80"));
        }

        [Fact]
        public void DownloadedGasIsStoredInTheHostDataSetAndReadBackByASecondWizard()
        {
            string text = FdtFrame.Program.Run("dyfdownload", "QualeNor 375D", "1.15", "0.98", "FT-201");
            Assert.Contains("AR.__arith_type = 37\n", text);
            Assert.Contains("AR.ar_base_pressure_abs = 101.325\nAR.ar_deviation = 0.98\n", text);
            Assert.Contains("AR.ar_base_density = 1.15\n", text);
            // The unit selections reach the data set as "-/-" (DataConverter.ConvertToFdtData has no enumeration case),
            // so the second wizard shows its own units.
            Assert.Contains("second wizard: arithmetic type 37, base 0 (unit ", text);
            Assert.Contains("), 101.325 (unit ", text);
            Assert.Contains("), density 1.15 (unit 1097), deviation 0.98\n", text);
            Assert.EndsWith("Tag,FT-201\n", text);
        }

        [Fact]
        public void ASaveWithAParameterTheBlockLacksIsNotAnswered()
        {
            CommInterface.StoreDataSet(new ManagedDataSet[0]);
            var functionAdaptor = new Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.FunctionAdaptor();
            functionAdaptor.Initialize(new Welbetor.IA.Dtm.FlowNavigator.FF.Functions.AdvanceFunctionAdaptor());

            Assert.Null(new Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers.SaveDataHandler(functionAdaptor).ProcessDtmMessage(
                new SaveDataToDatasetRequestMessage(new List<Parameter>
                {
                    new Parameter("__ARITHMETIC.0.AR_BASE_DENSITY", new FloatValue(1.15f)),
                    new Parameter("__ARITHMETIC.0.AR_NO_SUCH_PARAMETER", new FloatValue(1f)),
                })));
        }
    }
}
