/*
 * Groups child items, which are EDDL variables and menus, so that one call fans out across all of
 * them. Upload collects the readable variables, lets menus upload themselves, and then reads each
 * variable from the device through the communication interface. DownloadItem merges the bytes to
 * write from every child into one dictionary. ExecutePreWriteAction and ExecutePostWriteAction run
 * the write action methods of modified variables and pass the same call down to menus. The
 * communication interface passed to the constructor is used by every device call here.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.QualeNor;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EditDisplayAreaViewModel : IEddlBaseItem
    {
        /// <summary>
        /// Child items in display order; the loops accept both variables and menus, and items of
        /// any other type are ignored by Upload and the write actions.
        /// </summary>
        private List<IEddlBaseItem> viewModels;

        private IWpfEddlCommunicateFunction mainWindow;

        public EditDisplayAreaViewModel(ref IWpfEddlCommunicateFunction _mainWindow)
        {
            this.mainWindow = _mainWindow;
            viewModels = new List<IEddlBaseItem>();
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
        /// Works in two passes: first it chooses which variable names to read, then it requests
        /// them one by one. It returns true no matter what the device answers.
        /// </summary>
        public bool Upload(bool all_parameter = true)
        {
            var variables = new List<string>();
            foreach (var data in viewModels)
            {
                if (data is EddlVariableViewModelBase)
                {
                    var variable = data as EddlVariableViewModelBase;
                    // A variable is read only if its Handling includes Read. When all_parameter is
                    // false it must also be unedited (InputDataStatus None) and of class Dynamic.
                    // For example, with all_parameter false, a readable unedited Dynamic variable
                    // is requested, while a readable static one is skipped.
                    if ((int)(variable.Handling & Handling.Read) != 0
                        && (all_parameter || ((EddlVariableViewModelBase)data).InputDataStatus == inputDataStates.None)
                        && (all_parameter || (((EddlVariableViewModelBase)data).Class_attr & Classes.Dynamic) == Classes.Dynamic))
                    {
                        // Values are reset before the request is sent, so the variable does not
                        // keep showing stale data while the reply is pending.
                        variable.ResetValues();
                        variables.Add(variable.SymName);
                    }
                }
                if (data is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase menu = data as EddlMenuViewModelBase;
                    // A dialog-style menu is refreshed only while it has focus; every other menu
                    // style always passes the call on.
                    if (menu.Style != MenuStyle.DIALOG || menu.IsFocus)
                    {
                        menu.Upload(all_parameter);
                    }
                }
            }
            foreach (var variable in variables)
            {
                var item = new List<string>();
                item.Add(variable);
                // Each name gets its own request holding a single-element list. The callback reads
                // the viewModels field when it runs, so it sees whichever list is assigned at that
                // moment.
                mainWindow.GetItemValue(item, (response, responseCodes, deviceStatuses, commError) =>
                {
                    foreach (var buff in viewModels)
                    {
                        if (buff is EddlVariableViewModelBase)
                        {
                            EddlVariableViewModelBase variableBuff = buff as EddlVariableViewModelBase;
                            // The callback filters only by all_parameter and the unedited state.
                            // Any variable whose SymName appears in the response gets the value,
                            // including one not requested in this pass.
                            if (all_parameter || variableBuff.InputDataStatus == inputDataStates.None)
                            {
                                if (response.ContainsKey(variableBuff.SymName))
                                {
                                    variableBuff.ItemValue = response[variableBuff.SymName];
                                    variableBuff.Upload(true);
                                }
                            }
                        }
                    }
                }, false);
            }
            return true;
        }

        /// <summary>
        /// Later children overwrite earlier entries that have the same key, so if two children
        /// report the same name, the last one in list order wins.
        /// </summary>
        public Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                var downloadItem = new Dictionary<string, byte[]>();
                foreach (var buff in viewModels)
                {
                    // Variables from either namespace contribute their own DownloadItem entries.
                    // Menus and QualeNor view models add theirs in the block below.
                    if (buff is EddlVariableViewModelBase || buff is Welbetor.Dtm.QualeNor.EddlVariableViewModelBase)
                    {
                        var items = buff.DownloadItem;
                        foreach (var item in items)
                            downloadItem[item.Key] = item.Value;
                    }
                    if (buff is EddlMenuViewModelBase || buff is IQualeNorViewModelBase)
                    {
                        foreach (var item in buff.DownloadItem)
                            downloadItem[item.Key] = item.Value;
                    }
                }

                return downloadItem;
            }
        }

        /// <summary>
        /// Always returns true without doing anything.
        /// </summary>
        public bool Refresh()
        {
            return true;
        }

        public void ExecutePreWriteAction()
        {
            foreach (var buff in viewModels)
            {
                if (buff is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase variableBuff = buff as EddlVariableViewModelBase;
                    // Only variables the user has modified trigger their pre-write actions;
                    // unedited ones are skipped.
                    if (variableBuff.InputDataStatus == inputDataStates.Modified)
                    {
                        var action_methods = new List<string>();
                        if (variableBuff.Actions.pre_write_act != null)
                        foreach (var action in variableBuff.Actions.pre_write_act)
                        {
                            IItemBaseInformation item_information;
                            // Each action reference is resolved to item information so that the
                            // method can be called by its sym_name.
                            mainWindow.ReadEddlItemInformation(action, out item_information);
                            action_methods.Add(item_information.sym_name);
                        }
                        if (action_methods.Count > 0)
                        {
                            // All pre-write methods of one variable are passed together in a
                            // single ExecuteMethod call, in the order they are listed.
                            mainWindow.ExecuteMethod(action_methods.ToArray(), null, false);
                        }
                    }
                }
                if (buff is EddlMenuViewModelBase)
                {
                    var menuBuff = buff as EddlMenuViewModelBase;
                    menuBuff.ExecutePreWriteAction();
                }
            }
        }

        /// <summary>
        /// Mirrors ExecutePreWriteAction, but uses post_write_act, so the caller decides the order
        /// by calling pre before the write and post after it.
        /// </summary>
        public void ExecutePostWriteAction()
        {
            foreach (var buff in viewModels)
            {
                if (buff is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase variableBuff = buff as EddlVariableViewModelBase;
                    if (variableBuff.InputDataStatus == inputDataStates.Modified)
                    {
                        var action_methods = new List<string>();
                        if (variableBuff.Actions.post_write_act != null)
                        foreach (var action in variableBuff.Actions.post_write_act)
                        {
                            IItemBaseInformation item_information;
                            mainWindow.ReadEddlItemInformation(action, out item_information);
                            action_methods.Add(item_information.sym_name);
                        }
                        if (action_methods.Count > 0)
                        {
                            mainWindow.ExecuteMethod(action_methods.ToArray(), null, false);
                        }
                    }
                }
                if (buff is EddlMenuViewModelBase)
                {
                    var menuBuff = buff as EddlMenuViewModelBase;
                    menuBuff.ExecutePostWriteAction();
                }
            }
        }
    }
}
