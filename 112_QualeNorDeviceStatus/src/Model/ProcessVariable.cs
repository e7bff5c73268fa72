/*
 * Read-only display contract for a process variable: label, formatted value and unit text, all
 * supplied by subclasses.
 */
using QualeNor.Model.Variables;

namespace QualeNor.DeviceStatus.Model
{
    public abstract class ProcessVariable
    {
        public abstract string Label
        {
            get;
        }

        public abstract string DisplayValue
        {
            get;
        }

        public abstract string Unit
        {
            get;
        }
    }
}
