#region

using System.Linq;

using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw.UI.Models.Units;

#endregion

namespace Welbetor.IA.Fcw.UI.Data
{
    /// <summary>
    ///     View model for static pressure data.
    /// </summary>
    public class StaticPressureDataViewModel
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="StaticPressureDataViewModel" /> class.
        /// </summary>
        public StaticPressureDataViewModel()
        {
            this.units = new StaticPressureUnitModel();
            // The default unit is the first one the model lists. This class has no change
            // notification and no setter, so the value object itself is changed in place.
            this.value = new StaticPressureDataValue { Unit = (StaticPressureUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type) };
        }

        #endregion

        #region Fields

        /// <summary>
        ///     The value.
        /// </summary>
        private StaticPressureDataValue value;

        /// <summary>
        ///     The units.
        /// </summary>
        private readonly StaticPressureUnitModel units;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the units.
        /// </summary>
        /// <value> The units. </value>
        public StaticPressureUnitModel UnitModel
        {
            get { return this.units; }
        }

        /// <summary>
        ///     Gets the value.
        /// </summary>
        /// <value> The value. </value>
        public StaticPressureDataValue DataValue
        {
            get { return this.value; }
        }

        #endregion
    }
}
