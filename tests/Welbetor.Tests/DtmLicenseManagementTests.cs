using Welbetor.IA.Dtm.LicenseManagement.LicenseStorage;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 107 (Welbetor.IA.Dtm.LicenseManagement): the FCW licence check. KcdHandler.Validate
    /// checks a typed key; ReadAndValidate checks the key stored under HKLM\SOFTWARE\WELBETOR\
    /// FlowNavigator at start-up. Only refusals are checked.
    /// </summary>
    public class DtmLicenseManagementTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("0000-0000-0000-0000")]
        public void ValidateRefusesAMissingOrWrongKey(string key)
        {
            Assert.False(KcdHandler.Validate(key));
        }

        [Fact]
        public void ReadAndValidateRefusesWhenNoKeyIsStored()
        {
            // This machine has no FlowNavigator registry key (and so no stored licence).
            Assert.False(KcdHandler.ReadAndValidate());
        }
    }
}
