/*
 * Pairs a density value with the unit model that lists the density units, and gives the value the
 * model's first unit as its starting unit.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
    public class DensityDataViewModel : Datatypes.ViewModelBase
    {
        /// Variables
        private DensityDataValue dataValue;

        /// <summary>
        /// Fixed for the object's lifetime. DataValue, by contrast, can be replaced through its
        /// setter, and a replacement keeps whatever unit it already carries.
        /// </summary>
        private readonly DensityUnitModel unitModel;

        /// Properties
        public DensityDataValue DataValue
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

        public DensityDataViewModel()
        {
            this.unitModel = new DensityUnitModel();
            this.dataValue = new DensityDataValue();
            // Runs after the unit model is created because UnitModel reads that field. The first
            // listed unit is converted to DensityUnits by the model's Type.
            this.dataValue.Unit = (DensityUnits)Common.Utility.EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
        }
    }
}
