using System;
using System.Linq;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.ExpandFcw.UI.Models.Units;

namespace Welbetor.IA.ExpandFcw.UI.Data
{
    /// <summary>
    /// View Model for the Fluid Static Pressure screen values
    /// </summary>
    public class FluidStaticPressureDataViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Unit Model for Fluid Static Pressure
        /// </summary>
        private readonly FluidStaticPressureUnitModel unitModel;

        /// <summary>
        /// Data Value for Fluid Static Pressure
        /// </summary>
        public FluidStaticPressureDataValue DataValue { get; set; }

        public UnitModel UnitModel
        {
            get
            {
                return this.unitModel;
            }
        }
        #endregion Properties

        public FluidStaticPressureDataViewModel()
        {
            unitModel = new FluidStaticPressureUnitModel();
            this.DataValue = new FluidStaticPressureDataValue
            {
                Unit = (FluidStaticPressureUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type)
            };
        }
    }
}
