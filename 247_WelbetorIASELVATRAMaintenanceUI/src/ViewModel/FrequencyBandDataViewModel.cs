/*
 * Holds the sub-band signal table and the chart series for the frequency analyzer. Setting
 * DataSource subscribes to its DataUpdatedEvent. Each update copies the source items into a new
 * table ordered by GetSubBandFrequencyArray, rebuilds the A, B, C and NJLS point lists from it,
 * and raises change notifications for all of them. FluidType and NominalSize choose which 18 enum
 * values form the sub-band order and how each maps to a chart position. The max band and noise
 * band strings are set from outside and are only stored and announced here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class FrequencyBandDataViewModel : ComponentViewModelBase
    {
       #region [ファイル保存用データ]

        private List<KeyValuePair<double, double>> aDataPoints = new List<KeyValuePair<double, double>>();

        private List<KeyValuePair<double, double>> bDataPoints = new List<KeyValuePair<double, double>>();

        private List<KeyValuePair<double, double>> cDataPoints = new List<KeyValuePair<double, double>>();

        private List<KeyValuePair<double, double>> njlsDataPoints = new List<KeyValuePair<double, double>>();

        private string currentMaxBand = string.Empty;
        
        private string noise1SubBand = "dd";

        private string noise2SubBand = "dd";

        private SignalStrengthData dataSource;

        private List<SignalStrengthDataItem> items;

        private uint fluidType;

        private uint nominalSize;
        #endregion

        public SignalStrengthData DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                // Detaches from the previous source before attaching to the new one, so a replaced
                // source no longer drives this table. Null is accepted and only detaches.
                if (dataSource != null)
                {
                    dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
                }
                dataSource = value;
                if (dataSource != null)
                {
                    dataSource.DataUpdatedEvent += dataSource_DataUpdatedEvent;
                }
            }
        }

        void dataSource_DataUpdatedEvent(object sender, System.EventArgs e)
        {
            if (this.DataSource != null)
            {
                this.Update(this.DataSource.Items);
            }
        }

        public override IDataUpdater DataUpdater
        {
            // The updater is the data source itself, so it is null until DataSource is set.
            get { return this.DataSource; }
        }

        /// <summary>
        /// Maps an enum value to a chart x position using offset 18 for fluid type 1 with nominal
        /// size 3 or less, and offset 19 otherwise. Example: value 3 gives 15 in the first case and
        /// 16 in the second.
        /// </summary>
        int ConvertToWaveDataValue(FrequencyStrenghTypes frequency)
        {
            if (FluidType == 1 && NominalSize <= 3)
            {
                return 18 - (int)frequency;
            }
            else
            {
                return 19 - (int)frequency;
            }
        }

        void Update(List<SignalStrengthDataItem> newItems)
        {
            // Builds new item objects rather than keeping the source's, copying values by index.
            // If the source has fewer items than there are sub-bands, the table is shortened to
            // match.
            List<SignalStrengthDataItem> copyItems = new List<SignalStrengthDataItem>();
            Array subBands = GetSubBandFrequencyArray();
            int count = 0;
            foreach (FrequencyStrenghTypes format in subBands)
            {
                SignalStrengthDataItem item = new SignalStrengthDataItem()
                {
                    Frequency = format,
                };
                if (count < newItems.Count)
                {
                    item.SubBand.Value = newItems[count].SubBand.Value;
                    item.SiganlA.Value = newItems[count].SiganlA.Value;
                    item.SiganlB.Value = newItems[count].SiganlB.Value;
                    item.SiganlC.Value = newItems[count].SiganlC.Value;
                    item.ABRatio.Value = newItems[count].ABRatio.Value;
                    item.NJLS.Value = newItems[count].NJLS.Value;
                    item.SubBandType = newItems[count].SubBandType;
                    copyItems.Add(item);
                    count++;
                }

            }
            // The point builders read Items, so the new table must be stored before they run.
            this.items = copyItems;
            this.GetADataPoints();
            this.GetBDataPoints();
            this.GetCDataPoints();
            this.GetNJLSDataPoints();
           // The point fields were assigned directly, bypassing their setters, so each
           // notification is raised once here after every list is rebuilt.
           this.RaisePropertyChanged("Items");
           this.RaisePropertyChanged("ADataPoints");
           this.RaisePropertyChanged("BDataPoints");
           this.RaisePropertyChanged("CDataPoints");
           this.RaisePropertyChanged("NJLSDataPoints");
        }

        /// <summary>
        /// Only detaches the data-updated handler; the table and point lists are kept.
        /// </summary>
        public override void Dispose()
        {
            if (dataSource != null)
            {
                dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
            }
        }

        /// <summary>
        /// Sub Band 表データ
        /// </summary>
        public List<SignalStrengthDataItem> Items
        {
            get
            {
                // Builds a default table lazily, with only Frequency set and one item per sub-band
                // in the current order. RefreshSubBand clears the cache to force a rebuild.
                if (items == null)
                {
                    items = new List<SignalStrengthDataItem>();
                    Array subBands = GetSubBandFrequencyArray();
                    foreach (FrequencyStrenghTypes format in subBands)
                    {
                        SignalStrengthDataItem item = new SignalStrengthDataItem();
                        item.Frequency = format;
                        items.Add(item);
                    }
                }
                return items;
            }
        }

        public Array GetSubBandFrequencyArray()
        {
            // Returns 18 enum values as ints in Enum.GetValues order, which is sorted by value. It
            // starts at the first value for fluid type 1 with nominal size 3 or less, and at the
            // second otherwise. The enum therefore needs at least 18 values, or 19 in the second
            // case, or Array.Copy throws. ToArray returns a copy.
            int[] subBands = new int[18];
            Array array = Enum.GetValues(typeof(FrequencyStrenghTypes));
            if (FluidType == 1 && NominalSize <= 3)
            {
                Array.Copy(array, 0, subBands, 0, 18);
            }
            else
            {
                Array.Copy(array, 1, subBands, 0, 18);
            }
            return subBands.ToArray<int>();
        }
 
        public void RefreshSubBand()
        {
            // Changing FluidType or NominalSize does not rebuild the table. Clearing it here makes
            // the next read of Items use the current sub-band order.
            this.items = null;
            this.RaisePropertyChanged("Items");
        }

        /// <summary>
        /// １サブバンドのAのデータ
        /// </summary>
        public List<KeyValuePair<double, double>> ADataPoints
        {
            get { return aDataPoints; }
            set
            {
                aDataPoints = value;
                this.RaisePropertyChanged("ADataPoints");
            }
        }

        void GetADataPoints()
        {
            List<KeyValuePair<double, double>> valuesA = new List<KeyValuePair<double, double>>();
            foreach (SignalStrengthDataItem item in this.Items)
            {
                // x is the sub-band's chart position plus 0.5 and y is the A signal value; the B
                // and C series use the same positions.
                valuesA.Add(new KeyValuePair<double, double>(this.ConvertToWaveDataValue(item.Frequency) + 0.5, item.SiganlA.Value));
            }
            this.aDataPoints = valuesA;
        }

        /// <summary>
        /// １サブバンドのBのデータ
        /// </summary>
        public List<KeyValuePair<double, double>> BDataPoints
        {
            get { return bDataPoints; }
            set
            {
                bDataPoints = value;
                this.RaisePropertyChanged("BDataPoints");
            }
        }

        void GetBDataPoints()
        {
            List<KeyValuePair<double, double>> valuesB = new List<KeyValuePair<double, double>>();
            foreach (SignalStrengthDataItem item in this.Items)
            {
                valuesB.Add(new KeyValuePair<double, double>(this.ConvertToWaveDataValue(item.Frequency) + 0.5, item.SiganlB.Value));
            }
            this.bDataPoints = valuesB;
        }

        /// <summary>
        /// １サブバンドのCのデータ
        /// </summary>
        public List<KeyValuePair<double, double>> CDataPoints
        {
            get { return cDataPoints; }
            set
            {
                cDataPoints = value;
                this.RaisePropertyChanged("CDataPoints");
            }
        }

        void GetCDataPoints()
        {
            List<KeyValuePair<double, double>> valuesC = new List<KeyValuePair<double, double>>();
            foreach (SignalStrengthDataItem item in this.Items)
            {
                valuesC.Add(new KeyValuePair<double, double>(this.ConvertToWaveDataValue(item.Frequency) + 0.5, item.SiganlC.Value));
            }
            this.cDataPoints = valuesC;
        }

        public List<KeyValuePair<double, double>> NJLSDataPoints
        {
            get { return njlsDataPoints; }
            set
            {
                njlsDataPoints = value;
                this.RaisePropertyChanged("NJLSDataPoints");
            }
        }

        void GetNJLSDataPoints()
        {
            List<KeyValuePair<double, double>> valuesC = new List<KeyValuePair<double, double>>();
            foreach (SignalStrengthDataItem item in this.Items)
            {
                // NJLS points sit at the chart position plus 0.75, a quarter step to the right of
                // the A, B and C points.
                valuesC.Add(new KeyValuePair<double, double>(this.ConvertToWaveDataValue(item.Frequency) + 0.75, item.NJLS.Value));
            }
            this.njlsDataPoints = valuesC;
        }

        /// <summary>
        /// Maximum Bnad of current
        /// </summary>
        public string CurrentMaxBand
        {
            get { return currentMaxBand; }
            set
            {
                currentMaxBand = value;
                this.RaisePropertyChanged("CurrentMaxBand");
            }

        }

        /// <summary>
        /// Noise Bnad1
        /// </summary>
        public string Noise1SubBand
        {
            get { return noise1SubBand; }
            set
            {
                noise1SubBand = value;
                this.RaisePropertyChanged("Noise1SubBand");
            }

        }

        /// <summary>
        /// Noise Bnad2
        /// </summary>
        public string Noise2SubBand
        {
            get { return noise2SubBand; }
            set
            {
                noise2SubBand = value;
                this.RaisePropertyChanged("Noise2SubBand");
            }

        }

        /// <summary>
        /// 被測定流体
        /// </summary>
        public uint FluidType
        {
            get
            {
                return fluidType;
            }
            set
            {
                // Setting this announces only FluidType. The table and point lists keep their old
                // order until RefreshSubBand runs or the next data update arrives.
                fluidType = value;
                this.RaisePropertyChanged("FluidType");
            }
        }

        /// <summary>
        /// 口径
        /// </summary>
        public uint NominalSize
        {
            get
            {
                return nominalSize;
            }
            set
            {
                nominalSize = value;
                this.RaisePropertyChanged("NominalSize");
            }
        }
    }
}
