/*
 * Wizard page for the CA150 setting step of pulse output verification; it installs five action
 * items and routes their ids to wizard navigation, and holds no data of its own.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutput
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.UI.Model;
    using Welbetor.IA.WPF.Toolkit.MVVM;
    using Welbetor.IA.WPF.Toolkit.Navigation;
    
    public class CA150SettingViewModel : WizardPageBase
    {
        /// <summary>
        /// The wizard and the page id are passed to the base class unchanged.
        /// </summary>
        public CA150SettingViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Each item pairs a CustomActionIds id with its localized label, and these ids come
            // back to InvokeCustomAction cast to int. Here the Back item is created with its first
            // flag set to true, while the connection pages pass false.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>() 
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
            };
        }
        
        /// <summary>
        /// Invokes custom action
        /// </summary>
        /// <param name="actionId">Action Id</param>
        public override void InvokeCustomAction(int actionId)
        {
            // Back moves to the previous page with GoBack, Next moves on with GoNext, and Abort
            // cancels the wizard; Skip, Done and unknown ids fall through to the base class.
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    this.GoBack();
                    break;
                case (int)CustomActionIds.Next:
                    this.GoNext();
                    break;
                case (int)CustomActionIds.Abort:                    
                    this.Cancel();
                    break;
                default:            
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        #region IWizardPage implementaion
        
        /// <summary>
        /// Gets page Name
        /// </summary>        
        public override string Name
        {
            get
            {
                return Resources.Resources.Setp_CA150_Setting;
            }
        }
        #endregion

        /// <summary>
        /// These values match the ids passed to the action items and are compared by equality in
        /// InvokeCustomAction.
        /// </summary>
        [System.Flags]
        public enum CustomActionIds
        {
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 3,
            Done = 4,
            Abort = 5
        }
        
    }
}
