using System;
using System.Globalization;
using System.Resources;

namespace Welbetor.IA.Dyf.Fcw.Common.Utility
{
    /// <summary>
    /// Helper class
    /// </summary>
    public static class ResourceUtil
    {
        /// <summary>
        /// Culture ID used for the invariant request (English - United States).
        /// </summary>
        private const int INVARIANT_CULTURE_ID = 1033;

        /// <summary>
        /// Get Resource Enum.
        /// </summary>
        /// <param name="resource">Resource type</param>
        /// <param name="key">key</param>
        /// <param name="isInvariantCulture">Invariant Culture flag</param>
        /// <returns>Enum language translation (for example:Chinese, English, etc)</returns>
        public static object GetResource(Type resource, string key, bool isInvariantCulture = false)
        {
            // Defaults to the UI culture, not the formatting culture.
            int cultureID = CultureInfo.CurrentUICulture.LCID;

            if (isInvariantCulture)
            {
                cultureID = INVARIANT_CULTURE_ID;
            }

            return ResourceUtil.GetResource(resource, key, cultureID);
        }

        /// <summary>
        /// Get Resource Enum.
        /// </summary>
        /// <param name="resource">Resource type</param>
        /// <param name="key">key</param>
        /// <param name="cultureID">culture ID</param>
        /// <returns>Enum language translation (for example:Chinese, English, etc)</returns>
        public static object GetResource(Type resource, string key, int cultureID)
        {
            if (resource != null)
            {
                ResourceManager resourceManager = new ResourceManager(resource);
                // Throws CultureNotFoundException if the ID is not a culture known to the system.
                CultureInfo cultureInfo = new CultureInfo(cultureID);

                // Loads the set if needed and falls back through parent cultures to the neutral
                // resources.
                ResourceSet resourceSet = resourceManager.GetResourceSet(cultureInfo, true, true);

                if (resourceSet == null)
                {
                    // A boxed true, not null, signals that no resource set was found, so callers
                    // must check the result type.
                    return true;
                }

                object resourceSource = null;
                try
                {
                    // A missing key returns null, and any exception here is swallowed, so a failed
                    // lookup also ends up as null.
                    resourceSource = resourceSet.GetObject(key);
                }
                catch (Exception)
                {
                }

                return resourceSource;
            }

            return null;
        }

        /// <summary>
        /// Get ResourceSet
        /// </summary>
        /// <param name="resource">Resource type</param>
        /// <param name="culture">culture info</param>
        /// <returns>Resource Set </returns>
        public static object GetResourceSet(Type resource, CultureInfo culture)
        {
            if (resource != null)
            {
                ResourceManager resourceManager = new ResourceManager(resource);
                // This uses the same parent-culture fallback as above; a null culture throws
                // ArgumentNullException.
                ResourceSet resourceSet = resourceManager.GetResourceSet(culture, true, true);
                if (resourceSet == null)
                {
                    return true;
                }

                return resourceSet;
            }
            return null;
        }

    }
}
