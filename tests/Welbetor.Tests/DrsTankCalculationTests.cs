/*
 * Exercises the tank geometry that TankFactory builds from TankParametersInfo, the TankCalculation
 * table over it, the conical side cap on its own, and the DRS handler manager and proxy agent over
 * an in-memory dataset. Sphere gives a level-mode parameter set that tests adjust, and Cap is the
 * reference volume each sphere result is checked against. For the dataset tests ManagerOverDataset
 * writes a result table into the adaptor's store before a manager is created to read it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.DRS.BL;
using Welbetor.IA.DRS.BL.Sides;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.Dtm.DRS.BL;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 088 (DRS tank model: TankFactory, TankCalculation, the side caps) and 183 (the DRS
    /// handler manager reading a stored tank table back). The tank model works in metres and
    /// g/cm3; pressure modes turn a pressure into a liquid head h = P / (rho g) above the
    /// reference point, with g = 9.8. The sphere and cylinder take the entered "inner diameter"
    /// as their radius r (documented in SphereTank), so a sphere's height is 2r and its filled
    /// volume at level h is the spherical cap pi h^2 (3r - h) / 3.
    /// </summary>
    public class DrsTankCalculationTests
    {
        /// <summary>
        /// Zero sits at the bottom and full at the top 2r, with density 1 and the reference at 0,
        /// so a level equals the height of liquid in metres.
        /// </summary>
        private static TankParametersInfo Sphere(double r)
        {
            return new TankParametersInfo
            {
                Body = (int)BodyShapes.Sphere,
                Mode = (int)ParameterModes.Mode1,
                LengthUnit = (int)LengthUnits.m,
                DensityUnit = (int)DensityUnits.g_cm3,
                PressureUnit = (int)PressureUnits.kPa,
                InnerDiameter = r,
                ReferencePoint = 0,
                ZeroPoint = 0,
                FullPoint = 2 * r,
                Density = 1,
            };
        }

        /// <summary>
        /// At h = 2r this gives pi × 4r² × r / 3 = 4/3 pi r³, the whole sphere, and at h = r it
        /// gives 2/3 pi r³, half of it.
        /// </summary>
        private static double Cap(double r, double h)
        {
            return Math.PI * h * h * (3 * r - h) / 3;
        }

        // ---- 088 ----

        [Fact]
        public void ASphereHoldsTheSphericalCapVolumeAtAGivenLevel()
        {
            var tank = TankFactory.Create(Sphere(1.5));

            // With r = 1.5 and h = 0.5: 3r − h = 4 and h² = 0.25, so the cap is pi / 3.
            Assert.Equal(Cap(1.5, 0.5), tank.CalculateVolume(0.5), 9);
            // A level of 3.0 is 2r, the top of the sphere, so the whole volume is expected.
            Assert.Equal(4.0 / 3.0 * Math.PI * 1.5 * 1.5 * 1.5, tank.CalculateVolume(3.0), 9);
        }

        [Fact]
        public void LengthsInFeetAreTakenAsMetresTimes0_3048()
        {
            // 1 / 0.3048 ft and 2 / 0.3048 ft convert to exactly 1 m and 2 m, so heights and
            // CalculateVolume are then in metres.
            var parameters = Sphere(1.0 / 0.3048);   // 1 m given in feet
            parameters.LengthUnit = (int)LengthUnits.ft;
            parameters.FullPoint = 2.0 / 0.3048;

            var tank = TankFactory.Create(parameters);

            Assert.Equal(2.0, tank.FullHeight, 9);
            Assert.Equal(Cap(1.0, 1.0), tank.CalculateVolume(1.0), 9);
        }

        /// <summary>
        /// Radius 1 gives a sphere from 0 to 2, so both levels fall just outside it.
        /// </summary>
        [Theory]
        [InlineData(-0.01)]
        [InlineData(2.01)]
        public void ALevelOutsideTheSphereIsOverRange(double level)
        {
            var tank = TankFactory.Create(Sphere(1.0));

            var e = Assert.Throws<TankCalculationException>(() => tank.CalculateVolume(level));
            Assert.Equal(TankCalculationException.ErrorCode.OverRange, e.Code);
        }

        [Fact]
        public void InPressureModeTheFullHeightIsTheHeadOfTheFullPressure()
        {
            var parameters = Sphere(2.0);
            // Mode2 takes the levels from the zero and full pressures; 0.02352 MPa is 23520 Pa.
            parameters.Mode = (int)ParameterModes.Mode2;
            parameters.ReferencePoint = 0.5;
            parameters.Density = 0.8;
            parameters.PressureUnit = (int)PressureUnits.MPa;
            parameters.ZeroPressure = 0.0;
            parameters.FullPressure = 0.02352;    // 23.52 kPa

            var tank = TankFactory.Create(parameters);

            // 23.52 kPa / (0.8 g/cm3 * 9.8) = 3.0 m of liquid above the reference at 0.5 m.
            Assert.Equal(3.5, tank.FullHeight, 9);
            // Zero pressure is no head, so the zero height is the reference point itself.
            Assert.Equal(0.5, tank.ZeroHeight, 9);
        }

        [Fact]
        public void TheTableGivesVolumeAndPressurePercentagesAtEvenlySpacedInnerLevels()
        {
            var calculation = new TankCalculation(TankFactory.Create(Sphere(1.0)));

            // Three points split the span from 0 to 2 into four equal steps: levels 0.5, 1.0 and
            // 1.5, with neither end included.
            Assert.True(calculation.Calculate(3));

            // Levels 0.5, 1.0 and 1.5 between 0 and 2; full volume 4 pi / 3.
            double full = 4 * Math.PI / 3;
            // Pressure percentage is linear in level, 100 × h / 2; volume percentage follows the
            // cap, so only the middle level gives equal percentages.
            var expected = new[] { 0.5, 1.0, 1.5 }.Select(h => new { Volume = 100 * Cap(1.0, h) / full, Pressure = 100 * h / 2 }).ToList();
            Assert.Equal(3, calculation.Results.Count);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(expected[i].Volume, calculation.Results[i].Volume, 9);
                Assert.Equal(expected[i].Pressure, calculation.Results[i].Pressure, 9);
            }
            Assert.Equal(50.0, calculation.Results[1].Volume, 9);   // half the sphere at its middle
        }

        [Fact]
        public void ATableOfNoPointsIsRefused()
        {
            var calculation = new TankCalculation(TankFactory.Create(Sphere(1.0)));

            // Zero points gives an ArgumentException rather than an empty result.
            Assert.Throws<ArgumentException>(() => calculation.Calculate(0));
        }

        [Fact]
        public void AConeAtTheBottomFillsAsAConeAndAtTheTopAsTheFrustumBelowTheLevel()
        {
            // Cap depth 3, radius 1 (the tank's "inner diameter"): full cone volume pi.
            var bottom = new ConicalSide { Height = 3, Diameter = 1, Orientation = SideOrientation.Bottom };
            var top = new ConicalSide { Height = 3, Diameter = 1, Orientation = SideOrientation.Top };

            // Apex down: liquid 1.5 deep is a cone of radius 0.5.
            Assert.Equal(Math.PI * 0.25 * 1.5 / 3, bottom.CalculateVolume(1.5), 9);
            // Apex up: full cone less the empty cone of depth 1.5 above the liquid.
            Assert.Equal(Math.PI - Math.PI * 0.25 * 1.5 / 3, top.CalculateVolume(1.5), 9);
            Assert.Equal(Math.PI, bottom.Volume, 9);
            Assert.Equal(Math.PI, top.Volume, 9);
        }

        [Theory]
        [InlineData(SideOrientation.Left)]
        [InlineData(SideOrientation.Right)]
        public void AConeOnAHorizontalTankIsAnInvalidParameter(SideOrientation orientation)
        {
            var side = new ConicalSide { Height = 1, Diameter = 1, Orientation = orientation };

            // Left and right orientations belong to horizontal tanks, and the conical side throws
            // InvalidParameter for them.
            var e = Assert.Throws<TankCalculationException>(() => side.CalculateVolume(0.5));
            Assert.Equal(TankCalculationException.ErrorCode.InvalidParameter, e.Code);
        }

        [Fact]
        public void AHorizontalCapsuleWithAConicalEndIsNotBuilt()
        {
            var parameters = Sphere(1.0);
            parameters.Body = (int)BodyShapes.HorizontalCapsule;
            parameters.Length = 4;
            parameters.LeftOrBottom = (int)SideShapes.Conical;
            parameters.RightOrTop = (int)SideShapes.Dome;

            // The factory returns null for this combination rather than throwing.
            Assert.Null(TankFactory.Create(parameters));
        }

        // ---- 183 ----

        /// <summary>The frame side of the DRS function: its dataset and its online state.</summary>
        private sealed class DrsAdaptor : Welbetor.IA.Dtm.AdvanceFunction.Interface.IFunctionAdaptor, Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmOnlineState
        {
            /// <summary>
            /// One store serves both instance and device data access, so values written into it are
            /// what the manager reads back; the tank tests need only the store and the online
            /// state.
            /// </summary>
            public readonly ParameterStore Store = new ParameterStore();
            public Welbetor.IA.Dtm.AdvanceFunction.Interface.IInstanceDataAccess InstanceDataAccess => Store;
            public Welbetor.IA.Dtm.AdvanceFunction.Interface.IDeviceDataAccess DeviceDataAccess => Store;
            public Fdt.UserInfo UserInfo => null;
            public Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmRuntimeInformation DtmRuntimeInformation => null;
            public Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmOnlineState DtmOnlineState => this;
            public Welbetor.IA.Dtm.AdvanceFunction.Interface.IFunctionDirectCommunication Communication => null;
            public Fdt.Dtm.CommonComponent.Contract.IDtmLogger DtmLogger => null;
            public Fdt.Dtm.CommonComponent.Contract.DtmOperations.IDtmOperationController DtmOperation => null;
            public Fdt.Frame.Ui.IFrameUi FrameUi => null;
            public Fdt.Frame.ITrace Trace => null;
            public Welbetor.IA.Dtm.AdvanceFunction.Interface.IAdvanceDataAccess AdvanceDataAccess => null;
            public Fdt.Frame.IAuditTrail AuditTrail => null;
            public void SetUiFunctionEvent(Fdt.Dtm.DtmEventMessage message) { }
            /// <summary>
            /// Subscriptions are ignored, so no online state change is ever raised.
            /// </summary>
            public event Welbetor.IA.Dtm.AdvanceFunction.DtmOnlineStateChanged OnDtmOnlineStateChanged { add { } remove { } }
        }

        private static DRSHandlerManager ManagerOverDataset(DrsAdaptor adaptor, string memo, IList<TankCalculationResult> points)
        {
            foreach (var data in DRSParameters.CreateTankResultsDatasetParameterDatas(memo, points.Count, points))
            {
                // Each value is stored under its parameter ID, the key the manager looks up.
                adaptor.Store.Values[data.Parameter.ID] = data.Value;
            }
            return new DRSHandlerManager(adaptor);
        }

        [Fact]
        public void AStoredTankTableIsReadBackFromTheDatasetBytes()
        {
            var adaptor = new DrsAdaptor();
            var manager = ManagerOverDataset(adaptor, "TK-7", new List<TankCalculationResult>
            {
                new TankCalculationResult(12.5, 25.0),
                new TankCalculationResult(50.0, 50.0),
            });

            var response = Assert.IsType<TankResultsReadResponseMessage>(
                manager.ProcessMessage(new TankResultsReadRequestMessage { IsFromDevice = false }));

            Assert.True(response.IsSucceed);
            Assert.Equal("TK-7", response.TankMemo);
            Assert.Equal(2, response.NumOfPoints);
            Assert.Equal(new[] { 12.5, 50.0 }, response.Results.Select(r => r.Volume));
            Assert.Equal(new[] { 25.0, 50.0 }, response.Results.Select(r => r.Pressure));
        }

        [Fact]
        public void ATableWithAMissingEntryIsAFailedRead()
        {
            var adaptor = new DrsAdaptor();
            var manager = ManagerOverDataset(adaptor, "TK-7", new List<TankCalculationResult> { new TankCalculationResult(10, 20) });
            // Removing the entry keyed y30 leaves the stored table incomplete, and the read
            // reports failure instead of throwing.
            adaptor.Store.Values.Remove("y30");

            var response = Assert.IsType<TankResultsReadResponseMessage>(
                manager.ProcessMessage(new TankResultsReadRequestMessage { IsFromDevice = false }));

            Assert.False(response.IsSucceed);
        }

        /// <summary>A DTM function whose send completes at once and fails when it is ended.</summary>
        private sealed class FailingSend : Welbetor.IA.Dtm.AdvanceFunction.Interface.IYDtmFunction
        {
            public void Initialize(Welbetor.IA.Dtm.AdvanceFunction.Interface.IFunctionAdaptor functionComponent) { }
            public IAsyncResult BeginSendMessages(Fdt.FdtList<Fdt.Dtm.DtmRequestMessage> requestMessages, Fdt.ProgressCallback<Fdt.FdtList<Fdt.Dtm.DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
            {
                // The callback runs before BeginSendMessages returns, and EndSendMessages then
                // throws, so the agent meets the failure while ending the send.
                callback(null);
                return null;
            }
            public Fdt.FdtList<Fdt.Dtm.DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult) { throw new InvalidOperationException("no reply"); }
            public void CancelSendMessages(IAsyncResult asyncResult) { }
            public IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo> GetParameterInfoCollection() { return null; }
        }

        [Fact]
        public void AFailedSendStillAnswersTheWizard()
        {
            var answers = new List<List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>>();

            // answers.Add receives each reply; a single null list shows that the agent answers
            // exactly once even when the send fails.
            new UIDataAccessProxyAgent(new FailingSend()).ProcessMessage(
                new List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionRequestMessage> { new TankResultsReadRequestMessage() }, answers.Add);

            Assert.Null(Assert.Single(answers));
        }
    }
}
