using System;
using System.Linq;
using DeviceDtm.Dtm.Configuration;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Hart;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 004 (DeviceDtm.Dtm.Configuration): the frame asks the DTM configuration for the device
    /// types it supports; the list comes from Config/HART/SupportedDevicesUS.xml next to the
    /// assembly. The code joins that path with backslashes, which Mono resolves only with
    /// MONO_IOMAP=all (.ci/run exports it).
    /// Expected values are those of the shipped file's first type: QualeNor 375D, vendorId 0x0037,
    /// deviceId 0x375D, revision 01, Pressure.
    /// </summary>
    public class DtmConfigurationTests
    {
        private static readonly Guid Qn375D = new Guid("{AB642011-0ACF-4502-9761-96B5ED44D7B5}");

        [Fact]
        public void OffersTheDeviceTypeOfTheShippedSupportedDevicesFile()
        {
            var configuration = new DtmConfiguration();
            var types = configuration.GetDeviceTypes(null).ToList();

            Assert.Equal(2, types.Count);
            var type = Assert.IsType<DeviceTypeConfiguration>(types[0]);
            Assert.Equal(Qn375D, type.Identity.Id);
            Assert.Equal("QualeNor 375D", type.Identity.Name);
            Assert.Equal("WELBETOR", type.Identity.Vendor);
            Assert.Equal("01", type.Identity.Version);
            Assert.Equal(new Guid("{3DEB902B-B824-41AC-A700-3FC391CDF5CB}"), type.DatasetFormatId.Value);
            Assert.Equal(DeviceClassification.ClassificationId.Pressure, type.DeviceClassification.Id);

            var hart = ((DeviceIdentInfo<HartDeviceIdentInfo>)type.DeviceIdentInfos.Single().Value).IdentInfo;
            Assert.Equal(0x37, hart.ManufacturerId.Value);
            Assert.Equal(0x375D, hart.DeviceType.Value);
            Assert.Equal(1, hart.DeviceRevision.Value);
            // A device type above one byte is an expanded (HART 7) device type.
            Assert.Equal(7, hart.ProtocolRevision.Value);

            Assert.Same(type, configuration.GetDeviceType(Qn375D));
        }

        [Fact]
        public void ListResolvesTheIdentityOfAKnownTypeAndNothingForAnUnknownOne()
        {
            var list = new DtmConfigurationList();

            string devId;
            IdentityInfo identity;
            list.GetIdentityInfo(Qn375D, out devId, out identity);
            Assert.Equal("0x375D", devId);
            Assert.Equal("QualeNor 375D", identity.Name);

            list.GetIdentityInfo(Guid.NewGuid(), out devId, out identity);
            Assert.Equal("", devId);
            Assert.Null(identity);
        }

        [Fact]
        public void AskingForATypeThatIsNotConfiguredThrows()
        {
            Assert.Throws<InvalidOperationException>(() => new DtmConfiguration().GetDeviceType(Guid.NewGuid()));
        }

        // The classification text of the file is matched exactly; anything else counts as Flow.
        [Theory]
        [InlineData("Numeric Control_Robotic Control", DeviceClassification.ClassificationId.NumericControlRoboticControl)]
        [InlineData("PushBtton", DeviceClassification.ClassificationId.PushBtton)]
        [InlineData("pressure", DeviceClassification.ClassificationId.Flow)]
        [InlineData(null, DeviceClassification.ClassificationId.Flow)]
        public void ClassificationTextIsMatchedExactly(string text, DeviceClassification.ClassificationId expected)
        {
            Assert.Equal(expected, new DtmConfigurationItem().ConvertClassificationId(text));
        }
    }
}
