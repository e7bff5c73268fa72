/*
 * Two visibility states for a view: visible or collapsed.
 */
namespace Welbetor.Dtm.EddlViewControl.Views
{
    public enum ViewVisibleTypes
    {
        Visible,
        Collapsed
    }
}
