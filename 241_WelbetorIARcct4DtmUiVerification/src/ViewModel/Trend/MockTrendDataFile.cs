namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// File for mock data.
    /// </summary>
    public class MockTrendDataFile : TrendDataFileBase
    {
        /// <summary>
        /// Import the data.
        /// </summary>
        /// <returns>An instance of <see cref="ITrendDataProvider"/>.</returns>
        public override ITrendDataProvider Import()
        {
            // Every call builds a new provider, so callers never share state between imports.
            return new MockIStiffnessMeanValueProvider();
        }

        /// <summary>
        /// Export the data.
        /// </summary>
        /// <param name="provider">An instance of <see cref="ITrendDataProvider"/>.</param>
        /// <returns><c>True</c> if export successfully, otherwise <c>False</c>.</returns>
        public override bool Export(ITrendDataProvider provider)
        {
            // Writes nothing and always reports success, so no save dialog or error message
            // appears.
            return true;
        }
    }
}
