/*
 * Forwards progress reports from the advanced-function UI layer to an Fdt frame progress UI. Each
 * ProgressInfo's message and percentage are copied into a new Fdt.ProgressInfo and handed to
 * FdtProgress.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.Dtm.DRS.Service.Datatypes
{
    public class DRSServiceSProgressUI : IProgressUi
    {
        public Fdt.Frame.Ui.IProgressUi FdtProgress { get; set; }

        public void UpdateProgress(ProgressInfo progressInfo)
        {
            // When FdtProgress is unset, updates are dropped without error.
            if (FdtProgress != null)
            {

                Fdt.Frame.Ui.IProgressUi progressUi = FdtProgress;
                var progress = new Fdt.ProgressInfo();
                progress.Message = progressInfo.Message;
                progress.PercentComplete = progressInfo.PercentComplete;
                progressUi.UpdateProgress(progress);
            }
        }
    }
}
