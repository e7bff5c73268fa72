using System;
using System.Reflection;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The concentration screens of the Rcct4 functions 7000 and 7001 run by the frame stand-in (stubs/FdtFrame,
    /// Jobs/Rcct4ConcentrationScreenJobs.cs): the calculation view's entry of part 214's RCCT.xml, the view model of part
    /// 028 that the view holds, driven over part 237's view model and user interface handlers.
    /// </summary>
    [Collection("Rcct4 frame jobs")]
    public class FrameRcct4ConcentrationScreenTests
    {
        [Fact]
        public void StandardScreenFitsDownloadsToTheChosenSetAndWritesTheUnitsTheDeviceLacks()
        {
            // The arguments are set number, set name and reference temperature, then carrier
            // pairs, "/", product pairs, and last a device value defined before the run.
            var output = FdtFrame.Program.Run("rcct4concentrationscreen", "QualeNor 375D", "1", "Sugar", "20", "10:1005", "20:1000", "30:995.1", "40:990.4", "50:986",
                "/", "10:1105", "20:1100", "30:1094", "40:1089", "50:1083", "MeasurementSelect=1");
            // The conflict message and the download of DENSITY_unit 92 and TemprtureUnit 32 come
            // from the device lacking those units.
            Assert.Contains("view RCCT4: Welbetor.IA.Rcct4.UI.Concentration.Standard.StandardView (Welbetor.IA.Rcct4.UI.Concentration.dll), minimum data 3\n" +
                "screen: Welbetor.IA.Rcct4.UI.Concentration.Standard.StandardViewModel for RCCT4, connected False\n" +
                "fit: Output; carrier A -4.96020E-004, B 1.00004E-006, reference density 9.99960E+002; product A -4.87114E-004, B -6.49486E-007, reference density 1.09977E+003\n" +
                "sets: 1 Sugar, 2 , 3 , 4 ; chosen: 1\nmessage: Conflict in either both Specific gravity and Density display unit of your DTM and different of device.\nmessage: Download of parameters successful\ndevice DENSITY_unit = 92, device TemprtureUnit = 32\n" +
                "read: set 1 has coefficients: True; set names: 1 Sugar, 2 , 3 , 4 \n", output);
            Assert.Contains("device CONC_CALC_STD_ref_dens_product_set1 = 1099.77\n", output);
        }

        [Fact]
        public void StandardScreenViewModelIsCreatedWhenNoRevisionMatchesTheDtm()
        {
            // A DTM whose type information cannot be read matches no revision entry of part 214's RCCT.xml: part 237's
            // view model is still created, without a background image (CreateControl then asks the frame to close).
            FdtFrame.Frame.ServeMessageBoxEnums();
            // Null arguments leave the component without readable type information.
            var ui = new UserInterfaceFunctionComponent(null, null, 7000, Guid.NewGuid());
            var type = Assembly.Load("Welbetor.IA.Rcct4.Dtm.Ui.Concentration").GetType("Welbetor.IA.Rcct4.Dtm.Ui.Concentration.ViewModel.StandardConcentrationViewModel");
            // The constructor is non-public, so it is reached by reflection from the assembly
            // loaded by name.
            var screen = Activator.CreateInstance(type, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { ui }, null);
            Assert.Null(type.GetProperty("BackgroundImage").GetValue(screen));
        }

        [Fact]
        public void AdvancedScreenFitsClearsTheSetsOldCoefficientsBeforeTheDownloadAndRefusesTooFewPairs()
        {
            // The device starts with a set 2 of four temperatures, including temp4 and a4, which
            // the download must clear.
            var output = FdtFrame.Program.Run("rcct4advancedconcentrationscreen", "QualeNor 375D", "2", "Brine", "20", "1000:0", "1050:12", "1100:22", "1150:30",
                "/", "40", "995:0", "1045:12", "1095:22", "1145:30", "MeasurementSelect=2", "CONC_CALC_ADV_no_of_temp_set2=4", "CONC_CALC_ADV_param_a1_set2=1.5",
                "CONC_CALC_ADV_param_temp4_set2=80", "CONC_CALC_ADV_param_a4_set2=2.5");
            Assert.Contains("fit: Output; 20 degC A -400.0000, B 1060.0000, C 0.0000, D -660.0000; 40 degC A -400.0000, B 1056.0000, C 0.0000, D -654.7100\n" +
                "sets: 1 , 2 Brine, 3 , 4 ; chosen: 2\nmessage: A coefficient of this type  already exists.\nmessage: Conflict in either both Specific gravity and Density display unit of your DTM and different of device.\nmessage: Download of parameters successful\n" +
                "device DENSITY_unit = 92, device TemprtureUnit = 32\nread: set 2 has coefficients: True; set names: 1 , 2 Brine, 3 , 4 \n" +
                "device CONC_CALC_ADV_no_of_temp_set2 = 2\ndevice CONC_CALC_ADV_param_temp1_set2 = 20\ndevice CONC_CALC_ADV_param_a1_set2 = -400\n", output);
            Assert.Contains("device CONC_CALC_ADV_param_d2_set2 = -654.71\ndevice CONC_OUT_name_of_set2 = Brine\n", output);
            // No temp4 entry remains: the old coefficients were cleared, and no_of_temp reads 2.
            Assert.DoesNotContain("temp4", output);

            // One pair at 20 degC is below the minimum of 2, so the fit stays at Input and no
            // download is offered.
            output = FdtFrame.Program.Run("rcct4advancedconcentrationscreen", "QualeNor 375D", "2", "Brine", "20", "1000:0", "/", "40", "995:0", "1045:12", "MeasurementSelect=2");
            Assert.Contains("minimum data 2\nscreen: Welbetor.IA.Rcct4.UI.Concentration.Advanced.AdvancedViewModel for RCCT4, connected False\n" +
                "fit: Input\nsets: ; chosen: none\ndownload: not offered\nmessage: AtleastMinForTemp\n", output);
            // Nothing was downloaded, so set 2 reads back without coefficients.
            Assert.Contains("read: set 2 has coefficients: False", output);
        }

        [Fact]
        public void AdvancedScreenDownloadsTheFilledColumnsCoefficientsAfterABlankFirstColumn()
        {
            // "BlankHeader" and "/" give an empty first column. temp1 then comes from the 20 degC
            // column and temp2 from the 40 degC column.
            var output = FdtFrame.Program.Run("rcct4advancedconcentrationscreen", "QualeNor 375D", "2", "Brine", "BlankHeader", "/", "20", "1000:0", "1050:12", "1100:22", "1150:30",
                "/", "40", "995:0", "1045:12", "1095:22", "1145:30", "MeasurementSelect=2");
            Assert.Contains("message: Download of parameters successful\n", output);
            Assert.Contains("device CONC_CALC_ADV_param_temp1_set2 = 20\ndevice CONC_CALC_ADV_param_a1_set2 = -400\n", output);
            Assert.Contains("device CONC_CALC_ADV_param_temp2_set2 = 40\n", output);
            Assert.Contains("device CONC_CALC_ADV_param_d2_set2 = -654.71\n", output);
        }

        [Fact]
        public void AdvancedScreenTakesATemperatureColumnAbove127DegC()
        {
            // The label's range is -273.15 to 400 degC; 130 degC is inside it.
            var output = FdtFrame.Program.Run("rcct4advancedconcentrationscreen", "QualeNor 375D", "2", "Brine", "20", "1000:0", "1050:12", "1100:22", "1150:30",
                "/", "130", "995:0", "1045:12", "1095:22", "1145:30", "MeasurementSelect=2");
            Assert.DoesNotContain("ContainsDataError", output);
            // The coefficients depend only on the pairs. They match the 40 degC column of the
            // other tests, which has the same pairs.
            Assert.Contains("; 130 degC A -400.0000, B 1056.0000, C 0.0000, D -654.7100\n", output);
        }
    }
}
