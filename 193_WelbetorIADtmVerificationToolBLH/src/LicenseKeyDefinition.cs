/*
 * Exposes a fixed license key string through a static read-only property.
 */
namespace Welbetor.IA.Dtm.VerificationTool.BL.HART
{
    public static class LicenseKeyDefinition
    {
        public static string LicenseKey { get { return "LICENSE-KEY-PLACEHOLDER"; } }
    }
}
