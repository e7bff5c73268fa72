namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
    /// <summary>
    /// One series of the signal characterizer chart: its points in axis values (until SCDataCollection turns
    /// them into canvas coordinates), its name, its line look and its point markers.
    /// </summary>
    public class SCDataSeries : TCUserTable.DataSeriesBase
    {
        public SCSymbols Symbols { get; set; } = new SCSymbols();
    }
}
