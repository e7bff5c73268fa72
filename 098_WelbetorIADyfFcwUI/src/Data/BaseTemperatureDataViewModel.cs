/*
 * Holds a base temperature value together with the unit model listing its units, and starts the
 * value in the model's first listed unit.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
	public class BaseTemperatureDataViewModel
	{
		//---------------Variables------------------------//

		private BaseTemperatureDataValue dataValue;

		private readonly BaseTemperatureUnitModel unitModel;

		public BaseTemperatureDataValue DataValue
		{
			get { return this.dataValue; }
			set { this.dataValue = value; }
		}

		public UnitModel UnitModel
		{
			get { return this.unitModel; }
		}

		public BaseTemperatureDataViewModel()
		{
			this.unitModel = new BaseTemperatureUnitModel();
			this.dataValue = new BaseTemperatureDataValue();
			// Reads the unit model through UnitModel, so that field must already be set. The
			// model's Type converts the first listed unit into a BaseTemperatureUnits value.
			this.dataValue.Unit = (BaseTemperatureUnits)Common.Utility.EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
		}
	}
}
