using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// One point value of a waveform, either a constant taken from its data item or a numeric
    /// device variable whose value can be read back.
    /// </summary>
    public class EddlWaveformItemViewModel
    {
        public EddlNumericVariableViewModel Variable { get; set; }

        public DATA_ITEM DataItem { get; set; }

        public DisplayWaveformItem DisplayItem { get; private set; }

        /// <summary>
        /// Create EDDL waveform item.
        /// </summary>
        /// <param name="dataItem">Data item.</param>
        /// <param name="variable">Variable.</param>
        /// <returns>Returns true in normal termination and false in case of abnormal termination.</returns>
        public bool Create(DATA_ITEM dataItem, IVariable variable)
        {
            try
            {
                // The data item is copied, so later changes to the caller's instance do not reach
                // this item. A plain variable has none.
                this.DataItem = (dataItem == null) ? null : new DATA_ITEM() { data = dataItem.data, flags = dataItem.flags, type = dataItem.type, width = dataItem.width };
                this.DisplayItem = new DisplayWaveformItem();
                // Constant: the data item's value is displayed directly and there is no variable
                // to upload.
                if ((dataItem != null) && (dataItem.type != DataItemType.REFERENCE))
                {
                    this.DisplayItem.ItemValue = dataItem.data;
                    this.Variable = null;
                }
                else if ((dataItem == null) || (dataItem.type == DataItemType.REFERENCE))
                {
                    // Only numeric variable view models are accepted. Any other kind rejects the
                    // item.
                    ClassFactoryEddlViewModel factory = ClassFactoryEddlViewModel.CreateClassFactoryEddlViewModel();
                    IEddlBaseItem viewModel = factory.CreateInstance(variable);
                    if (viewModel is EddlNumericVariableViewModel == false) { return false; }
                    this.Variable = (EddlNumericVariableViewModel)viewModel;
                    this.Variable.Create();
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch
            {
                // Any exception during creation rejects the item rather than propagating.
                return false;
            }
        }

        /// <summary>
        /// Upload value.
        /// </summary>
        public void Upload()
        {
            double value;
            // The displayed value changes only when the upload succeeds and the display text
            // parses as a double. Otherwise the previous value stays.
            if (this.Variable != null && this.Variable.Upload(true) && double.TryParse(this.Variable.DisplayValue, out value))
            {
                this.DisplayItem.ItemValue = value;
            }
        }
    }
}
