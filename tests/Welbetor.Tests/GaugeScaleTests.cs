using System;
using Welbetor.Dtm.EddlViewControl.DashBoard;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 164 (Welbetor.Dtm.EddlViewControl.DashBoard): the gauge scale controls choose their
    /// limits and tick step with WilkinsonExtended.Easy_wilk_ext(min, max, MajorDivisionCount, -1)
    /// (only loose labellings: the scale must contain the value range).
    /// </summary>
    public class GaugeScaleTests
    {
        private static bool IsNiceStep(double step)
        {
            // A step is one of Q = {1, 5, 2, 2.5, 4, 3} times a power of ten.
            double mantissa = step / Math.Pow(10, Math.Floor(Math.Log10(step)));
            foreach (double q in new[] { 1, 5, 2, 2.5, 4, 3, 10 })
            {
                if (Math.Abs(mantissa - q) < 1e-9)
                {
                    return true;
                }
            }
            return false;
        }

        [Fact]
        public void ScaleForZeroTo97WithFiveLabelsIsZeroTo100By25()
        {
            double lmin, lmax, lstep;
            Assert.True(new WilkinsonExtended().Easy_wilk_ext(0, 97, 5, -1, out lmin, out lmax, out lstep));
            Assert.Equal(0, lmin, 9);
            Assert.Equal(100, lmax, 9);
            Assert.Equal(25, lstep, 9);
        }

        [Fact]
        public void ReversedNegativeRangeGetsAScaleThatContainsIt()
        {
            // A gauge range may come high-to-low; -40 .. 85 degC for example.
            double lmin, lmax, lstep;
            Assert.True(new WilkinsonExtended().Easy_wilk_ext(85, -40, 6, -1, out lmin, out lmax, out lstep));
            Assert.True(lmin <= -40 && lmax >= 85, $"{lmin}..{lmax}");
            Assert.True(IsNiceStep(lstep), $"step {lstep}");
            double ticks = (lmax - lmin) / lstep;
            Assert.Equal(Math.Round(ticks), ticks, 9);
            Assert.Equal(Math.Round(lmin / lstep), lmin / lstep, 9);
        }

        [Theory]
        [InlineData(5.0, 5.0, 5)]
        [InlineData(double.NaN, 10.0, 5)]
        [InlineData(0.0, double.NaN, 5)]
        [InlineData(0.0, 10.0, 1)]
        public void EmptyOrUndefinedRangeGetsNoScale(double dmin, double dmax, int m)
        {
            double lmin, lmax, lstep;
            Assert.False(new WilkinsonExtended().Easy_wilk_ext(dmin, dmax, m, -1, out lmin, out lmax, out lstep));
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, new[] { lmin, lmax, lstep });
        }
    }
}
