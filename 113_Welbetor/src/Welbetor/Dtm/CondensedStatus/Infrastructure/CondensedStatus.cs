/*
 * Holds one condensed-status row: a byte and bit position, its status map, its parent positions,
 * whether it is used, and its label, help text and alarm code, all serializable as a data
 * contract. Map is the current value and OrgMap the baseline; comparing the two tells whether the
 * row is being edited, and copying one onto the other either reverts or commits the edit. Map
 * changes driven by triggers, and the results of applying them, go through a state object kept in
 * MapState: each call hands the row to the current state and stores whichever state comes back.
 * ParentInfo pairs a parent byte with a parent bit and builds arrays of such pairs. Test and debug
 * methods render a row as one tab-separated line.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.Dtm.CondensedStatus.Infrastructure
{
    /// <summary>
    /// Model属性
    /// </summary>
    [DataContract]
    public class CondensedStatus
    {
        #region フィールド

        private StatusMap map;
        private ParentInfo[] parentInfo;
        /// <summary>
        /// Not a data member, so it is not serialized; when it is null, including after
        /// deserialization, the MapState getter creates a Loaded state on first read.
        /// </summary>
        private CondensedStatusMapState mapState;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CondensedStatus()
        {
            // Starts as an unused, unnamed row at byte 0, bit 0 with no effect. ParentInfo is left
            // null, so TestOutputAll, which iterates it, needs an array assigned first.
            this.StatusByte = 0;
            this.StatusBit = 0;
            this.Map = StatusMap.NoEffect;
            this.ParentByte = 0;
            this.ParentBit = 0;
            this.Utilization = Use.NotUsed;
            this.Label = "";
            this.Help = "";
            this.AlarmNoString = "";
            this.ParentInfo = null;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CondensedStatus(UInt32 statusByte, UInt32 statusBit, StatusMap map, UInt32 parentByte, UInt32 parentBit, Use utilization, string label, string help, string alarmNoStr)
        {
            // This overload fills the single ParentByte and ParentBit pair and leaves ParentInfo
            // null.
            this.StatusByte = statusByte;
            this.StatusBit = statusBit;
            this.Map = map;
            this.ParentByte = parentByte;
            this.ParentBit = parentBit;
            this.Utilization = utilization;
            this.Label = label;
            this.Help = help;
            this.AlarmNoString = alarmNoStr;
        }

        /// <summary>
        /// A row that carries no name, description or alarm code (empty strings).
        /// </summary>
        public CondensedStatus(UInt32 statusByte, UInt32 statusBit, StatusMap map, ParentInfo[] parentInfo, Use utilization)
            : this(statusByte, statusBit, map, parentInfo, utilization, "", "", "")
        {
        }

        /// <summary>
        /// A row with a name and description but no alarm code (empty string).
        /// </summary>
        public CondensedStatus(UInt32 statusByte, UInt32 statusBit, StatusMap map, ParentInfo[] parentInfo, Use utilization, string label, string help)
            : this(statusByte, statusBit, map, parentInfo, utilization, label, help, "")
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CondensedStatus(UInt32 statusByte, UInt32 statusBit, StatusMap map, ParentInfo[] parentInfo, Use utilization, string label, string help, string alarmNoStr)
        {
            // This overload fills ParentInfo instead, and ParentByte and ParentBit keep their
            // default of 0. The two shorter ParentInfo overloads chain here with empty strings for
            // the missing texts.
            this.StatusByte = statusByte;
            this.StatusBit = statusBit;
            this.Map = map;
            this.ParentInfo = parentInfo;
            this.Utilization = utilization;
            this.Label = label;
            this.Help = help;
            this.AlarmNoString = alarmNoStr;
        }

        #region プロパティ

        /// <summary>
        /// byte番号
        /// </summary>
        [DataMember]
        public UInt32 StatusByte { get; private set; }
        /// <summary>
        /// bit番号
        /// </summary>
        [DataMember]
        public UInt32 StatusBit { get; private set; }
        /// <summary>
        /// マップ
        /// </summary>
        [DataMember]
        public StatusMap Map
        {
            get
            {
                return this.map;
            }
            set
            {
                if (this.map != value)
                {
                    this.map = value;
                }
            }
        }
        /// <summary>
        /// 親バイト番号
        /// </summary>
        [DataMember]
        public UInt32 ParentByte { get; private set; }
        /// <summary>
        /// 親ビット番号
        /// </summary>
        [DataMember]
        public UInt32 ParentBit { get; private set; }
        /// <summary>
        /// 使用/未使用
        /// </summary>
        [DataMember]
        public Use Utilization { get; private set; }
        /// <summary>
        /// ラベル
        /// </summary>
        [DataMember]
        public string Label { get; private set; }
        /// <summary>
        /// ヘルプ
        /// </summary>
        [DataMember]
        public string Help { get; private set; }
        /// <summary>
        /// シミュレーションビット
        /// </summary>
        [DataMember]
        public bool SimulationBit { get; set; }
        /// <summary>
        /// シミュレーションビットを書き換えるか
        /// </summary>
        [DataMember]
        public bool IsWriteSimulationBit { get; set; }
        /// <summary>
        /// 親バイト番号とビット番号
        /// </summary>
        [DataMember]
        public ParentInfo[] ParentInfo
        {
            get
            {
                return this.parentInfo;
            }
            set
            {
                this.parentInfo = value;
            }
        }
        /// <summary>
        /// アラーム番号
        /// </summary>
        [DataMember]
        public string AlarmNoString { get; private set; }
        /// <summary>
        /// 工場出荷時の設定値
        /// </summary>
        [DataMember]
        public StatusMap OrgMap { get; set; }
        /// <summary>
        /// 状態
        /// </summary>
        public CondensedStatusMapState MapState 
        {
            get
            {
                if (this.mapState == null)
                {
                    // The factory singleton supplies the starting Loaded state, so readers of
                    // MapState never get null.
                    this.mapState = CondensedStatusMapStateFactory.Instance.CreateState(CondensedStatusMapStateType.Loaded);
                }
                return this.mapState;
            }
            set
            {
                this.mapState = value;
            }
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// マップの状態マップを書き換える
        /// </summary>
        /// <param name="newMap"></param>
        /// <param name="trigger"></param>
        public void ChangeStatusMap(StatusMap newMap, CondensedStatusMapTriggerType trigger)
        {
            // The current state is given this row, the requested map and the trigger, and it
            // returns the state to continue from, which replaces the old one.
            this.MapState = this.MapState.ChangeStatusMap(this, newMap, trigger);
        }

        /// <summary>
        /// 工場出荷時の設定値を適用する
        /// </summary>
        public void OrgMapToMap()
        {
            // Reverts an edit: afterwards Map equals OrgMap, so IsEditing returns false.
            this.Map = this.OrgMap;
        }

        /// <summary>
        /// マップを工場出荷時の設定値にする
        /// </summary>
        public void MapToOrgMap()
        {
            // Commits the current map as the new baseline, which also makes IsEditing return
            // false.
            this.OrgMap = this.Map;
        }

        /// <summary>
        /// 引数で受けた成否で状態を更新する
        /// </summary>
        /// <param name="isSuccess"></param>
        public void SetApplyState(bool isSuccess)
        {
            // The current state turns the success or failure of the apply into its successor
            // state, which replaces it.
            this.MapState = this.MapState.SetApplyState(isSuccess);
        }

        /// <summary>
        /// 編集状態かどうか
        /// </summary>
        public bool IsEditing()
        {
            // Editing means Map differs from OrgMap; for example, Map C with OrgMap F is editing,
            // while Map F with OrgMap F is not.
            if (this.Map != this.OrgMap )
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// テスト出力用メソッド
        /// </summary>
        public string TestOutputAll()
        {
            // string.Format() で。タブを混ぜると ToString() がよばれなくなるので.....
            string retVal = string.Empty;
            // Fields go out tab-separated in this order: byte, bit, Map, OrgMap, a byte and bit
            // per parent, Utilization, Label, Help, AlarmNoString. With two parents the line has
            // 12 fields and no trailing tab.
            retVal += Convert.ToString(StatusByte);
            retVal += "\t";
            retVal += Convert.ToString(StatusBit);
            retVal += "\t";
            retVal += string.Format("{0}", Map);
            retVal += "\t";
            retVal += string.Format("{0}", OrgMap);
            retVal += "\t";
            // Needs a non-null ParentInfo; each parent adds its byte and its bit, each followed by
            // a tab.
            foreach (ParentInfo parent in ParentInfo)
            {
                retVal += Convert.ToString(parent.ParentByte);
                retVal += "\t";
                retVal += Convert.ToString(parent.ParentBit);
                retVal += "\t";
            }
            retVal += string.Format("{0}", Utilization);
            retVal += "\t";
            retVal += Label;
            retVal += "\t";
            retVal += Help;
            retVal += "\t";
            retVal += AlarmNoString;
            return retVal;
        }

        /// <summary>
        /// テスト出力用メソッド
        /// </summary>
        public string TestOutput()
        {
            // string.Format() で。タブを混ぜると ToString() がよばれなくなるので.....
            string retVal = string.Empty;
            // A shorter, tagged form for reading by eye. Unlike TestOutputAll it shows the name of
            // the current state, and reading MapState creates a Loaded state if none exists yet.
            retVal += Label;
            retVal += "\t";
            retVal += string.Format("[Map]{0}", Map);
            retVal += "\t";
            retVal += string.Format("[OrgMap]{0}", OrgMap);
            retVal += "\t";
            retVal += string.Format("[Used/NotUsed]{0}", Utilization);
            retVal += "\t";
            retVal += string.Format("[State]{0}", MapState.TypeString);
            return retVal;
        }

        #endregion

        #region DEBUG出力

        /// <summary>
        /// デバッグライン出力
        /// </summary>
        /// <param name="header"></param>
        /// <param name="footer"></param>
        public void DebugWriteLine(string header, string footer)
        {
            // Rows without a label are not logged at all.
            if (string.IsNullOrEmpty(this.Label))
            {
                return;
            }

            var sb = string.Empty;
            sb += header;
            sb += "\t";
            sb += string.Format("[Model    ]");
            sb += "\t";
            sb += string.Format("[Label]{0}", this.Label);
            sb += "\t";
            sb += string.Format("[Map   ]{0}", this.Map);
            sb += "\t";
            sb += string.Format("[OrgMap   ]{0}", this.OrgMap);
            sb += "\t";
            sb += string.Format("[State]{0}", this.MapState.TypeString);
            sb += "\t";
            sb += footer;
            // The line goes to the shared map-state log through the Logger singleton, which opens
            // that file the first time it is used.
            Logger.Instance.CStatusMapStateLogger.WriteLine(sb);
        }
        #endregion
    }

    /// <summary>
    /// One parent position, a byte number and a bit number, serialized as a data contract.
    /// </summary>
    [DataContract]
    public class ParentInfo
    {
        /// <summary>
        /// Pairs the two arrays by index; for example, bytes {3, 1} and bits {0, 7} give the
        /// parents (3, 0) and (1, 7).
        /// </summary>
        public static ParentInfo[] NewParentArray(UInt32[] bytes, UInt32[] bits)
        {
            var p = new ParentInfo[bytes.Length];
            for (int i = 0; i < bits.Length; i++)
            {
                p[i] = new ParentInfo(bytes[i], bits[i]);
            }

            return p;
        }

        public static ParentInfo[] NewParentArray()
        {
            // The fallback when a row names no parent: a single parent at byte 0, bit 0.
            return new ParentInfo[] { new ParentInfo(0, 0) };
        }

        public ParentInfo(UInt32 parentByte, UInt32 parentBit)
        {
            this.ParentByte = parentByte;
            this.ParentBit = parentBit;
        }

        public ParentInfo()
        {
            this.ParentByte = 0;
            this.ParentBit = 0;
        }

        /// <summary>
        /// 親バイト番号
        /// </summary>
        [DataMember]
        public UInt32 ParentByte { get; private set; }
        /// <summary>
        /// 親ビット番号
        /// </summary>
        [DataMember]
        public UInt32 ParentBit { get; private set; }
    }
}
