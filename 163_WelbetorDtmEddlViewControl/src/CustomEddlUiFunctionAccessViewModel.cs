/*
 * Wraps an EDDL UI-function-access item as a view model that can show custom label and help text
 * and run the function on request. CreateInstance builds it with the busy flag cleared. Create
 * then sets the control's enabled state and copies the function id from the item. Excecute later
 * runs that id through MainFrame, and its busy flag stops a second run from starting while one is
 * in progress.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    public class CustomEddlUiFunctionAccessViewModel : EddlViewModelBase
    {   
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            var model = new CustomEddlUiFunctionAccessViewModel();
            model.BaseItem = _item;
            model.ButtonProcessing = false;
            return model;
        }
        
        public string DisplayLabel
        {
            get
            {
                IUiFunctionAccess access = this.BaseItem as IUiFunctionAccess;
                if (access == null)
                {
                    return this.Label;
                }
                // Bit 0 of Masks chooses the item's own Label over the base Label. For example,
                // Masks 3 sets both this bit and the help bit, while Masks 2 keeps the base label.
                return (((IItemCustomInformation)access).Masks & 1u) != 0u ? access.Label : this.Label;
            }
        }

        public string DisplayHelp
        {
            get
            {
                IUiFunctionAccess access = this.BaseItem as IUiFunctionAccess;
                if (access == null)
                {
                    return this.Help;
                }
                // Bit 1 of Masks chooses the item's Descriptor as help text. With Masks 1 the base
                // Help is shown.
                return (((IItemCustomInformation)access).Masks & 2u) != 0u ? access.Descriptor : this.Help;
            }
        }

        #region OverRidenProperties
        /// <summary>
        /// 通信処理中であることを示すフラグ.
        /// </summary>
        public bool ButtonProcessing { get; set; }

        public int FunctionId { get; set; }

        #endregion

        #region OverRideMethods

        /// <summary>
        /// Base creation runs first so the view exists before its enabled state is set. When the
        /// item is not a UI function access, FunctionId keeps its previous value, which is 0 on a
        /// fresh instance.
        /// </summary>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            WpfFunction wpfMainFrame = mainFrame as WpfFunction;
            if (wpfMainFrame != null && _view != null)
            {
                _view.IsEnabled = wpfMainFrame.CanEnableControl(_view);
            }

            IUiFunctionAccess access = this.BaseItem as IUiFunctionAccess;
            if (access == null)
            {
                return;
            }

            this.FunctionId = access.FunctionId;
        }

        public override bool Upload(bool all_parameter = true) { return base.Upload(all_parameter); }

        public override bool Download() { return base.Download(); }

        /// <summary>
        /// ダウンロードアイテムリストを返却します.
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                return base.DownloadItem;
            }
        }
        #endregion

        #region PrivateMethods
        internal EddlCommunicateFunctionAdaptor MainFrameAdaptor
        {
            get { return EddlCommunicateFunctionAdaptor.Instance; }
        }

        internal bool Excecute()
        {
            string[] command = new string[] { this.SymName };
            // A call made while another run is in progress returns true without running the
            // function, so the caller sees it as success.
            if (this.ButtonProcessing)
            {
                //Cannot click when connection is processing.
                return true;
            }

            this.ButtonProcessing = true;
            bool ret = true;
            // The flag is cleared on both paths so a failed call does not lock the button. An
            // exception reports failure.
            try
            {
                // Runs non-modally, using the id captured in Create.
                ret = this.MainFrame.ExecuteUiFunction(this.FunctionId, false);
                this.ButtonProcessing = false;
            }
            catch (Exception)
            {
                this.ButtonProcessing = false;
                ret = false;
            }
            return ret;
        }

        #endregion
    }
}
