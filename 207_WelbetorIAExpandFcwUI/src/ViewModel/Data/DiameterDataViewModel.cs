/*
 * Holds a diameter value together with its unit model. The constructor builds the unit model
 * first. It then sets the value's default unit from the first of the model's unit strings,
 * converted with the model's Type and cast to DiameterUnits.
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
    /// DataValue Display ViewModel for Diameter
    /// </summary>
    public class DiameterDataViewModel : ViewModelBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DiameterDataViewModel()
        {
            this.UnitModel = new DiameterUnitModel();
            // This must run after UnitModel is assigned, because the initializer reads both its
            // Units and its Type.
            this.DataValue = new DiameterDataValue
            {
                Unit =
                    (DiameterUnits) this.UnitModel.Units.FirstOrDefault().ToEnumValue(this.UnitModel.Type)
            };
        }

        /// <summary>
        /// Unit
        /// </summary>
        public DiameterUnitModel UnitModel { get; private set; }

        /// <summary>
        /// Value
        /// </summary>
        public DiameterDataValue DataValue { get; private set; }
    }
}
