namespace Welbetor.IA.ExpandFcw.UI.FluidTypeSetup
{
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Provides collection of <see cref="FluidTypeModel"/>
    /// </summary>
    [KnownType(typeof(Collection<FluidTypeModel>))]
    [DataContract]
    public class FluidTypeSetupModel
    {
        [DataMember]
        private Collection<FluidTypeModel> fluidTypeSetup;

        /// <summary>
        /// Gets the fluid type setup.
        /// </summary>
        public Collection<FluidTypeModel> FluidTypeSetup
        {
            get { return this.fluidTypeSetup; }
        }

        /// <summary>
        /// Sets the fluid type setup.
        /// </summary>
        /// <param name="fluidTypeSetupInfo">Fluid type setup info list.</param>
        public void SetFluidTypeSetup(IEnumerable<FluidTypeModel> fluidTypeSetupInfo)
        {
            if (fluidTypeSetupInfo == null)
            {
                // A null argument throws here; this differs from FluidTypeModel, which treats null
                // categories as an empty list.
                throw new System.ArgumentNullException("fluidTypeSetupInfo");
            }

            this.fluidTypeSetup = new Collection<FluidTypeModel>();
            foreach (var vm in fluidTypeSetupInfo)
            {
                // Null entries are skipped; the previous collection is replaced, not added to.
                if (vm != null)
                {
                    this.fluidTypeSetup.Add(vm);
                }
            }
        }
    }
}
