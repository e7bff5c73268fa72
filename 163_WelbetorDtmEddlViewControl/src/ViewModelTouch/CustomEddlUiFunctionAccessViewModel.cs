/*
 * Presents an EDDL UI-function-access item as a button view model. Its label and help come from
 * the item or from the base values, depending on the item's mask bits. Create enables the view
 * through the main frame and copies the item's FunctionId. Excecute then runs that function
 * through MainFrame, using ButtonProcessing as a busy flag so that only one run is in progress at
 * a time.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    public class CustomEddlUiFunctionAccessViewModel : EddlViewModelBase
    {
        /// <summary>
        /// The busy flag starts cleared so that the first Excecute call actually runs the function.
        /// </summary>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            CustomEddlUiFunctionAccessViewModel rv = new CustomEddlUiFunctionAccessViewModel();
            rv.BaseItem = _item;
            rv.ButtonProcessing = false;
            return rv;
        }
        public string DisplayLabel
        {
            get
            {
                IUiFunctionAccess item = BaseItem as IUiFunctionAccess;
                if (item == null)
                {
                    return Label;
                }
                // Bit 0 of Masks selects the item's own label. For example, Masks 3 gives
                // item.Label, while Masks 2 falls back to the base Label.
                if ((item.Masks & 1u) != 0u)
                {
                    return item.Label;
                }
                return Label;
            }
        }

        public string DisplayHelp
        {
            get
            {
                IUiFunctionAccess item = BaseItem as IUiFunctionAccess;
                if (item == null)
                {
                    // When the item is not a UI function access, the base Label is returned here,
                    // not Help.
                    return Label;
                }
                // Bit 1 (value 2) selects the item's Descriptor as help text; otherwise the base
                // Help is used.
                if ((item.Masks & 2u) != 0u)
                {
                    return item.Descriptor;
                }
                return Help;
            }
        }

        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            WpfFunction wpfFunction = mainFrame as WpfFunction;
            // Enablement is changed only when the main frame is a WpfFunction and a view exists;
            // otherwise the setting left by base.Create stays.
            if (wpfFunction != null && _view != null)
            {
                _view.IsEnabled = wpfFunction.CanEnableControl(_view);
            }

            IUiFunctionAccess ufa = BaseItem as IUiFunctionAccess;
            if (ufa == null)
            {
                return;
            }
            // If the item is not an IUiFunctionAccess, FunctionId keeps its default of 0.
            FunctionId = ufa.FunctionId;
        }

        public override bool Upload(bool all_parameter = true)
        {
            return base.Upload(all_parameter);
        }

        public override bool Download()
        {
            return base.Download();
        }

        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                return base.DownloadItem;
            }
        }

        internal EddlCommunicateFunctionAdaptor MainFrameAdaptor
        {
            get
            {
                return EddlCommunicateFunctionAdaptor.Instance;
            }
        }

        public bool ButtonProcessing { get; set; }

        public int FunctionId { get; set; }

        internal bool Excecute()
        {
            // A call made while an earlier one is still marked busy returns true at once, without
            // running the function again.
            if (ButtonProcessing)
            {
                return true;
            }
            ButtonProcessing = true;
            
            
            bool functionResult = true;

            try
            {               
                    functionResult = MainFrame.ExecuteUiFunction(FunctionId, false);
                    ButtonProcessing = false;
            }
            catch (Exception)
            {
                // The flag is cleared on failure too, so a thrown exception reports false but does
                // not block later presses.
                ButtonProcessing = false;
                functionResult = false;
            }

            return functionResult;
        }
    }
}
