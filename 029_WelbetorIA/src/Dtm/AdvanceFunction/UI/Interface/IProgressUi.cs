using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.UI.Interface
{
    /// <summary>
    ///     This interface defines all the operations you can do on the progress user interface.
    /// </summary>
    public interface IProgressUi
    {
         /// <summary>
        /// Updates the progress on the progress UI.
        /// </summary>
        /// <param name="progressInfo">The progress information.</param>
         void UpdateProgress(ProgressInfo progressInfo);
    }
}
