/*
 * Drives the frequency analyzer screen: it wires each component view model to its data object,
 * writes latch settings to the device, reads wave and sensor data, and exports them to CSV. A
 * latch command builds an ActionSequence that runs the context's WritePreOperations, then the
 * latch writes. On success it calls UpdateDatas, which reads wave data and sensor data in turn and
 * then fills the band labels. Context.IsBusy is raised at the start of each sequence and lowered
 * in UpdateDatas' success handler. HasWaveData is set only after a successful read and cleared
 * when the latch selection is reset; OnSave does nothing unless it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using LatchSwitchTypes = Welbetor.IA.SELVATRA.Maintenance.UI.Model.LatchSwitchTypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public abstract class FrequencyAnalyzerViewModel : MaintenanceBaseViewModel
    {
        /// <summary>
        /// WaveData and BandData share one SignalStrengthData, so the object the wave read fills
        /// also supplies the MaxBand values used by SetBandData and OnSave. The sensor object reads
        /// the noise ratio but not the flow velocity, which matches the CSV flags set in OnSave.
        /// </summary>
        public FrequencyAnalyzerViewModel()
        {
            DevInfo.DataSource = new DeviceInfoData();
            SignalLevel.DataSource = new SignalLevelData();
            NoiseRatio.DataSource = new AutoManulNoiseRatioData();
            WaveData.DataSource = new SignalStrengthData();
            SensorData.DataSource = new SensorData() { ToReadFlowVelocity = false, ToReadNoiseRatio = true };
            BandData.DataSource = WaveData.DataSource;
        }

        private SignalLevelViewModel signalLevel = new SignalLevelViewModel();

        /// <summary>
        /// Signal Level ViewModel
        /// </summary>
        public SignalLevelViewModel SignalLevel
        {
            get { return signalLevel; }
        }

       private FrequencyBandDataViewModel waveData = new FrequencyBandDataViewModel();

        /// <summary>
        /// Band Data ViewModel
        /// </summary>
        public FrequencyBandDataViewModel WaveData
        {
            get { return waveData; }
            set
            {
                waveData = value;
                this.RaisePropertyChanged("WaveData");
            }
        }

        private BandDataViewModel bandData = new BandDataViewModel();

        /// <summary>
        /// Maximum Band,Noise Band1,Noise Band2 ViewModel
        /// </summary>
        public BandDataViewModel BandData
        {
            get
            {
                return bandData;
            }
        }

        /// <summary>
        /// Declared as SensorDataViewModel but holds the frequency-analyzer subclass.
        /// </summary>
        private SensorDataViewModel sensorData = new FrequencyAnalyzerSensorDataViewModel();
        /// <summary>
        /// Sensor Data ViewModel
        /// </summary>
        public SensorDataViewModel SensorData
        {
            get { return sensorData; }
        }

        private List<ComponentViewModelBase> viewFragments;
        public override List<ComponentViewModelBase> ViewFragments
        {
            get
            {
                // Built on first read and then cached, so a WaveData instance assigned later is
                // not in the list. The list order is the order in which Dispose runs on closing.
                if (viewFragments == null)
                {
                    viewFragments = new List<ComponentViewModelBase>() { DevInfo, LatchExe, LatchSwitch, SignalLevel, NoiseRatio, WaveData, SensorData, BandData };
                }
                return viewFragments;
            }
        }

        public override void DelegateExitEventOperation()
        {
            // Each call adds another handler. When the function closes, every fragment is
            // disposed, which for WaveData detaches its data-updated subscription.
            Context.FunctionClosing += (sc, ec) =>
            {
                if (ViewFragments != null)
                {
                    foreach (var item in ViewFragments)
                    {
                        item.Dispose();
                    }
                }
            };
        }

        protected override void OnLatchExecute(object sender, EventArgs e)
        {
            // Busy is raised before any write and is lowered only in UpdateDatas after a
            // successful read.
            Context.IsBusy = true;
            // Forces the latch switch selection to LATCH_NOW before writing; List.Find yields null
            // if no item has that value.
            LatchSwitch.SelectedAmpLatchItem = LatchSwitch.AmpLatchItems.Find(r => r.ItemValue == LatchSwitchTypes.LATCH_NOW);

            var seq = new ActionSequence();
            // The context's pre-operations run first, then the latch switch write, then the latch
            // execution write.
            seq.ActItems.AddRange(Context.WritePreOperations);
            seq.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = callback => LatchSwitch.WriteLatchSwitchLatest(callback),
                FailedAct = args => OnActionFailed(args, Resources.Resources.ErrorMsg_FailedToSetLatchSwitch)
            });
            seq.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = callback => LatchExe.WritetLatchExe(callback),
                FailedAct = args => OnActionFailed(args, Resources.Resources.ErrorMsg_FailedToSetLatchExe)
            });
            // Only a fully successful sequence reloads the data. A failed step goes to
            // OnActionFailed with that step's message.
            seq.OnSuccessCompleted = () => UpdateDatas();

            seq.Execute();
        }

        protected override void OnRefreshLatchSwitch(object sender, EventArgs e)
        {
            // Any selection other than NO_CHANGE is written to the device and followed by a data
            // reload. NO_CHANGE writes nothing, does not touch IsBusy, and only resets the
            // display.
            if (LatchSwitch.SelectedAmpLatchItem.ItemValue != LatchSwitchTypes.NO_CHANGE)
            {

                Context.IsBusy = true;
                var seq = new ActionSequence();
                seq.ActItems.AddRange(Context.WritePreOperations);
                seq.ActItems.Add(new ActionSequenceItem()
                {
                    ExecuteAct = callback => LatchSwitch.WriteLatchSwitch(callback),
                    FailedAct = args => OnActionFailed(args, Resources.Resources.ErrorMsg_FailedToSetLatchSwitch)
                });
               
                seq.OnSuccessCompleted = () => 
                    {
                        UpdateDatas();
                    };
                seq.Execute();
            }
            else
            {
                // Records NO_CHANGE as the written type, which GetWaveData later exports as the
                // latch switch state.
                LatchSwitch.WroteLatchSwitchTypes = LatchSwitch.SelectedAmpLatchItem.ItemValue;
                LatchSwitch.CheckSelectedAmpLatchItemStatus();
                WaveData.ADataPoints = new List<KeyValuePair<double, double>>();
                WaveData.CDataPoints = new List<KeyValuePair<double, double>>();
                WaveData.BDataPoints = new List<KeyValuePair<double, double>>();
                WaveData.NJLSDataPoints = new List<KeyValuePair<double, double>>();
                WaveData.CurrentMaxBand = string.Empty;
                WaveData.Noise1SubBand = string.Empty;
                WaveData.Noise2SubBand = string.Empty;
                // Clearing this makes OnSave do nothing until the next successful UpdateDatas.
                this.HasWaveData = false;
                SensorData.ClearDisplayContent();
                this.ClearSignalDisplay();
            }
        }

        void ClearSignalDisplay()
        {
            for (int i = 0; i < WaveData.Items.Count; i++)
            {
                WaveData.Items[i].SubBand.DislpayValue = string.Empty;
                WaveData.Items[i].SiganlA.DislpayValue = string.Empty;
                WaveData.Items[i].SiganlB.DislpayValue = string.Empty;
                WaveData.Items[i].SiganlC.DislpayValue = string.Empty;
                WaveData.Items[i].ABRatio.DislpayValue = string.Empty;
                WaveData.Items[i].NJLS.DislpayValue = string.Empty;
                WaveData.Items[i].SubBandType = BandTypes.Unknown;
                // RefreshSubBand drops WaveData's cached list, so each later pass reads a newly
                // built default list of 18 items. After the loop, the table is rebuilt in the
                // current sub-band order on its next read.
                WaveData.RefreshSubBand();
            }
        }
        void UpdateDatas()
        {
            // The wave read runs before the sensor read. SetBandData runs only after both succeed,
            // because it reads MaxBand from the same data source the wave read uses.
            Context.IsBusy = true;
            var seq = new ActionSequence()
            {
                
                ActItems = { 
                            new ActionSequenceItem() 
                            {
                                ExecuteAct = callback => WaveData.DataUpdater.Update(Context, callback),
                                FailedAct = args => OnActionFailed(args, Resources.Resources.ErrorMsg_FailedToUpdateWaveData)                  
                            },
                            new ActionSequenceItem() 
                            {
                                ExecuteAct = callback => SensorData.DataUpdater.Update(Context, callback),
                                FailedAct = args => OnActionFailed(args, Resources.Resources.ErrorMsg_FailedToUpdateSensorData)
                            } 
                      },
               OnSuccessCompleted = () =>
                                    {
                                        SetBandData(); 
                                        Context.IsBusy = false;
                                        // Setting this enables OnSave for the data just read.
                                        this.HasWaveData = true;
                                    }
            };

            seq.Execute();
        }

        void SetBandData()
        {
            // Converts a latched band number n to tick key 18 - n: n = 0 gives key 18 ("SB 0"),
            // and n = 17 gives key 1 ("SB 17"). A key missing from FrequencyTicksDic leaves that
            // label empty.
            int maxBand = 18 - (int)WaveData.DataSource.MaxBand.LatchMaxBand;
            int noiseBand1 = 18 - (int)WaveData.DataSource.MaxBand.LatchNoiseBand1;
            int noiseBand2 = 18 - (int)WaveData.DataSource.MaxBand.LatchNoiseBand2;
            if (FrequencyTicks.FrequencyTicksDic.ContainsKey(maxBand))
            {
                WaveData.CurrentMaxBand = FrequencyTicks.FrequencyTicksDic[maxBand].ToString();
            }
            else
            {
                WaveData.CurrentMaxBand = string.Empty;
            }
            if (FrequencyTicks.FrequencyTicksDic.ContainsKey(noiseBand1))
            {
                WaveData.Noise1SubBand = FrequencyTicks.FrequencyTicksDic[noiseBand1].ToString();
            }
            else
            {
                WaveData.Noise1SubBand = string.Empty;
            }
            if (FrequencyTicks.FrequencyTicksDic.ContainsKey(noiseBand2))
            {
                WaveData.Noise2SubBand = FrequencyTicks.FrequencyTicksDic[noiseBand2].ToString();
            }
            else
            {
                WaveData.Noise2SubBand = string.Empty;
            }
        }

        protected override void OnSave(object parameter)
        {
            // Nothing is saved until a successful read has set HasWaveData.
            if (this.HasWaveData)
            {
                FrequencyAnalyzerDataFile dataFile = new FrequencyAnalyzerDataFile()
                {
                    OutputFlowVelocity = false,
                    OutputLatchNoiseRatio = true
                };
                GetWaveData(ref dataFile);
                string filepath=string.Empty;
                // When the dialog returns false nothing is written. A failed write shows the
                // resource message followed by the file's ErrorMessage.
                if(dataFile.SaveFileDialog(out filepath))
                {
                    if (!dataFile.SaveToCSV(filepath))
                    {
                        string message = Resources.Resources.ErrorMsg_FailedToSaveCSVFile + dataFile.ErrorMessage;
                        Context.UIFrame.ShowMessageBox(message);
                    }
                }
              
            }
        }

        /// <summary>
        /// Values come from the components' data sources with two exceptions. The latch switch type
        /// is the last written type, not the current selection, and the per-band rows come from the
        /// WaveData table.
        /// </summary>
        private void GetWaveData(ref FrequencyAnalyzerDataFile dataFile)
        {
            //デバイス情報
            dataFile.DeviceInformations = DevInfo.DataSource.DevicenInfos;
            dataFile.IsIntegral = DevInfo.DataSource.IsIntegral;
            //ラッチ切替状態
            dataFile.LatchSwitchType = LatchSwitch.WroteLatchSwitchTypes;
            //信号レベル値:SignalLevel
            dataFile.SignalLevel = SignalLevel.DataSource.SignalLevel;
            //自動手動切替:NoiseBalanceModes
            dataFile.NoiseBalanceMode = NoiseRatio.DataSource.NoiseBalanceMode;
            //NO比率が【自動】の場合、NO比率（自動）パラメータから取得したラッチ済みNO比率の値:RatioLatch
            //NO比率が【手動】の場合、NO比率（手動）パラメータで設定した値:RatioSet
            dataFile.NoiseRatio = NoiseRatio.DataSource.NoiseBalanceMode == NoiseBalanceModes.Auto ? NoiseRatio.DataSource.NoiseRatioAuto : NoiseRatio.DataSource.NoiseRaitoManual;

            dataFile.VortexFrequency = SensorData.DataSource.VortexFrequency;
            dataFile.FlowVelocity = SensorData.DataSource.FlowVelocity;
            dataFile.LatchNoiseRatio = SensorData.DataSource.LatchNoiseRatio;
            dataFile.AlarmNo = SensorData.DataSource.AlarmNo;
            dataFile.DateAndTime = SensorData.DataSource.DateAndTime;
            dataFile.OperationTime = SensorData.DataSource.OperationTime;

            dataFile.MaxBand = BandData.DataSource.MaxBand;

            List<SignalStrenthData> waveDatas = new List<SignalStrenthData>();
            Array subBands = WaveData.GetSubBandFrequencyArray();
            int count = 0;
            foreach (Welbetor.IA.SELVATRA.Maintenance.Datatypes.FrequencySections format in subBands)
            {
                SignalStrenthData data = new SignalStrenthData()
                {
                    Frequency = format,
                };
                // Pairs each sub-band value with the WaveData row at the same index. Once the rows
                // run out the remaining sub-bands are skipped, so the file holds at most as many
                // rows as the table.
                if (count < WaveData.Items.Count)
                {
                    data.SubBand = WaveData.Items[count].SubBand.Value;
                    data.SiganlA = WaveData.Items[count].SiganlA.Value;
                    data.SiganlB = WaveData.Items[count].SiganlB.Value;
                    data.SiganlC = WaveData.Items[count].SiganlC.Value;
                    data.NJLS = WaveData.Items[count].NJLS.Value;
                    waveDatas.Add(data);
                    count++;
                }

            }
            dataFile.SignalStrenthData = waveDatas;
        }

    }

    public class FrequencyTicks
    {
        /// <summary>
        /// Key k maps to "SB (18 - k)" for k from 1 to 18, and key 19 maps to a single space.
        /// SetBandData and the axis label converter look up the same keys.
        /// </summary>
        public static Dictionary<int, string> FrequencyTicksDic = new Dictionary<int, string>() 
                              { {1,"SB 17"},{2,"SB 16"},{3,"SB 15"},{4,"SB 14"},
                                {5,"SB 13"},{6,"SB 12"},{7,"SB 11"},{8,"SB 10"},
                                {9,"SB 9"},{10,"SB 8"},{11,"SB 7"},{12,"SB 6"},
                                {13,"SB 5"},{14,"SB 4"},{15,"SB 3"},{16,"SB 2"},
                                {17,"SB 1"},{18,"SB 0"},{19," "}};
    }
}
