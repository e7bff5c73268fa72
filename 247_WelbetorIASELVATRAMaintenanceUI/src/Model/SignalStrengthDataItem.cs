/*
 * Bindable row for one frequency band of a signal-strength table. Six display items hold the sub
 * band, three signals, the A/B ratio and a judge level. The frequency supplies a label, which is
 * also split at '-' into a left part and a right part. The display items are created once with the
 * row, and only their values change.
 */
using System;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class SignalStrengthDataItem : ObservableObject
    {
        private DisplayValueItem<int> subBand = new DisplayValueItem<int>();
        private DisplayValueItem<double> siganlA = new DisplayValueItem<double>();
        private DisplayValueItem<double> siganlB = new DisplayValueItem<double>();
        private DisplayValueItem<double> siganlC = new DisplayValueItem<double>();
        /// <summary>
        /// Only the ratio has a preset format, so it shows two decimals while the other values use
        /// default formatting.
        /// </summary>
        private DisplayValueItem<double> aBRatio = new DisplayValueItem<double>() {Format="F2"};
        private DisplayValueItem<double> nJLS = new DisplayValueItem<double>();

        private FrequencyStrenghTypes frequency;
        public FrequencyStrenghTypes Frequency
        {
            get { return frequency; }
            set
            {
                this.frequency = value;
                RaisePropertyChanged("Frequency");
                // Label is derived from Frequency, so its change is announced here as well.
                // LabelLeft and LabelRiight get no notification of their own.
                RaisePropertyChanged("Label");
            }
        }

        public string Label
        {
            get
            {
                return Frequency.GetFreqLabel();
            }
        }

        public string LabelLeft
        {
            get
            {
                if (Label.Split('-').Count() >= 0)
                {
                    // Split always returns at least one element, so this yields the text before
                    // the first '-', or the whole label when there is none.
                    return Label.Split('-')[0];
                }
                return string.Empty;
            }
        }

        public string LabelRiight
        {
            get
            {
                // For a label "10-20" the left part is "10" and the right part is "20". With no
                // '-' the right part is empty, and any text after a second '-' is dropped.
                if (Label.Split('-').Count() >= 2)
                {
                    return Label.Split('-')[1];
                }
                return string.Empty;
            }
        }

        public DisplayValueItem<int> SubBand
        {
            get
            {
                return this.subBand;
            }
        }

        public DisplayValueItem<double> SiganlA
        {
            get
            {
                return this.siganlA;
            }
        }

        public DisplayValueItem<double> SiganlB
        {
            get
            {
                return this.siganlB;
            }
        }

        public DisplayValueItem<double> SiganlC
        {
            get
            {
                return this.siganlC;
            }
        }

        public DisplayValueItem<double> ABRatio
        {
            get
            {
                return this.aBRatio;
            }
        }

        public DisplayValueItem<double> NJLS
        {
            get
            {
                return this.nJLS;
            }
        }

        private BandTypes subBandType;
        public BandTypes SubBandType
        {
            get { return subBandType; }
            // Setting SubBandType raises no change notification.
            set { subBandType = value; }
        }
    }
}
