namespace Welbetor.IA.Fcw.UI.Wizard
{
    /// <summary>
    /// Positions of the export dialog's file filters; FileDialog.FilterIndex counts from 1.
    /// </summary>
    public enum DialogFilters
    {
        Export = 1,
        ExportUI = 2,
        ExportXmtr = 3,
        ExportCalc = 4
    }
}
