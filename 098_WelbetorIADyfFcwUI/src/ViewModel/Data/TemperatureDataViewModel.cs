/*
 * Pairs a temperature value with the temperature unit choices for binding. The unit model is fixed
 * at construction, while the data value can be replaced through its setter. The initial value's
 * unit is the first unit the model lists.
 */
using System;
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.ViewModel.Data
{
    public class TemperatureDataViewModel : ViewModelBase
    {
        private readonly TemperatureUnitModel unitModel;
        private TemperatureDataValue dataValue;

        public TemperatureDataValue DataValue
        {
            get { return dataValue; }
            set { dataValue = value; }
        }

        /// <summary>
        /// Exposed as the base UnitModel type, so callers see only the base members.
        /// </summary>
        public UnitModel UnitModel
        {
            get { return unitModel; }
        }

        public TemperatureDataViewModel()
        {
            this.unitModel = new TemperatureUnitModel();
            this.dataValue = new TemperatureDataValue();
            // Converts the model's first listed unit string (null if the list is empty) into an
            // enum of the model's Type, then casts it to TemperatureUnits.
            this.dataValue.Unit = (TemperatureUnits)EnumUtil.ToEnumValue(UnitModel.Units.FirstOrDefault(), UnitModel.Type);
        }
    }
}
