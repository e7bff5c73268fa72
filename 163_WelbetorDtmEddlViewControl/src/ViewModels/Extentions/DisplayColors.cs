/*
 * Names the colours offered for chart lines, each tagged with its red, green and blue bytes, which
 * GetColor and GetColorRGBCode read back.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
	public enum DisplayColors
	{
        [DisplayColors(0, 0, 0)]
        Black, 
        [DisplayColors(220, 80, 44)]
		Red,
        [DisplayColors(255, 146, 0)]
        Orange,
        [DisplayColors(170, 212, 25)]
        YellowGreen, 
        [DisplayColors(0, 212, 245)]
        Cyan, 
        [DisplayColors(70, 130, 180)]
        StealBlue, 
        [DisplayColors(255,0,255)]
        Magenta, 
        [DisplayColors(150, 150, 100)]
        Beige, 
        [DisplayColors(255, 255, 255)]
        White
	}
}
