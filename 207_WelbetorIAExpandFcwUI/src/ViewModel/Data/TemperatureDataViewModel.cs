/*
 * Holds a temperature value together with its unit model, which callers see only as the base
 * UnitModel type. The constructor sets the value's default unit from the first of the model's unit
 * strings, converted with the model's Type and cast to TemperatureUnits.
 */
using System.Linq;
using Welbetor.IA.ExpandFcw.UI.Models.Units;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.ViewModel.Data
{
    /// <summary>
    /// DataValue Display ViewModel for Temperature
    /// </summary>
    public class TemperatureDataViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned once in the constructor; the public UnitModel property returns it.
        /// </summary>
        private readonly TemperatureUnitModel unitModel;

        /// <summary>
        /// Value
        /// </summary>
        public TemperatureDataValue DataValue { get; set; }

        /// <summary>
        /// Unit
        /// </summary>
        public UnitModel UnitModel
        {
            get { return this.unitModel; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TemperatureDataViewModel()
        {
            this.unitModel = new TemperatureUnitModel();
            // This must follow the unitModel assignment above, because the initializer reads
            // UnitModel.
            this.DataValue = new TemperatureDataValue
            {
                Unit =
                    (TemperatureUnits) this.UnitModel.Units.FirstOrDefault().ToEnumValue(this.UnitModel.Type)
            };
        }
    }
}
