namespace Welbetor.IA.ExpandFcw.UI.FluidTypeSetup
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Fcw.UI.Common.Utility;

    /// <summary>
    /// Standard category model
    /// </summary>
    [KnownType(typeof (NaturalGasMethod))]
    [KnownType(typeof (SteamMethod))]
    [KnownType(typeof (Dictionary<string, int>))]
    [DataContract]
    public class FluidTypeCategoryStandardModel : FluidTypeCategoryModel
    {
        [DataMember]
        private Dictionary<string, int> localizedMethods;

        [DataMember]
        private Enum methodEnum;

        /// <summary>
        /// Initializes a new instance of the FluidTypeCategoryStandardModel class.
        /// </summary>
        /// <param name="fluidType">Fluid type</param>
        /// <param name="category">Category</param>
        /// <param name="methods">Category methods</param>
        public FluidTypeCategoryStandardModel(FluidType fluidType, CategoryType category, Enum methods)
            : base(fluidType, category)
        {
            // A method enum is required because every method name and value is derived from its
            // type.
            if (methods == null)
            {
                throw new ArgumentNullException("methods");
            }

            this.methodEnum = methods;
            // Fills the non-localized names in the constructor, so MethodNames already holds a
            // value and the override below does not recurse.
            this.Initialize();
        }

        /// <summary>
        /// Specific method name values for selected fluid type for the category.
        /// </summary>
        /// <param name="isLocalized">
        /// True if localized name values are retrieved;
        /// otherwise returns non-localized method name values.
        /// </param>
        /// <returns>Dictionary(key= methodname, value= MethodEnumValue).</returns>
        protected override Dictionary<string, int> GetCategoryMethodsExt(bool isLocalized = false)
        {
            if (isLocalized)
            {
                return this.GetLocalizedMethods();
            }

            return this.MethodNames;
        }

        /// <summary>
        /// Gets the localized method names.
        /// </summary>
        /// <returns>Dictionary(key= methodname, value= MethodEnumValue).</returns>        
        private Dictionary<string, int> GetLocalizedMethods()
        {
            if (this.localizedMethods == null)
            {
                // Built once and cached; a later change of culture leaves earlier names in place.
                this.localizedMethods = this.GetMethodKeyValue(true);
            }

            return this.localizedMethods;
        }

        /// <summary>
        /// Initializes the instance instance.
        /// </summary>
        private void Initialize()
        {
            this.SetCategoryMethods(this.GetMethodKeyValue(false));
        }

        /// <summary>
        /// Gets the method name and value from the enums provided.
        /// </summary>
        /// <param name="isLocalized">True if localized name is needed.</param>
        /// <returns>Dictionary(key= methodname, value= MethodEnumValue).</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Explanation")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Explanation")]
        private Dictionary<string, int> GetMethodKeyValue(bool isLocalized = false)
        {
            Type methodType = this.methodEnum.GetType();
            // Only the enum's type matters here; the particular value passed in is never used.
            IEnumerable<string> methodNameList = methodType.ToEnumStrings(isLocalized);
            var keyValuePair = new Dictionary<string, int>();
            if (methodNameList != null)
            {
                foreach (var methodName in methodNameList)
                {
                    Enum methodValue = methodName.GetValueFromDescription(methodType);
                    // Dictionary.Add throws if two members produce the same display string.
                    keyValuePair.Add(methodName, Convert.ToInt32(methodValue, CultureInfo.CurrentCulture));
                }
            }

            return keyValuePair;
        }
    }
}
