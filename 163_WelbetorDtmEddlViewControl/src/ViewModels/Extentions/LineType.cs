/*
 * Numbers line kinds: four limit levels as 0 to 3, transparent as 4, and data as 16.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public enum LineType
    {
        LOW_LOW_LIMIT = 0,
        LOW_LIMIT = 1,
        HIGHT_LIMIT = 2,
        HIGHT_HIGHT_LIMIT = 3,
        TRANSPARENT = 4,
        DATAn = 16
    }
}
