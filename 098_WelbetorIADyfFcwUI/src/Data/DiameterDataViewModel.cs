/*
 * Holds a diameter value for binding together with the diameter unit choices. On creation, the
 * value's unit is set to the first unit that the unit model lists.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
    public class DiameterDataViewModel : ViewModelBase
    {
        private DiameterDataValue value;
        private readonly DiameterUnitModel units;


        public DiameterUnitModel UnitModel { get { return units; } }
        public DiameterDataValue DataValue { get { return value; } }

        public DiameterDataViewModel()
        {
            this.units = new DiameterUnitModel();
            this.value = new DiameterDataValue();
            // Takes the first unit name from the model (null if it lists none), turns it into an
            // enum of the model's Type and casts that to DiameterUnits.
            this.value.Unit = (DiameterUnits)EnumUtil.ToEnumValue(UnitModel.Units.FirstOrDefault(), UnitModel.Type);
        }
    }
}
