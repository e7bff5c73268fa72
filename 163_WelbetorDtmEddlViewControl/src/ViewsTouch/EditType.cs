/*
 * Edit kinds: none, online or offline, with Null as zero.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    public enum EditType
    {
        Null,
        Online,
        Offline,
    }
}
