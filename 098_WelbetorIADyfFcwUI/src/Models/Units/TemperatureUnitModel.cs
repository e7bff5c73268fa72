/*
 * Supplies the temperature unit choices to the UnitModel base. It wraps the general and SI
 * TemperatureUnits enums once in the constructor, and each override returns its stored instance on
 * every call.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Model;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    public class TemperatureUnitModel : UnitModel
    {
        private readonly EnumValue defaultUnit;

        private readonly EnumValue siUnit;

        public TemperatureUnitModel()
            : base()
        {
            this.defaultUnit = new EnumValue(typeof(TemperatureUnits));
            this.siUnit = new EnumValue(typeof(Datatypes.Units.SI.TemperatureUnits));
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
