namespace Welbetor.IA.Dtm.DRS.UI
{
    using System.Windows;
  
    using Welbetor.IA.AdvanceFunction.UI;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

    /// <summary>
    /// DRS progress ui
    /// </summary>
    public class DRSProgressUI : IProgressUi
    {
        /// <summary>
        /// Gets or sets the fdt progress.
        /// </summary>
        /// <value>The fdt progress.</value>
        public Fdt.Frame.Ui.IProgressUi FdtProgress
        {
            get;
            set;
        }

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="progressInfo">The progress info.</param>
        public void UpdateProgress(ProgressInfo progressInfo)
        {
            // Without a frame progress object, updates are dropped silently.
            if (this.FdtProgress != null)
            {
                // Only the message and percentage carry over into the FDT progress info.
                this.FdtProgress.UpdateProgress(new Fdt.ProgressInfo()
                {
                    Message = progressInfo.Message,
                    PercentComplete = progressInfo.PercentComplete
                });
            }
        }
    }
}
