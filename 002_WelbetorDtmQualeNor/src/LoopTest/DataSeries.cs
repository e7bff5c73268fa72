namespace Welbetor.Dtm.QualeNor.LoopTest
{
    /// <summary>
    /// One series of the loop test chart: its points in axis values (until DataCollection turns
    /// them into canvas coordinates), its name and its line look.
    /// </summary>
    public class DataSeries : TCUserTable.DataSeriesBase
    {
    }
}
