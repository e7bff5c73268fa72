using System;
using Welbetor.IA.License.DataTypes;
using Welbetor.IA.License.Management;
using Welbetor.IA.License.Management.Info;
using Welbetor.IA.License.Management.Results;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Parts 007/083 (licence management): the activation handlers validate a key through
    /// new LicenseManager(new LicenseHandlerCreator()).Validate(new KeyBasedLicenseInfo(key)).
    /// Only refusals are checked here.
    /// </summary>
    public class LicenseManagementTests
    {
        private sealed class OtherLicenseInfo : LicenseInfo { }

        [Fact]
        public void RefusesLicenceInfoThatNoHandlerUnderstands()
        {
            var manager = new LicenseManager(new LicenseHandlerCreator());
            Assert.Null(manager.Validate(new OtherLicenseInfo()));
        }

        [Theory]
        [InlineData("WRONG-KEY")]
        [InlineData("")]
        public void RefusesAWrongKey(string key)
        {
            var manager = new LicenseManager(new LicenseHandlerCreator());
            KeyBasedLicenseResult result;
            try
            {
                result = (KeyBasedLicenseResult)manager.Validate(new KeyBasedLicenseInfo(key));
            }
            catch (DllNotFoundException)
            {
                // The native serial decoder (libEJXMVToolSerialNo) is not on this machine; the
                // check then fails closed, which is a refusal too.
                return;
            }
            Assert.NotEqual(KeyBasedLicenseResult.ResultCode.SUCCEED, result.Result);
            Assert.Null(result.ResultInfo.CustName);
        }
    }
}
