/*
 * Maps a limit type to the fill and stroke brushes for limit-line pointers. Each known type gets a
 * newly created SolidColorBrush on every call; any other value gets the shared LightGray brush.
 */
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
  public static class DisplayLimitLineBrush
  {
    /// <summary>
    /// All four known limit types get the same pale fill, so fill alone does not tell them apart.
    /// </summary>
    public static Brush CreateLimitFillBrush(DisplayGaugeLimitTypes limitType)
    {
      Brush brush = Brushes.LightGray;
      switch(limitType)
      {
        case DisplayGaugeLimitTypes.HighHighLimit:
          brush = new SolidColorBrush(Color.FromRgb(241, 242, 244));
          break;
        case DisplayGaugeLimitTypes.HighLimit:
          brush = new SolidColorBrush(Color.FromRgb(241, 242, 244));
          break;
        case DisplayGaugeLimitTypes.LowLimit:
          brush = new SolidColorBrush(Color.FromRgb(241, 242, 244));
          break;
        case DisplayGaugeLimitTypes.LowLowLimit:
          brush = new SolidColorBrush(Color.FromRgb(241, 242, 244));
          break;
        default:
          break;
      }
      return brush;
    }

    /// <summary>
    /// The outer limits, HighHigh and LowLow, share the darker stroke (45,70,80). The inner limits,
    /// High and Low, share the lighter (160,176,191).
    /// </summary>
    public static Brush CreateLimitStrokeBrush(DisplayGaugeLimitTypes limitType)
    {
      Brush brush = Brushes.LightGray;
      switch(limitType)
      {
        case DisplayGaugeLimitTypes.HighHighLimit:
          brush = new SolidColorBrush(Color.FromRgb(45, 70, 80));
          break;
        case DisplayGaugeLimitTypes.HighLimit:
          brush = new SolidColorBrush(Color.FromRgb(160, 176, 191));
          break;
        case DisplayGaugeLimitTypes.LowLimit:
          brush = new SolidColorBrush(Color.FromRgb(160, 176, 191));
          break;
        case DisplayGaugeLimitTypes.LowLowLimit:
          brush = new SolidColorBrush(Color.FromRgb(45, 70, 80));
          break;
        default:
          break;
      }
      return brush;
    }
  }
}
