/*
 * Holds a mutable name and value string pair, plus a subclass that adds a unit string;
 * constructors store their arguments unchanged, nulls included.
 */
namespace Welbetor.IA.VerificationTool.UI.Report.Model
{
    public class VerificationItem
    {
        private string name;

        private string value;

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public VerificationItem(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }
    }

    public class SensorItem : VerificationItem
    {
        private string unit;

        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// If unit is omitted it becomes an empty string, not null; an explicit null is still
        /// stored as null.
        /// </summary>
        public SensorItem(string name, string value, string unit = "")
            : base(name, value)
        {
            this.Unit = unit;
        }
    }
}
