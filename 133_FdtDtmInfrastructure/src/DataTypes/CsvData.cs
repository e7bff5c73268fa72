using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.DataTypes
{
    /// <summary>
    /// CSVファイルから読み込んだデータのコンテナクラス
    ///만약 DataContractAttribute가 사용되었을 때 직렬화하기 위한 모든 필드에 DataMemberAttribute 을 주어야 한다
    /// </summary>
    [DataContract]
    public class CustomInfo {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="customItems">Custom項目設定ファイルから読み込んだリスト。Nullでないことを前提とする</param>
        public CustomInfo(List<CustomItem> customItems)
        {
            // 設定ファイルから読み込んだ情報
            CustomItems = customItems;

            // Custom項目のうち、デバイスリビジョンによるスイッチを使う場合はここに情報が格納される
            DevRevSwitch = new DeviceRevisionSwitch();

            // 通信速度や通信間隔などの通信オプション設定。オフラインマネージャで設定され、DevicePersistentDataとともに格納される
            CommunicationOption = new CommunicationOption();
        }

        /// <summary>
        /// Custom項目設定ファイルから読み込んだリスト
        /// </summary>
        [DataMember]
        public List<CustomItem> CustomItems { get; set; }

        /// <summary>
        /// デバイスリビジョンによるスイッチ
        /// </summary>
        [DataMember]
        public DeviceRevisionSwitch DevRevSwitch { get; set; }

        /// <summary>
        /// 通信速度、通信間隔の通信オプション設定
        /// </summary>
        [DataMember]
        public CommunicationOption CommunicationOption { get; set; }
    }

    /// <summary>
    /// CustomInfoコンテナが持つリストのアイテム。VariableIDとVisibleを一つの変数にまとめるための型
    /// </summary>
    public class CustomItem
    {
        /// <summary>
        /// 変数の SymbolName
        /// </summary>
        public string sym_name { get; set; }

        /// <summary>
        /// Offline Managerで非表示にするかどうか
        /// </summary>
        public bool Visible { get; set; }
        /// <summary>
        /// Read実行時に読み込み完了後値を取り出すのかどうか
        /// </summary>
        /// <value>true:read時に値を返す, false:readしても値を返さない</value>
        public bool UseReadBack { get; set; }
        /// <summary>
        /// False leaves the item out of the offline download, upload and saved data.
        /// </summary>
        public bool OfflineDownload { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CustomItem()
        {
            // New items start visible and with read-back enabled.
            sym_name = "";
            Visible = true;
            UseReadBack = true;
            OfflineDownload = true;
        }

    }

    /// <summary>
    /// スイッチ情報とオフラインマネージャで選択したデバイスリビジョンを格納
    /// </summary>
    public class DeviceRevisionSwitch
    {        
        /// <summary>
        /// デフォルトのデバイスリビジョン
        /// </summary>
        public string DefaultDevRev { get; set; }

        /// <summary>
        /// オフラインマネージャで選択したデバイスリビジョン
        /// </summary> 
        public string SelectedDevRev { get; set; }

        /// <summary>
        /// デバイスのタイプ
        /// </summary>
        public string DevType { get; set; }

        /// <summary>
        /// DeviceRevision switch で登録された device revision の一覧
        /// </summary>
        public List<string> SelectDevRevList { get; set; }

        /// <summary>
        /// デバイスリビジョンスイッチが有効かどうか
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// オフラインマネージャでデバイスリビジョンの選択が必要かどうかの判定
        /// </summary>
        public bool NeedSwitch
        {
            get
            {
                // Selection is needed only when the switch is enabled and no revision has been
                // chosen yet.
                if(false == Enabled)
                {
                    return false;
                }

                if(false == string.IsNullOrEmpty(SelectedDevRev))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceRevisionSwitch()
        {
            // 初期化
            SelectDevRevList = new List<string>();
        }
    }

    /// <summary>
    /// オフラインマネージャで設定する通信速度、通信間隔のオプション設定を格納。
    /// </summary>
    public class CommunicationOption
    {
        /// <summary>
        /// キャッシュによるwrite通信抑制の有効化オプション
        /// </summary>
        public bool UseCache { get; set; }

        /// <summary>
        /// ReadBackによる waite通信抑制の有効化オプション
        /// </summary>
        public bool UseReadBack { get; set; }

        /// <summary>
        /// Bundle通信の有効化オプション
        /// </summary>
        public bool UseBundle { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommunicationOption()
        {
            // Defaults: cache and bundle on, read-back off.
            UseCache        = true;     // キャッシュによるwrite通信抑制の有効化
            UseReadBack     = false;    // ReadBackによるWrite通信抑制の有効化
            UseBundle       = true;     // Bundle通信の有効/無効
        }
    }


    /// <summary>
    /// Enum値とそのディスクリプションを保持するDataContractAttribute型データコンテナ
    /// </summary>
    [DataContract]
    public class EddEnum {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="value">enm_val</param>
        /// <param name="descriptions">ディスクリプション</param>
        public EddEnum(int value, List<string> descriptions)
        {
            // The given list is stored by reference, and the private setter prevents replacing it
            // later.
            Value = value;
            Descriptions = descriptions;
        }
        /// <summary>
        /// Enum値
        /// </summary>
        [DataMember]
        public int Value { get; set; }
        /// <summary>
        /// Enumディスクリプション
        /// <value>descriptions</value>
        /// </summary>
        [DataMember]
        public List<string> Descriptions { get; private set; }
    }

    /// <summary>
    /// DataContractAttribute型の変数コンテナ
    /// </summary>
    [DataContract]
    public class VariableContainer
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VariableContainer(string variable1, int variable2, EddEnum variable3)
        {
            Variable1 = variable1;
            Variable2 = variable2;
            Variable3 = variable3;
        }
        /// <summary>
        /// Private setters do not stop DataContract serialization, because the DataMember attribute
        /// on each property covers it.
        /// </summary>
        [DataMember]
        public string Variable1 { get; private set; }
        [DataMember]
        public int Variable2 { get; private set; }
        [DataMember]
        public EddEnum Variable3 { get; private set; }
    }

}
