/*
 * Lists four waveform kinds, numbered 0 to 3 in declaration order.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
	public enum DisplayWaveformType
	{
		XY,
		YT,
		HORIZONTAL,
		VERTICAL,
	}
}
