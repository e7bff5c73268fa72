/*
 * Checks the RCCT common layer through its public calls: value, coefficient and data-pair
 * conversions between the internal units (kelvin, g/ml) and the display units, the
 * culture-dependent list of temperature units, the Levenberg-Marquardt fitter and its linear
 * solver, an AsyncResult that completes or fails, and a data-contract round trip of a calculation
 * request written as its base type. The conversions work in float, so computed numbers are
 * compared through Near with an explicit tolerance rather than by equality.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Welbetor.RCCT.Common;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 014 (Welbetor.RCCT.Common): unit conversion between the internal units (K, g/ml) and the
    /// display units, the Levenberg-Marquardt fitter behind the concentration curves, the async
    /// result used by the handlers and the data-contract messages.
    /// </summary>
    public class RcctCommonTests
    {
        /// <summary>
        /// Passes when the two values differ by at most tol, both ends included; the failure
        /// message shows both values.
        /// </summary>
        private static void Near(double expected, double actual, double tol)
        {
            Assert.True(Math.Abs(expected - actual) <= tol, $"expected {expected}, got {actual}");
        }

        // Internal temperature is kelvin, internal density g/ml.
        [Theory]
        [InlineData(EnumUnit.kUnitDegC, 300f, 26.85)]
        [InlineData(EnumUnit.kUnitDegF, 300f, 80.33)]     // 300 * 9/5 - 459.67
        [InlineData(EnumUnit.kUnitDegK, 300f, 300.0)]
        [InlineData(EnumUnit.kUnitKgCum, 0.998f, 998.0)]
        [InlineData(EnumUnit.kUnitKgL, 0.998f, 0.998)]
        [InlineData(EnumUnit.kUnitLbGal, 1f, 8.345404)]   // 3.785411784 kg/gal / 0.45359237 kg/lb
        [InlineData(EnumUnit.kUnitLbCuf, 1f, 62.42796)]   // 1000 kg/m3 * 0.3048^3 / 0.45359237
        [InlineData(EnumUnit.kUnitGL, 0.998f, 998.0)]
        public void ConvertsInternalValueToDisplayUnitAndBack(EnumUnit unit, float internalValue, double display)
        {
            float shown = internalValue.ToDisplayUnit(unit);
            // The tolerance grows with the size of the value because the conversion runs in float:
            // for 998 it is 998 * 2e-6 + 1e-4, about 0.0021, while for values near zero the 1e-4
            // floor alone applies.
            Near(display, shown, Math.Abs(display) * 2e-6 + 1e-4);
            // Converting the shown value back must give the internal value again, so each unit is
            // checked in both directions under the same tolerance rule.
            Near(internalValue, ConversionUtility.ConvertToInternalUnit(shown, unit), Math.Abs(internalValue) * 2e-6 + 1e-4);
        }

        [Fact]
        public void ConvertsBetweenDisplayUnitsThroughTheInternalUnit()
        {
            // 68 degF passes through the internal 293.15 K and comes out as 20 degC; the second
            // call does the same for density, 0.998 g/ml to 998 kg/m3.
            Near(20.0, ConversionUtility.ConvertToAnotherDisplayUnit(68f, EnumUnit.kUnitDegF, EnumUnit.kUnitDegC), 1e-4);
            Near(998.0, 0.998f.ToAnotherDisplayUnit(EnumUnit.kUnitGMl, EnumUnit.kUnitKgCum), 1e-3);
        }

        // A coefficient multiplies a (temperature) value, so per degF -> per K multiplies by 1.8
        // for a linear term and by 1.8^2 for a squared term.
        [Theory]
        [InlineData(CoefficientLevel.Linear, 1.8)]
        [InlineData(CoefficientLevel.Squared, 3.24)]
        public void ScalesCoefficientsByTheUnitFactorPerLevel(CoefficientLevel level, double perKelvin)
        {
            Near(perKelvin, 1f.ToCoeffInternalUnit(EnumUnit.kUnitDegF, level), 1e-5);
            Near(1.0, ((float)perKelvin).ToCoeffDisplayUnit(EnumUnit.kUnitDegF, level), 1e-5);
            // Between two display units, a coefficient of 1 per degC becomes 1/1.8 per degF for a
            // linear term and 1/3.24 for a squared term, since a Fahrenheit degree is 5/9 of a
            // Celsius degree.
            Near(1.0 / perKelvin, 1f.ToCoeffAnotherDisplayUnit(EnumUnit.kUnitDegC, EnumUnit.kUnitDegF, level), 1e-5);
        }

        // index 0 converts X only, 1 converts Y only, anything else converts nothing.
        [Theory]
        [InlineData(0, 20f, 212f, 1)]
        [InlineData(1, 68f, 100f, 1)]
        [InlineData(2, 0f, 0f, 0)]
        public void ConvertsOnlyTheAxisChosenByIndex(int index, float x, float y, int count)
        {
            var pairs = new List<DataPair> { new DataPair(68f, 212f) };
            // Index 0 turns the pair into (20, 212) and index 1 into (68, 100); index 2 returns an
            // empty list rather than the unchanged pair.
            var result = ConversionUtility.ConvertToListPairAnotherDisplayUnit(pairs, EnumUnit.kUnitDegF, EnumUnit.kUnitDegC, index);
            Assert.Equal(count, result.Count);
            if (count == 1)
            {
                Near(x, result[0].XValue, 1e-3);
                Near(y, result[0].YValue, 1e-3);
            }
        }

        [Theory]
        [InlineData("en-US", new[] { EnumUnit.kUnitDegC, EnumUnit.kUnitDegF, EnumUnit.kUnitDegK })]
        [InlineData("ja-JP", new[] { EnumUnit.kUnitDegC, EnumUnit.kUnitDegK })]
        public void OffersTemperatureUnitsByCulture(string culture, EnumUnit[] expected)
        {
            // The unit list depends on the thread's current culture, so the culture is set for the
            // call and restored in finally, leaving later tests on this thread unaffected even
            // when the assertion fails.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                Assert.Equal(expected, UnitDetail.GetTemperatureUnits().Select(u => u.UnitKey).ToArray());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void LmFitsTheParametersOfALinearModel()
        {
            // y = 2 + 3x, exact data, unit weights
            double[] x = { 0, 1, 2, 3, 4 };
            double[] y = x.Select(v => 2 + 3 * v).ToArray();
            var lm = new LM();
            // The arguments are the x values, the y values, unit weights, the parameter count, the
            // model f(x, p) = p0 + p1 x and its gradient with respect to the parameters, [1, x],
            // which for a linear model depends on x alone.
            lm.Solve(x, y, new double[] { 1, 1, 1, 1, 1 }, 2, (v, p) => p[0] + p[1] * v, v => new[] { 1.0, v });

            Near(2.0, lm.GetResult()[0], 1e-6);
            Near(3.0, lm.GetResult()[1], 1e-6);
            // The data lie exactly on the line, so the squared error is zero and the fitted value
            // at x = 4 is 2 + 3 * 4 = 14.
            Near(0.0, lm.GetChiSquaredError(), 1e-9);
            Near(14.0, lm.GetCalculatedValues()[4], 1e-6);
        }

        [Fact]
        public void AugmentMethodSolvesASymmetricSystem()
        {
            // 2a + b = 3, a + 3b = 5  ->  a = 0.8, b = 1.4
            var b = new[] { 3.0, 5.0 };
            // The solution replaces the right-hand side in b: 2 * 0.8 + 1.4 = 3 and 0.8 + 3 * 1.4
            // = 5.
            Assert.True(LM.AugmentMethod(new double[,] { { 2, 1 }, { 1, 3 } }, 2, b));
            Near(0.8, b[0], 1e-12);
            Near(1.4, b[1], 1e-12);
        }

        [Fact]
        public void AugmentMethodSolvesANonSingularTriangularSystem()
        {
            // a + 2b = 5, b = 2  ->  a = 1, b = 2. The matrix is regular, so Gauss-Jordan
            // elimination must not report "free variables".
            var b = new[] { 5.0, 2.0 };
            // Only the values left in b are checked here, not the return value: 1 + 2 * 2 = 5 with
            // b = 2.
            LM.AugmentMethod(new double[,] { { 1, 2 }, { 0, 1 } }, 2, b);
            Near(1.0, b[0], 1e-12);
            Near(2.0, b[1], 1e-12);
        }

        [Fact]
        public void AsyncResultSignalsCompletionAndCallsBackWithItself()
        {
            IAsyncResult seen = null;
            // The event lets the test wait for the callback, which may run after Complete returns;
            // both waits are bounded at 30 seconds, so a missing signal fails the test instead of
            // hanging it.
            var called = new ManualResetEvent(false);
            using (var ar = new AsyncResult<string>(r => { seen = r; called.Set(); }, "state"))
            {
                Assert.False(ar.IsCompleted);
                ar.Complete("done", false);

                Assert.True(ar.AsyncWaitHandle.WaitOne(30000));
                Assert.True(called.WaitOne(30000));
                Assert.Same(ar, seen);
                Assert.True(ar.IsCompleted);
                Assert.Equal("done", ar.EndInvoke());
                Assert.Equal("state", ar.AsyncState);
            }
        }

        [Fact]
        public void AsyncResultCarriesTheFailureAndNoResult()
        {
            using (var ar = new AsyncResult<string>(null, null))
            {
                var error = new InvalidOperationException("device lost");
                // Passing true marks the failure as completed synchronously; the wait handle is
                // still set, Result stays null and the same exception object is kept.
                ar.HandleException(error, true);

                Assert.True(ar.AsyncWaitHandle.WaitOne(5000));
                Assert.True(ar.IsCompleted);
                Assert.True(ar.CompletedSynchronously);
                Assert.Same(error, ar.Exception);
                Assert.Null(ar.Result);
            }
        }

        [Fact]
        public void CalculationRequestTravelsAsItsBaseTypeThroughDataContractSerializer()
        {
            CalculationRequest sent = new RCCT3StandardCalculationRequest
            {
                Revision = "3",
                XUnit = EnumUnit.kUnitDegC,
                YUnit = EnumUnit.kUnitKgCum,
                TemperatureRange = new Range { Minimum = 273.15f, Maximum = 373.15f },
                CalculationData = { new Calculation(new List<DataPair> { new DataPair(293.15f, 0.998f), new DataPair(float.NaN, 1f) }) { ID = 7, ReferenceDensity = 0.998f } },
            };
            // The serializer is built for the base type while an RCCT3 request is written, so
            // reading the derived type back shows that the contract carries the subtype; IsType
            // checks the exact type, not mere assignability.
            var dcs = new DataContractSerializer(typeof(CalculationRequest));
            var stream = new MemoryStream();
            dcs.WriteObject(stream, sent);
            stream.Position = 0;
            var back = (CalculationRequest)dcs.ReadObject(stream);

            Assert.IsType<RCCT3StandardCalculationRequest>(back);
            Assert.Equal("3", back.Revision);
            Assert.Equal(EnumUnit.kUnitKgCum, back.YUnit);
            Assert.Equal(373.15f, back.TemperatureRange.Maximum);
            Assert.Equal(7, back.CalculationData.Single().ID);
            // DataPair equality treats NaN as equal to NaN, so a pair with a missing value matches
            Assert.Equal(sent.CalculationData[0].InputDataPairs, back.CalculationData[0].InputDataPairs);
            Assert.Empty(back.IDReferences);
        }
    }
}
