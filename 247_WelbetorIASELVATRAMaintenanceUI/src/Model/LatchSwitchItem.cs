/*
 * Immutable pair of a LatchSwitchTypes value, fixed by the constructor, and its localized
 * description for display.
 */
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class LatchSwitchItem
    {
        private LatchSwitchTypes itemValue = default(LatchSwitchTypes);

        public LatchSwitchItem(LatchSwitchTypes type)
        {
            itemValue = type;
        }

        public LatchSwitchTypes ItemValue
        {
            get { return itemValue; }
        }

        public string Label
        {
            get
            {
                // The label is computed on every read rather than stored.
                return ItemValue.GetLocalizedDescription();
            }
        }
    }
}
