using System;
using System.Collections.Generic;
using System.Reflection;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 061 (FCW wizard UI), the density table of the fluid physical property page: a unit change converts the
    /// rows from the table's base values, whose pressures are in kPa absolute. The wizard's Validator, whose temperature
    /// limits are in kelvin.
    /// </summary>
    public class FcwFluidPhysicalPropertyTests
    {
        [Fact]
        public void PressuresStayRightWhenTheDensityUnitChangesBetweenTwoPressureUnits()
        {
            var row = New<FluidPhysicalSetupDensityItemModel>();
            row.Pressure = new FluidStaticPressureDataValue(200, FluidStaticPressureUnits.KPaAbsolute);
            row.Temperature = new TemperatureDataValue(300, TemperatureUnits.Kelvin);
            row.Density = new DensityDataValue(1000, DensityUnits.KilogramsPerCubicMeter);
            row.DensityTemp = 1000;
            row.StandardTemperature = 300;
            var info = New<DensityItemCollectionInitInfo>(new List<FluidPhysicalSetupDensityItemModel> { row }, new AtmosphericPressureDataValue());
            info.DensityUnit = DensityUnits.KilogramsPerCubicMeter;
            info.TemperatureUnit = TemperatureUnits.Kelvin;
            info.FluidStaticPressureUnit = FluidStaticPressureUnits.KPaAbsolute;
            var table = New<FluidPhysicalSetupDensityItemCollectionModel>(info);

            table.FluidStaticPressureUnit = FluidStaticPressureUnits.PsiAbsolute;
            table.DensityUnit = DensityUnits.PoundsPerCubicFeet;
            table.FluidStaticPressureUnit = FluidStaticPressureUnits.BarAbsolute;

            Assert.Equal(2.0, table.Items[0].Pressure.Value, 6);
        }

        [Fact]
        public void RankineReferenceTemperatureIsCheckedInKelvin()
        {
            // 536.67 degR is 298.15 K, inside the 263..338 K limits of the AGA8 gross methods.
            Assert.Null(Welbetor.IA.Fcw.UI.Validator.CheckRefTemperatureRange(TemperatureUnits.Rankine, 536.67, 263, 338, 1033));
        }

        [Fact]
        public void AKelvinTemperatureOutsideTheLimitsGivesAMessage()
        {
            Assert.False(string.IsNullOrEmpty(Welbetor.IA.Fcw.UI.Validator.CheckTemperatureRange(TemperatureUnits.Kelvin, 250, 300, 263, 338, false, 1033)));
            Assert.False(string.IsNullOrEmpty(Welbetor.IA.Fcw.UI.Validator.CheckRefTemperatureRange(TemperatureUnits.Kelvin, 400, 263, 338, 1033)));
        }

        private static T New<T>(params object[] args)
        {
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }
    }
}
