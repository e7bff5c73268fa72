using System;
using System.Globalization;
using System.Resources;

namespace Welbetor.IA.Fcw.Datatypes
{
    /// <summary>
    /// Supplies a display name for an enum field or property. It uses a localized resource string
    /// when one is found and otherwise falls back to the fixed default text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class YDisplayAttribute : Attribute
    {
        string defaultDisplay;
        string name;
        Type resourceType;
        /// <summary>
        /// Both fields stay null until ResourceType is assigned. GetName then returns only the
        /// default text.
        /// </summary>
        ResourceManager resourceManager;
        ResourceSet resourceSet;
        public string DefaultDisplay
        {
            get { return defaultDisplay; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Type ResourceType
        {
            get { return resourceType; }
            // Assigning this loads the resources for the current UI culture immediately, at the
            // moment the attribute is constructed.
            set { SetResourceType(value); }
        }
        //
        // Summary:
        //     Create YDisplayAttribute with defaultDisplay text.
        //
        // Parameters:
        //   defaultDisplay:
        //     The text to be displayed when no localized text is available.
        public YDisplayAttribute(string defaultDisplay)
        {
            if (defaultDisplay == null)
            {
                throw new ArgumentNullException("defaultDisplay");
            }
            // Whitespace-only text is rejected, so the fallback is always a visible string.
            if (string.IsNullOrEmpty(defaultDisplay) || defaultDisplay.Trim().Length < 1)
            {
                throw new ArgumentException("defaultDisplay can't be whitespace nor empty.", "defaultDisplay");
            }
            this.defaultDisplay = defaultDisplay;
        }
        //
        // Summary:
        //     Create YDisplayAttribute with defaultDisplay text, resourceType, and name.
        //
        // Parameters:
        //   defaultDisplay:
        //     The text to be displayed when no localized text is available.
        //
        //   resourceType:
        //     The resource type to create resourceManager.
        //
        //   name:
        //     The resource name to used for getting localized text from resourceManager.
        public YDisplayAttribute(string defaultDisplay, Type resourceType, string name) : this(defaultDisplay)
        {
            ResourceType = resourceType;
            this.name = name;
        }
        //
        // Summary:
        //     Gets localized text from created resourceManager.
        //
        // Returns:
        //     Gets localized text from resourceManager if it is created in the constructor,
        //     otherwise defaultDisplay text.
        public string GetName()
        {
            return this.GetName(false);
        }
        //
        // Summary:
        //     Gets localized text from created resourceManager.
        //
        // Parameters:
        //   getDefaultDisplay:
        //     True: gets the text from the invariant culture resources;
        //     otherwise from the current UI culture resources.
        //
        // Returns:
        //     Gets localized text from resourceManager if it is created; if no resource is
        //     available or the text is empty or whitespace, return defaultDisplay text.
        public string GetName(bool getDefaultDisplay)
        {
            // No resource type has been set, or the resources for the current UI culture could not
            // be loaded.
            if (resourceManager == null || resourceSet == null)
            {
                return defaultDisplay;
            }

            ResourceSet rs = GetResourceSet(getDefaultDisplay);
            if (rs == null)
            {
                return defaultDisplay;
            }

            // Name must be set whenever ResourceType is set. A blank or missing entry falls back
            // to the default text.
            string displayText = rs.GetString(name);
            if (string.IsNullOrEmpty(displayText) || displayText.Trim().Length < 1)
            {
                displayText = defaultDisplay;
            }

            return displayText;
        }

        ResourceSet GetResourceSet(bool getDefaultDisplay)
        {
            if (getDefaultDisplay)
            {
                // This requests the invariant culture on each call rather than using the cached
                // set.
                return GetResourceSet(CultureInfo.InvariantCulture);
            }
            return resourceSet;
        }

        ResourceSet GetResourceSet(CultureInfo cultureInfo)
        {
            if (resourceManager == null)
            {
                return null;
            }
            ResourceSet rs = null;
            try
            {
                // Arguments are createIfNotExists and tryParents. Fallback through parent cultures
                // means a missing specific culture still yields the neutral or invariant strings.
                rs = resourceManager.GetResourceSet(cultureInfo, true, true);
            }
            catch (MissingManifestResourceException)
            {
                // Clearing the manager makes all later lookups return the default text instead of
                // throwing again.
                resourceManager = null;
            }
            return rs;
        }

        void SetResourceType(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("resourceType");
            }
            resourceManager = new ResourceManager(type);
            // The resource set is fixed at this point, so changing the UI culture later does not
            // affect this attribute instance.
            resourceSet = GetResourceSet(CultureInfo.CurrentUICulture);
            resourceType = type;
        }
    }
}
