using System;
using System.Resources;
using System.Text;
using System.Globalization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// Defining the YDisplay attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class YDisplayAttribute : Attribute
    {
        #region Private field
        /// <summary>
        /// The default display.
        /// </summary>
        private string defaultDisplay;

        /// <summary>
        /// The name.
        /// </summary>
        private string name;

        /// <summary>        
        /// The resource type
        /// </summary>
        private Type resourceType;

        /// <summary>
        /// The resource manager.
        /// </summary>
        private ResourceManager resourceManager;

        /// <summary>
        /// The resource set.
        /// </summary>
        private ResourceSet resourceSet;
        #endregion

        #region Public property

        /// <summary>
        /// Get the default display data.
        /// </summary>
        public string DefaultDisplay
        {
            get
            {
                return this.defaultDisplay;
            }
        }

        /// <summary>
        /// Get or set the the display data.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Get or set the resource type.
        /// </summary>
        public Type ResourceType
        {
            get
            {
                return this.resourceType;
            }

            set
            {
                this.SetResourceType(value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initialize a new instance of the YDisplayAttribute class.
        /// </summary>
        /// <param name="defaultDisplay">Default display data.</param>
        public YDisplayAttribute(string defaultDisplay)
        {
            // A null display text is rejected separately so callers get ArgumentNullException
            // rather than ArgumentException.
            if (defaultDisplay == null)
            {
                throw new ArgumentNullException("defaultDisplay");
            }

            // Whitespace-only text also counts as empty, so DefaultDisplay always holds at least
            // one visible character and can serve as the final fallback.
            if (string.IsNullOrEmpty(defaultDisplay) || defaultDisplay.Trim().Length < 1)
            {
                throw new ArgumentException("defaultDisplay can't be whitespace nor empty.", "defaultDisplay");
            }

            this.defaultDisplay = defaultDisplay;
        }

        /// <summary>
        /// Initialize a new instance of the YDisplayAttribute class.
        /// </summary>
        /// <param name="defaultDisplay">Default display data.</param>
        /// <param name="resourceType">Resource type.</param>
        /// <param name="name">Display data name.</param>
        public YDisplayAttribute(string defaultDisplay, Type resourceType, string name)
            : this(defaultDisplay)
        {
            // Setting ResourceType loads the resource manager and set immediately. Name must also
            // be given, because GetName looks the string up by this key.
            this.ResourceType = resourceType;
            this.name = name;
        }
        #endregion

        #region Public method

        /// <summary>
        /// Get or set the name.
        /// </summary>
        /// <returns>Returns the name string, if the specified name is not defined, returns the default display.</returns>
        public string GetName()
        {
            return this.GetName(false);
        }

        /// <summary>
        /// Get or set the name.
        /// </summary>
        /// <param name="getDefaultDisplay">Determines whether to get the default display, or not.</param>
        /// <returns>Returns the name string, if the specified name is not defined, returns the default display.</returns>
        public string GetName(bool getDefaultDisplay)
        {
            // No ResourceType was set, or its resources could not be loaded, so the literal
            // default text is used.
            if (this.resourceManager == null || this.resourceSet == null)
            {
                return this.defaultDisplay;
            }

            // With getDefaultDisplay set, the neutral resources are read instead of the set cached
            // for the UI culture.
            var resourceSet = this.GetResourceSet(getDefaultDisplay);
            if (resourceSet == null)
            {
                return this.defaultDisplay;
            }

            string value = resourceSet.GetString(this.name);

            // A missing or blank localized entry falls back to the default text, so the result is
            // never empty.
            if (string.IsNullOrEmpty(value) || value.Trim().Length < 1)
            {
                value = this.defaultDisplay;
            }

            return value;
        }
        #endregion

        #region Private method

        /// <summary>
        /// Determines whether to get the default display, or not.
        /// </summary>
        /// <param name="getDefaultDisplay">Determines whether to get the default display, or not.</param>
        /// <returns>Returns the resorce set.</returns>
        private ResourceSet GetResourceSet(bool getDefaultDisplay)
        {
            // Invariant culture selects the neutral resources. Otherwise the set cached when
            // ResourceType was assigned is returned.
            if (getDefaultDisplay)
            {
                return this.GetResourceSet(CultureInfo.InvariantCulture);
            }
            else
            {
                return this.resourceSet;
            }
        }

        /// <summary>
        /// Get resorce set.
        /// </summary>
        /// <param name="cultureInfo">Culture info.</param>
        /// <returns>Returns resorce set.</returns>
        private ResourceSet GetResourceSet(CultureInfo cultureInfo)
        {
            if (this.resourceManager == null)
            {
                return null;

            }

            ResourceSet resourceSet = null;
            try
            {
                // createIfNotExists loads the set on demand; tryParents walks up to the neutral
                // culture when the specific culture has no resources.
                resourceSet =
                    this.resourceManager.GetResourceSet(cultureInfo, true, true);
            }
            catch (MissingManifestResourceException)
            {
                // Clearing the manager makes every later lookup skip resources and return the
                // default text instead of throwing again.
                this.resourceManager = null;
            }
            return resourceSet;
        }

        /// <summary>
        /// Set the resource type.
        /// </summary>
        /// <param name="type">Resource type.</param>
        private void SetResourceType(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("resourceType");
            }
            // The null check comes first so a failed assignment leaves the previous manager and
            // set in place.
            this.resourceManager = new ResourceManager(type);
            // The culture is captured once, here; changing CurrentUICulture later does not change
            // the names this attribute returns.
            this.resourceSet = this.GetResourceSet(CultureInfo.CurrentUICulture);
            this.resourceType = type;
        }

        #endregion
    }
}
