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
    ///     View model for atmospheric pressure data.
    /// </summary>
    public class AtmosphericPressureDataViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="AtmosphericPressureDataViewModel" /> class.
        /// </summary>
        public AtmosphericPressureDataViewModel()
        {
            this.unitModel = new AtmosphericPressureUnitModel();
            // The default unit is the first one in the unit model. If the model has no units, what
            // happens depends on EnumUtil.ToEnumValue receiving null.
            this.dataValue = new AtmosphericPressureDataValue { Unit = (AtmosphericPressureUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type) };
        }

        #endregion

        #region Fields

        /// <summary>
        ///     The data value.
        /// </summary>
        private AtmosphericPressureDataValue dataValue;

        /// <summary>
        ///     The unit model.
        /// </summary>
        private readonly AtmosphericPressureUnitModel unitModel;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the DataValue.
        /// </summary>
        /// <value>
        ///     The DataValue.
        /// </value>
        public AtmosphericPressureDataValue DataValue
        {
            get { return this.dataValue; }
            // The setter replaces the value without raising a change notification, so bindings are
            // not told.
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
