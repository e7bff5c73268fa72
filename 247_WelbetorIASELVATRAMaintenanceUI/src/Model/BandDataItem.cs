/*
 * Observable row for one band: a localized label plus four display values (sub band and three
 * signals). SignalStrengthData fills these values in place. Label is derived from Band, so setting
 * Band raises change notifications for both properties.
 */
using System;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class BandDataItem:ObservableObject
    {
        /// <summary>
        /// Until Band is assigned, the row reports MaxBand.
        /// </summary>
        private BandTypes band = BandTypes.MaxBand;
        public BandTypes Band 
        {
            get
            {
                return band;
            }
            set 
            {
                band = value;
                RaisePropertyChanged("Band");
                // Label has no backing field, so without this notification bound views would keep
                // the previous band's text.
                RaisePropertyChanged("Label");
            }
        }

        public string Label
        {
            get
            {
                return Band.GetLocalizedDescription();
            }
        }

        /// <summary>
        /// The display items are created once and exposed read-only. Updates write into their Value
        /// instead of replacing them, so bindings stay attached to the same instances.
        /// </summary>
        private DisplayValueItem<Double> subBand = new DisplayValueItem<Double>();
        public DisplayValueItem<Double> SubBand 
        {
            get
            {
                return subBand;
            }
        }

        private DisplayValueItem<Double> siganlA = new DisplayValueItem<Double>();
        public DisplayValueItem<Double> SiganlA
        {
            get
            {
                return siganlA;
            }
        }

        private DisplayValueItem<Double> siganlB = new DisplayValueItem<Double>();
        public DisplayValueItem<Double> SiganlB
        {
            get
            {
                return siganlB;
            }
        }

        private DisplayValueItem<Double> siganlC = new DisplayValueItem<Double>();
        public DisplayValueItem<Double> SiganlC
        {
            get
            {
                return siganlC;
            }
        }
    }
}
