/*
 * Three small wrappers each pair a prognosis enum value, fixed at construction, with its localized
 * description. Lists can show the Label text while keeping ItemValue for the selection. Label is
 * looked up on every read, not cached.
 */
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class PrognosisSelectItem
    {
        /// <summary>
        /// The NOT_Selected default is always replaced by the constructor argument.
        /// </summary>
        private PrognosisSelectTypes itemValue = PrognosisSelectTypes.NOT_Selected;
        public PrognosisSelectItem(PrognosisSelectTypes type)
        {
            this.itemValue = type;
        }

        public PrognosisSelectTypes ItemValue { get { return this.itemValue; } }

        public string Label { get { return  this.ItemValue.GetLocalizedDescription(); } }
    }


    public class PrognosisTypeItem
    {
        private PrognosisTypeTypes itemValue = PrognosisTypeTypes.NOT_Selected;
        public PrognosisTypeItem(PrognosisTypeTypes type)
        {
            this.itemValue = type;
        }

        public PrognosisTypeTypes ItemValue { get { return this.itemValue; } }

        public string Label { get { return this.ItemValue.GetLocalizedDescription(); } }
    }

    public class PrognosisExecutionItem
    {
        private PrognosisExecutionTypes itemValue;
        public PrognosisExecutionItem(PrognosisExecutionTypes type)
        {
            this.itemValue = type;
        }

        public PrognosisExecutionTypes ItemValue { get { return this.itemValue; } }

      
 
        public string Label { get { return  this.ItemValue.GetLocalizedDescription(); } }
    }
}
