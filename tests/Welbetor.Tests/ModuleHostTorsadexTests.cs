using ModuleHost;
using Xunit;
using Xunit.Abstractions;

namespace Welbetor.Tests
{
    /// <summary>
    /// The EJX TORSADEX module (141) in the module host stand-in (stubs/ModuleHost), run as in ModuleHostJobTests
    /// (ModuleHostRun), collection "Module host". The host shows the module's flange temperature coefficient tuning dialog over the
    /// capsule and amplifier temperatures of its data set and types the measured flange temperature.
    /// </summary>
    [Collection("Module host")]
    public class ModuleHostTorsadexTests
    {
        private readonly ITestOutputHelper output;

        public ModuleHostTorsadexTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        [Fact]
        public void TempCoefTuningGivesFlangeToCapsuleOverCapsuleToAmplifier()
        {
            var job = new TorsadexJob { Manager = ModuleHost.Program.CreateManager(), Input = "32 25 21" };
            ModuleHostRun.Run(job, output);
            // |32 - 25| / |25 - 21| = 1.75
            Assert.Equal(new[]
            {
                "TORSADEX: capsule temperature 25, amplifier temperature 21, flange temperature typed 32",
                "TORSADEX: 'winFlgTempCoeffficientTuningDialog' OK, flange temperature coefficient 1.75",
            }, job.Result);
        }
    }
}
