namespace Welbetor.IA.Fcw.UI.Common
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Welbetor.IA.Fcw.UI.Common.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NotDataErrorInfo.
        /// </summary>
        internal static string DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NotDataErrorInfo
        {
            get { return ResourceManager.GetString("DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NotDataErrorInfo", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NoProperties.
        /// </summary>
        internal static string DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NoProperties
        {
            get { return ResourceManager.GetString("DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NoProperties", resourceCulture); }
        }
    }
}
