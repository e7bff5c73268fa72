namespace Utility
{
    /// <summary>
    /// Indexes of the pictures in a status tree's image list, in the order they are added:
    /// normal, the two blink phases of a status (error) node, the two of a warning node.
    /// </summary>
    public class ImageTreeviewIndex
    {
        public enum ImageColor
        {
            NORMAL = 0,
            DEV_STAT_BLINK1 = 1,
            DEV_STAT_BLINK2 = 2,
            DEV_WARN_BLINK1 = 3,
            DEV_WARN_BLINK2 = 4
        }
    }
}
