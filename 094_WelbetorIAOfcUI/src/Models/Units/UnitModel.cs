/*
 * Offers one of two sets of unit names, SI or default, chosen at construction from
 * SystemUtil.IsJapanCurrentRegion and switchable afterwards through SIUnit. Subclasses return each
 * set as an EnumValue. The base copies each set into a cached read-only list on first read. Both
 * Units and Type follow the flag at the moment they are read. ViscosityUnitModel supplies the two
 * viscosity unit enums.
 */
using System.Linq;
using System.Collections.ObjectModel;
using Welbetor.IA.Ofc.Common.Utility;
using Welbetor.IA.Ofc.Datatypes.Units;


namespace Welbetor.IA.Ofc.UI.Models.Units
{
    public abstract class UnitModel
    {
        private bool siUnit;

        private ReadOnlyCollection<string> siUnitSet;
        private ReadOnlyCollection<string> defaultUnitSet;

        protected abstract EnumValue LoadDefaultUnits();
        protected abstract EnumValue LoadSIUnits();

        protected ReadOnlyCollection<string> DefaultUnitSet
        {
            get
            {
                if (this.defaultUnitSet == null)
                {
                    // Each set is cached separately, so flipping SIUnit later just selects the
                    // other cached list and never rebuilds one.
                    this.defaultUnitSet = new ReadOnlyCollection<string>(this.LoadDefaultUnits().ToList());
                }

                return this.defaultUnitSet;
            }
        }

        protected ReadOnlyCollection<string> SIUnitSet
        {
            get
            {
                if (this.siUnitSet == null)
                {
                    this.siUnitSet = new ReadOnlyCollection<string>(this.LoadSIUnits().ToList());
                }

                return this.siUnitSet;
            }
        }

        public System.Type Type
        {
            get
            {
                // Calls the loaders on every read, which relies on the subclass caching its
                // EnumValue as ViscosityUnitModel does.
                return this.siUnit ? this.LoadSIUnits().Type : this.LoadDefaultUnits().Type;
            }
        }


        public ReadOnlyCollection<string> Units
        {
            get
            {
                return this.siUnit ? this.SIUnitSet : this.DefaultUnitSet;
            }
        }

        public bool SIUnit { get => this.siUnit; set => this.siUnit = value; }

        protected UnitModel()
        {
            this.siUnit = SystemUtil.IsJapanCurrentRegion();
        }
    }

    public class ViscosityUnitModel : UnitModel
    {
        private EnumValue siUnitSet;
        private EnumValue defaultUnitSet;

        public ViscosityUnitModel()
        {
        }

        /// <summary>
        /// Built once per instance and reused by both DefaultUnitSet and Type.
        /// </summary>
        protected override EnumValue LoadDefaultUnits()
        {
            if (this.defaultUnitSet == null)
            {
                this.defaultUnitSet = new EnumValue(typeof(ViscosityUnits));
            }

            return this.defaultUnitSet;
        }

        protected override EnumValue LoadSIUnits()
        {
            if (this.siUnitSet == null)
            {
                this.siUnitSet = new EnumValue(typeof(Welbetor.IA.Ofc.Datatypes.Units.SI.ViscosityUnits));
            }

            return this.siUnitSet;
        }
    }
}
