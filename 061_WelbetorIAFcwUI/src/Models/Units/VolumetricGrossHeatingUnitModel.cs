/*
 * Binds six quantities to their unit enums. Each class pairs a default enum with the same-named
 * enum in the SI namespace for UnitModel to choose between. The volumetric gross heating model
 * builds both EnumValue objects in its constructor. The other five build each one on its first
 * request and return that same object afterwards, so UnitModel's lists and Type property read from
 * one instance per set.
 */
namespace Welbetor.IA.Fcw.UI.Models.Units
{
    using Welbetor.IA.Fcw.UI.Model;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using SI = Welbetor.IA.Fcw.Datatypes.Units.SI;

    public class VolumetricGrossHeatingUnitModel : UnitModel
    {
        /// <summary>
        /// Readonly, so the pair is fixed for the object's lifetime. Both are built even if only
        /// one set is ever shown.
        /// </summary>
        private readonly EnumValue defaultUnit;

        private readonly EnumValue siUnit;

        public VolumetricGrossHeatingUnitModel()
        {
            this.defaultUnit = new EnumValue(typeof(VolumetricGrossHeatingValueUnits));
            this.siUnit = new EnumValue(typeof(SI.VolumetricGrossHeatingValueUnits));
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

    /// <summary>
    /// Despite their names, these fields hold EnumValue objects, not the string lists that
    /// UnitModel caches under the same names.
    /// </summary>
    public class AtmosphericPressureUnitModel : UnitModel
    {
        private EnumValue siUnitSet;

        private EnumValue defaultUnitSet;

        protected override EnumValue GetDefaultUnits()
        {
            // The first call creates the EnumValue, and every later call returns that one.
            // DefaultUnitSet and Type therefore see the same object.
            if (this.defaultUnitSet == null)
            {
                this.defaultUnitSet = new EnumValue(typeof(AtmosphericPressureUnits));
            }

            return this.defaultUnitSet;
        }

        protected override EnumValue GetSIUnits()
        {
            // The SI enum comes from the aliased SI namespace and shares its name with the default
            // enum. Dropping the prefix would resolve to the default enum without any compile
            // error.
            if (this.siUnitSet == null)
            {
                this.siUnitSet = new EnumValue(typeof(SI.AtmosphericPressureUnits));
            }

            return this.siUnitSet;
        }
    }

    /// <summary>
    /// Same lazy pattern as AtmosphericPressureUnitModel, over the density enums.
    /// </summary>
    public class DensityUnitModel : UnitModel
    {
        private EnumValue siUnitSet;

        private EnumValue defaultUnitSet;

        protected override EnumValue GetDefaultUnits()
        {
            if (this.defaultUnitSet == null)
            {
                this.defaultUnitSet = new EnumValue(typeof(DensityUnits));
            }

            return this.defaultUnitSet;
        }

        protected override EnumValue GetSIUnits()
        {
            if (this.siUnitSet == null)
            {
                this.siUnitSet = new EnumValue(typeof(SI.DensityUnits));
            }

            return this.siUnitSet;
        }
    }

    /// <summary>
    /// Same pattern, over the fluid static pressure enums.
    /// </summary>
    public class FluidStaticPressureUnitModel : UnitModel
    {
        private EnumValue siUnitSet;

        private EnumValue defaultUnitSet;

        protected override EnumValue GetDefaultUnits()
        {
            if (this.defaultUnitSet == null)
            {
                this.defaultUnitSet = new EnumValue(typeof(FluidStaticPressureUnits));
            }

            return this.defaultUnitSet;
        }

        protected override EnumValue GetSIUnits()
        {
            if (this.siUnitSet == null)
            {
                this.siUnitSet = new EnumValue(typeof(SI.FluidStaticPressureUnits));
            }

            return this.siUnitSet;
        }
    }

    /// <summary>
    /// Same pattern, over the static pressure enums. It is kept apart from
    /// FluidStaticPressureUnitModel because the two use different enum types.
    /// </summary>
    public class StaticPressureUnitModel : UnitModel
    {
        private EnumValue siUnitSet;

        private EnumValue defaultUnitSet;

        protected override EnumValue GetDefaultUnits()
        {
            if (this.defaultUnitSet == null)
            {
                this.defaultUnitSet = new EnumValue(typeof(StaticPressureUnits));
            }

            return this.defaultUnitSet;
        }

        protected override EnumValue GetSIUnits()
        {
            if (this.siUnitSet == null)
            {
                this.siUnitSet = new EnumValue(typeof(SI.StaticPressureUnits));
            }

            return this.siUnitSet;
        }
    }

    /// <summary>
    /// Same pattern, over the viscosity enums.
    /// </summary>
    public class ViscosityUnitModel : UnitModel
    {
        private EnumValue siUnitSet;

        private EnumValue defaultUnitSet;

        protected override EnumValue GetDefaultUnits()
        {
            if (this.defaultUnitSet == null)
            {
                this.defaultUnitSet = new EnumValue(typeof(ViscosityUnits));
            }

            return this.defaultUnitSet;
        }

        protected override EnumValue GetSIUnits()
        {
            if (this.siUnitSet == null)
            {
                this.siUnitSet = new EnumValue(typeof(SI.ViscosityUnits));
            }

            return this.siUnitSet;
        }
    }
}
