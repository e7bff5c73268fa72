/*
 * Pairs an output range value with the unit model that lists its units, and gives the value the
 * model's first unit as its starting unit.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
    public class OutputRangeDataViewModel : Datatypes.ViewModelBase
    {
        /// Variables
        private OutputRangeDataValue dataValue;

        /// <summary>
        /// Fixed for the object's lifetime. DataValue can be swapped through its setter, and the
        /// new value keeps its own unit.
        /// </summary>
        private readonly OutputRangeUnitModel unitModel;

        /// Properties
        public OutputRangeDataValue DataValue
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

        public OutputRangeDataViewModel()
        {
            this.unitModel = new OutputRangeUnitModel();
            this.dataValue = new OutputRangeDataValue();
            // Runs after the unit model is created because UnitModel reads that field. The first
            // listed unit is converted to OutputRangeUnits by the model's Type.
            this.dataValue.Unit = (OutputRangeUnits)Common.Utility.EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
        }
    }
}
