namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using Welbetor.Dds.Hart;

    /// <summary>
    /// EDDL Method Item Viewmodel.
    /// </summary>
    public class EddlMethodViewModel : EddlViewModelBase
    {
        /// <summary>
        /// Create AdapterInstance.
        /// </summary>
        /// <param name="_item">Item Base Information.</param>
        /// <returns>configured Class Instance.</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlMethodViewModel model = new EddlMethodViewModel();
            model.BaseItem = _item;
            // A new instance starts unlocked so the first press runs the procedure.
            model.ButtonProcessing = false;

            return model;
        }

        /// <summary>
        /// Gets or sets flag whether button operation processing.
        /// </summary>
        public bool ButtonProcessing { get; set; }

        /// <summary>
        /// Create method viewmodel.
        /// </summary>
        /// <param name="mainFrame">Main Frame Interface IF.</param>
        /// <param name="_view">View.</param>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            WpfFunction wpf = mainFrame as WpfFunction;
            if (wpf != null && _view != null)
            {
                // A view that the frame refuses to enable stays greyed out, so the button cannot
                // start a procedure there.
                _view.IsEnabled = wpf.CanEnableControl(_view);
            }
        }

        /// <summary>
        /// Upload.
        /// </summary>
        /// <param name="all_parameter">Download All Item.</param>
        /// <returns>process result.</returns>
        public override bool Upload(bool all_parameter = true)
        {
            return base.Upload(all_parameter);
        }

        /// <summary>
        /// Download.
        /// </summary>
        /// <returns>process result.</returns>
        public override bool Download()
        {
            return base.Download();
        }

        /// <summary>
        /// Gets DownloadItem.
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                return base.DownloadItem;
            }
        }

        /// <summary>
        /// Gets EDDL Communicate Function Adaptor.
        /// </summary>
        internal EddlCommunicateFunctionAdaptor MainFrameAdaptor
        {
            get { return EddlCommunicateFunctionAdaptor.Instance; }
        }

        /// <summary>
        /// Execute Method.
        /// </summary>
        /// <returns>execute result.</returns>
        internal bool ExcecuteMethod()
        {
            // The procedure list holds only this item's symbol name, built before the busy check
            // so each press asks for exactly one procedure.
            string[] funcList = { SymName };

            // Repeat presses while a run is in progress return true without starting a second run;
            // the flag is cleared only by the completion callback or by a thrown call.
            if (ButtonProcessing)
            {
                return true;
            }
            else
            {
                ButtonProcessing = true;
            }

            bool result = true;
            try
            {
                // The callback resets the flag, so the button stays locked until the frame reports
                // the run finished rather than when this call returns.
                result = MainFrame.ExecuteMethod(funcList, () => { ButtonProcessing = false; }, true, true);
            }
            catch (Exception)
            {
                // Without this reset a failed start would leave the flag set and every later press
                // would be ignored; result stays true in this path.
                ButtonProcessing = false;
            }

            return result;
        }
    }
}
