/*
 * Chooses which chart information to show: the Y axis, the waveform, or all of it.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public enum DisplayInfoTypes
    {
        YAXISINFO = 0,
        WAVEFORMINFO = 1,
        ALLINFO = 2
    }
}
