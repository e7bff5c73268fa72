/*
 * Holds one temperature and six error values as floats for binding. Each setter stores the value
 * and then passes the property's name to the inherited OnPropertyChanged.
 */
using Welbetor.IA.Rcct.Common;
namespace Welbetor.IA.Rcct4.UI.Concentration.Resources
{
    public class TemporaryData : ViewModelBase
    {
        /// <summary>
        /// All backing fields start at 0 until a setter runs.
        /// </summary>
        private float mTemperature;
        
        private float mError1;
        
        private float mError2;

        private float mError3;

        private float mError4;

        private float mError5;

        private float mError6;

        public float Temperature
        {
            get
            {
                return this.mTemperature;
            }

            set
            {
                // The field is written before the notification, so a handler reading the property
                // sees the new value. The notification is raised on every set, even when the value
                // is unchanged.
                this.mTemperature = value;
                // The name string must match the property name exactly; renaming the property
                // without changing it would notify under the old name.
                this.OnPropertyChanged("Temperature");
            }
        }

        public float Error1
        {
            get
            {
                return this.mError1;
            }

            set
            {
                this.mError1 = value;
                this.OnPropertyChanged("Error1");
            }
        }

        public float Error2
        {
            get
            {
                return this.mError2;
            }

            set
            {
                this.mError2 = value;
                this.OnPropertyChanged("Error2");
            }
        }

        public float Error3
        {
            get
            {
                return this.mError3;
            }

            set
            {
                this.mError3 = value;
                this.OnPropertyChanged("Error3");
            }
        }

        public float Error4
        {
            get
            {
                return this.mError4;
            }

            set
            {
                this.mError4 = value;
                this.OnPropertyChanged("Error4");
            }
        }

        public float Error5
        {
            get
            {
                return this.mError5;
            }

            set
            {
                this.mError5 = value;
                this.OnPropertyChanged("Error5");
            }
        }

        public float Error6
        {
            get
            {
                return this.mError6;
            }

            set
            {
                this.mError6 = value;
                // Error6 follows the same store-then-notify order as the other five setters.
                this.OnPropertyChanged("Error6");
            }
        }
    }
}
