namespace Welbetor.IA.Fcw.UI.Models.Units
{
    using Welbetor.IA.Fcw.UI.Model;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using SI = Welbetor.IA.Fcw.Datatypes.Units.SI;

    /// <summary>
    /// Temperature unit lists. Both enum wrappers are created up front, and the base class chooses
    /// one of them through SIUnit.
    /// </summary>
    public class TemperatureUnitModel : UnitModel
    {
        private readonly EnumValue defaultUnit;

        private readonly EnumValue siUnit;

        public TemperatureUnitModel()
        {
            this.defaultUnit = new EnumValue(typeof(TemperatureUnits));
            this.siUnit = new EnumValue(typeof(SI.TemperatureUnits));
        }

        protected override EnumValue GetDefaultUnits()
        {
            return this.defaultUnit;
        }

        protected override EnumValue GetSIUnits()
        {
            return this.siUnit;
        }
    }
}
