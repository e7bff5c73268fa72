/*
 * Holds a base pressure value together with the unit model listing its units, and starts the value
 * in the model's first listed unit.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
	public class BasePressureDataViewModel
	{
        //---------------Variables------------------------//

		private BasePressureDataValue dataValue;

		private readonly BasePressureUnitModel unitModel;
		
		//---------------Properties------------------------//

		public BasePressureDataValue DataValue
		{
			get { return this.dataValue; }
			set { this.dataValue= value; }
		}

		public UnitModel UnitModel
		{
			get { return this.unitModel; }
		}

		public BasePressureDataViewModel()
		{
			this.unitModel = new BasePressureUnitModel();
            this.dataValue = new BasePressureDataValue();
			// Reads the unit model through UnitModel, so that field must already be set. The
			// model's Type converts the first listed unit into a BasePressureUnits value.
			this.dataValue.Unit = (BasePressureUnits)Common.Utility.EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
		}
	}
}
