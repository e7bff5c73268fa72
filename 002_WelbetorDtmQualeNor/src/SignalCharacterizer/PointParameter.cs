/*
 * Holds an X/Y point for data binding and raises PropertyChanged with the property's name whenever
 * either coordinate is set.
 */
using System.ComponentModel;

namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
   public class PointParameter : INotifyPropertyChanged
   {
      #region Variables
      private double pointX;
      private double pointY;
      #endregion

      #region Accessors
      public double PointX
      {
         get { return pointX; }
         // Raises the event on every set, even when the new value equals the old one.
         set {
            pointX = value;
            OnPropertyChanged("PointX");
         }
      }

      public double PointY
      {
         get { return pointY; }
         set {
            pointY = value;
            OnPropertyChanged("PointY");
         }
      }
      #endregion

      public PointParameter()
      {
         pointX = 0;
         pointY = 0;
      }

      public event PropertyChangedEventHandler PropertyChanged;

      private void OnPropertyChanged(string propertyName)
      {
         // The null check skips raising the event when no handler is attached.
         if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
   }
}
