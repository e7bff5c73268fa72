using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    /// <summary>
    /// Model for fluid type setup
    /// </summary>
    /// ID_ARCH_CP_FCW_UI_FLUID_TYPE_SETUP_FLUIDTYPESETUPMODEL
    [DataContract]
    [KnownType(typeof(Collection<FluidTypeModel>))]
    public class FluidTypeSetupModel
    {
        #region Fields
        [DataMember]
        /// <summary>
        /// Fluid type setup.
        /// </summary>
        private Collection<FluidTypeModel> fluidTypeSetup;        
        #endregion

        #region Property        
        /// <summary>
        /// Gets the FluidTypeSetup.
        /// </summary>
        public Collection<FluidTypeModel> FluidTypeSetup 
        {
            get
            {
                return this.fluidTypeSetup;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeSetupModel"/> class.
        /// </summary>
        public FluidTypeSetupModel() { }        
        #endregion

        #region Method
        /// <summary>
        /// Sets the fluid type setup.
        /// </summary>
        /// <param name="fluidTypeSetupInfo">The fluid type setup
        /// information.</param>
        public void SetFluidTypeSetup(IEnumerable<FluidTypeModel> fluidTypeSetupInfo)
        {
            if (fluidTypeSetupInfo == null)
            {
                throw new System.ArgumentNullException("fluidTypeSetup");
            }

            // Replaces any earlier list and skips null entries, so the saved setup never holds a
            // null fluid type.
            this.fluidTypeSetup = new Collection<FluidTypeModel>();
            foreach (FluidTypeModel fluidType in fluidTypeSetupInfo)
            {
                if (fluidType != null)
                {
                    this.fluidTypeSetup.Add(fluidType);
                }
            }
        }
    #endregion
    }
}
