using Welbetor.IA.ExpandFcw.UI.Models.Units;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.UI.Common.Utility;
using System.Linq;

namespace Welbetor.IA.ExpandFcw.UI.Data
{
    /// <summary>
    /// View Model for the Static Pressure screen values
    /// </summary>
    public class StaticPressureDataViewModel
    {
        #region Properties

        /// <summary>
        /// Unit Model for Static pressure
        /// </summary>
        public StaticPressureUnitModel UnitModel { get; }

        /// <summary>
        /// Data Value for Static pressure
        /// </summary>
        public StaticPressureDataValue DataValue { get; }
        #endregion Properties

        public StaticPressureDataViewModel()
        {
            // The unit model is built first because the default unit is read from its Units list.
            this.UnitModel = new StaticPressureUnitModel();
            this.DataValue = new StaticPressureDataValue
            {
                Unit = (StaticPressureUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type)
            };
        }
    }
}
