/*
 * Prepares a loop test screen. Static settings come from a data model looked up by name, and three
 * codes read from the device choose the title and which process items to show. LoadData fills the
 * titles, axis range, unit and initial output, then sends the PreReadVariable item names to the
 * main window. Its reply callback decodes the three codes and picks the title. It then chains
 * three tasks that build the PV value, PV percent and AO value view models in that order. The
 * caller's callback runs once those tasks are scheduled, not when they finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.QualeNor.LoopTest3713
{
    public class LoopTestViewModel : LoopTestGeneric.LoopTestViewModel
    {
        /// <summary>
        /// Copy of the function id that is also passed to the base constructor.
        /// </summary>
        private int _functionId;
        /// タイトル文字列（固定）

        private string titleNomal = string.Empty;

        /// タイトル文字列（固定）

        private string titleNE43 = string.Empty;

        //*************************************************************
        // Constructor
        //*************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        public LoopTestViewModel(int functionId) : base(functionId)
        {
            _functionId = functionId;
        }

        //*************************************************************
        // Public property
        //*************************************************************

        /// <summary>
        /// タイトル文字列
        /// </summary>
        public string TitleNomal
        {
            get { return titleNomal; }
            set { titleNomal = value; }
        }

        /// <summary>
        /// タイトル文字列
        /// </summary>
        public string TitleNE43
        {
            get { return titleNE43; }
            set { titleNE43 = value; }
        }

        //*************************************************************
        // Public method
        //*************************************************************
        public override void LoadData(Action callbackAction = null)
        {
            // The as-cast leaves the field null, instead of throwing, when the named static data
            // is not a LoopTestCommunicationDataModel.
            _communicationDataModel =
                this.LoadStaticData("LoopTestCommunicationDataModel") as Welbetor.Dtm.QualeNor.LoopTestGeneric.LoopTestCommunicationDataModel;

            this.TitleNomal = (string)LoadStaticData("Title");
            this.TitleNE43 = (string)LoadStaticData("TitleNE43");
            // These are unboxing casts, so the stored value must be exactly double here and
            // exactly float for TestOutPutInit; any other boxed type, such as an int, throws
            // InvalidCastException.
            this.MinValue = (double)this.LoadStaticData("MinAxis");
            this.MaxValue = (double)this.LoadStaticData("MaxAxis");
            this.OutPutUnit = (string)this.LoadStaticData("OutPutUnit");
            this.TestOutPutInit = (float)this.LoadStaticData("TestOutPutInit");
            this.ProcessVariableLabel = (string)this.LoadStaticData("ProcessVariableLabel");

            // 出力値初期化
            this.TestOutPutValuemA = this.TestOutPutInit;

            // パーセント[%]の計算
            SetPercentCalc();

            // Maps the fixed keys variable_code, option_ne43 and analog_output_select to device
            // item names. Only the values are sent, and the reply is indexed by those same names.
            Dictionary<string, string> preReadVar = (Dictionary<string, string>)LoadStaticData("PreReadVariable");
            int varCode = 0;
            int optionNE43Code = 0;
            int aoSelectCode = 0;
            // The reply arrives through this callback, so LoadData returns before any code is
            // known; UseDragonX is passed through unchanged.
            mainWindow.GetItemValue(preReadVar.Values.ToList(), (response, responseCodes, deviceStatuses, commError) =>
            {
                try
                {
                    var varKey = preReadVar["variable_code"];
                    var bytes = response[varKey];
                    // A key missing from preReadVar or from the response throws
                    // KeyNotFoundException, and a decoded string that is not an integer makes
                    // int.Parse throw FormatException; both end in the catch below.
                    var decoded = ConvertBytesToEnum(1, "", ref bytes);
                    varCode = int.Parse(decoded);

                    var optionNE43Key = preReadVar["option_ne43"];
                    var bytesOptionNE43 = response[optionNE43Key];
                    var decodedOptionNE43 = ConvertBytesToEnum(1, "", ref bytesOptionNE43);
                    optionNE43Code = int.Parse(decodedOptionNE43);

                    var aoSelectKey = preReadVar["analog_output_select"];
                    var bytesAoSelect = response[aoSelectKey];
                    var decodedAoSelect = ConvertBytesToEnum(1, "", ref bytesAoSelect);
                    aoSelectCode = int.Parse(decodedAoSelect);
                }
                catch (Exception)
                {
                    // The read failed or returned incomplete data: keep the normal title and
                    // still notify the caller.
                    TitleLabel = TitleNomal;
                    if (callbackAction != null)
                    {
                        callbackAction();
                    }
                    // Returning here starts no task, so the PV value, PV percent and AO value
                    // items are left as they were.
                    return;
                }

                // Only the value 1 selects the NE43 title; 0 and every other value keep the normal
                // one.
                if (optionNE43Code == 1)//NE43オプションの場合
                {
                    TitleLabel = TitleNE43;
                }
                else//通常
                {
                    TitleLabel = TitleNomal;
                }

                tasks = new List<Task>();
                // Started with the shared token, so an already cancelled token ends the task as
                // cancelled without running it.
                Task task0 = Task.Factory.StartNew(() =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();

                    var dicVarConnection = new Dictionary<string, string>();
                    // varCode is a position, not a key: with varCode 2 the third entry enumerated
                    // from DictPVValue is taken. A code at or beyond the entry count makes
                    // ElementAt throw ArgumentOutOfRangeException, which faults this task.
                    KeyValuePair<string, string> conn = ((Dictionary<string, string>)this.LoadStaticData("DictPVValue")).ElementAt(varCode);
                    dicVarConnection.Add(conn.Key, conn.Value);

                    // Eddl item read
                    List<IItemBaseInformation> itemBase = new List<IItemBaseInformation>();
                    this.mainWindow.ReadEddlItemInformation(dicVarConnection.Values.ToArray(), out itemBase, null);

                    foreach (IItemBaseInformation item in itemBase)
                    {
                        foreach (KeyValuePair<string, string> kvp in dicVarConnection)
                        {
                            // Items are matched by symbol name. Each match gets a fresh view model
                            // that is created against the main window, which must be a
                            // ContentControl for the cast, and is uploaded before being stored.
                            // The as-cast stores null for a non-numeric item, and with several
                            // matches the last one wins.
                            if (item.sym_name == kvp.Value)
                            {
                                ClassFactoryEddlViewModel classFactory = new ClassFactoryEddlViewModel();
                                IEddlBaseItem baseItem = classFactory.CreateInstance(item);
                                ContentControl dummy = (ContentControl)this.mainWindow;
                                baseItem.Create(ref this.mainWindow, ref dummy);
                                baseItem.Upload(true);
                                this.pVValue = baseItem as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    // Raised on the task's thread, and raised even when no item matched.
                    OnPropertyChanged("PVValue");
                }, tokenSource.Token);
                // With default continuation options this runs after task0 whether task0 succeeded,
                // faulted or was cancelled; it is skipped only when the token itself is cancelled.
                Task task1 = task0.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();

                    var dicAoConnection = new Dictionary<string, string>();
                    // aoSelectCode picks an entry of DictPVPercent by position, the same way
                    // varCode does for DictPVValue.
                    KeyValuePair<string, string> conn = ((Dictionary<string, string>)this.LoadStaticData("DictPVPercent")).ElementAt(aoSelectCode);
                    dicAoConnection.Add(conn.Key, conn.Value);

                    // Eddl item read
                    List<IItemBaseInformation> itemBase = new List<IItemBaseInformation>();
                    this.mainWindow.ReadEddlItemInformation(dicAoConnection.Values.ToArray(), out itemBase, null);

                    foreach (IItemBaseInformation item in itemBase)
                    {
                        foreach (KeyValuePair<string, string> kvp in dicAoConnection)
                        {
                            if (item.sym_name == kvp.Value)
                            {
                                ClassFactoryEddlViewModel classFactory = new ClassFactoryEddlViewModel();
                                IEddlBaseItem baseItem = classFactory.CreateInstance(item);
                                ContentControl dummy = (ContentControl)this.mainWindow;
                                baseItem.Create(ref this.mainWindow, ref dummy);
                                baseItem.Upload(true);
                                this.pVPercent = baseItem as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("PVPercent");
                }, tokenSource.Token);
                Task task2 = task1.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();

                    // The whole DictAOValue dictionary is read, with no code selecting an entry;
                    // if several entries match, aOValue keeps the last one.
                    var dicAoValueConnection = (Dictionary<string, string>)this.LoadStaticData("DictAOValue");

                    // Eddl item read
                    List<IItemBaseInformation> itemBase = new List<IItemBaseInformation>();
                    this.mainWindow.ReadEddlItemInformation(dicAoValueConnection.Values.ToArray(), out itemBase, null);

                    foreach (IItemBaseInformation item in itemBase)
                    {
                        foreach (KeyValuePair<string, string> kvp in dicAoValueConnection)
                        {
                            if (item.sym_name == kvp.Value)
                            {
                                ClassFactoryEddlViewModel classFactory = new ClassFactoryEddlViewModel();
                                IEddlBaseItem baseItem = classFactory.CreateInstance(item);
                                ContentControl dummy = (ContentControl)this.mainWindow;
                                baseItem.Create(ref this.mainWindow, ref dummy);
                                baseItem.Upload(true);
                                this.aOValue = baseItem as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("AOValue");
                }, tokenSource.Token);
                // Invoked right after the three tasks are scheduled, so the value items may not be
                // loaded yet when the caller is notified.
                if (callbackAction != null)
                {
                    callbackAction();
                }
            }, UseDragonX);
        }
    }
}
