/*
 * Numbers gauge limit kinds, from Unknown at zero through four limit levels.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    //EDD define
    public enum DisplayGaugeLimitTypes
    {
		Unknown=0,
		HighLimit=1,
		LowLimit=2,
		HighHighLimit=3,
		LowLowLimit=4,
    }

}
