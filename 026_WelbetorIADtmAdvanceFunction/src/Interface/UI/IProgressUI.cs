/*
 * Returned by IUIFunction.ShowProgress to push ProgressInfo updates to its indicator.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface.UI
{
    public interface IProgressUI
    {
		void UpdateProgress(ProgressInfo progressInfo);
    }
}
