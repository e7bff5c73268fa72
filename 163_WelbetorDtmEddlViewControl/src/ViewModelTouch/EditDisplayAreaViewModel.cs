/*
 * Holds a flat list of EDDL item view models for an edit area and fans device operations out to
 * them through the shared communication interface. Upload first walks the list, resetting and
 * collecting the symbol names of readable variables and delegating to menus, then requests each
 * name separately and copies the returned raw bytes into every matching variable. DownloadItem
 * merges the pending raw values of variables and menus into one dictionary keyed by symbol name.
 * ExecutePreWriteAction and ExecutePostWriteAction turn the action ids of modified variables into
 * symbol names and run them, and let every menu run its own actions.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Windows.Controls;
using System.Windows;
using Welbetor.Dds;
using System.Windows.Input;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    public class EditDisplayAreaViewModel : IEddlBaseItem
    {
        /// <summary>
        /// Each operation tests the items by runtime type; entries that are neither variables nor
        /// menus are ignored. The ViewModels setter replaces the list reference outright.
        /// </summary>
        private List<IEddlBaseItem> viewModels = null;
        // Property
        private IWpfEddlCommunicateFunction mainWindow = null;
        /// <summary>
        /// The ref parameter is read once into the field, so reassigning the caller's variable
        /// later does not reach this object.
        /// </summary>
        public EditDisplayAreaViewModel(ref IWpfEddlCommunicateFunction _mainWindow)
        {
            this.mainWindow = _mainWindow;

            // initial viewmodel list EddlVariableViewModel
            viewModels = new List<IEddlBaseItem>();
        }

        #region public List<EddlVariableViewModel> ViewModels
        public List<IEddlBaseItem> ViewModels
        {
            get { return viewModels; }
            set { viewModels = value; }
        }
        #endregion public List<EddlVariableViewModel> ViewModels


        // Method
        #region public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        /// <summary>
        /// Not supported by this view model.
        /// </summary>
        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            throw new NotImplementedException();
        }
        #endregion public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)

        #region public bool Load()
        /// <summary>
        /// Device operation Load
        /// </summary>
        /// <returns>By a return value, as for a method, it is judged whether it succeeded.</returns>
        public bool Load()
        {
            throw new NotImplementedException();
        }
        #endregion Load

        #region public bool Download()
        /// <summary>
        /// Device operation Download
        /// </summary>
        /// <returns>By a return value, as for a method, it is judged whether it succeeded.</returns>
        public bool Download()
        {
            throw new NotImplementedException();
        }
        #endregion Download

        #region public bool Upload(bool all_parameter = true)
        /// <summary>
        /// Device operation Upload
        /// </summary>
        /// <returns>By a return value, as for a method, it is judged whether it succeeded.</returns>
        public bool Upload(bool all_parameter = true)
        {
            // Works in two passes: the loop below filters and resets variables and uploads menus,
            // and only after it finishes are device reads issued, one per collected symbol name.
            List<string> sym_names = new List<string>();
            foreach (IEddlBaseItem vm in viewModels)
            {
                if (vm is Welbetor.Dtm.EddlViewControl.EddlVariableViewModelBase)
                {
                    Welbetor.Dtm.EddlViewControl.EddlVariableViewModelBase evb = vm as Welbetor.Dtm.EddlViewControl.EddlVariableViewModelBase;
                    // A variable is skipped when its Handling lacks Read. When all_parameter is
                    // false it is also skipped if its InputDataStatus is anything but None or its
                    // class lacks Local. For example, with all_parameter false a Local variable
                    // the user has Modified is left out, so its pending input is not overwritten.
                    if (((evb.Handling & Handling.Read) == 0) ||
                        (!all_parameter && ((vm as EddlVariableViewModelBase).InputDataStatus != inputDataStates.None)) ||
                        (!all_parameter && ((vm as EddlVariableViewModelBase).Class_attr & Classes.Local) != Classes.Local))
                        continue;
                    // Only variables that pass the filter are reset and queued for reading.
                    evb.ResetValues();
                    sym_names.Add(evb.SymName);
                }

                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase emvb = vm as EddlMenuViewModelBase;

                    // Menus that are not PAGE style are always uploaded; a PAGE menu is uploaded
                    // only while it has focus.
                    if (emvb.Style != MenuStyle.PAGE || emvb.IsFocus)
                    {
                        emvb.Upload(all_parameter);
                    }
                }
            }

            // Each name gets its own GetItemValue call with a one-element list. The callback scans
            // the whole list and applies any response key that matches a variable's SymName, so a
            // name shared by several variables updates all of them.
            foreach (string sym_name in sym_names)
            {
                List<string> items = new List<string>();
                items.Add(sym_name);
                this.mainWindow.GetItemValue(
                    items,
                    (responses, responseCodes, deviceStatuses, commError) =>
                    {
                        //データを掬い出す
                        foreach (IEddlBaseItem vm in viewModels)
                        {
                            if (vm is EddlVariableViewModelBase)
                            {
                                EddlVariableViewModelBase evb = vm as EddlVariableViewModelBase;
                                // The InputDataStatus filter is checked again when the response is
                                // handled, so with all_parameter false a variable whose status is
                                // no longer None at that point keeps its input.
                                if (all_parameter || (vm as EddlVariableViewModelBase).InputDataStatus == inputDataStates.None)
                                {
                                    if (responses.ContainsKey(evb.SymName))
                                    {
                                        (vm as EddlVariableViewModelBase).ItemValue = responses[evb.SymName];
                                        (vm as EddlVariableViewModelBase).Upload(true);
                                    }
                                }
                            }
                        }
                    },
                    false);
            }

            // The result does not depend on the responses; read outcomes reach the variables only
            // through the callbacks.
            return true;
        }
        #endregion public bool Upload(bool all_parameter = true)

        #region public Dictionary<string,byte[]> DownloadItem
        /// <summary>
        /// The dictionary of sym_name and raw byte data with downloading item.
        /// </summary>
        public Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                // Entries are copied in list order with the indexer, so when two view models
                // report the same symbol name the later one's bytes win. An empty list yields an
                // empty dictionary.
                Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();
                foreach (IEddlBaseItem vm in viewModels)
                {
                    if (vm is Welbetor.Dtm.EddlViewControl.EddlVariableViewModelBase || vm is Welbetor.Dtm.QualeNor.EddlVariableViewModelBase)
                    {
                        Dictionary<string, byte[]> read_data = vm.DownloadItem;
                        foreach (KeyValuePair<string, byte[]> item in read_data)
                        {
                            data[item.Key] = item.Value;
                        }
                    }

                    // Menus and QualeNor view models contribute their DownloadItem too; a view
                    // model matching both checks is merged twice with the same result.
                    if (vm is EddlMenuViewModelBase || vm is Welbetor.Dtm.QualeNor.IQualeNorViewModelBase)
                    {
                        foreach (KeyValuePair<string, byte[]> item in vm.DownloadItem)
                            data[item.Key] = item.Value;
                    }
                }

                return data;
            }
        }
        #endregion public Dictionary<string,byte[]> DownloadItem

        #region public bool Refresh()
        //////////////////////////////////////////////////////////////////////////
        /// The Refresh method executes when the refresh button is pressed.
        //////////////////////////////////////////////////////////////////////////
        public bool Refresh()
        {
            return true;
        }
        #endregion public bool Refresh()



        /// <summary>
        /// Method of executing pre-write-action of edit variable
        /// </summary>
        public void ExecutePreWriteAction()
        {
            foreach (IEddlBaseItem vm in viewModels)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase evb = vm as EddlVariableViewModelBase;
                    // Only variables whose InputDataStatus is Modified trigger actions, and a null
                    // pre_write_act list means none.
                    if (evb.InputDataStatus == inputDataStates.Modified)
                    {
                        List<string> symbol_names = new List<string>();
                        if (evb.Actions.pre_write_act != null)
                        foreach (uint id in evb.Actions.pre_write_act)
                        {
                            IItemBaseInformation item_base_information;
                            this.mainWindow.ReadEddlItemInformation(id, out item_base_information);
                            // Ids that resolve to no item or to a blank sym_name are dropped; the
                            // remaining names run together in one ExecuteMethod call, and nothing
                            // runs when none remain.
                            if (item_base_information != null && !String.IsNullOrWhiteSpace(item_base_information.sym_name))
                            {
                                symbol_names.Add(item_base_information.sym_name);
                            }
                        }

                        if (symbol_names.Count > 0)
                            this.mainWindow.ExecuteMethod(symbol_names.ToArray<string>());
                    }
                }
                // Execution is always done in the case of a menu.
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase emvb = vm as EddlMenuViewModelBase;
                    emvb.ExecutePreWriteAction();
                }
            }
        }






        /// <summary>
        /// Method of executing post-write-action of edit variable
        /// </summary>
        public void ExecutePostWriteAction()
        {
            // Mirrors ExecutePreWriteAction but reads post_write_act and calls each menu's
            // ExecutePostWriteAction, with the same Modified filter and blank-name filtering.
            foreach (IEddlBaseItem vm in viewModels)
            {
                if (vm is EddlVariableViewModelBase)
                {
                    EddlVariableViewModelBase evb = vm as EddlVariableViewModelBase;
                    if (evb.InputDataStatus == inputDataStates.Modified)
                    {
                        List<string> symbol_names = new List<string>();
                        if (evb.Actions.post_write_act != null)
                        foreach (uint id in evb.Actions.post_write_act)
                        {
                            IItemBaseInformation item_base_information;
                            this.mainWindow.ReadEddlItemInformation(id, out item_base_information);
                            if (item_base_information != null && !String.IsNullOrWhiteSpace(item_base_information.sym_name))
                            {
                                symbol_names.Add(item_base_information.sym_name);
                            }
                        }

                        if (symbol_names.Count > 0)
                            this.mainWindow.ExecuteMethod(symbol_names.ToArray<string>());
                    }
                }
                // Execution is always done in the case of a menu.
                if (vm is EddlMenuViewModelBase)
                {
                    EddlMenuViewModelBase emvb = vm as EddlMenuViewModelBase;
                    emvb.ExecutePostWriteAction();
                }
            }
        }
    }
}
