using System;
using System.ComponentModel;

namespace Welbetor.Dtm.QualeNor.TORSADEX
{
  /// <summary>
  /// Status icon and label for one alert row; both are raised through PropertyChanged so bound
  /// views update.
  /// </summary>
  public class TORSADEXAlertViewModel : INotifyPropertyChanged
  {
    /// <summary>
    /// Status Icon (Nomal / Warning / Skip) or image
    /// </summary>
    private TORSADEXStatus statusIcon = TORSADEXStatus.Skip;

    /// <summary>
    /// Status Label (Nomal / Warning / Skip)
    /// </summary>
    private string statusLabel = "";

    /// <summary>
    /// Status Icon (Nomal / Warning / Skip) or image
    /// </summary>
    public TORSADEXStatus StatusIcon
    {
      get { return statusIcon; }
      set
      {
        // The change is raised even when the value is the same.
        statusIcon = value;
        OnPropertyChanged("StatusIcon");
      }
    }

    /// <summary>
    /// Status Label (Nomal / Warning / Skip)
    /// </summary>
    public string StatusLabel
    {
      get { return statusLabel; }
      set
      {
        statusLabel = value;
        OnPropertyChanged("StatusLabel");
      }
    }

    /// <summary>
    /// Standard Method for Binding Property(Notify OnPropertyChanged)
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Standard Method for Binding Property(Notify OnPropertyChanged)
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
      // Delegate
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
