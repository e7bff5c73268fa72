/*
 * Builds, once in the static constructor, a shared list with one entry for each TimeUnits member.
 * Entries follow the order Enum.GetValues returns, sorted by underlying value, and each is named
 * by its Description attribute or its member name.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public class TimeUnitItems
    {
        private static List<TimeUnitItem> itemSource;
        /// <summary>
        /// Every caller gets the same list instance, so any change made through it is seen by all.
        /// </summary>
        public static List<TimeUnitItem> ItemSource
        {
            get
            {
                return itemSource;
            }
        }

        static TimeUnitItems()
        {
            itemSource = new List<TimeUnitItem>();

            foreach (var item in Enum.GetValues(typeof(TimeUnits)))
            {
                itemSource.Add(new TimeUnitItem
                    {
                        Name = ((Enum)item).GetDisplayName(),
                        Value = (TimeUnits)item
                    });
            }
        }
    }
}
