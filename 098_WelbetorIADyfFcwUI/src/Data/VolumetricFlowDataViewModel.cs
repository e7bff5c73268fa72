/*
 * Pairs a volumetric flow value with the unit model that lists the flow units, and gives the value
 * the model's first unit as its starting unit.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.Data
{
    public class VolumetricFlowDataViewModel : Datatypes.ViewModelBase
    {
        /// Variables
        private VolumetricFlowDataValue dataValue;

        /// <summary>
        /// Fixed for the object's lifetime. DataValue can be swapped through its setter, and the
        /// new value keeps whatever unit it carries.
        /// </summary>
        private readonly VolumetricFlowUnitModel unitModel;

        /// Properties
        public VolumetricFlowDataValue DataValue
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

        public UnitModel UnitModel
        {
            get
            {
                return this.unitModel;
            }
        }

        public VolumetricFlowDataViewModel()
        {
            this.unitModel = new VolumetricFlowUnitModel();
            this.dataValue = new VolumetricFlowDataValue();
            // Runs after the unit model is created because UnitModel reads that field. The first
            // listed unit is converted to VolumetricFlowUnits by the model's Type, so the list's
            // order decides the default.
            this.dataValue.Unit = (VolumetricFlowUnits)Common.Utility.EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
        }
    }
}
