/*
 * Exercises the DRS tank wizard's model and view-model classes with xUnit. Tank settings make a
 * round trip through bytes, and the point table is written to and read back from temporary CSV
 * files. The parameter file is saved and opened through private UIParameters methods reached by
 * reflection. Tests that change the shared UIParameters instance reset its Parameters to a fresh
 * TankParameters in a finally block, so a failing assertion does not leave a tank behind for later
 * tests. Each file-based test makes its own temporary path and deletes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.DRS.UI.ViewModel;
using Welbetor.IA.DRS.UI.ViewModel.Pages;
using Welbetor.IA.DRS.UI.ViewModel.Tanks;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 127 (DRS tank wizard UI): the tank settings as bytes, the parameter file (through
    /// UIParameters as the wizard saves and opens it), the point table CSV, the unit system switch
    /// and the input checks of the tank page. The tank model itself (088) is in
    /// DrsTankCalculationTests. UIParameters is one shared instance; only this class touches it.
    /// </summary>
    public class DrsUiTests
    {
        /// <summary>
        /// The UI assembly is kept so TankParameterConverter can be found by its full name, since
        /// the test refers to that type only as a string.
        /// </summary>
        private static readonly Assembly Ui = typeof(UIParameters).Assembly;

        /// <summary>
        /// Joins the temp folder, a "drsui_" prefix, a 32-digit hex GUID and the given extension,
        /// so repeated or parallel runs do not share a file.
        /// </summary>
        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "drsui_" + Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// A vertical capsule in feet, lb/ft3 and psi with every numeric field set to a different
        /// non-zero value, so a round trip that swapped or dropped a field would be caught.
        /// </summary>
        private static TankParameters Capsule()
        {
            return new TankParameters
            {
                UnitSystem = UnitSystems.Unit2, LengthUnit = LengthUnits.ft, DensityUnit = DensityUnits.lb_ft3,
                PressureUnit = PressureUnits.psi, Mode = ParameterModes.Mode3, Body = BodyShapes.VerticalCapsule,
                ReferencePoint = 1.25, ZeroPoint = 2.5, FullPoint = 9.75, InnerDiameter = 4.5, Density = 61.5,
                ZeroPressure = 3.5, FullPressure = 7.25, LeftOrBottom = SideShapes.ASMET, RightOrTop = SideShapes.DIN28013,
                Length = 12.5, TopHeight = 1.5, BottomHeight = 1.75, LeftWidth = 0.5, RightWidth = 0.75,
                WallThickness = 0.02, KnuckleRadius = 0.4,
            };
        }

        [Fact]
        public void TankSettingsComeBackFromTheirBytesAndShortDataGivesNull()
        {
            var p = Capsule();

            var bytes = p.ConvertToBytes();
            var back = TankParameters.ConvertFromBytes(bytes);

            // Both sides are turned into TankParametersInfo and compared property by property with
            // object.Equals, and the property name is the assertion message, so a failure names
            // the field that changed.
            var expected = TankParameters.ConverToParameterInfo(p);
            var actual = TankParameters.ConverToParameterInfo(back);
            foreach (var property in typeof(TankParametersInfo).GetProperties())
            {
                Assert.True(Equals(property.GetValue(expected), property.GetValue(actual)), property.Name);
            }
            // Forty bytes are too few for the settings, and ConvertFromBytes reports that by
            // returning null rather than by throwing.
            Assert.Null(TankParameters.ConvertFromBytes(bytes.Take(40).ToArray()));
        }

        [Theory]
        [InlineData(BodyShapes.HorizontalCapsule, SideShapes.Dome)]
        [InlineData(BodyShapes.VerticalCapsule, SideShapes.Conical)]
        public void OnlyAHorizontalCapsuleTurnsConicalEndsIntoDomes(BodyShapes body, SideShapes expected)
        {
            // Both ends start as Conical, so any change to them can only come from the Body setter
            // below.
            var p = new TankParameters { LeftOrBottom = SideShapes.Conical, RightOrTop = SideShapes.Conical };

            // The ends are set before Body on purpose, because the Body setter rewrites them:
            // HorizontalCapsule turns both Conical ends into Dome, while VerticalCapsule leaves
            // them Conical.
            p.Body = body;

            Assert.Equal(expected, p.LeftOrBottom);
            Assert.Equal(expected, p.RightOrTop);
        }

        [Fact]
        public void ThePointTableIsSavedAsCsvAndReadBack()
        {
            var path = TempFile(".csv");
            // Each data row writes the constructor's second argument first, with three decimals,
            // so (25, 12.5) becomes "12.500","25.000".
            var points = new List<TankCalculationResult> { new TankCalculationResult(25, 12.5), new TankCalculationResult(80.125, 60) };
            try
            {
                Assert.True(new TankResultsFile().Save(path, points));
                // Splitting on both CRLF and LF passes whichever line ending the writer uses, and
                // taking only eight pieces ignores the empty piece after the final newline.
                var lines = File.ReadAllText(path).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                // The header fixes format version 1.01, the point count (2 here) and percent units
                // on both axes, and a blank line separates it from the data rows.
                Assert.Equal(new[]
                {
                    "# TC User Table Export Data,", "# FileFormatVersion,\"1.01\",", "# ValidPoints,\"2\",",
                    "# Unit_X,\"%\",", "# Unit_Y,\"%\",", "", "\"12.500\",\"25.000\",", "\"60.000\",\"80.125\",",
                }, lines.Take(8).ToArray());

                var loaded = new List<TankCalculationResult>();
                Assert.True(new TankResultsFile().Load(path, loaded));
                // Exact equality holds because every value has at most three decimals and survives
                // the three-decimal text form.
                Assert.Equal(points.Select(r => Tuple.Create(r.Pressure, r.Volume)), loaded.Select(r => Tuple.Create(r.Pressure, r.Volume)));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void APointTableWhoseRowsCannotAllBeWrittenIsNotReportedAsSaved()
        {
            var path = TempFile(".csv");
            try
            {
                var file = new TankResultsFile();
                // The null second row cannot be written, so Save returns false and sets
                // ErrorMessage even though the first row was valid.
                Assert.False(file.Save(path, new List<TankCalculationResult> { new TankCalculationResult(25, 12.5), null }));
                Assert.False(string.IsNullOrEmpty(file.ErrorMessage));
            }
            finally
            {
                // Removes any partial file the failed save left behind.
                File.Delete(path);
            }
        }

        [Fact]
        public void AResultShownWithThreeDecimalsIsNotModifiedUntilItIsEdited()
        {
            var result = new ResultVariable { Name = "Volume" };
            // The displayed value is rounded to three decimals, so 12.34567 becomes 12.346, and
            // setting an initial value does not count as a modification.
            result.SetInitValue(12.34567);

            Assert.Equal(12.346, result.ResultValue);
            Assert.False(result.IsModified);

            // Only an edit through EditingValue marks the result as modified.
            result.EditingValue = "12.5";
            Assert.True(result.IsModified);
        }

        /// <summary>
        /// Each case breaks one rule of the format: a different first header line, version 1.00
        /// instead of 1.01, a count of 0, a count of 31, a non-numeric cell "x", or a count of 3
        /// for only two rows.
        /// </summary>
        [Theory]
        [InlineData("# Other Table,", "1.01", "2", "\"1\",\"2\",\r\n\"3\",\"4\",")]
        [InlineData("# TC User Table Export Data,", "1.00", "2", "\"1\",\"2\",\r\n\"3\",\"4\",")]
        [InlineData("# TC User Table Export Data,", "1.01", "0", "\"1\",\"2\",")]
        [InlineData("# TC User Table Export Data,", "1.01", "31", "\"1\",\"2\",")]
        [InlineData("# TC User Table Export Data,", "1.01", "2", "\"1\",\"2\",\r\n\"x\",\"4\",")]
        [InlineData("# TC User Table Export Data,", "1.01", "3", "\"1\",\"2\",\r\n\"3\",\"4\",")]
        public void APointTableThatDoesNotFitTheFormatIsRefusedWithAMessage(string header, string version, string count, string rows)
        {
            var path = TempFile(".csv");
            // Writes the same layout that Save produces and changes only the header, version,
            // count and rows given by the case, so each refusal comes from that one field.
            File.WriteAllText(path, header + "\r\n# FileFormatVersion,\"" + version + "\",\r\n# ValidPoints,\"" + count
                + "\",\r\n# Unit_X,\"%\",\r\n# Unit_Y,\"%\",\r\n\r\n" + rows + "\r\n");
            try
            {
                var file = new TankResultsFile();
                Assert.False(file.Load(path, new List<TankCalculationResult>()));
                Assert.False(string.IsNullOrEmpty(file.ErrorMessage));
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Calls a private instance method of UIParameters.Instance that takes a path and a
        /// (success, message) callback. The values are read right after Invoke returns, so the
        /// callback must already have run by then, or the outputs stay false and null.
        /// </summary>
        private static void Call(string method, string path, out bool result, out string error)
        {
            bool r = false;
            string e = null;
            typeof(UIParameters).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(UIParameters.Instance, new object[] { path, new Action<bool, string>((a, b) => { r = a; e = b; }) });
            result = r;
            error = e;
        }

        [Fact]
        public void TheTankParameterFileKeepsPointCountMemoAndTankAndRefusesAnotherFile()
        {
            // UIParameters.Instance is shared, so the finally block puts back an empty
            // TankParameters.
            var ui = UIParameters.Instance;
            var path = TempFile(".hcylindertank");
            try
            {
                ui.NumOfPoints = 7;
                ui.TankMemo = "north tank";
                ui.Parameters = new TankParameters { Body = BodyShapes.HorizontalCylinder, InnerDiameter = 2.75 };
                Call("SaveTankParametersFile", path, out var saved, out _);
                Assert.True(saved);

                // All three values are overwritten with different ones, so the load has to restore
                // each of them.
                ui.NumOfPoints = 19;
                ui.TankMemo = string.Empty;
                ui.Parameters = new TankParameters();
                Call("LoadTankParametersFile", path, out var loaded, out _);

                Assert.True(loaded);
                Assert.Equal(7, ui.NumOfPoints);
                Assert.Equal("north tank", ui.TankMemo);
                Assert.Equal(BodyShapes.HorizontalCylinder, ui.Parameters.Body);
                Assert.Equal(2.75, ui.Parameters.InnerDiameter);

                // Text that is not a parameter file makes the load report false with a message
                // instead of throwing.
                File.WriteAllText(path, "not a tank file");
                Call("LoadTankParametersFile", path, out var refused, out var error);
                Assert.False(refused);
                Assert.False(string.IsNullOrEmpty(error));
            }
            finally
            {
                ui.Parameters = new TankParameters();
                File.Delete(path);
            }
        }

        [Fact]
        public void SwitchingToFeetAndPoundsConvertsEveryValue()
        {
            // The metric inputs are chosen so that the converted results come out as 1 ft, 62.422
            // lb/ft3 and 1 psi.
            var p = new TankParameters { InnerDiameter = 0.3048, Density = 1, FullPressure = 6.894757 };
            // throwOnError is true, so a renamed type fails here instead of later as a null
            // reference.
            var convert = Ui.GetType("Welbetor.IA.DRS.UI.ViewModel.Pages.TankParameterConverter", true)
                .GetMethod("ConvertToUnitSystem", BindingFlags.Static | BindingFlags.Public);

            // The conversion changes p in place, and the return value is not used.
            convert.Invoke(null, new object[] { p, UnitSystems.Unit2 });

            Assert.Equal(new object[] { UnitSystems.Unit2, LengthUnits.ft, DensityUnits.lb_ft3, PressureUnits.psi },
                new object[] { p.UnitSystem, p.LengthUnit, p.DensityUnit, p.PressureUnit });
            Assert.Equal(1.0, p.InnerDiameter, 9);
            Assert.Equal(62.422, p.Density, 3);
            Assert.Equal(1.0, p.FullPressure, 9);

            // Converting back to Unit1 restores the original diameter and density.
            convert.Invoke(null, new object[] { p, UnitSystems.Unit1 });
            Assert.Equal(0.3048, p.InnerDiameter, 9);
            Assert.Equal(1.0, p.Density, 9);
        }

        [Fact]
        public void TheDefaultPointTableSpreadsPointsEvenlyBetweenEmptyAndFull()
        {
            // Four points split the 0 to 100 range into five equal steps (20, 40, 60, 80), leaving
            // out both ends and giving equal volume and pressure at each point; rounding to nine
            // decimals absorbs floating-point error.
            var points = UIParameters.Instance.CreateEqualIntervalResult(4);

            Assert.Equal(new[] { 20.0, 40.0, 60.0, 80.0 }, points.Select(r => Math.Round(r.Volume, 9)));
            Assert.Equal(new[] { 20.0, 40.0, 60.0, 80.0 }, points.Select(r => Math.Round(r.Pressure, 9)));
        }

        [Fact]
        public void TheSpherePageRefusesANonPositiveDiameterButAcceptsAReferencePointAtZero()
        {
            var ui = UIParameters.Instance;
            try
            {
                ui.Parameters = new TankParameters { Body = BodyShapes.Sphere, InnerDiameter = 1.5 };
                // The factory picks the page type from Body, and the page shows values as text
                // with three decimals.
                var page = (SphereTankViewModel)TankViewModelFactory.Create(ui.Parameters);
                Assert.Equal("1.500", page.InnerDiameter);
                Assert.True(page.CheckParameters(out _));

                // The failed check leaves 1.5 in the model and puts the message on the page
                // indexer under the field name.
                page.InnerDiameter = "0";
                Assert.False(page.CheckParameters(out var error));
                Assert.False(string.IsNullOrEmpty(error));
                Assert.Equal("InnerDiameter value cannot be less or equal to 0.000", page["InnerDiameter"]);
                Assert.Equal(1.5, ui.Parameters.InnerDiameter);

                // Text that does not parse fails the check just as a non-positive number does.
                page.InnerDiameter = "abc";
                Assert.False(page.CheckParameters(out _));

                page.InnerDiameter = "2.25";
                // Zero is refused for the diameter but allowed for the reference point, and a
                // passing check writes both values back into ui.Parameters.
                page.ReferencePoint = "0";
                Assert.True(page.CheckParameters(out _));
                Assert.Equal(2.25, ui.Parameters.InnerDiameter);
                Assert.Equal(0.0, ui.Parameters.ReferencePoint);
            }
            finally
            {
                ui.Parameters = new TankParameters();
            }
        }
    }
}
