/*
 * Supplies a unit selector with a list of unit names and their enum type, choosing the SI set or
 * the default set by SIUnit. Subclasses provide both EnumValue sources, and this class caches each
 * as a read-only string list.
 */
namespace Welbetor.IA.Fcw.UI.Models.Units
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Welbetor.IA.Fcw.UI.Model;
    using Welbetor.IA.Fcw.Common.Utility;

    public abstract class UnitModel
    {
        private ReadOnlyCollection<string> siUnitSet;

        private ReadOnlyCollection<string> defaultUnitSet;

        protected UnitModel()
        {
            // Only the flag is set here. Calling the abstract getters at this point would read a
            // subclass's fields before its own constructor has filled them.
            this.SIUnit = SystemUtil.IsJapanCurrentRegion();
        }

        protected abstract EnumValue GetDefaultUnits();

        protected abstract EnumValue GetSIUnits();

        protected ReadOnlyCollection<string> DefaultUnitSet
        {
            get
            {
                // The list is built once, on first read. Anything GetDefaultUnits returns later is
                // not reflected; the SI list below follows the same rule.
                return this.defaultUnitSet ??
                    (this.defaultUnitSet = new ReadOnlyCollection<string>(this.GetDefaultUnits().ToList()));
            }
        }

        protected ReadOnlyCollection<string> SIUnitSet
        {
            get
            {
                return this.siUnitSet ??
                    (this.siUnitSet = new ReadOnlyCollection<string>(this.GetSIUnits().ToList()));
            }
        }

        public Type Type
        {
            // Not cached: each read asks the subclass again, so it follows SIUnit at once.
            get { return this.SIUnit ? this.GetSIUnits().Type : this.GetDefaultUnits().Type; }
        }

        public ReadOnlyCollection<string> Units
        {
            get { return this.SIUnit ? this.SIUnitSet : this.DefaultUnitSet; }
        }

        public bool SIUnit { get; set; }
    }
}
