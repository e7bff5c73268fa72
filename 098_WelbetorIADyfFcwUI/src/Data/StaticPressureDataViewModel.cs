/*
 * Holds a static pressure value and its unit model. Both are created once here and exposed
 * read-only, with the value starting in the model's first listed unit.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
	public class StaticPressureDataViewModel
	{
		#region Variables

		private StaticPressureDataValue value;

		private readonly StaticPressureUnitModel units;

		#endregion Variables

		#region Properties

		public StaticPressureUnitModel UnitModel
		{
			get { return this.units; }
		}

		public StaticPressureDataValue DataValue
		{
			get { return this.value; }
		}

		#endregion Properties


		public StaticPressureDataViewModel()
		{
			this.units = new StaticPressureUnitModel();
			this.value = new StaticPressureDataValue();
            // Goes through UnitModel, so the units field must be set first. The model's Type
            // converts the first listed unit into a StaticPressureUnits value.
            this.value.Unit = (StaticPressureUnits)Common.Utility.EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
		}
	}
}
