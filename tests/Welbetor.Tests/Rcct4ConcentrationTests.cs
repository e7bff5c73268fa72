using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.BL.Concentration;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Xunit;

namespace Welbetor.Tests
{
    public class Rcct4ConcentrationTests
    {
        // Density that follows rho = rho0 * (1 + A z + B z^2), z = T - Tref, with rho0 = 1000 kg/m3,
        // A = -0.0005 1/degC and B = 1E-5 1/degC^2: the standard fit gives rho0, A and B back.
        [Fact]
        public void StandardCalculationFitsTheTemperatureCoefficients()
        {
            var pairs = new[] { 10m, 20m, 30m, 40m, 50m }
                .Select(t => { decimal z = t - 20m; return new DataPair(t, 1000m * (1m - 0.0005m * z + 0.00001m * z * z)); })
                .ToList();
            var request = new Rcct4StandardCalculationRequestMessage
            {
                Revision = "R4",
                XUnit = EnumUnit.kUnitDegC,
                YUnit = EnumUnit.kUnitKgCum,
                ReferenceTemperature = 20m
            };
            request.CalculationData.Add(new Calculation(pairs) { ID = 0 });

            ICalculationLogic logic = new StandardCalculation();
            var response = (Rcct4StandardCalculationResponseMessage)logic.EndCalculate(logic.BeginCalculate(request));

            Result result = Assert.Single(response.Results);
            Assert.Equal(1000.0, result.ReferenceDensity, 2);
            Assert.Equal(-0.0005, result.CoefA, 6);
            Assert.Equal(0.00001, result.CoefB, 7);
        }

        // The error estimation of the concentration screens (part 028) offers the detectors of the revision: the RCCT3
        // table for RCCT3, the Rcct4 one for any other revision.
        [Fact]
        public void DetectorsOfTheRevisionComeFromItsDetectorTable()
        {
            Assert.Equal(new[] { "RCCS32: K1" }, Rcct4DetectorConfigModel.Instance.GetDetectors(Welbetor.IA.Rcct.Common.DataTypes.Constants.RCCT3)
                .Select(d => d.DetectorName + ": " + string.Join(" ", d.Calibrations.Select(c => c.CalibrationName))));
            Assert.Equal(new[] { "RCCS34 False: K1 K6", "RCCS34 PH True: K1" }, Rcct4DetectorConfigModel.Instance.GetDetectors("R4")
                .Select(d => d.DetectorName + " " + d.IsPHSeries + ": " + string.Join(" ", d.Calibrations.Select(c => c.CalibrationName))));
        }

        // Stored results loaded while the error estimation is off (an import on the input page): the rebuilt
        // coefficient table is announced to the view all the same.
        [Fact]
        public void AdvancedOutputAnnouncesTheRebuiltCoefficientTableWithoutErrorEstimation()
        {
            var output = new Welbetor.IA.Rcct4.UI.Concentration.Advanced.AdvancedOutputViewModel();
            output.SetUnits(UnitDetail.GetAllUnits().Find(u => u.UnitKey == EnumUnit.kUnitDegC), null, null);
            output.IDReferences.Add(new IDReference { ID = 1, Label = "20" });
            var changed = new List<string>();
            output.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            output.SetResultModel(new List<Welbetor.IA.Rcct4.UI.Concentration.ConcentrationResultModel> { new Welbetor.IA.Rcct4.UI.Concentration.ConcentrationResultModel { ID = 1 } });
            Assert.Contains("DataTableCoefficientCollection", changed);
        }

        // The product's fit came back with NaN and was dropped, so the results hold the carrier's alone: the
        // standard error estimation gives no report instead of failing.
        [Fact]
        public void StandardErrorEstimationWithoutTheProductsFitGivesNoReport()
        {
            Assert.Empty(StandardErrorEstimation(0));
        }

        [Fact]
        public void StandardErrorEstimationNamesEachDensityRowByItsOwnBound()
        {
            Assert.Equal(new[] { "MinimumDensityCarrier", "MaximumDensityCarrier", "MinimumDensityProduct", "MaximumDensityProduct" },
                StandardErrorEstimation(0, 1).Take(4).Select(r => r.Name));
        }

        private static IEnumerable<Welbetor.IA.Rcct4.UI.Concentration.Model.StandardAccuracyReportModel> StandardErrorEstimation(params int[] fittedIds)
        {
            var estimation = new Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel.StandardErrorEstimationViewModel(fittedIds
                .Select(id => new Welbetor.IA.Rcct4.UI.Concentration.ConcentrationResultModel { ID = id, CoefficientA = -0.0005f, ReferenceDensity = 1000f + 100 * id }).ToList()) { Revision = "R4" };
            var request = new StandardRequestModel();
            request.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit = UnitDetail.GetAllUnits().Find(u => u.UnitKey == EnumUnit.kUnitDegC);
            request.ConcentrationSettings.DensitySettings.Unit = UnitDetail.GetAllUnits().Find(u => u.UnitKey == EnumUnit.kUnitKgCum);
            request.ConcentrationSettings.TemperatureSettings.TemperatureRange = new Range { Minimum = 10, Maximum = 50 };
            request.ConcentrationSettings.TemperatureSettings.ReferenceTemperature = 20;
            estimation.SetRequestModel(request);
            estimation.ConcSettings = request.ConcentrationSettings;
            estimation.DistanceBetweenCurves = 100;
            typeof(Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel.StandardErrorEstimationViewModel)
                .GetProperty("CanCalculateErrorEstimation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(estimation, true);

            estimation.CalculateErrorEstimation();
            return estimation.StandardAccuracyModel;
        }
    }
}
