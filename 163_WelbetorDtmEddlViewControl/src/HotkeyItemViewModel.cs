/*
 * Represents one hotkey entry. Loading it builds the entry's view through the QualeNor class
 * factory, wraps that view in a new MenuAreaView, and makes it the only tab in the main window's
 * menu area. MainWindow, Model, DevType and DevRev are passed to the factory, so they need to be
 * set before Load is called. After replacing the tabs, Load records itself as the window's current
 * EDDL item.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.EddlViewControl;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl
{
    public class HotkeyItemViewModel : IEddlBaseItem
    {
        public HotkeyItemViewModel()
        { }

        public HotkeyItemViewModel(int id, string label, bool isModal)
        {
            this.Id = id;
            this.Label = label;
            this.IsModal = isModal;
        }

        public int Id { get; set; }

        public string Label { get; set; }

        public bool IsModal { get; set; }
        #region implement IEddlBaseItem interface
        public IWpfEddlCommunicateFunction MainWindow { get; set; }

        public string Model { get; set; }
        public string DevType { get; set; }
        public string DevRev { get; set; }

        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns false, changing nothing in the window, when the factory produces no view for
        /// this Id and Label; otherwise it returns true.
        /// </summary>
        public virtual bool Load()
        {
            var data = this;
            var factory = ClassFactoryQualeNorView.CreateClassFactoryQualeNorView();
            var ui = factory.CreateInstance(data.Id, data.Label, MainWindow, data.IsModal, Model, DevType, DevRev);
            if (ui == null)
            {
                return false;
            }

            var vm = ui.DataContext as IQualeNorViewModelBase;
            var menuarea = new MenuAreaView();
            menuarea.ChildView = ui;
            IWpfEddlCommunicateFunction parent = MainWindow;
            var vm1 = new MenuAreaViewModel(ref parent);
            if (vm != null)
            {
                var vmitems = new List<IEddlBaseItem>();
                foreach (Welbetor.Dtm.QualeNor.EddlVariableViewModelBase vmitem in vm.VariableData.Values)
                {
                    if (vmitem != null)
                    {
                        vmitems.Add(vmitem as IEddlBaseItem);
                    }
                }
                vm1.ViewModels = vmitems;
            }
            // The view's own view model becomes the single item in the list of the new
            // MenuAreaViewModel, replacing any list assigned before.
            IEddlBaseItem vvm = ((IQualeNorView)ui).ViewModel as IEddlBaseItem;
            var items = new List<IEddlBaseItem>();
            items.Add(vvm);
            vm1.ViewModels = items;
            menuarea.DataContext = vm1;
            menuarea.MenuArea.Children.Add(ui);
            menuarea.IsSelected = true;

            // MainWindow must also implement IWpfUiBaseFunction, because the tab control and the
            // current item are reached through that interface.
            IWpfUiBaseFunction func = MainWindow as IWpfUiBaseFunction;
            foreach (var item in func.MenuAreaTabWindow.Items)
            {
                var tabitem = item as MenuAreaView;
                if (tabitem != null)
                {
                    // Every existing tab's child view that implements IDisposable is disposed and
                    // detached before the tabs are cleared, so replaced views release their
                    // resources.
                    var cview = tabitem.ChildView as IDisposable;
                    if (cview != null)
                    {
                        cview.Dispose();
                        tabitem.ChildView = null;
                    }
                }
            }
            func.MenuAreaTabWindow.Items.Clear();
            func.MenuAreaTabWindow.Items.Add(menuarea);
            // Registered as the current item only after the new tab is in place.
            func.CurrentEddlItem = this;

            return true;
        }

        public bool Download()
        {
            throw new NotImplementedException();
        }

        public bool Upload(bool all_parameter = true)
        {
            throw new NotImplementedException();
        }

        public bool Refresh()
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, byte[]> DownloadItem
        {
            get { throw new NotImplementedException(); }
        }
        #endregion
    }
}
