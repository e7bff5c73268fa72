/*
 * Keeps the top-level list of EDDL item view models for a touch menu area and drives reads, write
 * actions and stored values across that list. Upload picks the readable variables and collects
 * their pre-read and post-read action ids. It passes the call on to nested menus, enhanced items
 * and image items, then reads each chosen name on its own through the shared communication object,
 * running device actions around the read where they are defined. ExecutePreAction and
 * ExecutePostAction share two AutoResetEvents, so only one action runs at a time and the caller
 * waits until it completes. The write-action and stored-item methods walk the same list and
 * recurse into nested menus.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// Implements IEddlBaseItem so a menu area can stand wherever an EDDL item is expected; Load,
    /// Download and Refresh do no work of their own and return true.
    /// </summary>
    public class MenuAreaViewModel : IEddlBaseItem
    {

        /// <summary>
        /// Top-level items of the area. Every pass below walks this list and tells items apart only
        /// by type tests, so an item matching none of the tests is ignored.
        /// </summary>
        private List<IEddlBaseItem> viewModels;
        /// <summary>
        /// Communication and lookup object used for every device read, item information lookup and
        /// action run; Create replaces it.
        /// </summary>
        private IWpfEddlCommunicateFunction mainWindow;

        /// <summary>
        /// Gate held by whichever action is running. It starts signalled, ExecutePreAction and
        /// ExecutePostAction take it with WaitOne, and only the action's callback sets it again, so
        /// a second action waits until the first reports back.
        /// </summary>
        AutoResetEvent resetEventAction = new AutoResetEvent(true);

        /// <summary>
        /// Cleared before each action is started and waited on right after; the action's callback
        /// sets it again whatever its result, so the calling thread goes on once the action is
        /// done.
        /// </summary>
        AutoResetEvent resetEventActionTask = new AutoResetEvent(true);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_mainWindow"></param>
        public MenuAreaViewModel(ref IWpfEddlCommunicateFunction _mainWindow)
        {
            // Only the reference is stored; because the value is copied here, the ref modifier
            // lets no later reassignment of the caller's variable reach this field.
            mainWindow = _mainWindow;
            viewModels = new List<IEddlBaseItem>();
        }

        /// <summary>
        /// IEddlviewModel Members
        /// </summary>
        public List<IEddlBaseItem> ViewModels
        {
            get { return viewModels; }
            // Every pass reads this field when it starts, including read callbacks that run later,
            // so a list set here is what those callbacks walk.
            set { viewModels = value; }
        }

        /// <summary>
        /// Upload Final
        /// </summary>
        /// <returns></returns>
        public bool Upload(bool all_parameter = true)
        {
            // Works in two passes. The first decides which variables to read and collects their
            // action ids; the second reads each chosen name on its own with a one-item request
            // list. When all_parameter is false, only dynamic variables with no pending input are
            // read, and true is returned whatever the reads bring back.
            List<string> requests = new List<string>();

            // Keyed by symbolic name; the values are raw action item ids, which are turned into
            // symbolic names only in the second pass.
            Dictionary<string, List<uint>> preReadActions = new Dictionary<string, List<uint>>();
            Dictionary<string, List<uint>> postReadActions = new Dictionary<string, List<uint>>();

            foreach (var vm in viewModels)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase variableVM = vm as EddlVariableViewModelBase;
                    // Variables without read handling never take part, whatever all_parameter
                    // says.
                    if ((variableVM.Handling & Handling.READ) != Handling.READ)
                    {
                        continue;
                    }
                    // Example: with all_parameter false, a variable whose status is not None is
                    // left out here, so neither its value nor its actions are touched.
                    if (!all_parameter && ((EddlVariableViewModelBase)vm).InputDataStatus != inputDataStates.None)
                    {
                        continue;
                    }
                    // Variables not in the dynamic class are left out of partial reads; only a
                    // full read requests them.
                    if (!all_parameter && (((EddlVariableViewModelBase)vm).Class_attr & Classes.Dynamic) != Classes.Dynamic)
                    {
                        continue;
                    }

                    ((EddlVariableViewModelBase)vm).RestoreValue();
                    // RestoreValue runs just before this test, so the status is checked again
                    // after it; a variable it leaves as Modified is still not read.
                    if (!all_parameter && ((EddlVariableViewModelBase)vm).InputDataStatus == inputDataStates.Modified)
                    {
                        continue;
                    }

                    EddlVariableViewModelBase variableViewModel = vm as EddlVariableViewModelBase;
                    // A name is added once per variable, so two variables sharing a name give two
                    // requests and two reads.
                    requests.Add(variableViewModel.SymName);
                    // Only non-empty action lists are kept, so a missing key later means no
                    // actions, not an empty run. A second variable with the same SymName replaces
                    // the entry.
                    if (variableViewModel.Actions.pre_read_act != null && variableViewModel.Actions.pre_read_act.Count() > 0)
                    {
                        List<uint> preReadActionList = new List<uint>(variableViewModel.Actions.pre_read_act);
                        preReadActions[variableViewModel.SymName] = preReadActionList;
                    }
                    if (variableViewModel.Actions.post_read_act != null && variableViewModel.Actions.post_read_act.Count() > 0)
                    {
                        List<uint> postReadActionList = new List<uint>(variableViewModel.Actions.post_read_act);
                        postReadActions[variableViewModel.SymName] = postReadActionList;
                    }
                    // ResetValues is called only for variables that will be read; skipped
                    // variables keep their state.
                    variableViewModel.ResetValues();
                }
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase viewModel = vm as EddlMenuViewModelBase;
                    // A dialog-style menu is read only while it has focus; menus of any other
                    // style are always uploaded, with all_parameter passed down.
                    if (viewModel.Style == MenuStyle.DIALOG && !viewModel.IsFocus)
                    {
                        continue;
                    }
                    viewModel.Upload(all_parameter);
                }

                // These type checks are not exclusive, so an item matching more than one of them
                // is uploaded by each matching branch.
                if (vm is EddlEnhancedViewModelBase)
                {
                    vm.Upload(all_parameter);
                }

                // If class is image
                if (vm is EddlImageViewModel)
                {
                    vm.Upload(all_parameter);
                }
            }
            // Second pass: for each name, action ids are resolved to symbolic names, the owning
            // variable is found, and either the pre-read path or a direct read is started.
            foreach (string req in requests)
            {
                // New lists are made for each name, so the actions of one variable never carry
                // over to the next.
                List<string> requestActionList = new List<string>();
                List<string> postReadActionList = new List<string>();
                List<string> request = new List<string>();
                request.Add(req);

                if (preReadActions.ContainsKey(req))
                {
                    requestActionList.Clear();
                    List<uint> preReadActionList = preReadActions[req];

                    foreach (uint preId in preReadActionList)
                    {
                        IItemBaseInformation baseItem;
                        // Ids whose item information is missing or has a blank symbolic name are
                        // dropped; if all are dropped the list stays empty and the direct read
                        // below is used instead of ExecutePreAction.
                        mainWindow.ReadEddlItemInformation(preId, out baseItem);

                        if (baseItem != null && !string.IsNullOrWhiteSpace(baseItem.sym_name))
                        {
                            requestActionList.Add(baseItem.sym_name);
                        }
                    }
                }
                if (postReadActions.ContainsKey(req))
                {
                    List<uint> actionList = postReadActions[req];
                    foreach (uint postId in actionList)
                    {
                        IItemBaseInformation baseItem;
                        mainWindow.ReadEddlItemInformation(postId, out baseItem);

                        if (baseItem != null && !string.IsNullOrWhiteSpace(baseItem.sym_name))
                        {
                            postReadActionList.Add(baseItem.sym_name);
                        }
                    }
                }

                // Every variable matching the name starts its own read, so a name held by two
                // variables is read twice for each request.
                foreach (var vm in viewModels)
                {
                    if (vm is EddlVariableViewModelBase)
                    {
                        EddlVariableViewModelBase variableVM = vm as EddlVariableViewModelBase;
                        // Matching uses BaseItem.sym_name while the request was built from
                        // SymName, so a variable whose two names differ is not read here.
                        if (variableVM == null || req != variableVM.BaseItem.sym_name)
                        {
                            continue;
                        }
                        // The pre-read path needs both declared pre-read ids and at least one
                        // resolved name; otherwise the value is read straight away.
                        if (variableVM != null && variableVM.Actions.pre_read_act != null && variableVM.Actions.pre_read_act.Count() > 0 && requestActionList.Count > 0)
                        {
                            ExecutePreAction(requestActionList, vm, request, all_parameter, postReadActionList);
                        }
                        else
                        {
                            // The callback scans the whole list, not just the requested variable,
                            // and updates every variable whose SymName is a key in the responses.
                            mainWindow.GetItemValue(request, (responses, responseCodes, deviceStatuses, commError) =>
                            {
                                foreach (var itemViewModel in viewModels)
                                {
                                    if (itemViewModel is EddlVariableViewModelBase)
                                    {
                                        EddlVariableViewModelBase variableViewModel = itemViewModel as EddlVariableViewModelBase;
                                        // Full read: each answered variable gets its value, and
                                        // Upload is called unless its status is Modified. Partial
                                        // read: only variables whose status is None are touched.
                                        if (all_parameter)
                                        {
                                            if (responses.ContainsKey(variableViewModel.SymName))
                                            {
                                                // The post-read actions are those of the requested
                                                // name; ExecutePostAction holds this callback until
                                                // the device reports them done, and only then is the
                                                // new value assigned.
                                                if (postReadActionList.Count > 0)
                                                {
                                                    // Post Read Actionを実行する
                                                    ExecutePostAction(postReadActionList, variableViewModel, itemViewModel);
                                                }

                                                ((EddlVariableViewModelBase)itemViewModel).ItemValue = responses[variableViewModel.SymName];
                                                // Example: an answered variable with status Modified
                                                // still has ItemValue set, but Upload is not called
                                                // on it.
                                                if (((EddlVariableViewModelBase)itemViewModel).InputDataStatus != inputDataStates.Modified)
                                                {
                                                    ((EddlVariableViewModelBase)itemViewModel).Upload();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (((EddlVariableViewModelBase)itemViewModel).InputDataStatus == inputDataStates.None)
                                            {
                                                if (responses.ContainsKey(variableViewModel.SymName))
                                                {
                                                    if (postReadActionList.Count > 0)
                                                    {
                                                        // Post Read Actionを実行する
                                                        ExecutePostAction(postReadActionList, variableViewModel, itemViewModel);
                                                    }
                                                    ((EddlVariableViewModelBase)itemViewModel).ItemValue = responses[variableViewModel.SymName];
                                                    // The status was None just above, so this test fails
                                                    // only if the post actions or the assignment changed
                                                    // it.
                                                    if (((EddlVariableViewModelBase)itemViewModel).InputDataStatus != inputDataStates.Modified)
                                                    {
                                                        ((EddlVariableViewModelBase)itemViewModel).Upload();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            });
                        }
                    }
                }
            }

            // True is returned without regard to the read results or the callbacks.
            return true;
        }

        /// <summary>
        /// Execute PreAction
        /// </summary>
        public void ExecutePreAction(List<string> preReadActionList, IEddlBaseItem vmPre, List<string> request, bool all_parameter, List<string> postReadActionList)
        {
            // Waits until no other action is running; the callback below releases this gate.
            resetEventAction.WaitOne();
            // Cleared so the WaitOne below waits for this action's own callback and not for a
            // signal left over from an earlier one.
            resetEventActionTask.Reset();

            var variableViewModelPre = vmPre as EddlVariableViewModelBase; 
            // executeResult is not inspected, so the read below follows whether or not the action
            // succeeded.
            mainWindow.ExecuteAction(preReadActionList.ToArray(), (executeResult) =>
            {
                resetEventAction.Set();
                resetEventActionTask.Set();
            });
            // The calling thread, which in Upload is the one walking the list, stops here until
            // the action is done.
            resetEventActionTask.WaitOne();

            // The rest runs on a thread-pool task that is not awaited, so ExecutePreAction returns
            // before the value is read and several such tasks may overlap.
            var eddlActionFirstPreRead = System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                IItemBaseInformation con_preBaseItemInfo;
                mainWindow.ReadEddlItemInformation(variableViewModelPre.Id, out con_preBaseItemInfo );

                ClassFactoryEddlViewModel factory = new ClassFactoryEddlViewModel();
                // A second view model is built from the variable's current item information and
                // uploaded, and only its unit and max/min limits are copied onto the shown view
                // model, so limits changed by the pre-read actions show up.
                IEddlBaseItem conpre_EddlBaseItem = factory.CreateInstance(con_preBaseItemInfo);

                // This cast needs the communication object to also be a ContentControl.
                ContentControl view = (ContentControl)this.mainWindow;
                conpre_EddlBaseItem.Create(ref mainWindow, ref view);

                conpre_EddlBaseItem.Upload();

                ((EddlVariableViewModelBase)vmPre).Unit = ((EddlVariableViewModelBase)conpre_EddlBaseItem).Unit;
                ((EddlVariableViewModelBase)vmPre).Misc.max_val = ((EddlVariableViewModelBase)conpre_EddlBaseItem).Misc.max_val;
                ((EddlVariableViewModelBase)vmPre).Misc.min_val = ((EddlVariableViewModelBase)conpre_EddlBaseItem).Misc.min_val;


                // Same update logic as the direct read in Upload, including post-read actions, run
                // on whatever thread delivers the response.
                mainWindow.GetItemValue(request, (responses, responseCodes, deviceStatuses, commError) =>
                {
                    foreach (var itemViewModel in viewModels)
                    {
                        if (itemViewModel is EddlVariableViewModelBase)
                        {
                            EddlVariableViewModelBase variableViewModel = itemViewModel as EddlVariableViewModelBase;
                            if (all_parameter)
                            {
                                if (responses.ContainsKey(variableViewModel.SymName))
                                {
                                    if (postReadActionList.Count > 0)
                                    {
                                        // Post Read Actionを実行する
                                        ExecutePostAction(postReadActionList, variableViewModel, itemViewModel);
                                    }

                                    ((EddlVariableViewModelBase)itemViewModel).ItemValue = responses[variableViewModel.SymName];
                                    if (((EddlVariableViewModelBase)itemViewModel).InputDataStatus != inputDataStates.Modified)
                                    {
                                        ((EddlVariableViewModelBase)itemViewModel).Upload();
                                    }
                                }
                            }
                            else
                            {
                                if (((EddlVariableViewModelBase)itemViewModel).InputDataStatus == inputDataStates.None)
                                {
                                    if (responses.ContainsKey(variableViewModel.SymName))
                                    {
                                        if (postReadActionList.Count > 0)
                                        {
                                            // Post Read Actionを実行する
                                            ExecutePostAction(postReadActionList, variableViewModel, itemViewModel);
                                        }
                                        ((EddlVariableViewModelBase)itemViewModel).ItemValue = responses[variableViewModel.SymName];
                                        if (((EddlVariableViewModelBase)itemViewModel).InputDataStatus != inputDataStates.Modified)
                                        {
                                            ((EddlVariableViewModelBase)itemViewModel).Upload();
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
            });

        }
        /// <summary>
        /// Execute PostAction
        /// </summary>
        public void ExecutePostAction(List<string> postReadActionList, EddlVariableViewModelBase variableViewModel, IEddlBaseItem vm)
        {
            // Takes the same gate as ExecutePreAction, so pre-read and post-read actions of all
            // variables run one at a time.
            resetEventAction.WaitOne();

            resetEventActionTask.Reset();
            mainWindow.ExecuteAction(postReadActionList.ToArray(), (r) =>
            {
                resetEventAction.Set();
                resetEventActionTask.Set();
            });
            // When called from a read callback, that callback is held here until the actions
            // finish.
            resetEventActionTask.WaitOne();
            // Not awaited: the refreshed unit, the limits and the Upload of vm may land after the
            // caller has already set the new ItemValue.
            var eddlActionFirstPostRead = System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                IItemBaseInformation baseItemInfo;
                mainWindow.ReadEddlItemInformation(variableViewModel.Id, out baseItemInfo);

                ClassFactoryEddlViewModel factory = new ClassFactoryEddlViewModel();
                IEddlBaseItem eddlBaseItem = factory.CreateInstance(baseItemInfo);

                ContentControl view = (ContentControl)this.mainWindow;
                eddlBaseItem.Create(ref mainWindow, ref view);

                eddlBaseItem.Upload();

                ((EddlVariableViewModelBase)vm).Unit = ((EddlVariableViewModelBase)eddlBaseItem).Unit;
                ((EddlVariableViewModelBase)vm).Misc.max_val = ((EddlVariableViewModelBase)eddlBaseItem).Misc.max_val;
                ((EddlVariableViewModelBase)vm).Misc.min_val = ((EddlVariableViewModelBase)eddlBaseItem).Misc.min_val;

                ((EddlVariableViewModelBase)vm).Upload();
            });
        }

        /// <summary>
        /// Reads every readable variable without pre-read or post-read actions and without
        /// RestoreValue. Unlike Upload, it skips image items and, in a full read, refreshes
        /// answered variables even when they are modified. With all_parameter false every readable
        /// variable is still requested, but only those whose status is None are updated.
        /// </summary>
        public bool UploadAll(bool all_parameter = true)
        {
            List<string> requests = new List<string>();
            foreach (var vm in viewModels)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase variableVM = vm as EddlVariableViewModelBase;
                    if ((variableVM.Handling & Handling.READ) != Handling.READ)
                    {
                        continue;
                    }

                    // The reset happens for every readable variable, whatever all_parameter is.
                    variableVM.ResetValues();
                    requests.Add(variableVM.SymName);
                }
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase viewModel = vm as EddlMenuViewModelBase;
                    if (viewModel.Style == MenuStyle.DIALOG && !viewModel.IsFocus)
                    {
                        continue;
                    }
                    viewModel.Upload(all_parameter);
                }

                if (vm is EddlEnhancedViewModelBase)
                {
                    vm.Upload(all_parameter);
                }
            }
            foreach (string req in requests)
            {
                List<string> request = new List<string>();
                request.Add(req);

                // One request per name; each callback scans the whole list, so a variable is
                // updated from whichever callback's responses contain its SymName.
                mainWindow.GetItemValue(request, (responses, responseCodes, deviceStatuses, commError) =>
                {
                    foreach (var itemViewModel in viewModels)
                    {
                        if (itemViewModel is EddlVariableViewModelBase)
                        {
                            EddlVariableViewModelBase variableViewModel = itemViewModel as EddlVariableViewModelBase;
                            if (all_parameter)
                            {
                                if (responses.ContainsKey(variableViewModel.SymName))
                                {
                                    ((EddlVariableViewModelBase)itemViewModel).ItemValue = responses[variableViewModel.SymName];
                                    ((EddlVariableViewModelBase)itemViewModel).Upload();
                                }
                            }
                            else
                            {
                                if (((EddlVariableViewModelBase)itemViewModel).InputDataStatus == inputDataStates.None)
                                {
                                    if (responses.ContainsKey(variableViewModel.SymName))
                                    {
                                        ((EddlVariableViewModelBase)itemViewModel).ItemValue = responses[variableViewModel.SymName];
                                        ((EddlVariableViewModelBase)itemViewModel).Upload();
                                    }
                                }
                            }
                        }
                    }
                });
            }

            return true;
        }

        /// <summary>
        /// Downloadable Items
        /// </summary>
        public Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                // A new dictionary is built on each get, merging the items of the variable types,
                // menus, other view model bases and grid view models tested below.
                Dictionary<string, byte[]> dictionalyItem = new Dictionary<string, byte[]>();
                foreach (var vm in viewModels)
                {
                    if ((vm is EddlVariableViewModelBase) || (vm is Welbetor.Dtm.QualeNor.EddlVariableViewModelBase))
                    {
                        Dictionary<string, byte[]> item = vm.DownloadItem;
                        foreach (KeyValuePair<string, byte[]> keyvalue in item)
                        {
                            // Indexer assignment instead of Add, so a repeated key overwrites the
                            // earlier value instead of throwing; the item later in the list wins.
                            dictionalyItem[keyvalue.Key] = keyvalue.Value;
                        }
                    }
                    if ((vm is EddlMenuViewModelBase) || (vm is Welbetor.Dtm.QualeNor.IQualeNorViewModelBase))
                    {
                        foreach (KeyValuePair<string, byte[]> keyvalue in vm.DownloadItem)
                            dictionalyItem[keyvalue.Key] = keyvalue.Value;
                    }
                    if (vm is Welbetor.Dtm.EddlViewControl.ViewModels.ViewModelGridData.EddlGridViewMode)
                    {
                        foreach (KeyValuePair<string, byte[]> keyvalue in vm.DownloadItem)
                            dictionalyItem[keyvalue.Key] = keyvalue.Value;
                    }
                }
                return dictionalyItem;
            }
        }



        /// <summary>
        /// The menu area is built with its frame; Create only takes the frame given here.
        /// </summary>
        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            mainWindow = _mainFrame;
        }

        /// <summary>
        /// The items are loaded by their own views; nothing to load here.
        /// </summary>
        public bool Load()
        {
            return true;
        }

        /// <summary>
        /// Writing goes through DownloadItem; nothing to download here.
        /// </summary>
        public bool Download()
        {
            return true;
        }

        /// <summary>
        /// Check should be refreshed every action command execution or not
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            // Always true, whatever has changed.
            return true;
        }

        /// <summary>
        /// Execute PreWrite Action in Variable
        /// </summary>
        public void ExecutePreWriteAction()
        {
            // Only variables whose status is Modified run their pre-write actions. Action ids are
            // resolved to symbolic names, unresolved ones are dropped, and the names are run with
            // ExecuteMethod rather than the gated ExecuteAction. Nested menus handle their own
            // variables.
            foreach (var vm in viewModels)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase variableViewModel = vm as EddlVariableViewModelBase;
                    if (variableViewModel.InputDataStatus == inputDataStates.Modified)
                    {
                        List<string> actionList = new List<string>();
                        // A null pre-write list yields no names, and an empty name list sends
                        // nothing.
                        if (variableViewModel.Actions.pre_write_act != null)
                        foreach (uint actionId in variableViewModel.Actions.pre_write_act)
                        {
                            IItemBaseInformation baseItem;
                            mainWindow.ReadEddlItemInformation(actionId, out baseItem);

                            if (baseItem != null && !string.IsNullOrWhiteSpace(baseItem.sym_name))
                            {
                                actionList.Add(baseItem.sym_name);
                            }
                        }
                        if (actionList.Count > 0)
                        {
                            mainWindow.ExecuteMethod(actionList.ToArray());
                        }
                    }
                }
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase menuViewModel = vm as EddlMenuViewModelBase;
                    menuViewModel.ExecutePreWriteAction();
                }
            }
        }

        /// <summary>
        /// Execute PostWrite Action in Variable
        /// </summary>
        public void ExecutePostWriteAction()
        {
            // Mirror of the pre-write pass using post_write_act; a variable whose status is no
            // longer Modified when this runs gets no post-write actions.
            foreach (var vm in viewModels)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase variableViewModel = vm as EddlVariableViewModelBase;
                    if (variableViewModel.InputDataStatus == inputDataStates.Modified)
                    {
                        List<string> actionList = new List<string>();
                        if (variableViewModel.Actions.post_write_act != null)
                        foreach (uint actionId in variableViewModel.Actions.post_write_act)
                        {
                            IItemBaseInformation baseItem;
                            mainWindow.ReadEddlItemInformation(actionId, out baseItem);

                            if (baseItem != null && !string.IsNullOrWhiteSpace(baseItem.sym_name))
                            {
                                actionList.Add(baseItem.sym_name);
                            }
                        }
                        if (actionList.Count > 0)
                        {
                            mainWindow.ExecuteMethod(actionList.ToArray());
                        }
                    }
                }
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase menuViewModel = vm as EddlMenuViewModelBase;
                    menuViewModel.ExecutePostWriteAction();
                }
            }
        }

        /// <summary>
        /// Store all values to store list from root menu to child forms
        /// </summary>
        /// <param name="storedItems"></param>
        public void StoreItems(List<IEddlBaseItem> storedItems)
        {
            // Each variable adds itself to storedItems and each menu recurses into its own
            // children, so the shared list is filled in list order, depth first.
            foreach (var vm in viewModels)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase variableViewModel = vm as EddlVariableViewModelBase;
                    variableViewModel.StoreItem(storedItems);
                }
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase menuViewModel = vm as EddlMenuViewModelBase;
                    menuViewModel.StoreItems(storedItems);
                }
            }
        }

        /// <summary>
        /// Add item to store list form read response from root menu to child froms
        /// </summary>
        /// <param name="responses"></param>
        /// <param name="storedItems"></param>
        public void AddStoredItems(Dictionary<string, byte[]> responses, List<OperationResult> operationResults, ref List<IEddlBaseItem> storedItems)
        {
            // responses and operationResults are handed unchanged to every variable and nested
            // menu, and storedItems is passed by ref down the whole tree.
            foreach (var vm in viewModels)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase variableViewModel = vm as EddlVariableViewModelBase;
                    variableViewModel.AddStoredItems(responses, operationResults, ref storedItems);
                }
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase menuViewModel = vm as EddlMenuViewModelBase;
                    menuViewModel.AddStoredItems(responses, operationResults, ref storedItems);
                }
            }
        }

        /// <summary>
        /// Clear All Stored Items
        /// </summary>
        public void ClearStoredItems()
        {
            // Same walk as StoreItems; items of other types keep whatever they stored.
            foreach (var vm in viewModels)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase variableViewModel = vm as EddlVariableViewModelBase;
                    variableViewModel.ClearStoredItem();
                }
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase menuViewModel = vm as EddlMenuViewModelBase;
                    menuViewModel.ClearStoredItems();
                }
            }
        }

    }
}
