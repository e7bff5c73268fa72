/*
 * Declares the contract for loading trend data into a provider and for saving a provider's data,
 * with export reporting success.
 */
using Microsoft.Win32;
using Welbetor.IA.Rcct.Common;

using Resources = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public abstract class TrendDataFileBase
    {
        public abstract ITrendDataProvider Import();
        public abstract bool Export(ITrendDataProvider provider);
    }
}
