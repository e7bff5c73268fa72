using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    /// <summary>
    /// Model for category
    /// </summary>
    /// ID_ARCH_CP_FCW_UI_FLUID_TYPE_SETUP_FLUIDTYPEMODEL
    /// ID_ARCH_CP_FCW_UI_FLUID_TYPE_SETUP_FLUIDTYPECATEGORYMODEL
    [DataContract]
    [KnownType(typeof(FluidTypeCategoryStandardModel))]
    [KnownType(typeof(FluidTypeCategoryCustomModel))]
    public abstract class FluidTypeCategoryModel : ViewModelBase
    {
        #region Fields
        [DataMember]
        /// <summary>
        /// Fluid type of model.
        /// </summary>
        private FluidType fluidType;

         [DataMember]
        /// <summary>
        /// Category type of model.
        /// </summary>
        private CategoryType category;

        /// <summary>
        /// Method display names mapped to their integer method values. Filled lazily or by the
        /// subclass constructor.
        /// </summary>
        [DataMember]
        private Dictionary<string, int> methodNames;
        #endregion

        #region Properties        
        /// <summary>
        /// Gets Fluidtype
        /// </summary>
        public FluidType FluidType
        {
            get
            {
                return this.fluidType;
            }
        }

        /// <summary>
        /// Gets methods.
        /// </summary>
        public Dictionary<string, int> MethodNames
        {
            get
            {
                // Lazy fill through the virtual GetMethods. The standard subclass sets this field
                // in its constructor, because its override reads this property.
                if (this.methodNames == null)
                {
                    this.methodNames = GetMethods();
                }

                return this.methodNames;
            }
        }

        /// <summary>
        /// Gets Category
        /// </summary>
        public CategoryType Category
        {
            get
            {
                return this.category;
            }
        }
        #endregion

        #region Constructor         
        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeCategoryModel"/> class.
        /// </summary>
        /// <param name="fluidType">fluid type</param>
        /// <param name="category">category type</param>
        protected FluidTypeCategoryModel(FluidType fluidType, CategoryType category)
        {
            this.fluidType = fluidType;
            this.category = category;
        }
        #endregion                

        /// <summary>
        /// Gets the methods.
        /// </summary>
        /// <param name="isLocalized">if set to <c>true</c> [is localized].</param> 
        /// <returns>
        /// Method values.
        /// </returns>
        public Dictionary<string, int> GetMethods(bool isLocalized = false)
        {
             return this.GetCategoryMethodsExt(isLocalized);           
        }

        /// <summary>
        /// Sets the category methods.
        /// </summary>
        /// <param name="methodNameValues">The method name values.</param>
        public void SetCategoryMethods(Dictionary<string, int> methodNameValues)
        {
            // Stores the given dictionary without copying it. Passing null makes the next
            // MethodNames read rebuild the dictionary.
            this.methodNames = methodNameValues;
        }           
    
        /// <summary>
        /// Gets a System.String that represents this instance.
        /// </summary>
        /// <returns>
        /// A System.String that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Falls back to the default object text when the category has no enum string.
            var result = base.ToString();
            try
            {
                result = EnumUtil.ToEnumString(category, false);
            }
            catch (InvalidOperationException)
            {
                /* if the value is not in the enum, the default text is returned */
            }

            return result;
        }       
        
        /// <summary>
         /// Gets the methods.
         /// </summary>
        /// <param name="isLocalized">if set to <c>true</c> [is localized].</param>
         /// <returns> Method names.</returns> 
        protected virtual Dictionary<string, int> GetCategoryMethodsExt(bool isLocalized = false)
        {
            // The base class offers no methods, so an empty dictionary is returned and cached.
            if (this.methodNames == null)
            {
                this.methodNames = new Dictionary<string, int>();
            }

            return this.methodNames;
        }
    }
}
