using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.RCCT.BL.Concentration_004204;
using Welbetor.RCCT.Common;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 038 (Welbetor.RCCT.BL.Concentration_004204): the standard concentration calculation
    /// fits rho(T) = rho0 * (1 + A*x + B*x^2), x = T - Tref, to the density table and returns A and
    /// B in the display temperature unit. A multiplies x and B multiplies x^2, so going from per
    /// kelvin to per degF divides A by 1.8 and B by 1.8^2.
    /// The data below are exact for A = -0.005 /K, B = -1e-5 /K^2, rho0 = 1 g/ml, Tref = 68 degF,
    /// at x = -100, -50, 0, 50, 100 K (neighbouring densities at least 0.1 g/ml apart and Tref
    /// inside the table, so the calculation has no adequacy warnings to add).
    /// </summary>
    public class ConcentrationStandardCalculationTests
    {
        private const double AperK = -0.005, BperK2 = -1e-5, Rho0 = 1.0, TrefK = 293.15;

        private static List<DataPair> Table(EnumUnit densityUnit, double rho0 = Rho0)
        {
            return new[] { -100.0, -50, 0, 50, 100 }
                .Select(x => new DataPair(
                    ((float)(TrefK + x)).ToDisplayUnit(EnumUnit.kUnitDegF),
                    ((float)(rho0 * (1 + AperK * x + BperK2 * x * x))).ToDisplayUnit(densityUnit)))
                .ToList();
        }

        private static CalculationRequest Request(EnumUnit densityUnit, params Calculation[] data)
        {
            var request = new RCCT3StandardCalculationRequest
            {
                Revision = "3",
                XUnit = EnumUnit.kUnitDegF,
                YUnit = densityUnit,
                ReferenceTemperature = 68f,
            };
            request.CalculationData.AddRange(data);
            return request;
        }

        private static CalculationResponse Run(CalculationRequest request)
        {
            var logic = new StandardCalculation();
            return logic.EndCalculate(logic.BeginCalculate(request, null, null));
        }

        private static void Near(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) <= Math.Abs(expected) * 1e-3, $"expected {expected}, got {actual}");
        }

        [Fact]
        public void FitsAAsTheXTermAndBAsTheXSquaredTermInDisplayUnits()
        {
            var response = Run(Request(EnumUnit.kUnitGMl,
                new Calculation(Table(EnumUnit.kUnitGMl)) { ID = 0, ReferenceDensity = (float)Rho0, CoefA = float.NaN }));

            var result = response.Results.Single();
            Near(AperK / 1.8, result.CoefA);
            Near(BperK2 / (1.8 * 1.8), result.CoefB);
            Assert.Equal(5, result.ResultDataPairs.Count);
            Near(Rho0, result.ResultDataPairs[2].YValue);
        }

        [Fact]
        public void AGivenCoefficientAIsKeptAndOnlyBIsFitted()
        {
            float givenA = (float)(AperK / 1.8);
            var response = Run(Request(EnumUnit.kUnitGMl,
                new Calculation(Table(EnumUnit.kUnitGMl)) { ID = 0, ReferenceDensity = (float)Rho0, CoefA = givenA }));

            var result = response.Results.Single();
            Assert.Equal(givenA, result.CoefA);
            Near(BperK2 / (1.8 * 1.8), result.CoefB);
        }

        [Fact]
        public void CoefficientsDoNotDependOnTheDensityDisplayUnit()
        {
            // A and B are relative (per temperature) coefficients: the same table and reference
            // density given in kg/m3 must give the same A and B as in g/ml.
            var response = Run(Request(EnumUnit.kUnitKgCum,
                new Calculation(Table(EnumUnit.kUnitKgCum)) { ID = 0, ReferenceDensity = 1000f, CoefA = float.NaN }));

            var result = response.Results.Single();
            Near(AperK / 1.8, result.CoefA);
            Near(BperK2 / (1.8 * 1.8), result.CoefB);
        }

        [Fact]
        public void CarrierAndProductTablesAsTheViewSendsThemAreCalculated()
        {
            // The view always sends the carrier (ID 0) and the product (ID 1). Reference densities
            // of 1.0 and 1.2 g/ml are close enough for the "reference density change" warning,
            // which is added to BLErrorMessages; the fit still runs for both tables.
            var response = Run(Request(EnumUnit.kUnitGMl,
                new Calculation(Table(EnumUnit.kUnitGMl)) { ID = 0, ReferenceDensity = 1.0f, CoefA = float.NaN },
                new Calculation(Table(EnumUnit.kUnitGMl, 1.2)) { ID = 1, ReferenceDensity = 1.2f, CoefA = float.NaN }));

            Assert.Equal(new[] { 0, 1 }, response.Results.Select(r => (int)r.ID));
            Assert.NotEqual(0, response.BLErrorMessages.Length);
            Near(AperK / 1.8, response.Results[1].CoefA);
        }
    }
}
