/*
 * Pairs a SensitivityTypes value with a display label; both are fixed once the constructor has
 * run.
 */
using System;

namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    /// <summary>
    /// Sensitivity Item
    /// </summary>
    public class SensitivityItem
    {
        public SensitivityItem(SensitivityTypes type, string label)
        {
            this.Type = type;
            this.Label = label;
        }

        public SensitivityTypes Type { get; private set; }

        public string Label { get; private set; }
    }
}
