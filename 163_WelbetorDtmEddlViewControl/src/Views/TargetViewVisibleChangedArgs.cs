/*
 * Event data that names the element whose ViewVisible changed. ViewVisible is not stored here but
 * read live from the attached property, so it reports the value at the time it is read.
 */
using System;
using System.Windows;

namespace Welbetor.Dtm.EddlViewControl.Views
{
    public class TargetViewVisibleChangedArgs : EventArgs
    {
        public UIElement TargetElement
        {
            get;
            set;
        }

        public ViewVisibleTypes ViewVisible
        {
            get
            {
                return HideViewContorl.GetViewVisible(TargetElement);
            }
        }

        public TargetViewVisibleChangedArgs(UIElement targetEle)
        {
            TargetElement = targetEle;
        }
    }
}
