/*
 * Adds two dependency properties to the CircleGaugePointer it extends: a limit line type that
 * defaults to LimitLineTypes.Unknown and a point length that defaults to 30. Each CLR wrapper
 * reads and writes through its dependency property, and its setter then calls the inherited
 * NotifyPropertyChanged with the property's name.
 */
using System.Windows;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// Circle limit line pointer
    /// </summary>
    public class CircleLimitLinePointer : CircleGaugePointer
    {
        /// <summary>
        /// Limit line type
        /// </summary>
        public static readonly DependencyProperty LimitLineTypeProperty 
            = DependencyProperty.Register("LimitLineType", 
                                          typeof(LimitLineTypes), 
                                          typeof(CircleGaugePointer), 
                                          new PropertyMetadata(LimitLineTypes.Unknown)
                                        );

        /// <summary>
        /// Limit line type
        /// </summary>
        public LimitLineTypes LimitLineType
        {
            get 
            {
                return (LimitLineTypes)GetValue(CircleLimitLinePointer.LimitLineTypeProperty);
            }
            set 
            {
                SetValue(CircleLimitLinePointer.LimitLineTypeProperty, value);
                // The name is passed only when assigning through this wrapper; bindings, styles or
                // direct SetValue calls change the value without this call.
                NotifyPropertyChanged("LimitLineType");
            }
        }

        /// <summary>
        /// Limit line point length
        /// </summary>
        public static readonly DependencyProperty LimitPointLengthProperty
            = DependencyProperty.Register("LimitPointLength",
                                          typeof(double),
                                          typeof(CircleGaugePointer),
                                          new PropertyMetadata(30.0)
                                        );

        /// <summary>
        /// Limit point length
        /// </summary>
        public double LimitPointLength
        {
            get
            {
                return (double)GetValue(CircleLimitLinePointer.LimitPointLengthProperty);
            }
            set
            {
                SetValue(CircleLimitLinePointer.LimitPointLengthProperty, value);
                // As with LimitLineType, the notification follows the store and runs only for
                // assignments made through this setter.
                NotifyPropertyChanged("LimitPointLength");
            }
        }
    }
}
