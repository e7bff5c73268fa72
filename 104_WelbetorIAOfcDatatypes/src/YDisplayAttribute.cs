using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;

namespace Welbetor.IA.Ofc.Datatypes
{
    /// <summary>
    /// Will contain non-translatable display strings.
    /// It will also contain the display strings after this resources have been loaded.
    /// If an exception occurs while loading the resources the non-translatable display strings will be returned by e.g. GetName().
    /// If the resource file could be read but the key could not be found, the non-translatable display will be returned.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class YDisplayAttribute : Attribute
    {
        private string defaultDisplay;
        private string name;
        private Type resourceType;
        private ResourceManager resourceManager;
        private ResourceSet resourceSet;

        /// <summary>
        /// Gets the defaultDisplay.
        /// </summary>
        /// <value>
        /// The defaultDisplay.
        /// </value>
        public string DefaultDisplay
        {
            get { return defaultDisplay; }
        }

        /// <summary>
        /// Gets or sets the name of the attributed member.
        /// </summary>
        /// <value>
        /// Returns the name of the resource key or null.
        /// </value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the ResourceType that will be used for translation.
        /// </summary>
        /// <value>
        /// The resource type, or null if none has been set.
        /// </value>
        public Type ResourceType
        {
            get { return resourceType; }
            set { SetResourceType(value); }
        }

        /// <summary>
        /// Initializes a new instance of the DisplayAttribute class.
        /// </summary>
        /// <param name="defaultDisplay">Non-translatable, default display string.</param>
        /// <exception cref="System.ArgumentNullException">defaultDisplay is null.</exception>
        /// <exception cref="System.ArgumentException">defaultDisplay is whitespace or an empty string.</exception>
        public YDisplayAttribute(string defaultDisplay)
        {
            if (defaultDisplay == null)
            {
                throw new ArgumentNullException("defaultDisplay");
            }

            // The null case was handled above, so this test rejects empty or whitespace-only text.
            if (string.IsNullOrEmpty(defaultDisplay) || defaultDisplay.Trim().Length < 1)
            {
                throw new ArgumentException("defaultDisplay can't be whitespace nor empty.", "defaultDisplay");
            }

            this.defaultDisplay = defaultDisplay;
        }

        /// <summary>
        /// Initializes a new instance of the DisplayAttribute class.
        /// </summary>
        /// <param name="defaultDisplay">Non-translatable, default display string.</param>
        /// <param name="resourceType">Type resource file will be loaded from.</param>
        /// <param name="name">The name used as key to look up the translated display string.</param>
        /// <exception cref="System.ArgumentNullException">defaultDisplay is null.</exception>
        /// <exception cref="System.ArgumentException">defaultDisplay is whitespace or an empty string.</exception>
        public YDisplayAttribute(string defaultDisplay, Type resourceType, string name) : this(defaultDisplay)
        {
            // Goes through the setter so the resource manager and set are built; a null
            // resourceType throws ArgumentNullException.
            ResourceType = resourceType;
            this.name = name;
        }

        /// <summary>
        /// Gets the translated display string corresponding to translate and default Culture.
        /// This will also return translated strings for all other Culture Info that is included into the resource file.
        /// </summary>
        /// <param name="getDefaultDisplay">If set to true, the default display string will be returned.</param>
        /// <returns>
        /// Returns the Default or Translated display string.
        /// </returns>
        public string GetName(bool getDefaultDisplay = false)
        {
            // Without ResourceType set, or when loading the current-culture set failed, the
            // default text is always returned.
            if (resourceManager == null || resourceSet == null)
            {
                return defaultDisplay;
            }

            ResourceSet set = GetResourceSet(getDefaultDisplay);
            if (set == null)
            {
                return defaultDisplay;
            }

            // Name must be non-null here or ResourceSet.GetString throws.
            string storedName = set.GetString(name);
            if (string.IsNullOrEmpty(storedName) || storedName.Trim().Length < 1)
            {
                // Not found and the non-translated display will be return.
                storedName = defaultDisplay;
            }
            return storedName;
        }

        private ResourceSet GetResourceSet(bool getDefaultDisplay)
        {
            if (getDefaultDisplay)
            {
                // With getDefaultDisplay the invariant-culture resources are read fresh each call
                // instead of the cached current-culture set.
                return GetResourceSet(CultureInfo.InvariantCulture);
            }

            // This set was captured for the UI culture at the time ResourceType was assigned;
            // later culture changes are not seen.
            return resourceSet;
        }

        private ResourceSet GetResourceSet(CultureInfo cultureInfo)
        {
            if (resourceManager == null)
            {
                return null;
            }

            ResourceSet set = null;

            try
            {
                // Both flags allow creating the set and falling back to parent cultures.
                set = resourceManager.GetResourceSet(cultureInfo, true, true);
            }
            catch (MissingManifestResourceException)
            {
                // A missing manifest clears the manager, so later calls return the default text
                // without retrying.
                resourceManager = null;
            }

            return set;
        }

        private void SetResourceType(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            resourceManager = new ResourceManager(type);
            // Order matters: the manager must exist before the set is loaded; if loading fails the
            // manager is cleared but resourceType is still stored.
            resourceSet = GetResourceSet(CultureInfo.CurrentUICulture);
            resourceType = type;
        }
    }
}
