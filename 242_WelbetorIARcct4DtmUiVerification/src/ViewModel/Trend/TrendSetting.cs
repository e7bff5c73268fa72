/*
 * Holds trend chart display options: whether to show linear regression (off by default), whether
 * to use default axis ranges (on by default), the chosen time unit, and a ChartUserSetting that is
 * created once and exposed read-only.
 */
using System.Linq;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public class TrendSetting
    {
        private bool showLinearRegression = false;

        public bool ShowLinearRegression
        {
            get { return showLinearRegression; }
            set { showLinearRegression = value; }
        }

        private bool useDefaultAxesRange = true;

        public bool UseDefaultAxesRange
        {
            get { return useDefaultAxesRange; }
            set { useDefaultAxesRange = value; }
        }

        private TimeUnitItem timeUnitItem = null;

        public TimeUnitItem TimeUnitItem
        {
            get
            {
                // A null unit falls back to the first entry of TimeUnitItems.ItemSource and caches
                // it; if that source is empty, the getter keeps returning null.
                if (timeUnitItem == null)
                {
                    timeUnitItem = TimeUnitItems.ItemSource.FirstOrDefault();
                }

                return timeUnitItem;
            }
            set
            {
                timeUnitItem = value;
            }
        }

        private ChartUserSetting userSetting = new ChartUserSetting();

        public ChartUserSetting UserSetting
        {
            get { return userSetting; }
        }
    }
}
