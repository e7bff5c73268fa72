/*
 * Plain data holder for a temperature and six numbered error values. All are float auto-properties
 * that start at zero, with no validation or change notification.
 */
namespace Welbetor.RCCT.UI.Concentration_004204.Resources
{
    public class TemporaryData
    {
        public float Temperature
        {
            get;
            set;
        }

        public float Error1
        {
            get;
            set;
        }

        public float Error2
        {
            get;
            set;
        }

        public float Error3
        {
            get;
            set;
        }

        public float Error4
        {
            get;
            set;
        }

        public float Error5
        {
            get;
            set;
        }

        public float Error6
        {
            get;
            set;
        }

    }
}
