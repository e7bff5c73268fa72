/*
 * Builds and holds the working data for the condensed status configuration: status entries read
 * from a configuration file next to the running assembly, three fixed name tables, and a
 * communication setting preloaded with two commands. The constructor fills everything in a fixed
 * order: first the name tables, then the file entries, then commands 523 and 524. Because of that
 * order, the tables are ready even when the file cannot be read. Callers read and edit the shared
 * instances through the properties. The dictionaries, the work list and the setting can be swapped
 * out whole, but ConfigData always returns the one collection created with the object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace Welbetor.Dtm.QualeNor._371201.CondensedStatusConfig
{
    /// <summary>
    /// データモデル.
    /// </summary>
    public class CondensedStatusConfigDataModel
    {
        /// <summary>
        /// コンフィギュレーションデータ.
        /// </summary>
        private ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> configData
            = new ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus>();

        /// <summary>
        /// 作業用コミュニケーションデータ.
        /// </summary>
        private List<ICommunicationData> commDataList;

        /// <summary>
        /// 設定可能項目一覧の辞書型.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();

        /// <summary>
        /// Unit names filled by CreateVariableList. The list ends up with 110 entries, in the same
        /// group order and with the same group sizes as variableList: 25 entries before the input
        /// filter groups, then five groups of 17.
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

        /// <summary>
        /// Four variable code names, each stored with itself as its value. Filled last by
        /// CreateVariableList.
        /// </summary>
        private Dictionary<string, string> deviceVariableCodeList = new Dictionary<string, string>();

        /// <summary>
        /// 通信設定項目.
        /// </summary>
        private CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();

        /// <summary>
        /// Initializes a new instance of the <see cref="CondensedStatusConfigDataModel"/> class.
        /// </summary>
        public CondensedStatusConfigDataModel()
        {
            // Field initializers run before this body, so the setting object already exists here.
            // The flag is set on that object; if CommunicationSetting is later replaced through
            // its setter, the flag goes with the old object.
            this.CommunicationSetting.IsSelectProcessVariable = true;
            // Runs before and outside the file-loading try, so the three dictionaries are filled
            // whatever happens to the file. A duplicate key in CreateVariableList would throw out
            // of the constructor itself, because no catch covers this call.
            this.CreateVariableList();

            // Read Config File
            try
            {
                // A failed load is traced and skips the rest of the load: if Initialize fails,
                // ConfigData stays empty; if a failure happens partway through the loop, ConfigData
                // keeps the entries added so far. Commands 523 and 524 are built in a separate
                // try, so they are added either way.
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                // The file is looked up beside the executing assembly, not beside the process's
                // entry point or its working directory.
                String assemblyPath = executingAssembly.Location;
                // Every occurrence of the module file name in the path is swapped for the config
                // file name. For example, a location ending in "\bin\Plugin.dll" with a manifest
                // module named "Plugin.dll" becomes "\bin\" followed by
                // CondensedStatusConfigFile.Name.
                String configFilePath = assemblyPath.Replace(executingAssembly.ManifestModule.Name, CondensedStatusConfigFile.Name);

                CondensedStatusConfigFile configFile = new CondensedStatusConfigFile(configFilePath);
                // Initialize is called before CondensedStatusConfigFileData is read in the loop
                // below. An exception from either jumps straight to the catch, so no entries are
                // added after it.
                configFile.Initialize();

                foreach (Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus config in configFile.CondensedStatusConfigFileData.CondensedStatusList)
                {
                    // The entries are added during construction, before any caller can subscribe
                    // to ConfigData's CollectionChanged event, so no handler sees these additions
                    // one by one. The collection's order follows the order of CondensedStatusList.
                    this.ConfigData.Add(config);
                }
            }
            catch (Exception ex)
            {
                // The exception text is sent to the configured trace listeners. The constructor
                // then carries on to build the commands, and the caller gets an object whose
                // ConfigData may be empty or partly filled.
                System.Diagnostics.Trace.TraceError("Condensed status config file could not be loaded: " + ex);
            }

            // The commands depend on nothing read from the file, so they are appended to
            // CommunicationSetting.CommandList even when the file is missing or unreadable.
            try
            {
                // Build Command Settings
                CondensedStatusCommandInfo c523 = new CondensedStatusCommandInfo(523, CondensedStatusOperation.READ, 5);
                // The third constructor argument, 5, matches the five transactions filled at
                // indices 0 to 4, and each transaction's first argument repeats its index. The
                // fourth arguments form a chain: each equals the previous fourth plus the previous
                // fifth. For example, 0x00 + 48 = 0x30, 0x30 + 40 = 0x58, 0x58 + 24 = 0x70 and
                // 0x70 + 40 = 0x98. The fifth arguments add up to 184, which is 0x98 + 32.
                c523.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 255, 0x00, 48);
                c523.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 255, 0x30, 40);
                c523.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 255, 0x58, 24);
                c523.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 255, 0x70, 40);
                c523.Transactions[4] = new CondensedStatusTransactionInfo(4, 2, 255, 0x98, 32);
                // Command 523 is appended before 524, so in CommandList it sits ahead of 524 after
                // any commands the setting object already held.
                this.CommunicationSetting.CommandList.Add(c523);

                // The transaction table here is identical, entry for entry, to the one for 523.
                // Only the command number and the operation (WRITE instead of READ) differ, so the
                // two tables must be edited together to stay alike.
                CondensedStatusCommandInfo c524 = new CondensedStatusCommandInfo(524, CondensedStatusOperation.WRITE, 5);
                c524.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 255, 0x00, 48);
                c524.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 255, 0x30, 40);
                c524.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 255, 0x58, 24);
                c524.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 255, 0x70, 40);
                c524.Transactions[4] = new CondensedStatusTransactionInfo(4, 2, 255, 0x98, 32);
                // If any step in this try throws, the commands already added stay in the list. For
                // example, a failure while building c524 leaves c523 added on its own.
                this.CommunicationSetting.CommandList.Add(c524);
            }
            catch
            {
            }
        }

        /// <summary>
        /// コンフィギュレーションデータ（コンデンスド機能設定）.
        /// </summary>
        public ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> ConfigData
        {
            get
            {
                // There is no setter, so this always returns the same collection created in the
                // field initializer. Bindings attached to it keep seeing later additions and
                // removals.
                return this.configData;
            }
        }

        /// <summary>
        /// 設定可能項目一覧.
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get
            {
                // Returns the live dictionary, so callers that add or remove keys change the table
                // this model holds.
                return this.variableList;
            }
            set
            {
                // Replacing the dictionary drops the entries that CreateVariableList added, unless
                // the new dictionary carries them; CreateVariableList is not run again. A null
                // value is stored as given.
                this.variableList = value;
            }
        }

        /// <summary>
        /// Same live-dictionary behaviour as VariableList, for the unit names.
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get
            {
                return this.preReadVariableList;
            }
            set
            {
                // Replaces the whole unit table. The 110 entries built in the constructor are lost
                // unless the new dictionary repeats them.
                this.preReadVariableList = value;
            }
        }

        /// <summary>
        /// Live access to the four variable code names.
        /// </summary>
        public Dictionary<string, string> DeviceVariableCodeList
        {
            get
            {
                return this.deviceVariableCodeList;
            }
            set
            {
                // Replaces the code table wholesale; nothing here refills it.
                this.deviceVariableCodeList = value;
            }
        }

        /// <summary>
        /// 作業用コミュニケーションデータ
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get
            {
                // No initializer and no assignment in this class, so this returns null until a
                // caller sets the list.
                return this.commDataList;
            }
            set
            {
                // Stores the caller's list itself, so later changes the caller makes to that list
                // are visible through this property.
                this.commDataList = value;
            }
        }

        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            get
            {
                // Returns the setting object that already holds commands 523 and 524, with
                // IsSelectProcessVariable set to true by the constructor.
                return this.communicationSetting;
            }
            set
            {
                // A replacement object keeps neither the preloaded commands nor the
                // IsSelectProcessVariable flag unless the caller sets them on it.
                this.communicationSetting = value;
            }
        }

        // 現在のアプリでは、設定値の一覧はコード化して定義したものをアプリ起動時に読み込んでいる。
        // 他の方法としては、一覧ファイルをアプリとは別に持ち,起動時に一覧ファイルを読み込む方法がある。
        // 送受通信の取得値のKeyと設定値の一覧のKeyが同じ場合、通信により読み出した値を
        // 設定値一覧に反映する。
        // 送受通信の取得値に 設定値の一覧のKeyが含まれていなければ何もしない。

        // 一方, デバイス出力信号の設定で変数のKeyに見えるものは通信により取得した物では
        // 無く、UIから直接入力する文字列型の値である。
        // 場合により上記設定値一覧から変数を取得する場合がある。
        private void CreateVariableList()
        {
            // 変数
            // デバイス出力信号
            this.variableList.Add("v_ao_0", "v_ao_0");
            // In every entry of this dictionary the key and the value are the same string.
            // Dictionary.Add throws on a repeated key, so each name may appear only once.
            this.variableList.Add("v_ai_val", "v_ai_val");
            // アドバンストスクリプト
            this.variableList.Add("v_script_differential_ph", "v_script_differential_ph");
            this.variableList.Add("v_script_differential_orp", "v_script_differential_orp");
            this.variableList.Add("v_script_differential_conduct", "v_script_differential_conduct");
            this.variableList.Add("v_script_differential_resist", "v_script_differential_resist");
            this.variableList.Add("v_script_differential_do", "v_script_differential_do");
            this.variableList.Add("v_script_average_ph", "v_script_average_ph");
            this.variableList.Add("v_script_average_orp", "v_script_average_orp");
            this.variableList.Add("v_script_average_conduct", "v_script_average_conduct");
            this.variableList.Add("v_script_average_resist", "v_script_average_resist");
            this.variableList.Add("v_script_average_do", "v_script_average_do");
            this.variableList.Add("v_script_ratio", "v_script_ratio");
            this.variableList.Add("v_script_passage", "v_script_passage");
            this.variableList.Add("v_script_rejection", "v_script_rejection");
            this.variableList.Add("v_script_deviation", "v_script_deviation");
            this.variableList.Add("v_script_ph_calc", "v_script_ph_calc");
            // The eight programmed values close the first 25 entries of variableList: 2 device
            // output entries, 15 script entries and 8 programmed values. preReadVariableList also
            // gets 25 entries before its input filter groups.
            this.variableList.Add("v_programmed_value_0", "v_programmed_value_0");
            this.variableList.Add("v_programmed_value_1", "v_programmed_value_1");
            this.variableList.Add("v_programmed_value_2", "v_programmed_value_2");
            this.variableList.Add("v_programmed_value_3", "v_programmed_value_3");
            this.variableList.Add("v_programmed_value_4", "v_programmed_value_4");
            this.variableList.Add("v_programmed_value_5", "v_programmed_value_5");
            this.variableList.Add("v_programmed_value_6", "v_programmed_value_6");
            this.variableList.Add("v_programmed_value_7", "v_programmed_value_7");
            // 入力フィルタ 1-5の温度
            this.variableList.Add("v_temp1_1_val", "v_temp1_1_val");
            //// 入力フィルタ 2-1の差分計算値
            this.variableList.Add("v_sensor1_dv_sensor_ph1_ph", "v_sensor1_dv_sensor_ph1_ph");
            // Each input filter group has 16 entries after its temperature entry: six ph1 entries,
            // then two cond and two resist entries, then four sc entries, then two do entries.
            // preReadVariableList repeats this 16-entry pattern in each group under different
            // names.
            this.variableList.Add("v_sensor1_dv_sensor_ph1_orp", "v_sensor1_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_rh", "v_sensor1_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_v_ph", "v_sensor1_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_v_orp1", "v_sensor1_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_v_orp2", "v_sensor1_dv_sensor_ph1_v_orp2");
            // The cond and resist names carry their group index (_1_1 here), while the sensor
            // entries carry the sensor number (sensor1 here).
            this.variableList.Add("v_cond1_1_1_val", "v_cond1_1_1_val");
            this.variableList.Add("v_cond2_1_1_val", "v_cond2_1_1_val");
            this.variableList.Add("v_resist1_1_1_val", "v_resist1_1_1_val");
            this.variableList.Add("v_resist2_1_1_val", "v_resist2_1_1_val");
            this.variableList.Add("v_sensor1_dv_sensor_sc_concentration1", "v_sensor1_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor1_dv_sensor_sc_concentration2", "v_sensor1_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor1_dv_sensor_sc_usp", "v_sensor1_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor1_dv_sensor_sc_sensor_ohm", "v_sensor1_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor1_dv_sensor_do_do_value", "v_sensor1_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor1_dv_sensor_do_sensor_current", "v_sensor1_dv_sensor_do_sensor_current");
            // 入力フィルタ 2-2の温度
            this.variableList.Add("v_temp2_1_val", "v_temp2_1_val");
            //// 入力フィルタ 2-3の差分計算値
            this.variableList.Add("v_sensor5_dv_sensor_ph1_ph", "v_sensor5_dv_sensor_ph1_ph");
            // In this group the sensor prefix is sensor5, while the cond and resist entries use
            // the _2_1 index, matching v_temp2_1_val above. The later groups use sensor2, sensor3
            // and sensor4, with _1_2, _1_3 and _1_4.
            this.variableList.Add("v_sensor5_dv_sensor_ph1_orp", "v_sensor5_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_rh", "v_sensor5_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_v_ph", "v_sensor5_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_v_orp1", "v_sensor5_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_v_orp2", "v_sensor5_dv_sensor_ph1_v_orp2");
            this.variableList.Add("v_cond1_2_1_val", "v_cond1_2_1_val");
            this.variableList.Add("v_cond2_2_1_val", "v_cond2_2_1_val");
            this.variableList.Add("v_resist1_2_1_val", "v_resist1_2_1_val");
            this.variableList.Add("v_resist2_2_1_val", "v_resist2_2_1_val");
            this.variableList.Add("v_sensor5_dv_sensor_sc_concentration1", "v_sensor5_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor5_dv_sensor_sc_concentration2", "v_sensor5_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor5_dv_sensor_sc_usp", "v_sensor5_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor5_dv_sensor_sc_sensor_ohm", "v_sensor5_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor5_dv_sensor_do_do_value", "v_sensor5_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor5_dv_sensor_do_sensor_current", "v_sensor5_dv_sensor_do_sensor_current");
            // 入力フィルタ 3-1の温度
            this.variableList.Add("v_temp1_2_val", "v_temp1_2_val");
            //// 入力フィルタ 3-2の差分計算値
            this.variableList.Add("v_sensor2_dv_sensor_ph1_ph", "v_sensor2_dv_sensor_ph1_ph");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_orp", "v_sensor2_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_rh", "v_sensor2_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_v_ph", "v_sensor2_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_v_orp1", "v_sensor2_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_v_orp2", "v_sensor2_dv_sensor_ph1_v_orp2");
            // The third group pairs sensor2 with the _1_2 index, in line with v_temp1_2_val.
            this.variableList.Add("v_cond1_1_2_val", "v_cond1_1_2_val");
            this.variableList.Add("v_cond2_1_2_val", "v_cond2_1_2_val");
            this.variableList.Add("v_resist1_1_2_val", "v_resist1_1_2_val");
            this.variableList.Add("v_resist2_1_2_val", "v_resist2_1_2_val");
            this.variableList.Add("v_sensor2_dv_sensor_sc_concentration1", "v_sensor2_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor2_dv_sensor_sc_concentration2", "v_sensor2_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor2_dv_sensor_sc_usp", "v_sensor2_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor2_dv_sensor_sc_sensor_ohm", "v_sensor2_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor2_dv_sensor_do_do_value", "v_sensor2_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor2_dv_sensor_do_sensor_current", "v_sensor2_dv_sensor_do_sensor_current");
            // 入力フィルタ 3-3の温度
            this.variableList.Add("v_temp1_3_val", "v_temp1_3_val");
            //// 入力フィルタ 4-1の差分計算値
            this.variableList.Add("v_sensor3_dv_sensor_ph1_ph", "v_sensor3_dv_sensor_ph1_ph");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_orp", "v_sensor3_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_rh", "v_sensor3_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_v_ph", "v_sensor3_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_v_orp1", "v_sensor3_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_v_orp2", "v_sensor3_dv_sensor_ph1_v_orp2");
            // The fourth group pairs sensor3 with the _1_3 index, in line with v_temp1_3_val.
            this.variableList.Add("v_cond1_1_3_val", "v_cond1_1_3_val");
            this.variableList.Add("v_cond2_1_3_val", "v_cond2_1_3_val");
            this.variableList.Add("v_resist1_1_3_val", "v_resist1_1_3_val");
            this.variableList.Add("v_resist2_1_3_val", "v_resist2_1_3_val");
            this.variableList.Add("v_sensor3_dv_sensor_sc_concentration1", "v_sensor3_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor3_dv_sensor_sc_concentration2", "v_sensor3_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor3_dv_sensor_sc_usp", "v_sensor3_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor3_dv_sensor_sc_sensor_ohm", "v_sensor3_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor3_dv_sensor_do_do_value", "v_sensor3_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor3_dv_sensor_do_sensor_current", "v_sensor3_dv_sensor_do_sensor_current");
            // 入力フィルタ 4-2の温度
            this.variableList.Add("v_temp1_4_val", "v_temp1_4_val");
            //// 入力フィルタ 4-3の差分計算値
            this.variableList.Add("v_sensor4_dv_sensor_ph1_ph", "v_sensor4_dv_sensor_ph1_ph");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_orp", "v_sensor4_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_rh", "v_sensor4_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_v_ph", "v_sensor4_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_v_orp1", "v_sensor4_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_v_orp2", "v_sensor4_dv_sensor_ph1_v_orp2");
            // The fifth and last group pairs sensor4 with the _1_4 index. This brings variableList
            // to 25 + 5 × 17 = 110 entries.
            this.variableList.Add("v_cond1_1_4_val", "v_cond1_1_4_val");
            this.variableList.Add("v_cond2_1_4_val", "v_cond2_1_4_val");
            this.variableList.Add("v_resist1_1_4_val", "v_resist1_1_4_val");
            this.variableList.Add("v_resist2_1_4_val", "v_resist2_1_4_val");
            this.variableList.Add("v_sensor4_dv_sensor_sc_concentration1", "v_sensor4_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor4_dv_sensor_sc_concentration2", "v_sensor4_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor4_dv_sensor_sc_usp", "v_sensor4_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor4_dv_sensor_sc_sensor_ohm", "v_sensor4_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor4_dv_sensor_do_do_value", "v_sensor4_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor4_dv_sensor_do_sensor_current", "v_sensor4_dv_sensor_do_sensor_current");

            // 事前リード値
            // デバイス出力信号
            this.preReadVariableList.Add("v_ao1_current_unit", "v_ao1_current_unit");
            // The unit list opens with the same two device output slots as the value list, each
            // with a key equal to its value.
            this.preReadVariableList.Add("v_ai_unit", "v_ai_unit");

            // アドバンストスクリプト
            this.preReadVariableList.Add("v_diff_ph_unit", "v_diff_ph_unit");
            // There are 15 script unit entries, matching the 15 script value entries in
            // variableList: five diff, five average, then ratio, passage, rejection, deviation and
            // ph_calc.
            this.preReadVariableList.Add("v_diff_orp_unit", "v_diff_orp_unit");
            this.preReadVariableList.Add("v_diff_conduct_unit", "v_diff_conduct_unit");
            this.preReadVariableList.Add("v_diff_resist_unit", "v_diff_resist_unit");
            this.preReadVariableList.Add("v_diff_do_unit", "v_diff_do_unit");
            this.preReadVariableList.Add("v_average_ph_unit", "v_average_ph_unit");
            this.preReadVariableList.Add("v_average_orp_unit", "v_average_orp_unit");
            this.preReadVariableList.Add("v_average_conduct_unit", "v_average_conduct_unit");
            this.preReadVariableList.Add("v_average_resist_unit", "v_average_resist_unit");
            this.preReadVariableList.Add("v_average_do_unit", "v_average_do_unit");
            this.preReadVariableList.Add("v_ratio_unit", "v_ratio_unit");
            this.preReadVariableList.Add("v_passage_unit", "v_passage_unit");
            this.preReadVariableList.Add("v_rejection_unit", "v_rejection_unit");
            this.preReadVariableList.Add("v_deviation_unit", "v_deviation_unit");
            this.preReadVariableList.Add("v_ph_calc_unit", "v_ph_calc_unit");
            // dummy unit
            this.preReadVariableList.Add("dummy_unit_17", "dummy_unit");
            // Here, unlike elsewhere, key and value differ. The eight keys dummy_unit_17 to
            // dummy_unit_24 are distinct, as Dictionary.Add requires, but they all share the value
            // dummy_unit. The suffixes continue the count of the 17 entries added before them
            // (numbered 0 to 16). The eight dummy entries match the eight v_programmed_value
            // entries in variableList in number.
            this.preReadVariableList.Add("dummy_unit_18", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_19", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_20", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_21", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_22", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_23", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_24", "dummy_unit");

            // 入力フィルタ 1-5の温度
            this.preReadVariableList.Add("v_temp1_1_unit", "v_temp1_1_unit");
            //// 入力フィルタ 2-1の差分計算値
            this.preReadVariableList.Add("v_ph1_1_unit", "v_ph1_1_unit");
            // These names differ from those in variableList (v_ph1_1_unit against
            // v_sensor1_dv_sensor_ph1_ph), so nothing in this file links a value to its unit by
            // key. Only the group order and the entry counts line up.
            this.preReadVariableList.Add("v_orp1_1_unit", "v_orp1_1_unit");
            this.preReadVariableList.Add("v_rh1_1_unit", "v_rh1_1_unit");
            this.preReadVariableList.Add("v_sns_mv1_1_1_unit", "v_sns_mv1_1_1_unit");
            this.preReadVariableList.Add("v_sns_mv2_1_1_unit", "v_sns_mv2_1_1_unit");
            this.preReadVariableList.Add("v_sns_mv3_1_1_unit", "v_sns_mv3_1_1_unit");
            this.preReadVariableList.Add("v_cond1_1_1_unit", "v_cond1_1_1_unit");
            this.preReadVariableList.Add("v_cond2_1_1_unit", "v_cond2_1_1_unit");
            this.preReadVariableList.Add("v_resist1_1_1_unit", "v_resist1_1_1_unit");
            this.preReadVariableList.Add("v_resist2_1_1_unit", "v_resist2_1_1_unit");
            this.preReadVariableList.Add("v_conc1_1_1_unit", "v_conc1_1_1_unit");
            this.preReadVariableList.Add("v_conc2_1_1_unit", "v_conc2_1_1_unit");
            this.preReadVariableList.Add("v_usp_1_1_unit", "v_usp_1_1_unit");
            this.preReadVariableList.Add("v_sns_ohm_1_1_unit", "v_sns_ohm_1_1_unit");
            this.preReadVariableList.Add("v_oxygen_1_1_unit", "v_oxygen_1_1_unit");
            this.preReadVariableList.Add("v_sns_crrnt_1_1_unit", "v_sns_crrnt_1_1_unit");
            // 入力フィルタ 2-2の温度
            this.preReadVariableList.Add("v_temp2_1_unit", "v_temp2_1_unit");
            //// 入力フィルタ 2-3の差分計算値
            this.preReadVariableList.Add("v_ph2_1_unit", "v_ph2_1_unit");
            // The second group uses the _2_1 index in the ph, orp and rh names as well as in the
            // later entries, as v_temp2_1_unit does.
            this.preReadVariableList.Add("v_orp2_1_unit", "v_orp2_1_unit");
            this.preReadVariableList.Add("v_rh2_1_unit", "v_rh2_1_unit");
            this.preReadVariableList.Add("v_sns_mv1_2_1_unit", "v_sns_mv1_2_1_unit");
            this.preReadVariableList.Add("v_sns_mv2_2_1_unit", "v_sns_mv2_2_1_unit");
            this.preReadVariableList.Add("v_sns_mv3_2_1_unit", "v_sns_mv3_2_1_unit");
            this.preReadVariableList.Add("v_cond1_2_1_unit", "v_cond1_2_1_unit");
            this.preReadVariableList.Add("v_cond2_2_1_unit", "v_cond2_2_1_unit");
            this.preReadVariableList.Add("v_resist1_2_1_unit", "v_resist1_2_1_unit");
            this.preReadVariableList.Add("v_resist2_2_1_unit", "v_resist2_2_1_unit");
            this.preReadVariableList.Add("v_conc1_2_1_unit", "v_conc1_2_1_unit");
            this.preReadVariableList.Add("v_conc2_2_1_unit", "v_conc2_2_1_unit");
            this.preReadVariableList.Add("v_usp_2_1_unit", "v_usp_2_1_unit");
            this.preReadVariableList.Add("v_sns_ohm_2_1_unit", "v_sns_ohm_2_1_unit");
            this.preReadVariableList.Add("v_oxygen_2_1_unit", "v_oxygen_2_1_unit");
            this.preReadVariableList.Add("v_sns_crrnt_2_1_unit", "v_sns_crrnt_2_1_unit");
            // 入力フィルタ 3-1の温度
            this.preReadVariableList.Add("v_temp1_2_unit", "v_temp1_2_unit");
            //// 入力フィルタ 3-2の差分計算値
            this.preReadVariableList.Add("v_ph1_2_unit", "v_ph1_2_unit");
            // From this group on, the ph, orp and rh names take the _1_2, _1_3 and _1_4 indices,
            // the same as the rest of each group.
            this.preReadVariableList.Add("v_orp1_2_unit", "v_orp1_2_unit");
            this.preReadVariableList.Add("v_rh1_2_unit", "v_rh1_2_unit");
            this.preReadVariableList.Add("v_sns_mv1_1_2_unit", "v_sns_mv1_1_2_unit");
            this.preReadVariableList.Add("v_sns_mv2_1_2_unit", "v_sns_mv2_1_2_unit");
            this.preReadVariableList.Add("v_sns_mv3_1_2_unit", "v_sns_mv3_1_2_unit");
            this.preReadVariableList.Add("v_cond1_1_2_unit", "v_cond1_1_2_unit");
            this.preReadVariableList.Add("v_cond2_1_2_unit", "v_cond2_1_2_unit");
            this.preReadVariableList.Add("v_resist1_1_2_unit", "v_resist1_1_2_unit");
            this.preReadVariableList.Add("v_resist2_1_2_unit", "v_resist2_1_2_unit");
            this.preReadVariableList.Add("v_conc1_1_2_unit", "v_conc1_1_2_unit");
            this.preReadVariableList.Add("v_conc2_1_2_unit", "v_conc2_1_2_unit");
            this.preReadVariableList.Add("v_usp_1_2_unit", "v_usp_1_2_unit");
            this.preReadVariableList.Add("v_sns_ohm_1_2_unit", "v_sns_ohm_1_2_unit");
            this.preReadVariableList.Add("v_oxygen_1_2_unit", "v_oxygen_1_2_unit");
            this.preReadVariableList.Add("v_sns_crrnt_1_2_unit", "v_sns_crrnt_1_2_unit");
            // 入力フィルタ 3-3の温度
            this.preReadVariableList.Add("v_temp1_3_unit", "v_temp1_3_unit");
            //// 入力フィルタ 4-1の差分計算値
            this.preReadVariableList.Add("v_ph1_3_unit", "v_ph1_3_unit");
            this.preReadVariableList.Add("v_orp1_3_unit", "v_orp1_3_unit");
            this.preReadVariableList.Add("v_rh1_3_unit", "v_rh1_3_unit");
            this.preReadVariableList.Add("v_sns_mv1_1_3_unit", "v_sns_mv1_1_3_unit");
            this.preReadVariableList.Add("v_sns_mv2_1_3_unit", "v_sns_mv2_1_3_unit");
            this.preReadVariableList.Add("v_sns_mv3_1_3_unit", "v_sns_mv3_1_3_unit");
            this.preReadVariableList.Add("v_cond1_1_3_unit", "v_cond1_1_3_unit");
            this.preReadVariableList.Add("v_cond2_1_3_unit", "v_cond2_1_3_unit");
            this.preReadVariableList.Add("v_resist1_1_3_unit", "v_resist1_1_3_unit");
            this.preReadVariableList.Add("v_resist2_1_3_unit", "v_resist2_1_3_unit");
            this.preReadVariableList.Add("v_conc1_1_3_unit", "v_conc1_1_3_unit");
            this.preReadVariableList.Add("v_conc2_1_3_unit", "v_conc2_1_3_unit");
            this.preReadVariableList.Add("v_usp_1_3_unit", "v_usp_1_3_unit");
            this.preReadVariableList.Add("v_sns_ohm_1_3_unit", "v_sns_ohm_1_3_unit");
            this.preReadVariableList.Add("v_oxygen_1_3_unit", "v_oxygen_1_3_unit");
            this.preReadVariableList.Add("v_sns_crrnt_1_3_unit", "v_sns_crrnt_1_3_unit");
            // 入力フィルタ 4-2の温度
            this.preReadVariableList.Add("v_temp1_4_unit", "v_temp1_4_unit");
            //// 入力フィルタ 4-3の差分計算値
            this.preReadVariableList.Add("v_ph1_4_unit", "v_ph1_4_unit");
            this.preReadVariableList.Add("v_orp1_4_unit", "v_orp1_4_unit");
            this.preReadVariableList.Add("v_rh1_4_unit", "v_rh1_4_unit");
            this.preReadVariableList.Add("v_sns_mv1_1_4_unit", "v_sns_mv1_1_4_unit");
            this.preReadVariableList.Add("v_sns_mv2_1_4_unit", "v_sns_mv2_1_4_unit");
            this.preReadVariableList.Add("v_sns_mv3_1_4_unit", "v_sns_mv3_1_4_unit");
            // The fifth unit group brings preReadVariableList to 110 entries, the same count as
            // variableList.
            this.preReadVariableList.Add("v_cond1_1_4_unit", "v_cond1_1_4_unit");
            this.preReadVariableList.Add("v_cond2_1_4_unit", "v_cond2_1_4_unit");
            this.preReadVariableList.Add("v_resist1_1_4_unit", "v_resist1_1_4_unit");
            this.preReadVariableList.Add("v_resist2_1_4_unit", "v_resist2_1_4_unit");
            this.preReadVariableList.Add("v_conc1_1_4_unit", "v_conc1_1_4_unit");
            this.preReadVariableList.Add("v_conc2_1_4_unit", "v_conc2_1_4_unit");
            this.preReadVariableList.Add("v_usp_1_4_unit", "v_usp_1_4_unit");
            this.preReadVariableList.Add("v_sns_ohm_1_4_unit", "v_sns_ohm_1_4_unit");
            this.preReadVariableList.Add("v_oxygen_1_4_unit", "v_oxygen_1_4_unit");
            this.preReadVariableList.Add("v_sns_crrnt_1_4_unit", "v_sns_crrnt_1_4_unit");

            // deviceVariableCodeList is filled last, with four entries whose keys equal their
            // values. It is referenced without the this. prefix used above, but it is the same
            // field.
            deviceVariableCodeList.Add("primary_variable_code", "primary_variable_code");
            deviceVariableCodeList.Add("secondary_variable_code", "secondary_variable_code");
            deviceVariableCodeList.Add("tertiary_variable_code", "tertiary_variable_code");
            deviceVariableCodeList.Add("quaternary_variable_code", "quaternary_variable_code");
        }
    }
}
