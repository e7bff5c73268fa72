/*
 * Describes one status entry: a symbolic name, a mask, a label, alarm and help text, and a numeric
 * category. All values are set through the constructor and can be changed through the properties.
 * TestOutput writes all six values out as a single tab-separated line.
 */
namespace Welbetor.Dtm.QualeNor
{
    public class StatusItem
    {
        private string symName;
        private uint mask;
        private string label;
        private string alarm;
        private string help;
        private uint category;
 
        /// <summary>
        /// The category defaults to 2 when the caller leaves it out.
        /// </summary>
        public StatusItem(string _symName, uint _mask, string _label, string _alarm, string _help, uint _category = 2)
        {
            symName = _symName;
            mask = _mask;
            label = _label;
            alarm = _alarm;
            help = _help;
            category = _category;
        }

        public uint Mask { get => mask; set => mask = value; }
        public string Label { get => label; set => label = value; }
        public string Alarm { get => alarm; set => alarm = value; }
        public string Help { get => help; set => help = value; }
        public uint Category { get => category; set => category = value; }
        public string SymName { get => symName; set => symName = value; }

        /// <summary>
        /// Values are written in the order name, mask, label, alarm, help, category; for example,
        /// ("X", 4, "L", "A", "H") gives "X\t4\tL\tA\tH\t2".
        /// </summary>
        public string TestOutput()
        {
            string s = string.Empty;
            s += this.SymName;
            s += "\t";
            s += System.Convert.ToString(this.Mask);
            s += "\t";
            s += this.Label;
            s += "\t";
            s += this.Alarm;
            s += "\t";
            s += this.Help;
            s += "\t";
            s += System.Convert.ToString(this.Category);

            return s;
        }
    }
}
