namespace Welbetor.IA.Fcw.UI.ViewModel.Data
{
    using System.Linq;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Data;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using Welbetor.IA.Fcw.UI.Models.Units;

    /// <summary>
    ///     View model for DiameterDataValue
    /// </summary>
    public class DiameterDataViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Holds the DiameterDataValue
        /// </summary>
        private DiameterDataValue value;

        /// <summary>
        /// Holds the DiameterUnitModel
        /// </summary>
        private readonly DiameterUnitModel units;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the DiameterUnitModel
        /// </summary>
        public DiameterUnitModel UnitModel
        {
            get
            {
                return this.units;
            }
        }

        /// <summary>
        /// Gets the value
        /// </summary>
        public DiameterDataValue DataValue
        {
            get
            {
                return this.value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        ///  Initializes a new instance of the <see cref="DiameterDataViewModel" /> class
        /// </summary>
        public DiameterDataViewModel()
        {
            // The unit model is built first because the unit assignment below reads from it.
            this.units = new DiameterUnitModel();
            this.value = new DiameterDataValue();

            // The default unit is the first entry of the unit model's list, converted back to the
            // enum, so list order decides which unit a new value starts in.
            this.value.Unit = (DiameterUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
        }

        #endregion
    }
}
