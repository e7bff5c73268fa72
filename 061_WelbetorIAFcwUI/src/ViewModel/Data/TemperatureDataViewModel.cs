using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw.UI.Models.Units;
using System.Linq;

namespace Welbetor.IA.Fcw.UI.ViewModel.Data
{
    /// <summary>
    /// This class holds the temperature data
    /// </summary>
    public class TemperatureDataViewModel : ViewModelBase
    {
        #region Members

        /// <summary>
        /// This class holds the unit model
        /// </summary>
        private readonly TemperatureUnitModel unitModel;

        /// <summary>
        /// This class holds the data value
        /// </summary>
        private TemperatureDataValue dataValue;

        #endregion

        #region Properties

        /// <summary>
        /// This property represents the data value
        /// </summary>
        public TemperatureDataValue DataValue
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

        /// <summary>
        /// This property represents the unit model
        /// </summary>
        public UnitModel UnitModel
        {
            get
            {
                return this.unitModel;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// This methods initializes a new instance of the TemperatureDataViewModel class.
        /// </summary>
        public TemperatureDataViewModel()
        {
            // The unit model is created first because the unit default on the next lines reads
            // from it.
            this.unitModel = new TemperatureUnitModel();
            this.dataValue = new TemperatureDataValue();
            // The starting unit is the first entry of the unit model's list, turned into the enum.
            // If the list is empty, FirstOrDefault passes null to ToEnumValue.
            this.dataValue.Unit = (Datatypes.Units.TemperatureUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
        }
        #endregion
    }
}
