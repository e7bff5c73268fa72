/*
 * Pairs a volumetric gross heating value with the unit model that lists its selectable units. The
 * constructor creates the unit model first, because the initial Unit is the first name in
 * UnitModel.Units, converted by EnumUtil.ToEnumValue using UnitModel.Type. Both come from
 * whichever set, SI or default, the model's SIUnit flag picked at construction.
 */
namespace Welbetor.IA.ExpandFcw.UI.NaturalGasSetup
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using Welbetor.IA.ExpandFcw.UI.Models.Units;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Data;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.Resource;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;

    using Fcw.Common.Utility;

    public class VolumetricGrossHeatingDataViewModel : ViewModelBase
    {
        public VolumetricGrossHeatingDataViewModel()
        {
            this.UnitModel = new VolumetricGrossHeatingUnitModel();
            this.DataValue = new VolumetricGrossHeatingDataValue()
            {
                Unit = (VolumetricGrossHeatingValueUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type)
            };
        }     

        public VolumetricGrossHeatingDataValue DataValue
        {
            get;
        }

        public VolumetricGrossHeatingUnitModel UnitModel
        {
            get;
        }
    }
}
