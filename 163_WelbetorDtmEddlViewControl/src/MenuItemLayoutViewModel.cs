/*
 * Manages a menu of EDDL items and refreshes its writable variables from the device. Load collects
 * the ids of the menu's displayable entries and asks for their item information. In the callback
 * it builds child view models through CreateChildViewItems, loads table-style child menus and
 * enhanced children, uploads, and sets IsLoaded. Upload gathers writable variable children and
 * cascades to child menus and enhanced children. On a background task it then runs pre-read
 * actions, reads each value, and in the response callback runs post-read actions and stores values
 * into matching children. CreateChildViewItems must be set before Load.
 */
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using System;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Menu EDDL Management ViewModel
    /// </summary>
    public class MenuItemLayoutViewModel : EddlMenuViewModelBase
    {
        /// <summary>
        /// ViewModelのインスタンス生成
        /// </summary>
        /// <param name="_item">対象となるMenuアイテム</param>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // Only BaseItem is set here, so CreateChildViewItems still has to be assigned before
            // Load is called.
            MenuItemLayoutViewModel menuVM = new MenuItemLayoutViewModel();

            menuVM.BaseItem = _item;

            return menuVM;
        }

        #region 読み込み

        public override bool Load()
        {
            List<UInt32> ids = new List<UInt32>();

            // Row breaks, column breaks, separators and strings have no item to look up, so their
            // ids are left out.
            foreach (MENU_ITEM item in menuItem.items)
            {
                //本来であれば、POST_RE_ADD, POST_RD_WRTのqualifierの存在するitemはそもそも存在しないのが定義的にはただしいハズである。
                //POST_RE_ADDはDisplayable? POST_RD_WRTはRead Only or Write Only? だからありえないのではないかな？と思う。
                //実際、やりたいことは本来、POST_RE_ADDは、Write Varriable系と連動する、POST_RD_WRTは、Read Varriable系と連動するactionに書くのが
                //定義的には正しい。
                //VAを見てみた結果、POST_RE_ADDは、WRITE VARから、POST_RD_WRTはREAD VARから参照されていることを確認した。
                if ((item.qual == QualifierType.ROWBREAK_ITEM) 
                    || (item.qual == QualifierType.COLUMNBREAK_ITEM)
                    || (item.qual == QualifierType.SEPARATOR_ITEM)
                    || (item.qual == QualifierType.STRING_ITEM)
                )
                {
                    continue;
                }
                ids.Add(item.id);
            }

            // Everything below runs in the callback, and Load returns true even before the
            // children exist.
            GetItemBaseInformation(ids.ToArray(), (baseItems) =>
            {
                // If CreateChildViewItems is null, invoking it throws NullReferenceException.
                childItems = CreateChildViewItems(MainFrame, BaseItem, baseItems);
                foreach (IEddlBaseItem item in (childItems))
                {
                    ///\note 子階層のmenuに関しては親のメニュー読み込み完了時に階層分繰り返す
                    if (item is EddlMenuViewModelBase)
                    {
                        EddlMenuViewModelBase menuItem = item as EddlMenuViewModelBase;
                        //テーブルの場合に読む(子に料理されても読めないので、ここで読んでおく)
                        if (menuItem.Style == MenuStyle.TABLE)
                        {
                            menuItem.Load();
                        }
                    }
                    else
                    {
                        EddlEnhancedViewModelBase enhanceItem = item as EddlEnhancedViewModelBase;
                        if (enhanceItem != null)
                        {
                            enhanceItem.Load();
                        }
                    }
                }
                // Upload runs while IsLoaded is still false, so this first pass skips the Upload
                // of child menus; later calls include them.
                Upload();

                IsLoaded = true;
            });
            return true;
        }

        #endregion

        #region 書き込み

        /// <summary>
        /// Returns true as soon as the reads are queued, not when values arrive, and returns false
        /// only if the children have not been built yet.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            List<string> requests = new List<string>();

            Dictionary<string, List<uint>> preReadActions = new Dictionary<string, List<uint>>();
            Dictionary<string, List<uint>> postReadActions = new Dictionary<string, List<uint>>();


            if (childItems == null)
            {
                return false;
            }

            foreach (IEddlBaseItem item in childItems)
            {
                if (item is EddlVariableViewModelBase)
                {
                    // Variables without the Write handling bit are never refreshed by this method.
                    if ((((EddlVariableViewModelBase)item).Handling & Welbetor.Dds.Hart.Handling.Write) != Welbetor.Dds.Hart.Handling.Write)
                    {
                        continue;
                    }
                    // When all_parameter is false, a variable is refreshed only if its
                    // InputDataStatus is 0 and it has the Local class bit; for example, a writable
                    // variable with InputDataStatus 1 is skipped.
                    if (!all_parameter)
                    {     
                        if (((EddlVariableViewModelBase)item).InputDataStatus != 0)
                        {
                            continue;
                        }
                        if ((((EddlVariableViewModelBase)item).Class_attr & Welbetor.Dds.Hart.Classes.Local) != Welbetor.Dds.Hart.Classes.Local)
                        {
                            continue;
                        }
                    }
                    EddlVariableViewModelBase vm = item as EddlVariableViewModelBase;
                    requests.Add(vm.SymName);

                    if (vm.Actions.pre_read_act != null)
                    {
                        // The id arrays are copied into new lists, which the background task reads
                        // later.
                        List<uint> tmpArray = new List<uint>(vm.Actions.pre_read_act);
                        // Keyed by SymName; a second child with the same SymName replaces the entry.
                        preReadActions[vm.SymName] = tmpArray;
                    }
                    if (vm.Actions.post_read_act != null)
                    {
                        List<uint> tmpArray = new List<uint>(vm.Actions.post_read_act);
                        postReadActions[vm.SymName] = tmpArray;
                    }

                    // ResetValues runs on the collecting thread, before the background read
                    // starts.
                    vm.ResetValues();
                }
                if (item is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase vm = item as EddlMenuViewModelBase;
                    if (IsLoaded)
                    {
                        vm.Upload(all_parameter);
                    }
                }
                // Enhanced children are uploaded whether or not this menu is loaded.
                if (item is EddlEnhancedViewModelBase)
                {
                    item.Upload(all_parameter);
                }
            }


            // Nothing waits for this task, so its work and any exception it raises happen after
            // Upload has returned.
            var task = System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                //READとWRITE REQUESTを合わせた方が効率がよいかもしれない。
                //ただし、1件失敗した場合は現在のやり方の方がよいかしらん
                foreach (string req in requests)
                {
                    // Each GetItemValue request carries a single symbol name, and the names are
                    // handled one after another.
                    List<string> aryReq = new List<string>();

                    //preReadActionを実施する
                    aryReq.Add(req);
                    if (preReadActions.ContainsKey(req))
                    {
                        List<uint> aryPreAction = preReadActions[req];
                        List<string> aryPreActionResult = new List<string>();
                        foreach (uint resAId in aryPreAction)
                        {
                            IItemBaseInformation resA = null;
                            MainFrame.ReadEddlItemInformation(resAId, out resA);
                            // Pre-read actions whose item information is missing or whose symbol
                            // name is blank are dropped, and ExecuteMethod is called only if at
                            // least one name remains.
                            if (resA != null && !String.IsNullOrWhiteSpace(resA.sym_name))
                            {
                                aryPreActionResult.Add(resA.sym_name);
                            }
                        }
                        if (aryPreActionResult.Count > 0)
                        {
                            MainFrame.ExecuteMethod(aryPreActionResult.ToArray());
                        }
                    }

                    // The callback walks every child, not only the requested one, and updates each
                    // variable whose SymName is among the response keys.
                    MainFrame.GetItemValue(aryReq, (responses, responseCodes, deviceStatuses, commError) =>
                    {
                        //ひとつ一つperformした方がいいかしらん
                        foreach (var item in childItems)
                        {
                            if (item is EddlVariableViewModelBase)
                            {
                                // This is the same rule as the collecting pass: with all_parameter
                                // true every variable is overwritten, otherwise only those with
                                // InputDataStatus 0.
                                if ((all_parameter) || (((EddlVariableViewModelBase)item).InputDataStatus == 0)) //all 上書き
                                {
                                    EddlVariableViewModelBase vm = item as EddlVariableViewModelBase;
                                    {
                                        if (responses.ContainsKey(vm.SymName))
                                        {
                                            // Post-read actions are looked up by the requested
                                            // name req, and their names are checked only for a
                                            // missing item, not for blank text.
                                            if (postReadActions.ContainsKey(req))
                                            {
                                                List<uint> postReadAction = postReadActions[req];
                                                List<String> aryPostAction = new List<String>();
                                                foreach (uint postReadItemId in postReadAction)
                                                {
                                                    IItemBaseInformation resActionInfo = null;
                                                    MainFrame.ReadEddlItemInformation(postReadItemId, out resActionInfo);
                                                    if (resActionInfo != null)
                                                    {
                                                        aryPostAction.Add(resActionInfo.sym_name);
                                                    }

                                                }
                                                if (aryPostAction.Count > 0)
                                                {
                                                    MainFrame.ExecuteMethod(aryPostAction.ToArray());
                                                }
                                            }
                                            ((EddlVariableViewModelBase)item).ItemValue = responses[vm.SymName];
                                            //hierarchical は特に何もしない
                                            ((EddlVariableViewModelBase)item).Upload();
                                        }
                                    }
                                }
                            }
                        }



                    });
                }
            });

            return true;
        }

        #endregion


        /// <summary>
        /// Calls GetDownloadItems on every read; nothing is cached here.
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                return GetDownloadItems();
            }
        }

        #region データメンバー

        public List<IEddlBaseItem> ChildItems
        {
            set
            {
                this.childItems = value;
            }
            get { return this.childItems; }
        }

        /// <summary>
        /// Called by Load with the main frame, this menu's BaseItem and the looked-up item
        /// information; the list it returns becomes childItems.
        /// </summary>
        public Func<IWpfEddlCommunicateFunction, IItemBaseInformation, IItemBaseInformation[], List<IEddlBaseItem>> CreateChildViewItems { get; set; }

        #endregion

        /// <summary>
        /// Both write-action overrides simply forward to ExecutePreWrite and ExecutePostWrite.
        /// </summary>
        internal override void ExecutePreWriteAction()
        {
            ExecutePreWrite();
        }

        internal override void ExecutePostWriteAction()
        {
            ExecutePostWrite();
        }
    }

}
