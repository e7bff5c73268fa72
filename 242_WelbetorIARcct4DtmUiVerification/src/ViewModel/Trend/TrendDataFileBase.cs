/*
 * Base for trend files: Import reads a provider, and Export writes one and reports success.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public abstract class TrendDataFileBase
    {
        public abstract ITrendDataProvider Import();
        public abstract bool Export(ITrendDataProvider provider);
    }
}
