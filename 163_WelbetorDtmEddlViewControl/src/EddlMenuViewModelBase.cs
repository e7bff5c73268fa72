/*
 * Base view model for EDDL menus shown as windows, pages or group boxes. Create copies the menu's
 * style, masks and entries from BaseItem. Load then reads item information for the entries that
 * carry data, builds a child view for each valid one, adds the views to View and fills childItems,
 * which every other member walks. Upload reads readable child variables one symbol at a time on a
 * background task, running pre- and post-read methods around each read, and recurses into nested
 * menus. The stored-item and pre/post-write walks recurse through childItems the same way and
 * return early while it is still null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Welbetor.Dds.Hart;
using System.Windows;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Threading.Tasks;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Description of EddlMenuViewModelBase.
    /// </summary>
    public class EddlMenuViewModelBase : EddlMenuTreeNodeViewModelBase
    {
        #region Fields

        /// <summary>
        /// Field-by-field copy of the menu's entries, made in Create and exposed to subclasses
        /// through Items.
        /// </summary>
        protected ObservableCollection<MENU_ITEM> _menuItems;
        /// <summary>
        /// View models of the created children in menu order; null until Load's callback runs, and
        /// the walks below treat null as not loaded.
        /// </summary>
        protected List<IEddlBaseItem> childItems;
        /// <summary>
        /// Scratch list used only inside Load's callback to hand the views to View; it is cleared
        /// once they are added.
        /// </summary>
        protected List<ContentControl> childViewItems;
        /// <summary>
        /// BaseItem as IMenu, set in Create; Load and its callback read this menu's entries, so
        /// Create must run before Load.
        /// </summary>
        protected IMenu menuItem;
        protected IWpfEddlCommunicateFunction mainFrame;

        #endregion

        #region Factory method

        /// <summary>
        /// Used in CreateInstance of ButtonViewModel
        /// </summary>
        /// <param name="_item">item</param>
        /// <returns>The created instance</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // IsFocus starts false, so a PAGE-style menu made here is not read by Upload until a
            // tab selection sets it.
            return new EddlMenuViewModelBase() { BaseItem = _item, IsFocus = false };
        }
        #endregion


        #region public

        /// <summary>
        /// Get or set Style.
        /// </summary>
        public MenuStyle Style { get; set; }

        /// <summary>
        /// Get or set IsFocus
        /// </summary>
        public bool IsFocus { get; set;}

        #endregion

        #region protected

        /// <summary>
        /// Protected access to _menuItems; setting it replaces the copy made in Create.
        /// </summary>
        protected ObservableCollection<MENU_ITEM> Items
        {
            get { return _menuItems; }
            set { _menuItems = value; }
        }

        /// <summary>
        /// Only attr_avail is filled in, copied from the menu in Create.
        /// </summary>
        protected MASKS Masks { get; set; }

        protected string Style_string { get; set; }

        /// <summary>
        /// Forwards the ids to MainFrame.ReadEddlItemInformation and hands the result to
        /// callbackAction; throws ArgumentNullException when MainFrame is not set yet.
        /// </summary>
        protected void GetItemBaseInformation(UInt32[] itemIds, System.Action<IItemBaseInformation[]> callbackAction = null)
        {
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            MainFrame.ReadEddlItemInformation(
                itemIds, items => { callbackAction(items); });
        }

        /// <summary>
        /// when "check" button in "Menu" view is clicked. 
        /// Display values of all items in "Menu" view
        /// </summary>
        /// <param name="symNames"></param>
        /// <param name="callbackAction"></param>
        protected void GetDatasetValue(List<string> symNames, System.Action<Dictionary<string, byte[]>,Dictionary<string,byte[]>> callbackAction = null)
        {
            // get mainFrame
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Hands the two dictionaries the frame returns, valueList and editValueList, straight
            // to callbackAction.
            MainFrame.GetDatasetValue(
                symNames, (valueList,editValueList) => { callbackAction(valueList,editValueList); });
        }
        #endregion

        #region CreateView

        /// <summary>
        /// Create view model and view.
        /// </summary>
        /// <param name="_mainFrame">_mainFrame</param>
        /// <param name="_view">_view</param>
        public override void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            // The base class runs first; the IMenu check after it throws ArgumentNullException
            // when BaseItem is not a menu, before any field here is set.
            base.Create(ref _mainFrame, ref _view);
            menuItem = BaseItem as IMenu;
            if (menuItem == null)
            {
                throw new ArgumentNullException("IMenu");
            }
            // Only attr_avail is copied from the menu's masks; the other fields of the new MASKS
            // keep their defaults.
            Masks = new MASKS();
            Masks.attr_avail = menuItem.masks.attr_avail;
            Style = menuItem.style;
            Style_string = menuItem.style_string;
            // Each entry is rebuilt as a new MENU_ITEM with its id, qualifier, subindex, type and
            // user string, so the collection holds objects separate from menuItem.items.
            _menuItems = new ObservableCollection<MENU_ITEM>();
            foreach (MENU_ITEM tempItem in menuItem.items)
            {
                MENU_ITEM newItem = new MENU_ITEM();
                newItem.id = tempItem.id;
                newItem.qual = tempItem.qual;
                newItem.subindex = tempItem.subindex;
                newItem.type = tempItem.type;
                newItem.user_string = tempItem.user_string;
                _menuItems.Add(newItem);
            }
            // MainFrame is assigned last; Load and Upload reach the frame through it.
            MainFrame = _mainFrame;
        }
        #endregion

        #region LoadViewModel

        /// <summary>
        /// Load view model.
        /// </summary>
        /// <returns>Boolean</returns>
        public override bool Load()
        {
            // GetItems of menu items.
            List<UInt32> ids = new List<UInt32>();
            // Row breaks, column breaks, separators and string entries are layout only, so no item
            // information is requested for them; for example, entries {variable 5, separator,
            // variable 7} request ids {5, 7}.
            foreach (MENU_ITEM item in menuItem.items)
            {
                if (item.qual != QualifierType.ROWBREAK_ITEM &&
                    item.qual != QualifierType.COLUMNBREAK_ITEM &&
                    item.qual != QualifierType.SEPARATOR_ITEM 
                    && item.qual != QualifierType.STRING_ITEM)
                {
                    ids.Add(item.id);
                }
            }

            GetItemBaseInformation(
                ids.ToArray(), baseItems =>
                {
                    var mainWindow = MainFrame;
                    var classFactoryEddlView = ClassFactoryEddlView.CreateClassFactoryEddlView();
                    var _mainFrame = MainFrame;
                    // Both lists are rebuilt on each Load callback, so loading again replaces the
                    // previous child lists instead of extending them.
                    childViewItems = new List<ContentControl>();
                    childItems = new List<IEddlBaseItem>();

                    // Walks the menu's own entries rather than the response, so children follow
                    // menu order and layout-only entries, having no response, produce no view.
                    foreach (MENU_ITEM tempItem in menuItem.items)
                    {
                        MENU_ITEM qualifier = new MENU_ITEM();
                        ContentControl contentControl = null;
                        foreach (IItemBaseInformation tempBaseItem in baseItems)
                        {
                            if (tempItem.id == tempBaseItem.id)
                            {
                                // An entry with validity 0 is skipped with continue, so the search
                                // goes on; a later response with the same id can still match, and
                                // if none does, no view is made.
                                if (tempBaseItem.validity == 0)
                                {
                                    continue;
                                }
                                qualifier = tempItem;
                                contentControl = classFactoryEddlView.CreateInstance(ref _mainFrame, tempBaseItem, qualifier.qual);
                                break;
                            }
                            qualifier.qual = 0;
                        }

                        if (contentControl != null)
                        {
                            // Group boxes are loaded at once so that their own children exist;
                            // other child view models, such as variables, are not loaded here.
                            if ( contentControl is EddlGroupBoxMenuView)
                            {
                                EddlGroupBoxMenuView eddlGroupBoxMenuView = contentControl as EddlGroupBoxMenuView;
                                EddlMenuViewModelBase eddlMenuViewModelBase = eddlGroupBoxMenuView.DataContext as EddlMenuViewModelBase;
                                eddlMenuViewModelBase.Load();
                            }

                            childViewItems.Add(contentControl);
                            childItems.Add((IEddlBaseItem)contentControl.DataContext);
                        }
                    }
                    // Requires View to implement IEddlViewBase; each child view is added to it in
                    // menu order.
                    IEddlViewBase eddlMethodViewBase = View as IEddlViewBase;
                    foreach (var tempItem in childViewItems)
                    {
                        eddlMethodViewBase.AddChildView(tempItem);
                    }
                    childViewItems.Clear();

                    // View is displayed after the update of the value of all the childitems is done.
                    Upload();
                    // IsLoaded is set only after this first Upload, so that Upload skips nested
                    // menus, because the IsLoaded check in Upload reads this menu's flag; group
                    // boxes have already uploaded from their own Load.
                    IsLoaded = true;
                });

            // Returns true whatever the callback later does.
            return true;
        }
        #endregion

        #region Upload

        /// <summary>
        /// Update view.
        /// </summary>
        /// <returns>Boolean</returns>
        public override bool Upload(bool all_parameter = true)
        {
            // Only WINDOW and PAGE menus read values; every other style returns true without
            // reading.
            if (Style == MenuStyle.WINDOW || Style == MenuStyle.PAGE)
            {
                // Only the tab page that has the focus is updated
                if (Style == MenuStyle.PAGE && !IsFocus)
                {
                    // An unfocused PAGE returns true without reading, so among the tab pages only
                    // the selected one is read.
                    return true;
                }

                // Get values for childitems
                List<string> requests = new List<string>();
                // Pre- and post-read method ids per symbol name, used by the background reads
                // below.
                Dictionary<string, List<uint>> preReadActions = new Dictionary<string, List<uint>>();
                Dictionary<string, List<uint>> postReadActions = new Dictionary<string, List<uint>>();

                // childitems load 
                if (childItems == null)
                {
                    // Returns false before Load's callback has filled childItems.
                    return false;
                }
                foreach (IEddlBaseItem item in childItems)
                {
                    // For dynamic reference "variable_reference", matching the symbol on view to read value
                    // get View Symbol() of childitem
                    if (item is EddlVariableViewModelBase)
                    {
                        // invisible attribute
                        // add the value to displaymsglist if it is NOT invisible
                        if ((((EddlVariableViewModelBase)item).Handling & Handling.READ) == 0)
                        {
                            // A variable without the READ handling bit is never requested.
                            continue;
                        }
                        // In the case of refresh, discontinue reading information such as input, changedデータ.
                        // get displayed value : childitemの表示項目
                        if (!all_parameter && ((EddlVariableViewModelBase)item).InputDataStatus != inputDataStates.None)
                        {
                            continue;
                        }
                        if (!all_parameter && (((EddlVariableViewModelBase)item).Class_attr & Classes.Local_display) != Classes.Local_display)
                        {
                            // On a refresh, only variables whose Class_attr includes Local_display
                            // are read; a full upload skips this check.
                            continue;
                        }

                        EddlVariableViewModelBase variableitem = item as EddlVariableViewModelBase;
                        // For reading
                        requests.Add(variableitem.SymName);
                        // Copies the method ids into a List<uint>; the cast requires pre_read_act
                        // to be a sequence of uint.
                        if (variableitem.Actions.pre_read_act != null)
                        {
                            // Add pre and post read acts
                            List<uint> preReadAct = new List<uint>((IEnumerable<uint>)variableitem.Actions.pre_read_act);
                            // A second child variable with the same SymName replaces the entry.
                            preReadActions[variableitem.SymName] = preReadAct;
                        }
                        if (variableitem.Actions.post_read_act != null)
                        {
                            // Add pre and post read acts
                            List<uint> postReadAct = new List<uint>((IEnumerable<uint>)variableitem.Actions.post_read_act);
                            postReadActions[variableitem.SymName] = postReadAct;
                        }
                        // ResetValues runs when the read is queued, before any response arrives.
                        variableitem.ResetValues();

                    }
                    // childitems load
                    if (item is EddlMenuViewModelBase)
                    {
                        EddlMenuViewModelBase subItem = (EddlMenuViewModelBase)item;
                        // Nested menus are uploaded with the same all_parameter only once this
                        // menu has finished Load; they apply their own style and focus checks.
                        if (IsLoaded)
                        {
                            subItem.Upload(all_parameter);
                        }
                    }
                }

                // Requests go out one symbol at a time in the order collected. For example,
                // requests {A, B} give GetItemValue({A}) and then GetItemValue({B}), each preceded
                // by that symbol's pre-read methods.
                Task.Factory.StartNew(() =>
                {
                    foreach (string req in requests)
                    {
                        List<string> request = new List<string>();


                        request.Add(req);

                        // Prereads
                        if (preReadActions.ContainsKey(req))
                        {
                            // prereads are done before post reads
                            var actions = preReadActions[req];
                            List<string> actionNames = new List<string>();
                            foreach (var action in actions)
                            {
                                IItemBaseInformation actionBaseInfo;
                                // Each method id is turned into its symbol name; all names for the
                                // symbol then go to one ExecuteMethod call.
                                this.MainFrame.ReadEddlItemInformation(action, out actionBaseInfo);
                                actionNames.Add(actionBaseInfo.sym_name);
                            }
                            if (actionNames.Count > 0)
                                this.MainFrame.ExecuteMethod(actionNames.ToArray(),null, false);

                        }

                        // The response callback walks all of childItems and updates every variable
                        // whose SymName is in the response, so two children with the same symbol
                        // both receive the value.
                        MainFrame.GetItemValue(request, (Dictionary<string, byte[]> responses,
                                                                                            Dictionary<string, byte> responseCodes,
                                                                                            Dictionary<string, byte> deviceStatuses,
                                                                                            CommunicationErrorData commError) =>
                        {
                            // set value
                            foreach (IEddlBaseItem item in childItems)
                            {
                                if (item is EddlVariableViewModelBase)
                                {
                                    // In the case of refresh, discontinue reading information such as input, changedデータ.
                                    if (!all_parameter && ((EddlVariableViewModelBase)item).InputDataStatus != inputDataStates.None)
                                    {
                                        continue;
                                    }
                                    // set value
                                    EddlVariableViewModelBase variableitem = item as EddlVariableViewModelBase;
                                    if (responses.ContainsKey(variableitem.SymName))
                                    {
                                        // Postreads:need to done before new value is obtained on item
                                        if (postReadActions.ContainsKey(req))
                                        {
                                            // Post-read methods, looked up by the requested symbol
                                            // req, run before the value is stored, once for each
                                            // child that matches the response.
                                            var actions = postReadActions[req];
                                            List<string> actionNames = new List<string>();
                                            foreach (var action in actions)
                                            {
                                                IItemBaseInformation actionBaseInfo;
                                                this.MainFrame.ReadEddlItemInformation(action, out actionBaseInfo);
                                                actionNames.Add(actionBaseInfo.sym_name);
                                            }
                                            if (actionNames.Count > 0)
                                                this.MainFrame.ExecuteMethod(actionNames.ToArray(), null, false);

                                        }
                                        // The raw response bytes are stored, and the variable's
                                        // own Upload(true) refreshes its display.
                                        variableitem.ItemValue = responses[variableitem.SymName];
                                        variableitem.Upload(true);
                                    }
                                }
                            }
                        }, false);
                    }
                });
            
                // Returns true once the reads are queued; the read results do not affect the
                // return value.
                return true;
            }
            // Default:Update of screen completion returns True. (Button,string,separator)
            return true;
        }

        #endregion

        #region Download

        /// <summary>
        /// Download
        /// </summary>
        /// <returns>Boolean</returns>
        public override bool Download()
        {
            return base.Download();
        }

        /// <summary>
        /// Called in a group box.
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                // Matching the values on view
                if (Style == MenuStyle.WINDOW || Style == MenuStyle.PAGE)
                {
                    // Only WINDOW and PAGE menus contribute values; other styles return an empty
                    // dictionary.
                    return GetDownloadItems();
                }
                return new Dictionary<string, byte[]>();
            }
        }

        /// <summary>
        /// The symbol-to-value pairs of DownloadItem, collected from the child items whatever the
        /// menu style.
        /// </summary>
        protected Dictionary<string, byte[]> GetDownloadItems()
        {
            {
                // Symbol-to-bytes map merged from childItems in their order.
                Dictionary<string, byte[]> downloadItems = new Dictionary<string, byte[]>();

                {
                    foreach (IEddlBaseItem item in childItems)
                    {
                        // Write the value of "Action","display value", "Method_Execution.."(It is valid just to displaying)
                        if (item is EddlVariableViewModelBase)
                        {
                            Dictionary<string, byte[]> content = item.DownloadItem;
                            foreach (var pair in content)
                            {
                                // A later child variable with the same key overwrites the earlier value.
                                downloadItems[pair.Key] = pair.Value;
                            }
                        }
                        // write the value that was checked in "Groupbox" and "Menu"
                        if (item is EddlMenuViewModelBase)
                        {
                            // A nested menu's pairs are merged in two steps: keys already present
                            // are overwritten, then new keys are appended, and DownloadItem is
                            // read once for each step. For example, {A:1} merged with nested {A:2,
                            // B:3} gives {A:2, B:3}.
                            Dictionary<string, byte[]> content1 = item.DownloadItem;

                            var first = content1.Where(one => downloadItems.ContainsKey(one.Key));

                            Dictionary<string, byte[]> content2 = item.DownloadItem;

                            var second = content2.Where(one => !downloadItems.ContainsKey(one.Key));

                            if (first.Count() > 0)
                            {
                                foreach (var one in first)
                                {
                                    downloadItems[one.Key] = one.Value;
                                }
                            }
                            // ToDictionary builds a new dictionary; second holds only keys not yet
                            // present, so no duplicate key arises.
                            downloadItems = downloadItems.Concat(second).ToDictionary(e => e.Key, e => e.Value);
                        }
                    }
                }

                return downloadItems;
            }
        }
        #endregion

        #region Refresh

        /// <summary>
        /// Refresh
        /// </summary>
        /// <returns>Boolean</returns>
        public override bool Refresh()
        {
            return base.Refresh();
        }
        #endregion

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        #region IMenuTreeNode

        /// <summary>
        /// The loaded child items that are menu tree nodes; null before Load.
        /// </summary>
        public override IList<IMenuTreeNode> GetChildrenNode()
        {
            if (childItems == null)
            {
                return null;
            }
            // OfType keeps only the children that implement IMenuTreeNode, in child order, in a
            // new list.
            return childItems.OfType<IMenuTreeNode>().ToList();
        }

        #endregion

        /// <summary>
        /// Lets every variable below this menu take its entry from the stored list.
        /// </summary>
        public void StoreItems(List<IEddlBaseItem> storedItems)
        {
            if (childItems == null)
            {
                return;
            }
            // Variables are reached at any depth through nested menus, whatever the style of those
            // menus.
            foreach (var item in childItems)
            {
                if (item is EddlVariableViewModelBase)
                {
                    ((EddlVariableViewModelBase)item).StoreItem(storedItems);
                }
                if (item is EddlMenuViewModelBase)
                {
                    ((EddlMenuViewModelBase)item).StoreItems(storedItems);
                }
            }
        }

        /// <summary>
        /// Adds the variables below this menu whose write failed to the stored list.
        /// </summary>
        public void AddStoredItems(Dictionary<string, byte[]> responses, List<Fdt.Dtm.Infrastructure.DataTypes.OperationResult> operationResults, ref List<IEddlBaseItem> storedItems)
        {
            if (childItems == null)
            {
                return;
            }
            // storedItems is passed by ref down the whole tree, so every level adds to the same
            // list unless a callee replaces it.
            foreach (var item in childItems)
            {
                if (item is EddlVariableViewModelBase)
                {
                    ((EddlVariableViewModelBase)item).AddStoredItems(responses, operationResults, ref storedItems);
                }
                if (item is EddlMenuViewModelBase)
                {
                    ((EddlMenuViewModelBase)item).AddStoredItems(responses, operationResults, ref storedItems);
                }
            }
        }

        /// <summary>
        /// Clears the stored entries of every variable below this menu.
        /// </summary>
        public void ClearStoredItems()
        {
            if (childItems == null)
            {
                return;
            }
            // Recurses like StoreItems; a nested menu that is not loaded yet returns at its own
            // null check.
            foreach (var item in childItems)
            {
                if (item is EddlVariableViewModelBase)
                {
                    ((EddlVariableViewModelBase)item).ClearStoredItem();
                }
                if (item is EddlMenuViewModelBase)
                {
                    ((EddlMenuViewModelBase)item).ClearStoredItems();
                }
            }
        }

        /// <summary>
        /// Runs the pre-write methods of the Modified variables below this menu, but only for a
        /// WINDOW or PAGE menu; a nested menu of any other style skips its whole subtree.
        /// </summary>
        internal virtual void ExecutePreWriteAction()
        {
            if (Style == MenuStyle.WINDOW || Style == MenuStyle.PAGE)
            {
                ExecutePreWrite();
            }
        }

        /// <summary>
        /// The pre-write run of ExecutePreWriteAction over the child items, whatever the menu style.
        /// </summary>
        protected void ExecutePreWrite()
        {
            {
                // childitems load 
                if (childItems == null)
                {
                    return;
                }
                foreach (IEddlBaseItem item in childItems)
                {
                    // get View Symbol() of childitem
                    if (item is EddlVariableViewModelBase)
                    {
                        EddlVariableViewModelBase itemVariable = item as EddlVariableViewModelBase;
                        // Web server value is already updated for Read-Write Parameters
                        if (itemVariable.InputDataStatus == inputDataStates.Modified)
                        {
                            // Only Modified variables run pre-write methods; their method ids are
                            // resolved to symbol names and run in one ExecuteMethod call per
                            // variable.
                            List<string> actionNames = new List<string>();
                            // A Modified variable with a null pre_write_act has no actions to run.
                            if (itemVariable.Actions.pre_write_act != null)
                            foreach (uint subItemId in itemVariable.Actions.pre_write_act)
                            {
                                IItemBaseInformation subItemBaseInfo;
                                this.MainFrame.ReadEddlItemInformation(subItemId, out subItemBaseInfo);
                                actionNames.Add(subItemBaseInfo.sym_name);
                            }
                            if (actionNames.Count > 0)
                                this.MainFrame.ExecuteMethod(actionNames.ToArray(), null, false);
                        }
                    }
                    // childitems load
                    if (item is EddlMenuViewModelBase)
                    {
                        EddlMenuViewModelBase subItem = (EddlMenuViewModelBase)item;
                        // Nested menus go through ExecutePreWriteAction, so the style gate applies
                        // at every level.
                        subItem.ExecutePreWriteAction();
                    }
                }
            }
        }

        /// <summary>
        /// Like ExecutePreWriteAction, but for post-write actions; does nothing before Load
        /// finishes.
        /// </summary>
        internal virtual void ExecutePostWriteAction()
        {
            // Uses the same WINDOW or PAGE gate as ExecutePreWriteAction.
            if (Style == MenuStyle.WINDOW || Style == MenuStyle.PAGE)
            {
                ExecutePostWrite();
            }
        }

        /// <summary>
        /// The post-write run of ExecutePostWriteAction over the child items, whatever the menu style.
        /// </summary>
        protected void ExecutePostWrite()
        {
            {
                // childitems load
                if (childItems == null)
                {
                    return;
                }
                foreach (IEddlBaseItem item in childItems)
                {
                    // get View Symbol() of childitem
                    if (item is EddlVariableViewModelBase)
                    {
                        EddlVariableViewModelBase itemVariable = item as EddlVariableViewModelBase;
                        // Web server value is already updated for Read-Write Parameters
                        if (itemVariable.InputDataStatus == inputDataStates.Modified)
                        {
                            // Mirrors ExecutePreWrite with post_write_act: one ExecuteMethod call
                            // per Modified variable that has at least one method.
                            List<string> actionNames = new List<string>();
                            if (itemVariable.Actions.post_write_act != null)
                            foreach (uint subItemId in itemVariable.Actions.post_write_act)
                            {
                                IItemBaseInformation subItemBaseInfo;
                                this.MainFrame.ReadEddlItemInformation(subItemId, out subItemBaseInfo);
                                actionNames.Add(subItemBaseInfo.sym_name);
                            }
                            if (actionNames.Count > 0)
                                this.MainFrame.ExecuteMethod(actionNames.ToArray(), null, false);
                        }
                    }
                    // childitems load
                    if (item is EddlMenuViewModelBase)
                    {
                        EddlMenuViewModelBase subItem = (EddlMenuViewModelBase)item;
                        // Recursion goes through ExecutePostWriteAction, so nested menus of other
                        // styles run nothing.
                        subItem.ExecutePostWriteAction();
                    }
                }
            }
        }
    }
}
