/*
 * Turns a signal-strength response into two display lists: one SignalStrengthDataItem per
 * frequency section and one BandDataItem per known band. ParseResponseMessage must call
 * UpdateBandData first, because CheckSubBandTyple compares each section's sub band with the
 * MaxBand that call just stored. Both lists are built lazily by their getters. Items is replaced
 * by a new list on each response that carries section data, while the BandDataItems rows are kept
 * and updated in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using System.Windows;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class SignalStrengthData : MonitorBaseDataUpdater<ReadSignalStrengthDataRequestMessage, ReadSignalStrengthDataResponseMessage>
    {
        /// <summary>
        /// On first read this list holds one blank row per FrequencyStrenghTypes value.
        /// UpdateSignalStrengthDataItems later replaces it with a new list.
        /// </summary>
        private List<SignalStrengthDataItem> items;
        public List<SignalStrengthDataItem> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<SignalStrengthDataItem>();
                    foreach (var freq in Enum.GetValues(typeof(FrequencyStrenghTypes)))
                    {
                        items.Add(new SignalStrengthDataItem() { Frequency = (FrequencyStrenghTypes)freq });
                    }

                }
                return items;
            }
        }

        private List<BandDataItem> bandDataItems;
        public List<BandDataItem> BandDataItems
        {
            get
            {
                if (bandDataItems == null)
                {
                    bandDataItems = new List<BandDataItem>();
                    foreach (var freq in Enum.GetValues(typeof(BandTypes)))
                    {
                        // Unknown is skipped so that only real bands get a row. UpdateBandData
                        // expects rows for MaxBand, NRcalBand1 and NRcalBand2 to exist here; if
                        // one were missing, Find would return null and ConvertToBandDataItem would
                        // throw on it.
                        if (freq.Equals(BandTypes.Unknown))
                            continue;
                        bandDataItems.Add(new BandDataItem() { Band = (BandTypes)freq });
                    }
                }
                return bandDataItems;
            }
        }

        public List<SignalStrenthData> SignalStrenthData{ get; set; }
        /// <summary>
        /// Stored before the section rows are rebuilt, because CheckSubBandTyple reads its latch
        /// band numbers.
        /// </summary>
        public BandData MaxBand { get; set; }
        public BandData NRcalBand_1 { get; set; }
        public BandData NRcalBand_2 { get; set; }

        private void UpdateBandData(BandData maxBand, BandData nRcalBand_1, BandData nRcalBand_2)
        {
            MaxBand = maxBand;
            NRcalBand_1 = nRcalBand_1;
            NRcalBand_2 = nRcalBand_2;

            // Each band from the response is copied into the row of the matching BandTypes, found
            // by value, not by list position.
            var UiBandDataItem = BandDataItems.Find((i) => { return i.Band == BandTypes.MaxBand; });
            ConvertToBandDataItem(maxBand, UiBandDataItem);

            UiBandDataItem = BandDataItems.Find((i) => { return i.Band == BandTypes.NRcalBand1; });
            ConvertToBandDataItem(nRcalBand_1, UiBandDataItem);

            UiBandDataItem = BandDataItems.Find((i) => { return i.Band == BandTypes.NRcalBand2; });
            ConvertToBandDataItem(nRcalBand_2, UiBandDataItem);
        }

        private void ConvertToBandDataItem(BandData src, BandDataItem tar)
        {
            // A null band in the response sets the row's four values to zero rather than leaving
            // the old numbers in place.
            tar.SubBand.Value = src == null ? 0:src.SubBand;
            tar.SiganlA.Value = src == null ? 0 : src.SiganlA;
            tar.SiganlB.Value = src == null ? 0 : src.SiganlB;
            tar.SiganlC.Value = src == null ? 0 : src.SiganlC;
        }

        private void UpdateSignalStrengthDataItems(SignalStrenthData[] responses)
        {
            // When the response has no section array, Items and SignalStrenthData keep their
            // previous contents.
            if (responses != null)
            {
                List<SignalStrenthData> FrequencyBandDatas = responses.ToList();
                SignalStrenthData = FrequencyBandDatas;

                // The list is rebuilt in FrequencySections order, so each section gets exactly one
                // row whether or not the response has data for it. If two entries share a section,
                // Find takes the first.
                items = new List<SignalStrengthDataItem>();
                foreach (var freq in Enum.GetValues(typeof(FrequencySections)))
                {
                    var BandDataFound = FrequencyBandDatas.Find((r) => { return r.Frequency == (FrequencySections)freq; });
                    if(BandDataFound != null)
                    {
                        SignalStrengthDataItem foundItem = new SignalStrengthDataItem() { Frequency = (FrequencyStrenghTypes)BandDataFound.Frequency };
                        foundItem.SubBand.Value = BandDataFound.SubBand;
                        foundItem.SiganlA.Value = BandDataFound.SiganlA;
                        foundItem.SiganlB.Value = BandDataFound.SiganlB;
                        foundItem.SiganlC.Value = BandDataFound.SiganlC;
                        // For example, signal A 6 and signal B 3 give 2. A zero B gives 0 instead
                        // of infinity or NaN.
                        foundItem.ABRatio.Value = CalculateABRatio(foundItem.SiganlA.Value, foundItem.SiganlB.Value);
                        foundItem.NJLS.Value = BandDataFound.NJLS;
                        // Tags the row with the band whose latch number equals this section's sub
                        // band, or Unknown when none matches.
                        foundItem.SubBandType = CheckSubBandTyple(BandDataFound.SubBand);

                        items.Add(foundItem);
                    }
                    else
                    {
                        // Sections missing from the response get a blank row, so the row count
                        // stays the same from one response to the next.
                        items.Add(new SignalStrengthDataItem() { Frequency = (FrequencyStrenghTypes)freq});
                    }
                }
            }
        }

        private double CalculateABRatio(double signalAValue,double signalBValue)
        {
            // The check is for exact zero only, so a very small nonzero B still gives a large
            // ratio.
            if (signalBValue == 0)
                return 0;
            else
                return signalAValue / signalBValue;
        }

        private BandTypes CheckSubBandTyple(int foundItemSubBand)
        {
            BandTypes result = BandTypes.Unknown;
            // If MaxBand is null, the member access throws, and the empty catch leaves the result
            // as Unknown.
            try
            {
                // The order of the checks matters: if the max band and a noise band carry the same
                // number, MaxBand wins, then NRcalBand1.
                if (foundItemSubBand == MaxBand.LatchMaxBand)
                {
                    result = BandTypes.MaxBand;
                }
                else if (foundItemSubBand == MaxBand.LatchNoiseBand1)
                {
                    result = BandTypes.NRcalBand1;
                }
                else if (foundItemSubBand == MaxBand.LatchNoiseBand2)
                {
                    result = BandTypes.NRcalBand2;
                }
            }
            catch (Exception)
            { 
            
            }
            return result;
        }

        protected override ReadSignalStrengthDataRequestMessage CreateRequestMessage()
        {
            return new ReadSignalStrengthDataRequestMessage();
        }

        protected override void ParseResponseMessage(ReadSignalStrengthDataResponseMessage response)
        {
            // Must run before the section update, which reads MaxBand to classify each sub band.
            UpdateBandData(response.MaxBand, response.NRcalBand_1, response.NRcalBand_2);
            UpdateSignalStrengthDataItems(response.SignalStrenthData);
            // Raised once, after both lists are current.
            RaiseDataUpdateEvent();
        }
    }
}
