using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    /// <summary>
    /// Data holder for saving drop down category and fluid types.
    /// </summary>
    /// ID_ARCH_CP_FCW_UI_FLUID_TYPE_SETUP_FLUIDTYPESETUPINFO
    [DataContract]
    public class FluidTypeSetupInfo
    {
        #region Fields
        [DataMember]
        private FluidType fluidType;
        [DataMember]
        private CategoryType fluidTypeCategory;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the type of the fluid category.
        /// </summary>
        /// <value>
        /// The type of the fluid category.
        /// </value>
        public CategoryType FluidTypeCategory
        {
            get
            {
                return this.fluidTypeCategory;
            }

            set
            {
                this.fluidTypeCategory = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the fluid.
        /// </summary>
        /// <value>
        /// The type of the fluid.
        /// </value>
        public FluidType FluidType
        {
            get
            {
                return this.fluidType;
            }

            set
            {
                this.fluidType = value;
            }
        }
        #endregion
    }
}
