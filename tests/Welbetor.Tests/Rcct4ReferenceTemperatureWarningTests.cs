using System.Linq;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.BL.Concentration;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 123: the standard concentration fit warns when the reference temperature lies outside
    /// the temperatures of the data (the fit then extrapolates), and still gives its result.
    /// </summary>
    public class Rcct4ReferenceTemperatureWarningTests
    {
        private static Rcct4StandardCalculationResponseMessage Fit(decimal referenceTemperature)
        {
            // rho = 1000 (1 - 0.0005 z + 1E-5 z^2), z = T - 20, measured from 10 to 50 degC.
            var pairs = new[] { 10m, 20m, 30m, 40m, 50m }
                .Select(t => { decimal z = t - 20m; return new DataPair(t, 1000m * (1m - 0.0005m * z + 0.00001m * z * z)); })
                .ToList();
            var request = new Rcct4StandardCalculationRequestMessage
            {
                Revision = "R4",
                XUnit = EnumUnit.kUnitDegC,
                YUnit = EnumUnit.kUnitKgCum,
                ReferenceTemperature = referenceTemperature
            };
            request.CalculationData.Add(new Calculation(pairs) { ID = 0 });
            ICalculationLogic logic = new StandardCalculation();
            return (Rcct4StandardCalculationResponseMessage)logic.EndCalculate(logic.BeginCalculate(request));
        }

        [Theory]
        [InlineData(5, true)]
        [InlineData(60, true)]
        [InlineData(10, false)]   // the range ends are inside
        [InlineData(50, false)]
        [InlineData(25, false)]
        public void AReferenceTemperatureOutsideTheDataIsWarnedAbout(int referenceTemperature, bool warned)
        {
            var response = Fit(referenceTemperature);

            Assert.Equal(warned, response.BLErrorMessages.ToString().Contains("ReferenceTempMustWithinRange"));
            Assert.Single(response.Results);
        }
    }
}
