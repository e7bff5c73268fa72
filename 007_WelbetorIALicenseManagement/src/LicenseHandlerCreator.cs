/*
 * Builds the handler chain lazily: the first call creates a lone key-based handler with no
 * successor, and later calls return that same instance.
 */
namespace Welbetor.IA.License.Management
{
    using LicenseHandlers;
    public class LicenseHandlerCreator
    {
        private LicenseHandler computedResult;
        public LicenseHandler LoadLicenseHandler()
        {
            if(computedResult == null)
            {
                // No successor, so any non-key input ends with a null result.
                var keyBasedHandler = new KeyBasedLicenseHandler(null);
                computedResult = keyBasedHandler;
            }
            return computedResult;
        }
    }
}
