/*
 * Manages the item view models shown in one menu area: variables and nested menus. It passes
 * device reads, download collection and pre- and post-write actions on to each of them. Upload
 * runs in two passes. The first pass filters the variables, resets them and collects their symbol
 * names, and it recurses into menus. The second pass sends one read request per collected name,
 * and each callback copies the returned values back into matching variables. ViewModels must be
 * filled before any of these calls, because each of them walks only that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl
{
    public class MenuAreaViewModel : IEddlBaseItem
    {
        /// <summary>
        /// Items in display order. Every operation walks this list front to back, so order decides
        /// which entry wins in DownloadItem. The setter replaces the whole list at once.
        /// </summary>
        private List<IEddlBaseItem> viewModels;
        /// <summary>
        /// Interface used to read item values, resolve item ids to item information and run device
        /// methods.
        /// </summary>
        private IWpfEddlCommunicateFunction mainWindow;

        /// <summary>
        /// The ref parameter is only read, so the field holds the reference passed in. Reassigning
        /// the caller's variable later does not change it.
        /// </summary>
        public MenuAreaViewModel(ref IWpfEddlCommunicateFunction _mainWindow)
        {
            this.mainWindow = _mainWindow;
            this.viewModels = new List<IEddlBaseItem>();
        }

        public List<IEddlBaseItem> ViewModels
        {
            get
            {
                return viewModels;
            }
            set
            {
                viewModels = value;
            }
        }

        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            throw new NotImplementedException();
        }

        public bool Load()
        {
            throw new NotImplementedException();
        }

        public bool Download()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns true without looking at any response. Values reach the variables only through
        /// the GetItemValue callbacks.
        /// </summary>
        public bool Upload(bool all_parameter = true)
        {
            var var_ls = new List<string>();
            foreach (var eddlItem in viewModels)
            {
                if (eddlItem is EddlVariableViewModelBase)
                {
                    var variable = eddlItem as EddlVariableViewModelBase;
                    // Handling = READ -> Writable Itemの読み込みは行わない(Upload->Download処理の一貫のため)
                    if ((variable.Handling & Handling.READ) == 0)
                    {
                        continue;
                    }
                    // all_parameter = False -> ユーザー入力ステータスがOriginal以外の場合はスキップする
                    if (!all_parameter && ((EddlVariableViewModelBase)eddlItem).InputDataStatus != inputDataStates.None)
                    {
                        continue;
                    }
                    // all_parameter = False -> Dynamic Variable以外の場合はスキップする
                    if (!all_parameter && (((EddlVariableViewModelBase)eddlItem).Class_attr & Classes.Dynamic) != Classes.Dynamic)
                    {
                        continue;
                    }
                    // The value is reset before the read is queued, so the variable holds reset
                    // values until its callback arrives.
                    variable.ResetValues();
                    var_ls.Add(variable.SymName);
                }
                if (eddlItem is EddlMenuViewModelBase)
                {
                    var menu = eddlItem as EddlMenuViewModelBase;
                    // A PAGE menu is uploaded only while IsFocus is set, which is the selected
                    // tab. Menus of other styles are always uploaded with the same all_parameter.
                    if (menu.Style == MenuStyle.PAGE)
                    {
                        if (menu.IsFocus)
                        {
                            menu.Upload(all_parameter);
                        }
                    }
                    else
                    {
                        menu.Upload(all_parameter);
                    }
                }
            }
            
            // Sends one request per symbol name instead of a single batch, so each name gets its
            // own callback.
            foreach (string v in var_ls)
            {
                var read_ls = new List<string>();
                read_ls.Add(v);
                // Each callback scans the whole list again. Every variable whose SymName is in the
                // responses gets the value, so variables that share a name all get it.
                mainWindow.GetItemValue(read_ls, (responses, responseCodes, deviceStatuses, commError) =>
                {
                    // 値の格納先は IWpfEddlCommunicateFunction から
                    foreach (var eddlItem in viewModels)
                    {
                        if (eddlItem is EddlVariableViewModelBase)
                        {
                            var variable = eddlItem as EddlVariableViewModelBase;
                            // all_parameter = False -> ユーザー入力ステータスがOriginal以外の場合はスキップする
                            if (all_parameter || ((EddlVariableViewModelBase)eddlItem).InputDataStatus == inputDataStates.None)
                            {
                                if (responses.ContainsKey(variable.SymName))
                                {
                                    ((EddlVariableViewModelBase)eddlItem).ItemValue = responses[variable.SymName];
                                    ((EddlVariableViewModelBase)eddlItem).Upload(true);
                                }
                            }
                        }
                    }
                });
            }
            return true;
        }

        /// <summary>
        /// Merges the download entries of variable and menu items into one dictionary. Keys repeat
        /// across items, and the later item in ViewModels wins. Items of any other type add
        /// nothing.
        /// </summary>
        public Dictionary<string, byte[]> DownloadItem
        {
            get 
            {
                var retVal = new Dictionary<string, byte[]>();
                foreach (var eddlItem in viewModels)
                {
                    if (eddlItem is EddlVariableViewModelBase || eddlItem is Welbetor.Dtm.QualeNor.EddlVariableViewModelBase)
                    {
                        var dl = eddlItem.DownloadItem;
                        foreach (var kv in dl)
                        {
                            // A later variable with the same name overwrites the earlier value.
                            retVal[kv.Key] = kv.Value;
                        }
                    }
                    if (eddlItem is EddlMenuViewModelBase || eddlItem is Welbetor.Dtm.QualeNor.IQualeNorViewModelBase)
                    {
                        foreach (var kv in eddlItem.DownloadItem)
                            retVal[kv.Key] = kv.Value;

                    }
                }
                return retVal;
            }
        }

        public bool Refresh()
        {
            return true;
        }

        /// <summary>
        /// For each variable whose status is Modified, resolves each pre-write action id to a
        /// method symbol name and runs that variable's methods in one ExecuteMethod call. Menus
        /// handle their own children through recursion. Variables that are not Modified add
        /// nothing.
        /// </summary>
        public void ExecutePreWriteAction()
        {
            foreach (var eddlItem in viewModels)
            {
                if (eddlItem is EddlVariableViewModelBase)
                {
                    var variable = eddlItem as EddlVariableViewModelBase;
                    if (variable.InputDataStatus == inputDataStates.Modified)
                    {
                        var method_ls = new List<string>();
                        // A null action list runs nothing. An empty list leaves the count at zero,
                        // so ExecuteMethod is not called.
                        if (variable.Actions.pre_write_act != null)
                        foreach (var pre_act in variable.Actions.pre_write_act)
                        {
                            IItemBaseInformation item_info = null;
                            mainWindow.ReadEddlItemInformation(pre_act, out item_info);
                            method_ls.Add(item_info.sym_name);
                        }
                        if (method_ls.Count > 0) mainWindow.ExecuteMethod(method_ls.ToArray());
                    }
                }
                if (eddlItem is EddlMenuViewModelBase)
                {
                    var menu = eddlItem as EddlMenuViewModelBase;
                    menu.ExecutePreWriteAction();
                }
            }
        }

        /// <summary>
        /// Same as the pre-write pass, but it uses each Modified variable's post_write_act list.
        /// </summary>
        public void ExecutePostWriteAction()
        {
            foreach (var eddlItem in viewModels)
            {
                if (eddlItem is EddlVariableViewModelBase)
                {
                    var variable = eddlItem as EddlVariableViewModelBase;
                    if (variable.InputDataStatus == inputDataStates.Modified)
                    {
                        var method_ls = new List<string>();
                        if (variable.Actions.post_write_act != null)
                        foreach (var post_act in variable.Actions.post_write_act)
                        {
                            IItemBaseInformation item_info = null;
                            mainWindow.ReadEddlItemInformation(post_act, out item_info);
                            method_ls.Add(item_info.sym_name);
                        }
                        if (method_ls.Count > 0) mainWindow.ExecuteMethod(method_ls.ToArray());
                    }
                }
                if (eddlItem is EddlMenuViewModelBase)
                {
                    var menu = eddlItem as EddlMenuViewModelBase;
                    menu.ExecutePostWriteAction();
                }
            }
        }
    }
}
