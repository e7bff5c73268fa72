/*
 * Fills the loop test screen. Labels and axis limits come from static data, and a device read
 * returns a variable code that selects which process variable is shown. From that read's callback,
 * three chained tasks build view models for the process value, its percent and the analog output,
 * and each raises its own property-changed notification. All three check the same cancellation
 * token, so a cancelled load stops at the next stage. The variable code is used as a position in
 * DictPVValue, so that dictionary's entry order decides which variable appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fdt.Dtm.Infrastructure;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;

namespace Welbetor.Dtm.QualeNor.LoopTestEJX0054
{
    /// <summary>
    /// This ViewModel class handles all types of QualeNor.LoopTest HART5 EJX0054 devices.
    /// </summary>
    public class LoopTestViewModel : Welbetor.Dtm.QualeNor.LoopTestViewModel
    {
        public override void LoadData(Action callbackAction = null)
        {
            TitleLabel = (string)LoadStaticData("Title");
            MinValue = (System.Double)LoadStaticData("MinAxis");
            MaxValue = (System.Double)LoadStaticData("MaxAxis");
            OutPutUnit = (string)LoadStaticData("OutPutUnit");
            TestOutPutInit = (float)LoadStaticData("TestOutPutInit");
            ProcessVariableLabel = (string)LoadStaticData("ProcessVariableLabel");
            // The editable test output starts at the configured initial value before any percent
            // conversion is set up.
            TestOutPutValuemA = TestOutPutInit;

            SetPercentCalc();

            Dictionary<string, string> preReadVar = (Dictionary<string, string>)LoadStaticData("PreReadVariable");
            int varCode = 0;

            // Everything after this depends on the variable code taken from the response, so all
            // view model building happens inside this read callback.
            mainWindow.GetItemValue(preReadVar.Values.ToList(), (response, responseCodes, deviceStatuses, commError) =>
            {
                try
                {
                    // A key missing from either the static map or the response also throws here
                    // and takes the same early exit as a bad parse.
                    var key = preReadVar["variable_code"];
                    var str = response[key];
                    // The one-byte enumeration is turned into its numeric text and parsed; a value
                    // that is not numeric makes int.Parse throw, which is caught below.
                    var varString = ConvertBytesToEnum(1, "", ref str);
                    varCode = int.Parse(varString);
                }
                catch (Exception)
                {
                    // The read failed or returned incomplete data: still notify the caller.
                    if (callbackAction != null)
                    {
                        callbackAction();
                    }
                    // Returning here skips all three tasks, so PVValue, PVPercent and AOValue keep
                    // whatever they held before.
                    return;
                }

                tasks = new List<Task>();
                Task task = Task.Factory.StartNew(() =>
                {
                    // Each stage checks the shared token on entry, so a cancellation made after
                    // scheduling stops the chain at the next stage.
                    tokenSource.Token.ThrowIfCancellationRequested();

                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // ElementAt picks by position: a variable code of 2 takes the third entry of
                    // DictPVValue. A code past the end throws inside this task and faults it, but
                    // the continuation below still runs because it is attached with no completion
                    // conditions.
                    var item = ((Dictionary<string, string>)LoadStaticData("DictPVValue")).ElementAt(varCode);
                    dict.Add(item.Key, item.Value);

                    List<IItemBaseInformation> eddlItemInfoList;
                    mainWindow.ReadEddlItemInformation(dict.Values.ToArray(), out eddlItemInfoList);
                    // Each entry whose symbol name matches a returned item description gets a view
                    // model that is created, loaded with the value just read and uploaded. When
                    // several match, the last one built is kept.
                    foreach (var eddlVar in eddlItemInfoList)
                    {
                        foreach (var kv in dict)
                        {
                            if (eddlVar.sym_name == kv.Value)
                            {
                                var factory = new ClassFactoryEddlViewModel();
                                IEddlBaseItem current = factory.CreateInstance(eddlVar);
                                ContentControl owner = mainWindow as ContentControl;
                                current.Create(ref mainWindow, ref owner);
                                ((EddlVariableViewModelBase)current).ItemValue = ((IValueAccessable)eddlVar).value;
                                current.Upload(true);
                                pVValue = current as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    // This is raised even when nothing matched, in which case the field keeps its
                    // previous value.
                    OnPropertyChanged("PVValue");
                }, tokenSource.Token);

                // This runs after the first task whatever its outcome, unless the token is already
                // cancelled, in which case the continuation is cancelled instead of run.
                Task task2 = task.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();

                    // Unlike the value stage, every entry of DictPVPercent is read, not just the
                    // one chosen by the variable code.
                    Dictionary<string, string> dict = (Dictionary<string, string>)LoadStaticData("DictPVPercent");
                    List<IItemBaseInformation> eddlItemInfoList;
                    mainWindow.ReadEddlItemInformation(dict.Values.ToArray(), out eddlItemInfoList);

                    foreach (var eddlVar in eddlItemInfoList)
                    {
                        foreach (var kv in dict)
                        {
                            if (eddlVar.sym_name == kv.Value)
                            {
                                var factory = new ClassFactoryEddlViewModel();
                                IEddlBaseItem current = factory.CreateInstance(eddlVar);
                                ContentControl owner = mainWindow as ContentControl;
                                current.Create(ref mainWindow, ref owner);
                                ((EddlVariableViewModelBase)current).ItemValue = ((IValueAccessable)eddlVar).value;
                                current.Upload(true);
                                pVPercent = current as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("PVPercent");
                }, tokenSource.Token);

                task2.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();

                    Dictionary<string, string> dict = (Dictionary<string, string>)LoadStaticData("DictAOValue");
                    List<IItemBaseInformation> eddlItemInfoList;
                    mainWindow.ReadEddlItemInformation(dict.Values.ToArray(), out eddlItemInfoList);

                    foreach (var item in eddlItemInfoList)
                    {
                        foreach (var kv in dict)
                        {
                            if (item.sym_name == kv.Value)
                            {
                                var factory = new ClassFactoryEddlViewModel();
                                IEddlBaseItem current = factory.CreateInstance(item);
                                ContentControl owner = mainWindow as ContentControl;
                                current.Create(ref mainWindow, ref owner);
                                ((EddlVariableViewModelBase)current).ItemValue = ((IValueAccessable)item).value;
                                current.Upload(true);
                                aOValue = current as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("AOValue");
                }, tokenSource.Token);

                // The caller is notified as soon as the tasks are scheduled, not when they finish,
                // so the three view models may still be unset when it runs.
                if (callbackAction != null)
                {
                    callbackAction();
                }
                return;

            }, true);
        }
    }
}
