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
    ///     View model for fluid static pressure data.
    /// </summary>
    public class FluidStaticPressureDataViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="FluidStaticPressureDataViewModel" /> class.
        /// </summary>
        public FluidStaticPressureDataViewModel()
        {
            this.unitModel = new FluidStaticPressureUnitModel();
            // The default unit is the first one the unit model lists.
            this.dataValue = new FluidStaticPressureDataValue { Unit = (FluidStaticPressureUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type) };
        }

        #endregion

        #region Fields

        /// <summary>
        ///     The data value.
        /// </summary>
        private FluidStaticPressureDataValue dataValue;

        /// <summary>
        ///     The unit model.
        /// </summary>
        private readonly FluidStaticPressureUnitModel unitModel;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the DataValue.
        /// </summary>
        /// <value>
        ///     The DataValue.
        /// </value>
        public FluidStaticPressureDataValue DataValue
        {
            get { return this.dataValue; }
            // Assigning a new value raises no change notification.
            set { this.dataValue = value; }
        }

        /// <summary>
        ///     Gets the UnitModel.
        /// </summary>
        /// <value>
        ///     The UnitModel.
        /// </value>
        public UnitModel UnitModel
        {
            get { return this.unitModel; }
        }

        #endregion
    }
}
