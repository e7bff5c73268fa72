/*
 * Base view model for EDDL display items. It holds the label, help text, size and refresh period,
 * and gives subclasses empty activation, deactivation and refresh hooks. It also keeps the label
 * highlight and the two marker properties used when searching items by keyword. Only the highlight
 * and the markers raise change notifications; Label, Help and CycleTime do not.
 */
using System.Windows;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.Controls;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public class DisplayEddlBase : ObservableObject, IFindEddlItem
    {
        private string help;
        private double cycleTime;
        private HighLightContent hightLightLabel;
        /// <summary>
        /// Protected, so subclasses can assign it directly, which skips the notification raised by
        /// the FindMarkerEnabled setter.
        /// </summary>
        protected Thickness findMarkerEnabled = new Thickness(0);
        private Visibility foundMarkEnabled = Visibility.Collapsed;

        /// <summary>
        ///  label
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// help
        /// </summary>
        public string Help
        {
            get { return help; }
            set
            {
                help = value;
            }
        }

        public EddlSize Width { get; set; }

        public EddlSize Height { get; set; }

        /// <summary>
        /// how often to refresh the widget in milliseconds
        /// </summary>
        public double CycleTime
        {
            get
            {
                return cycleTime;
            }
            set
            {
                cycleTime = value;
            }
        }

        /// <summary>
        /// On Active 
        /// </summary>
        public virtual void OnActive()
        {
        }

        /// <summary>
        /// On Deactive
        /// </summary>
        public virtual void OnDeactive()
        {
        }

        /// <summary>
        /// On Refresh
        /// </summary>
        public virtual void OnRefresh()
        {
        }


        /// <summary>
        /// Built from Label on first read and then cached, so a later change to Label does not show
        /// until SetFindMarker rebuilds it.
        /// </summary>
        public HighLightContent HightLightLabel
        {
            get
            {
                if (hightLightLabel == null)
                {
                    hightLightLabel = new HighLightContent();
                    hightLightLabel.Content = Label;
                }
                return hightLightLabel;
            }
        }

        /// <summary>
        /// Defaults to a zero thickness; the setter notifies bindings.
        /// </summary>
        public Thickness FindMarkerEnabled
        {
            get
            {
                return findMarkerEnabled;
            }
            set
            {
                findMarkerEnabled = value;
                RaisePropertyChanged("FindMarkerEnabled");
            }
        }
        /// <summary>
        /// Starts collapsed; the setter notifies bindings.
        /// </summary>
        public Visibility FoundMarkEnabled
        {
            get
            {
                return foundMarkEnabled;
            }
            set
            {
                foundMarkEnabled = value;
                RaisePropertyChanged("FoundMarkEnabled");
            }
        }


        /// <summary>
        /// Replaces the highlight with a new one holding the current Label and the keyword, then
        /// notifies so bound views pick up the new object.
        /// </summary>
        public virtual void SetFindMarker(string KeyWord)
        {
            hightLightLabel = new HighLightContent();
            hightLightLabel.Content = Label;
            hightLightLabel.KeyWork = KeyWord;
            RaisePropertyChanged("HightLightLabel");
        }

        /// <summary>
        /// Base information of item。
        /// </summary>
        public IItemBaseInformation BaseItem { get; set; }
    }
}
