/*
 * Pairs an atmospheric pressure value with the unit model that lists its allowed units. The value
 * starts in the first unit the model lists.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
    public class AtmosphericPressureDataViewModel : Datatypes.ViewModelBase
    {
        //---------------Variables------------------------//

        private AtmosphericPressureDataValue dataValue;

        private readonly AtmosphericPressureUnitModel unitModel;

        public AtmosphericPressureDataValue DataValue
        {
            get { return this.dataValue; }
            set { this.dataValue = value; }
        }

        public UnitModel UnitModel
        {
            get { return this.unitModel; }
        }

        public AtmosphericPressureDataViewModel()
        {
            this.unitModel = new AtmosphericPressureUnitModel();
            this.dataValue = new AtmosphericPressureDataValue();
            // Must run after the unit model is created, since UnitModel reads that field. The
            // model's Type is used to convert the first listed unit into an
            // AtmosphericPressureUnits value.
            this.dataValue.Unit = (AtmosphericPressureUnits)Common.Utility.EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
        }
    }
}
