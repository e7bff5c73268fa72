#region Using Directives
using System;
using System.Globalization;
using System.Resources;
#endregion Using Directives

namespace Welbetor.IA.Fcw.Common.Utility
{
    /// <summary>
    /// This util class handles resource related functions.
    /// </summary>
    public static class ResourceUtil
    {
        /// <summary>
        /// Returns the resource.
        /// </summary>
        /// <param name="resource">The resource file to get the resource</param>
        /// <param name="key">Specifies the resource key. </param>
        /// <param name="isInvariantCulture"> Whether get resource for InvariantCulture. </param>
        /// <returns>The resource based on the key and current UI culture.</returns>
        public static object GetResource(Type resource, string key, bool isInvariantCulture = false)
        {
            // The UI culture is used, not CurrentCulture, so text follows the display language
            // rather than number or date formatting.
            int lcid = CultureInfo.CurrentUICulture.LCID;
            if (isInvariantCulture)
            {
                // isInvariantCulture overrides the UI culture with a fixed culture ID rather than
                // CultureInfo.InvariantCulture.
                lcid = 1033;
            }

            return GetResource(resource, key, lcid);
        }

        /// <summary>
        /// Returns the resource.
        /// </summary>
        /// <param name="resource">The resource file to get the resource</param>
        /// <param name="key">Specifies the resource key. </param>
        /// <param name="cultureID"> Resource language ID. </param>
        /// <returns>The resource object based on the key and specific culture.</returns>
        public static object GetResource(Type resource, string key, int cultureID)
        {
            // A null resource type gives null, the same as a missing key.
            if (resource == null)
            {
                return null;
            }

            ResourceManager resManager = new ResourceManager(resource);
            // Throws CultureNotFoundException for an unsupported ID. This happens before the try
            // block, so it reaches the caller.
            CultureInfo culture = new CultureInfo(cultureID);

            // createIfNotExists and tryParents are both true, so a culture with no satellite falls
            // back through its parents towards the neutral resources.
            ResourceSet resSet = resManager.GetResourceSet(culture, true, true);
            if (resSet == null)
            {
                return null;
            }

            object resourceValue = null;
            try
            {
                // A lookup failure is swallowed and gives null. Callers cannot tell a missing key
                // from an error.
                resourceValue = resSet.GetObject(key);
            }
            catch (Exception)
            {
            }

            return resourceValue;
        }

        /// <summary>
        /// Returns the resources.
        /// </summary>
        /// <param name="resource">The resource file to get the resource</param>
        /// <param name="culture">Specifies the culture. </param>
        /// <returns>The resources based on the key and current UI culture.</returns>
        public static object GetResourceSet(Type resource, CultureInfo culture)
        {
            if (resource == null)
            {
                return null;
            }

            if (culture == null)
            {
                // This falls back to CurrentCulture, not CurrentUICulture as GetResource does, so
                // the two can pick different languages.
                culture = CultureInfo.CurrentCulture;
            }

            ResourceManager resManager = new ResourceManager(resource);
            // Parent fallback is on here too. The set is returned as object, so callers must cast
            // it to ResourceSet.
            return resManager.GetResourceSet(culture, true, true);
        }
    }
}
