/*
 * Pairs a fluid static pressure value with the unit model that lists its units, and gives the
 * value the model's first unit as its starting unit.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
    public class FluidStaticPressureDataViewModel : Datatypes.ViewModelBase
    {
        private FluidStaticPressureDataValue dataValue;

        /// <summary>
        /// Fixed for the object's lifetime. DataValue can be swapped through its setter, and a
        /// swapped-in value keeps its own unit rather than being reset here.
        /// </summary>
        private readonly FluidStaticPressureUnitModel unitModel;

        /// Properties
        public FluidStaticPressureDataValue DataValue
        {
            get
            {
                return this.dataValue;
            }

            set
            {
                this.dataValue = value;
            }
        }

        public UnitModel UnitModel
        {
            get
            {
                return this.unitModel;
            }
        }

        public FluidStaticPressureDataViewModel()
        {
            this.unitModel = new FluidStaticPressureUnitModel();
            this.dataValue = new FluidStaticPressureDataValue();
            // Runs after the unit model is created because UnitModel reads that field. The first
            // listed unit is converted to FluidStaticPressureUnits by the model's Type.
            this.dataValue.Unit = (FluidStaticPressureUnits)Common.Utility.EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
        }
    }
}
