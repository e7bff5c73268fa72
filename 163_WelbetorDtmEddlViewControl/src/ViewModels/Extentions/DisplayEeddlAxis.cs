/*
 * An EeddlSource that also carries an axis scaling setting.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
  public class DisplayEeddlAxis:EeddlSource
  {
    public AxisScaling Scaling { get; set; }
  }
}
