namespace Welbetor.IA.ExpandFcw.UI.FluidTypeSetup
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Fcw.UI.Common.Utility;

    /// <summary>
    /// Contains information about the category for the fluid.
    /// </summary>    
    [KnownType(typeof (FluidTypeCategoryStandardModel))]
    [KnownType(typeof (FluidTypeCategoryCustomModel))]
    [DataContract]
    public abstract class FluidTypeCategoryModel : ViewModelBase
    {
        [DataMember]
        private FluidType fluidType;

        [DataMember]
        private CategoryType category;

        /// <summary>
        /// Name-to-enum-value map; left null until it is set or first read.
        /// </summary>
        [DataMember]
        private Dictionary<string, int> methodNames;

        /// <summary>
        /// Initializes a new instance of the FluidTypeCategoryModel class.
        /// </summary>
        /// <param name="fluidType">Fluid type</param>
        /// <param name="category">Specifies category</param>
        protected FluidTypeCategoryModel(FluidType fluidType, CategoryType category)
        {
            this.fluidType = fluidType;
            this.category = category;
        }

        /// <summary>
        /// Gets the category methods collection.
        /// </summary>
        /// <param name="isLocalized">True if culture specific method names are retrieved.</param>
        /// <returns>Collection of methods for a category.</returns>
        public Dictionary<string, int> GetMethods(bool isLocalized = false)
        {
            return this.GetCategoryMethodsExt(isLocalized);
        }

        /// <summary>
        /// Sets the category methods collection.
        /// </summary>
        /// <param name="methodNameValues">Specifies category methods</param>
        public void SetCategoryMethods(Dictionary<string, int> methodNameValues)
        {
            this.methodNames = methodNameValues;
        }

        /// <summary>
        /// Shows the category's display string, falling back to the default type name when that
        /// conversion throws InvalidOperationException.
        /// </summary>
        public override string ToString()
        {
            string stringValue = base.ToString();            

            try
            {
                stringValue = this.category.ToEnumString();
            }
            catch (InvalidOperationException)
            {
            }

            return stringValue;
        }

        /// <summary>
        /// When overloaded in a derived class, gets the methods for the category.
        /// </summary>
        /// <returns>
        /// <para>
        /// Di    ctionary(key=method name localized for display, value= method enum value.     
        /// </para>
        /// <para>
        /// for category <see cref="CategoryType.Custom"/>
        /// dictionary is empty.
        /// </para>
        /// <para>
        /// for all other categories dictionary value between 0 to number of methods.
        /// </para>
        /// </returns>        
        /// <param name="isLocalized">Specifies whether returned methodname should be localized or not.</param>
        protected virtual Dictionary<string, int> GetCategoryMethodsExt(bool isLocalized = false)
        {
            // The base version returns the stored names, creating an empty dictionary when none
            // were set, so a custom category reports no methods.
            return this.methodNames ?? (this.methodNames = new Dictionary<string, int>());
        }

        /// <summary>
        /// Gets the fluid type.
        /// </summary>
        public FluidType FluidType
        {
            get { return this.fluidType; }
        }

        /// <summary>
        /// Gets the ethod names.
        /// </summary>
        public Dictionary<string, int> MethodNames
        {
            get
            {
                // Lazily filled through GetMethods, which may be overridden; a derived override
                // that reads MethodNames must make sure methodNames is set beforehand, or the two
                // calls recurse.
                return this.methodNames ?? (this.methodNames = this.GetMethods());
            }
        }

        /// <summary>
        /// Gets the Category.
        /// </summary>
        public CategoryType Category
        {
            get { return this.category; }
        }
    }
}
