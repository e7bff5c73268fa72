/*
 * Flyout kinds: none, search or edit, with Null as zero.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
#pragma warning disable 1591


    public enum FlyoutType
    {
        Null,
        Search,
        Edit,
    }

#pragma warning restore 1591
}
