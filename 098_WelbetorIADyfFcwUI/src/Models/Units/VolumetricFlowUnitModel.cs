using Welbetor.IA.Dyf.Fcw.UI.Model;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// Volumetric Flow Unit Model
    /// </summary>
    public class VolumetricFlowUnitModel : UnitModel
    {
        #region EnumValue
        private EnumValue siUnitSet;
        private EnumValue defaultUnitSet;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor for VolumetricFlowUnitModel class
        /// </summary>        
        public VolumetricFlowUnitModel()
        {
        }

        #endregion

        #region Protected

        /// <summary>
        ///  Get the units associated with the default unit set
        /// </summary>
        /// <returns></returns>
        protected override EnumValue GetDefaultUnits()
        {
            // The unit set is created on first request and the same instance is returned
            // afterwards.
            if (defaultUnitSet == null)
            {
                defaultUnitSet = new EnumValue(typeof(Datatypes.Units.VolumetricFlowUnits));
            }
            return defaultUnitSet;
        }

        /// <summary>
        /// Get the units associated with the International System SI
        /// </summary>
        /// <returns></returns>
        protected override EnumValue GetSIUnits()
        {
            // The SI set is also created lazily and reused. It is built from the same enum type as
            // the default set.
            if (siUnitSet == null)
            {
                siUnitSet = new EnumValue(typeof(Datatypes.Units.VolumetricFlowUnits));
            }
            return siUnitSet;
        }
        #endregion
    }
} 
