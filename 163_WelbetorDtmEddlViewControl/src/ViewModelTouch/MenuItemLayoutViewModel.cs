/*
 * Builds and reads one layout-style menu: Load turns the menu's listed entries into child view
 * models, and Upload reads the readable children from the device. Load asks for item information
 * asynchronously; its callback builds the children with the CreateChildViewItems delegate, loads
 * MENU-style submenus and enhanced items, then uploads and marks the menu loaded. Upload sends one
 * request per variable name from a background task, with pre-read methods run before each read and
 * post-read methods inside the response callback. The write-action hooks hand off to the base
 * class.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Welbetor.Dds.Hart;


namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    public class MenuItemLayoutViewModel : EddlMenuViewModelBase
    {
        /// <summary>
        /// Create Instance
        /// </summary>
        /// <param name="_item"></param>
        /// <returns></returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // Only BaseItem is set here; the children stay null until the callback started by Load
            // has run.
            MenuItemLayoutViewModel ret = new MenuItemLayoutViewModel();
            ret.BaseItem = _item;
            return ret;
        }


        /// <summary>
        /// Load
        /// </summary>
        /// <returns></returns>
        public override bool Load()
        {
            List<uint> ids = new List<uint>();
            foreach (MENU_ITEM item in menuItem.items)
            {
                // Layout-only entries (row and column breaks, separators and strings) have no item
                // to look up, so only the other entries' ids are sent.
                if (item.qual != QualifierType.ROWBREAK_ITEM &&
                        item.qual != QualifierType.COLUMNBREAK_ITEM &&
                        item.qual != QualifierType.SEPARATOR_ITEM &&
                        item.qual != QualifierType.STRING_ITEM)
                {
                    ids.Add(item.id);
                }
            }

            // Load returns true before this callback runs, and until then Upload returns false.
            // CreateChildViewItems must be set by then, as it is called without a null check.
            GetItemBaseInformation(ids.ToArray(), (baseItems) =>
            {
                childItems = CreateChildViewItems(MainFrame, BaseItem, baseItems);

                foreach (var vm in childItems)
                {
                    if (vm is EddlMenuViewModelBase)
                    {
                        EddlMenuViewModelBase viewModel = vm as EddlMenuViewModelBase;
                        // Only MENU-style submenus are loaded here; submenus of other styles are
                        // not.
                        if (viewModel.Style == MenuStyle.MENU)
                        {
                            viewModel.Load();
                        }
                    }
                    else if (vm is EddlEnhancedViewModelBase)
                    {
                        ((EddlEnhancedViewModelBase)vm).Load();
                    }
                }
                ((IWpfUiBaseFunction)MainFrame).LocatedKeyWordParameter(false);

                // IsLoaded is still false during this first Upload, so it skips the nested menus.
                Upload();
                IsLoaded = true;
            });

            return true;
        }

        /// <summary>
        /// Upload
        /// </summary>
        public override bool Upload( bool all_parameter = true )
        {
            List<string> requests = new List<string>();
            Dictionary<string, List<uint>> preReadActions = new Dictionary<string, List<uint>>();
            Dictionary<string, List<uint>> postReadActions = new Dictionary<string, List<uint>>();

            // childItems is null until Load's callback has built the children; false means nothing
            // was requested.
            if (childItems == null) { return false; }
            foreach (var vm in childItems)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    if ((((EddlVariableViewModelBase)vm).Handling & Handling.READ) != Handling.READ)
                    {
                        continue;
                    }
                    if (!all_parameter && ((EddlVariableViewModelBase)vm).InputDataStatus != inputDataStates.None)
                    {
                        continue;
                    }
                    // Same filters as the menu area: with all_parameter false, only dynamic
                    // variables whose status is None are read.
                    if (!all_parameter && (((EddlVariableViewModelBase)vm).Class_attr & Classes.Dynamic) != Classes.Dynamic)
                    {
                        continue;
                    }

                    EddlVariableViewModelBase variableViewModel = vm as EddlVariableViewModelBase;
                    requests.Add(variableViewModel.SymName);
                    // Unlike the menu area, an empty action array is kept too; it resolves to no
                    // names, so no method is run.
                    if (variableViewModel.Actions.pre_read_act != null)
                    {
                        List<uint> preReadActionList = new List<uint>(variableViewModel.Actions.pre_read_act);
                        preReadActions[variableViewModel.SymName] = preReadActionList;
                    }
                    if (variableViewModel.Actions.post_read_act != null)
                    {
                        List<uint> postReadActionList = new List<uint>(variableViewModel.Actions.post_read_act);
                        postReadActions[variableViewModel.SymName] = postReadActionList;
                    }
                    variableViewModel.ResetValues();
                }
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase viewModel = vm as EddlMenuViewModelBase;
                    // Nested menus are uploaded only once this menu has finished loading.
                    if (IsLoaded)
                    {
                        viewModel.Upload(all_parameter);
                    }
                }

                if (vm is EddlEnhancedViewModelBase)
                {
                    vm.Upload(all_parameter);
                }
            }

            // Not awaited: the method returns true right after starting this task, and the
            // requests are sent from a pool thread one name at a time.
            Task.Factory.StartNew(() =>
            {
                foreach (string req in requests)
                {
                    List<string> request = new List<string>();
                    request.Add(req);

                    
                    if (preReadActions.ContainsKey(req))
                    {
                        List<uint> actionList = preReadActions[req];
                        List<string> preActionList = new List<string>();
                        foreach (uint action in actionList)
                        {
                            IItemBaseInformation baseItem;
                            MainFrame.ReadEddlItemInformation(action, out baseItem);
                            if (baseItem != null && !string.IsNullOrWhiteSpace(baseItem.sym_name))
                            {
                                preActionList.Add(baseItem.sym_name);
                            }
                        }
                        if (preActionList.Count > 0)
                        {
                            // Pre-read methods run on this task's thread before the request for
                            // the name is sent.
                            MainFrame.ExecuteMethod(preActionList.ToArray());
                        }
                    }

                    MainFrame.GetItemValue(request, (responses, responseCodes, deviceStatuses, commError) =>
                    {
                        foreach (var itemViewModel in childItems)
                        {
                            if (itemViewModel is EddlVariableViewModelBase)
                            {
                                // Full reads update every answered variable, even one with pending
                                // input; partial reads update only those whose status is None.
                                if (all_parameter || ((EddlVariableViewModelBase)itemViewModel).InputDataStatus == inputDataStates.None)
                                {
                                    EddlVariableViewModelBase variableViewModel = itemViewModel as EddlVariableViewModelBase;
                                    if (responses.ContainsKey(variableViewModel.SymName))
                                    {
                                        // The post-read methods of the requested name run once for
                                        // each child whose SymName is in the responses, before
                                        // that child's value is set and uploaded.
                                        if (postReadActions.ContainsKey(req))
                                        {
                                            List<uint> actionList = postReadActions[req];
                                            List<string> postActionList = new List<string>();
                                            foreach (uint action in actionList)
                                            {
                                                IItemBaseInformation baseItem;
                                                MainFrame.ReadEddlItemInformation(action, out baseItem);
                                                // As in the pre action path, a null or blank item
                                                // is skipped.
                                                if (baseItem != null && !string.IsNullOrWhiteSpace(baseItem.sym_name))
                                                {
                                                    postActionList.Add(baseItem.sym_name);
                                                }
                                            }
                                            if (postActionList.Count > 0)
                                            {
                                                MainFrame.ExecuteMethod(postActionList.ToArray());
                                            }
                                        }
                                        ((EddlVariableViewModelBase)itemViewModel).ItemValue = responses[variableViewModel.SymName];
                                        ((EddlVariableViewModelBase)itemViewModel).Upload();
                                    }
                                }
                            }
                        }
                    });
                }
            });

            return true;
        }

        /// <summary>
        /// Downloadable Items
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get { return GetDownloadItems(); }
        }

        /// <summary>
        /// Child Items
        /// </summary>
        public List<IEddlBaseItem> ChildItems
        {
            get { return childItems; }
            set { childItems = value; }
        }

        /// <summary>
        /// Create ChildView Items
        /// </summary>
        public Func<IWpfEddlCommunicateFunction, IItemBaseInformation, IItemBaseInformation[], List<IEddlBaseItem>> CreateChildViewItems { get; set; }

        /// <summary>
        /// Execute PreWriteAction
        /// </summary>
        internal override void ExecutePreWriteAction()
        {
            // Both write-action hooks call the base class's ExecutePreWrite and ExecutePostWrite
            // for this menu.
            ExecutePreWrite();
        }

        /// <summary>
        /// Execute PostWriteAction
        /// </summary>
        internal override void ExecutePostWriteAction()
        {
            ExecutePostWrite();
        }
    }
}
