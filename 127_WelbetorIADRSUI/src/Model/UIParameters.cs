/*
 * Holds the DRS UI's single shared tank configuration and calculation results in a singleton whose
 * property setters raise change notifications for binding. Loading, saving and device writes are
 * handed to TankUIParametersAccess and TankResultsAccess, parameters first and results second, and
 * the two outcomes are merged into one callback. After a successful parameter transfer, the body
 * shape and setting mode are recorded in LastTankType and LastSettingMode, which
 * MatchLastSelection later compares with the current selection. NumOfPoints is kept between 1 and
 * 30 and follows the size of TankResults, and ConvertToBytes and ReadFromBytes pack and unpack
 * point count, memo and parameters in a fixed order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;
using WPF.MVVM.Componets;

namespace Welbetor.IA.DRS.UI.Model
{
    /// <summary>
    /// UIパラメタクラス
    /// データベース、デバイスからのデータの読み書き、値の保持を行います。
    /// </summary>
    public class UIParameters : ObservableObject
    {        
        /// <summary>
        /// The field initializer creates the instance before the static constructor runs, so the
        /// static constructor body can call LoadDefault on it.
        /// </summary>
        private static UIParameters instance=new UIParameters();
        private TankParameters parameters = new TankParameters();
        /// <summary>
        /// Starts at -1 cast to the enum, so unless some member has that value, MatchLastSelection
        /// reports false until a successful load, save or device write stores the real body shape.
        /// </summary>
        private BodyShapes lastTankType = (BodyShapes)(-1);
        /// <summary>
        /// Uses the same -1 starting value as lastTankType and is compared with SettingMode in
        /// MatchLastSelection.
        /// </summary>
        private TankSettingModes lastSettingMode = (TankSettingModes)(-1);
        private StartModes startMode;
        private TankSettingModes settingMode;

        private DataSources dataSource;

        private IList<TankCalculationResult> tankResults = new List<TankCalculationResult>();
        /// <summary>
        /// Default point count; the NumOfPoints setter keeps later values within 1 to 30.
        /// </summary>
        private int numOfPoints = 19;
        private string tankMemo=string.Empty;
        private bool isDeviceOnline;

        private UIParameters()
        {
            // SettingMode is set before DataSource, so the File-to-Default reset in the
            // SettingMode setter sees DataSource's default value; the next line then sets
            // DataSource to Default in either case.
            SettingMode = TankSettingModes.UiMode;
            DataSource = DataSources.Default;
        }


        static UIParameters()
        {
            // Starts the default load as soon as the type is first used; the callback discards the
            // result and error, so a failure here is not reported.
            instance.LoadDefault((r,e) => { });            
        }

        public static UIParameters Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Tankパラメタ
        /// </summary>

        public TankParameters Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
                this.RaisePropertyChanged("Parameters");
            }
        }

        /// <summary>
        /// 最後に適用したTankタイプ
        /// </summary>
        public BodyShapes LastTankType
        {
            get
            {
                return lastTankType;
            }
            set
            {
                lastTankType = value;
                this.RaisePropertyChanged("LastTankType");
            }
        }
       
        /// <summary>
        /// 最後に適用した設定モード
        /// </summary>
        public TankSettingModes LastSettingMode
        {
            get
            {
                return lastSettingMode;
            }
            set
            {
                lastSettingMode = value;
                this.RaisePropertyChanged("LastSettingMode");
            }
        }

        /// <summary>
        /// 起動モード(新規 or インポート)
        /// </summary>
        public StartModes StartMode
        {
            get
            {
                return startMode;
            }
            set
            {
                startMode = value;
                this.RaisePropertyChanged("StartMode");
            }
        }

        /// <summary>
        /// Tankタンクタイプ設定モード
        /// </summary>
        public TankSettingModes SettingMode
        {
            get
            {
                return settingMode;
            }
            set
            {
                settingMode = value;
                // User-defined mode cannot keep File as its data source. Switching into it while
                // File is selected forces DataSource back to Default, which raises its own change
                // notification before SettingMode's.
                if (settingMode == TankSettingModes.UserDefinedMode && DataSource == DataSources.File)
                {
                    DataSource = DataSources.Default;
                }
                this.RaisePropertyChanged("SettingMode");
            }
        }

        /// <summary>
        /// 計算結果データソース
        /// </summary>
        public DataSources DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
                this.RaisePropertyChanged("DataSource");
            }
        }


        /// <summary>
        /// Tank計算結果
        /// </summary>
        public IList<TankCalculationResult> TankResults
        {
            get
            {
                return tankResults;
            }
            set
            {
                tankResults = value;
                // Keeps NumOfPoints in step with the list length. The NumOfPoints setter rejects a
                // count of 0 or above 30, so NumOfPoints then keeps its old value. The new list
                // must not be null because Count is read.
                if (tankResults.Count != NumOfPoints)
                {
                    NumOfPoints = tankResults.Count;
                }
                this.RaisePropertyChanged("TankResults");
            }
        }

        /// <summary>
        /// 最大ポイント数
        /// </summary>
        public int MaxNumOfPoints
        {
            // Fixed at 30, the same upper bound that the NumOfPoints setter and the ValidPoints
            // check in TankResultsFile.Load enforce.
            get { return 30; }
        }

        /// <summary>
        /// ポイント数
        /// </summary>
        public int NumOfPoints
        {
            get
            {
                return numOfPoints;
            }
            set
            {
                // Values of 0, negatives and values above 30 are silently ignored rather than
                // clamped, and an unchanged value raises no notification.
                if (value > 0 && value <= 30)
                {
                    if (numOfPoints != value)
                    {
                        numOfPoints = value;
                       
                        this.RaisePropertyChanged("NumOfPoints");
                    }
                }
            }
        }

        /// <summary>
        /// タンクのメモ
        /// </summary>
        public string TankMemo
        {
            get
            {
                return tankMemo;
            }
            set
            {
                tankMemo = value;
                this.RaisePropertyChanged("TankMemo");
            }
        }


        /// <summary>
        /// データベースからデフォルトの値を設定します
        /// </summary>
        /// <param name="onLoaded"></param>
        internal void LoadDefault(Action<bool, string> onLoaded)
        {
            // Results load only after the parameters load succeeds. On a parameters failure,
            // onLoaded receives that failure directly and results are not touched.
            new TankUIParametersAccess().LoadDefault((result, error) =>
            {
                if (result)
                {
                    new TankResultsAccess().LoadDefault(onLoaded);
                }
                else
                {
                    onLoaded(result, error);
                }
            });
         
        }

        /// <summary>
        /// データベースから値をロードします
        /// </summary>
        /// <param name="data"></param>
        internal void LoadDataSet(IUIDataAccessAgent data, Action<bool,string> onLoaded)
        {
            new TankUIParametersAccess().LoadFromDataset(data, (parametersSucceeded, parametersError) =>
            {
                if (parametersSucceeded)
                {
                    // Records the selection that now matches the stored data, for
                    // MatchLastSelection.
                    LastTankType = Parameters.Body;
                    LastSettingMode = SettingMode;
                }

                // Results load even when the parameters failed; the combined result reports the
                // first error, parametersError when parameters failed, otherwise resultsError.
                new TankResultsAccess().LoadFromDataset(data, (resultsSucceeded,resultsError) => 
                {              
                    onLoaded(parametersSucceeded && resultsSucceeded ,parametersSucceeded?resultsError:parametersError);
                
                });
            
            });
          
        }

        /// <summary>
        /// データベースから値を保存します
        /// </summary>
        /// <param name="data"></param>
        internal void SaveToDataset(IUIDataAccessAgent data, Action<bool, string> onSaved)
        {
            new TankUIParametersAccess().SaveToDataset(data, (parametersSucceeded, parametersError) =>
            {
                if (parametersSucceeded)
                {
                    // Same bookkeeping as after a load: the saved parameters become the reference
                    // selection even if the results save that follows fails.
                    LastTankType = Parameters.Body;
                    LastSettingMode = SettingMode;
                }

                new TankResultsAccess().SaveToDataset(data,(resultsSucceeded,resultsError) => {
                    onSaved(parametersSucceeded && resultsSucceeded, parametersSucceeded ? resultsError : parametersError);
                });

            });
        }


        internal void WriteToDevice(IUIDataAccessAgent data, Action<bool, string> onSaved)
        {
            // Parameters go to the dataset through SaveToDataset, while only the results are sent
            // through TankResultsAccess.WriteToDevice. The combined callback follows the same
            // first-error rule as LoadDataSet.
            new TankUIParametersAccess().SaveToDataset(data, (parametersSucceeded, parametersError) =>
            {
                if (parametersSucceeded)
                {
                    LastTankType = Parameters.Body;
                    LastSettingMode = SettingMode;
                }

                new TankResultsAccess().WriteToDevice(data, (resultsSucceeded, resultsError) =>
                {
                    onSaved(parametersSucceeded && resultsSucceeded, parametersSucceeded ? resultsError : parametersError);
                });

            });
        
        }

        /// <summary>
        /// ファイルから値をロードします
        /// </summary>
        /// <param name="filePath"></param>
        internal void LoadTankParametersFile(String filePath,Action<bool, string> onLoaded)
        {
            // File loads and saves handle parameters and results separately, with no combined
            // callback and no update of LastTankType or LastSettingMode.
            new TankUIParametersAccess().LoadFromFile(filePath, onLoaded);
        }

        /// <summary>
        /// ファイルへ値を保存します
        /// </summary>
        internal void SaveTankParametersFile(String filePath, Action<bool, string> onSaved)
        {
            new TankUIParametersAccess().SaveToFile(filePath, onSaved);
        }

        internal void LoadTankResultsFile(String filePath, Action<bool,string> onLoaded)
        {
            new TankResultsAccess().LoadFromFile(filePath, onLoaded);
        }

        internal void SaveTankResultsFile(String filePath, Action<bool, string> onSaved)
        {
            new TankResultsAccess().SaveToFile(filePath, onSaved);
        }

        /// <summary>
        /// 区間数に応じた配分で計算結果を作成する
        /// </summary>
        /// <param name="dataNum"></param>
        /// <returns></returns>
        public IList<TankCalculationResult> CreateEqualIntervalResult(int dataNum)
        {
            IList<TankCalculationResult> results = new List<TankCalculationResult>();
            // Spreads dataNum points evenly over 0 to 100, excluding both ends. For dataNum 19 the
            // interval is 100/20 = 5, giving 5, 10, … 95, with Volume equal to Pressure at each
            // point. A dataNum of zero or less yields an empty list.
            double interval = 100.0 / (dataNum + 1);
            for (int i = 1; i <= dataNum; i++)
            {
                results.Add(new TankCalculationResult(){Volume=i*interval,Pressure=i*interval});
            }
            return results;
        }

        /// <summary>
        /// 指定ポイント数配列Create and Zero処理関数
        /// </summary>
        /// <param name="dataNum">Number of Calculation Points</param>
        public IList<TankCalculationResult> CreateZeroResult(int dataNum)
        {
            IList<TankCalculationResult> results = new List<TankCalculationResult>();
            // Produces exactly dataNum zero-valued points; a dataNum of zero or less gives an
            // empty list.
            for (int i = 1; i < (dataNum + 1); i++)
            {
                results.Add(new TankCalculationResult(){Volume=0,Pressure = 0});
            }
            return results;
        }

        /// <summary>
        /// バイト配列に変換
        /// </summary>
        /// <returns></returns>
        public byte[] ConvertToBytes()
        {
            List<byte> results = new List<byte>();
            // Layout is a 4-byte point count, a 4-byte memo length, the memo bytes, then the
            // parameters' own bytes. BitConverter uses the machine's byte order, and ReadFromBytes
            // reads the fields back in the same order.
            results.AddRange(BitConverter.GetBytes(NumOfPoints));
            // ASCII encodes one byte per character, so the character count equals the number of
            // memo bytes written next; characters outside ASCII become '?'.
            results.AddRange(BitConverter.GetBytes(TankMemo.Length));
            results.AddRange(ASCIIEncoding.ASCII.GetBytes(TankMemo));
            results.AddRange(Parameters.ConvertToBytes());
            return results.ToArray();

        }

        /// <summary>
        /// バイト配列から読み込み
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public bool ReadFromBytes(byte[] datas)
        {
            bool result = true;
            try
            {
                int index = 0;
                // Fields are assigned as they are read, so if a later step throws, the earlier
                // assignments stay applied while the method returns false. A count outside 1 to 30
                // is ignored by the NumOfPoints setter without failing.
                NumOfPoints = BitConverter.ToInt32(datas, index);
                index += 4;
                int length = BitConverter.ToInt32(datas, index);
                index += 4;
                TankMemo = Encoding.ASCII.GetString(datas, index, length);
                index += length;
                // Everything after the memo is handed to TankParameters.ConvertFromBytes.
                Parameters = TankParameters.ConvertFromBytes(datas.Skip(index).ToArray());
            }
            catch
            {
                // Any exception, such as one from a truncated or null array, becomes a false
                // result instead of propagating.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// デバイスからTankResultsを読み取る
        /// </summary>
        /// <param name="data"></param>
        /// <param name="onLoaded"></param>
        internal void LoadTankResultsFromDevice(IUIDataAccessAgent data, Action<bool, string> onLoaded)
        {
            new TankResultsAccess().LoadFromDevice(data, onLoaded);
        }

        /// <summary>
        /// デバイスとの通信が可能かどうか
        /// </summary>
        public bool IsDeviceOnline
        {
            get { return isDeviceOnline; }
            private set { isDeviceOnline = value; }
        }

        /// <summary>
        /// デバイスのオンライン状態を更新する
        /// </summary>
        /// <param name="data"></param>
        /// <param name="onUpdated"></param>
        internal void UpdateDtmOnlineState(IUIDataAccessAgent data, Action<bool, string> onUpdated)
        {
            new UpdateDtmOnlineState().GetOnlineState(data, (r, e) => 
            { 
                // Caches the reported online state before forwarding the result, so IsDeviceOnline
                // is current when onUpdated runs.
                IsDeviceOnline = r;
                onUpdated(r, e); 
            });
        }

        internal bool MatchLastSelection()
        {
            // True only when the current body shape and setting mode equal those recorded by the
            // last successful parameters load, save or device write.
            return LastTankType == Parameters.Body && LastSettingMode == SettingMode;
        }
    }   
}
