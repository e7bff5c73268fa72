namespace Welbetor.IA.Fcw.UI.Models.Units
{
    using Welbetor.IA.Fcw.UI.Model;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using SI = Welbetor.IA.Fcw.Datatypes.Units.SI;

    /// <summary>
    /// Diameter unit lists. Both enum wrappers are created up front, and the base class chooses one
    /// of them through SIUnit.
    /// </summary>
    public class DiameterUnitModel : UnitModel
    {
        private readonly EnumValue defaultUnit;

        private readonly EnumValue siUnit;

        public DiameterUnitModel()
        {
            this.defaultUnit = new EnumValue(typeof(DiameterUnits));
            this.siUnit = new EnumValue(typeof(SI.DiameterUnits));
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
