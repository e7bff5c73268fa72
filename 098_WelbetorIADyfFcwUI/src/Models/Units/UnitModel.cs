using System;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Model;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// Class for the usage of various units.
    /// </summary>
    public abstract class UnitModel
    {
        /// <summary>
        /// Boolean for sunit
        /// </summary>
        private bool siUnit;

        /// <summary>
        /// Readonly collection fot SiUnit type
        /// </summary>
        private ReadOnlyCollection<string> siUnitSet;

        /// <summary>
        /// Readonly Collection for default unit type
        /// </summary>
        private ReadOnlyCollection<string> defaultUnitSet;

        /// <summary>
        /// Gets the current default units.
        /// </summary>
        /// <returns>
        /// Current default unit enums.
        /// </returns>
        protected abstract EnumValue GetDefaultUnits();

        /// <summary>
        /// Gets the current SI units.
        /// </summary>
        /// <returns>
        /// Current SI unit enum.
        /// </returns>
        protected abstract EnumValue GetSIUnits();

        /// <summary>
        /// Gets the working set of Default Units.
        /// </summary>
        /// <returns>
        /// The ModelCore.Core.EnumValue.
        /// </returns>
        protected ReadOnlyCollection<string> DefaultUnitSet
        {
            get
            {
                if (defaultUnitSet == null)
                {
                    // The string list is cached on first use; later changes to what
                    // GetDefaultUnits returns are not picked up.
                    defaultUnitSet = new ReadOnlyCollection<string>(this.GetDefaultUnits().ToList());
                }

                return defaultUnitSet;
            }
        }

        /// <summary>
        /// Gets the working set of SI Units.
        /// </summary>
        /// <returns>
        /// The SI units.
        /// </returns>
        protected ReadOnlyCollection<string> SIUnitSet
        {
            get
            {
                if (siUnitSet == null)
                {
                    // Cached the same way as the default set, separately from any caching in the
                    // subclass.
                    siUnitSet = new ReadOnlyCollection<string>(this.GetSIUnits().ToList());
                }

                return siUnitSet;
            }
        }

        /// <summary>
        /// Gets the type of the unit.
        /// For offline, Inherited classes will now have to return a type, unless it is a system wide unit
        /// eg. Type for meters would return Length.Length. And  hours would return Time.BaseTime 
        /// </summary>
        public Type Type
        {
            get
            {
                // Follows the current SIUnit flag on every read, so Type and Units switch together
                // when the flag changes.
                if (this.siUnit)
                {
                    return this.GetSIUnits().Type;
                }
                else
                {
                    return this.GetDefaultUnits().Type;
                }
            }
        }

        /// <summary>
        /// Gets the units enums.
        /// </summary>
        /// <returns>
        /// The ModelCore.Core.EnumValue.
        /// </returns>
        public ReadOnlyCollection<string> Units
        {
            get
            {
                // The returned collection is read-only, but which list is returned depends on
                // SIUnit at the time of the call.
                if (this.siUnit)
                {
                    return this.SIUnitSet;
                }
                else
                {
                    return this.DefaultUnitSet;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is SI unit.
        /// </summary>
        /// <value>
        /// True if si
        /// else false.
        /// </value>
        public bool SIUnit
        {
            get
            {
                return this.siUnit;
            }

            set
            {
                // Changing this does not notify bindings; bound combo boxes must read Units again
                // themselves.
                this.siUnit = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitModel"/> class.
        /// </summary>
        protected UnitModel()
        {
            // The SI set is chosen by default only when the current region is Japan; callers can
            // override it through SIUnit.
            this.siUnit = SystemUtil.IsJapanCurrentRegion();
        }
    }
}
