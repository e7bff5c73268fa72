/*
 * Adapts a variable to the ProcessVariable display contract. The label is fixed when the object is
 * built, while the value and unit text are read from the wrapped variable on each access.
 */
using QualeNor.Model.Variables;

namespace QualeNor.DeviceStatus.Model.FF
{
    public class FFProcessVariable : ProcessVariable
    {
        Variable variable;
        private string label = string.Empty;
        public override string Label
        {
            get { return label; }
        }

        public FFProcessVariable(string label, Variable variable)
        {
            this.label = label;
            this.variable = variable;
        }

        public Variable Variable
        {
            get { return variable; }
        }

        public override string DisplayValue
        {
            get {
                if (Variable != null)
                    return this.Variable.DisplayValue;

                return string.Empty;
            }
        }


        public override string Unit
        {
            get {
                // A missing variable or a missing unit gives an empty string rather than null, so
                // a binding always gets text.
                if (Variable != null && Variable.Unit != null)
                    return Variable.Unit.DisplayValue;

                return string.Empty;
            }
        }
    }
}
