/*
 * Supplies the diameter unit choices to the UnitModel base. It wraps the general DiameterUnits
 * enum as the default set and the SI DiameterUnits enum as the SI set. Both sets are built once,
 * and each override returns the same instance on every call.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Model;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    public class DiameterUnitModel : UnitModel
    {
        private readonly EnumValue defaultUnit;

        private readonly EnumValue siUnit;

        public DiameterUnitModel()
            : base()
        {
            this.defaultUnit = new EnumValue(typeof(DiameterUnits));
            this.siUnit = new EnumValue(typeof(Datatypes.Units.SI.DiameterUnits));
        }

        protected override EnumValue GetDefaultUnits()
        {
            return defaultUnit;
        }

        protected override EnumValue GetSIUnits()
        {
            return this.siUnit;
        }
    }
}
