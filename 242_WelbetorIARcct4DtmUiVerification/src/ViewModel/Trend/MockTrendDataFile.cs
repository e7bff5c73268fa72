/*
 * A stub trend file: Import returns a new MockIStiffnessMeanValueProvider each time, and Export
 * reports success without writing anything.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public class MockTrendDataFile : TrendDataFileBase
    {
        public override ITrendDataProvider Import()
        {
            return new MockIStiffnessMeanValueProvider();
        }

        public override bool Export(ITrendDataProvider provider)
        {
            return true;
        }
    }
}
