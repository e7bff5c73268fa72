/*
 * Pairs a DiagModeEnumType value with a display label, both settable after construction.
 */
namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    /// <summary>
    /// Diagnostic Mode
    /// </summary>
    public class DiagModeItem
    {
        public DiagModeEnumType Mode { get; set; }
        public string Label { get; set; }
    }
}
