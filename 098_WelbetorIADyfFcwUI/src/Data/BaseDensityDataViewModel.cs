/*
 * Holds a base density value together with its unit model, and starts the value in the first unit
 * the model lists.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
	public class BaseDensityDataViewModel
	{
        //---------------Variables------------------------//

		private BaseDensityDataValue dataValue;

		private readonly BaseDensityUnitModel unitModel;

		public BaseDensityDataValue DataValue
		{
			get { return this.dataValue; }
			set { this.dataValue = value; }
		}

		public UnitModel UnitModel
		{
			get { return this.unitModel; }
		}

		public BaseDensityDataViewModel()
		{
			this.unitModel = new BaseDensityUnitModel();
            this.dataValue = new BaseDensityDataValue();
			// Relies on the unit model assigned two lines above. The first listed unit is turned
			// into a BaseDensityUnits value using the model's Type.
			this.dataValue.Unit = (BaseDensityUnits)Common.Utility.EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
		}
	}
}
