namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.Model
{
    /// <summary>
    /// Verification Item.
    /// </summary>
    public class VerificationItem
    {
        private string name;
        private string value;
        /// <summary>
        /// The value of item.
        /// </summary>
        public string Value
        {
            get
            {
                return value;
            }

            // The item stays mutable after construction, so a bound report sees whatever value was
            // set last.
            set
            {
                this.value = value;
            }
        }
        /// <summary>
        /// The name of item.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public VerificationItem(string name, string value)
        {
            // Both values are stored as given, so null or empty name and value are accepted and
            // passed on to the report unchanged.
            Name = name;
            Value = value;
        }
    }
    /// <summary>
    /// Sensor item.
    /// </summary>
    public class SensorItem : VerificationItem
    {
        /// <summary>
        /// This is the only field added to the name and value pair; sensor constants need a unit,
        /// while plain verification items do not.
        /// </summary>
        private string unit;
        /// <summary>
        /// Unit name.
        /// </summary>
        public string Unit
        {
            get
            {
                return unit;
            }

            set
            {
                unit = value;
            }
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public SensorItem(string name, string value, string unit = "") : base(name, value)
        {
            // When no unit is given it is stored as an empty string rather than null, so the
            // report can print it directly; a null passed in explicitly is still stored as null.
            Unit = unit;
        }
    }
}
