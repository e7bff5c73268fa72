using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.UI.Common.Utility;
using System.Globalization;

namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    /// <summary>
    /// Model for Fluid Type Category.
    /// </summary>
    /// ID_ARCH_CP_FCW_UI_FLUID_TYPE_SETUP_FLUIDTYPEMODEL
    /// ID_ARCH_CP_FCW_UI_FLUID_TYPE_SETUP_FLUIDTYPECATEGORYMODEL
    [DataContract]
    [KnownType(typeof(NaturalGasMethod))]
    [KnownType(typeof(SteamMethod))]
    [KnownType(typeof(Dictionary<string, int>))]
    public class FluidTypeCategoryStandardModel : FluidTypeCategoryModel
    {
        #region Fields
        [DataMember]
        /// <summary>
        /// Method name values
        /// </summary>
        private Dictionary<string, int> localizedMethods;

        /// <summary>
        /// enum type values of the method.
        /// </summary>
        [DataMember]
        private Enum methodEnum;
        #endregion
        #region Constructors         
        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeCategoryStandardModel"/> class.
        /// </summary>
        /// <param name="fluidType">fluid type</param>
        /// <param name="category">category type</param>
        /// <param name="methods">method enum types</param>
        /// <exception cref="System.ArgumentNullException">methods is null</exception>
        public FluidTypeCategoryStandardModel(FluidType fluidType, CategoryType category, Enum methods)
            : base(fluidType, category)
        {
            if (methods == null)
            {
                throw new ArgumentNullException("methods");
            }

           this.methodEnum = methods;
            
            // Must run in the constructor so that MethodNames is already set when the override
            // reads it.
            this.Initialize();
        }
        #endregion        

        /// <summary>
        /// Gets the methods.
        /// </summary>
        /// <param name="isLocalized">if set to <c>true</c> [is localized].</param>
        /// <returns>
        /// Method names.
        /// </returns>
        protected override Dictionary<string, int> GetCategoryMethodsExt(bool isLocalized = false)
        {
            if (isLocalized)
            {
                // Localized names are built on first request and then reused.
                return this.GetLocalizedMethods();
            }
            else
            {
                return this.MethodNames;
            }            
        }

        /// <summary>
        /// Gets the localized methods.
        /// </summary>
        /// <returns>
        /// the localized methods.
        /// </returns>
        private Dictionary<string, int> GetLocalizedMethods()
        {
            if (this.localizedMethods == null)
            {
                this.localizedMethods = this.GetMethodKeyValue(true);
            }

            return this.localizedMethods;
        }

        /// <summary>
        /// Initializes fluids contents.
        /// </summary>
        private void Initialize()
        {
                this.SetCategoryMethods(this.GetMethodKeyValue());           
        }

        /// <summary>
        /// Gets the method key value.
        /// </summary>
        /// <param name="isLocalized">if set to <c>true</c> [is localized].</param>
        /// <returns>
        /// method key values
        /// </returns>
        private Dictionary<string, int> GetMethodKeyValue(bool isLocalized = false)
        {
            Type enumType = this.methodEnum.GetType();

            // Each enum string is turned back into its member, and the member's integer value is
            // stored. Two members with the same string make Dictionary.Add throw.
            var keys = EnumUtil.ToEnumStrings(enumType, isLocalized);
            var methodKeyValue = new Dictionary<string, int>();
            if (keys != null)
            {
                foreach (string eachKey in keys)
                {
                    var enumValue = EnumUtil.GetValueFromDescription(eachKey, enumType);
                    methodKeyValue.Add(eachKey, Convert.ToInt32(enumValue, CultureInfo.CurrentCulture));
                }
            }

            return methodKeyValue;
        }
    }
}
