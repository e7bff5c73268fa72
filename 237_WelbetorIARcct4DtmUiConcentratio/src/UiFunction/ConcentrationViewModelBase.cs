using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct.Common.Utilities;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiFunction
{
    /// <summary>
    /// Provides base functions for standard and advanced concentration view model.
    /// </summary>
    abstract class ConcentrationViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Contains RCCT configuration data.
        /// </summary>
        RCCTConfiguration rcctConfiguration;

        /// <summary>
        /// Contains RCCT DTM information.
        /// </summary>
        RcctDtmInfo dtmInfo;

        /// <summary>
        /// Contains user interface function component.
        /// </summary>
        IUserInterfaceFunctionComponent dtmFunctionComponent;

        /// <summary>
        /// Contains DTM information.
        /// </summary>
        internal RcctDtmInfo DtmInfo
        {
            get
            {
                // A failed lookup leaves the field null, so every later read retries
                // GetDtmInformation rather than caching the failure.
                if (dtmInfo == null)
                {
                    //To initialize RCCT DTM information
                    dtmInfo = GetDtmInformation();
                }
                return dtmInfo;
            }
        }

        /// <summary>
        /// Contains background image path.
        /// </summary>
        string backgroundImage;
        /// <summary>
        /// Gets or sets the background image path
        /// </summary>
        public string BackgroundImage
        {
            get
            {
                return backgroundImage;
            }

            set
            {
                backgroundImage = value;
                OnPropertyChanged("BackgroundImage");
            }
        }

        /// <summary>
        /// Initializes an instance of ConcentrationViewModelBase
        /// </summary>
        /// <param name="dtmFunctionComponent">User interface function component which contains user interface services.</param>
        internal ConcentrationViewModelBase(IUserInterfaceFunctionComponent dtmFunctionComponent)
        {
            this.dtmFunctionComponent = dtmFunctionComponent;

            //Loading RCCT configuration data.
            rcctConfiguration = RCCTConfiguration.LoadRCCTConfiguration();

            // The background image is set only when a revision mapping matches the DTM's
            // device type.
            DeviceRevision deviceRevision = GetDeviceRevision();
            if (deviceRevision != null)
            {
                string deviceTypeId = deviceRevision.DeviceTypeID;
                this.BackgroundImage = VersionUtility.GetRCCTBackgroundImagePath(deviceTypeId);
            }
        }

        /// <summary>
        /// Provides device revision information.
        /// </summary>
        /// <returns>Device revision instance.</returns>
        internal DeviceRevision GetDeviceRevision()
        {
            DeviceRevision deviceRevision = null;
            // Returns null when the configuration or its mapping list is missing, or when no entry
            // has the current device type ID; callers must handle null.
            if (rcctConfiguration != null && rcctConfiguration.DeviceRevisionMapping != null)
            {
                // The predicate reads DtmInfo on each element, so the first comparison may trigger
                // the DTM type lookup; if that lookup yields null, no entry matches and the result
                // is null.
                deviceRevision = rcctConfiguration.DeviceRevisionMapping.Find(p => DtmInfo != null && p.DeviceTypeID == DtmInfo.DeviceTypeId);
            }
            return deviceRevision;
        }

        /// <summary>
        /// Gets DTM information.
        /// </summary>
        /// <returns>RcctDtmInfo instance.</returns>
        protected RcctDtmInfo GetDtmInformation()
        {
            RcctDtmInfo dtmInfo = null;
            try
            {
                // Any failure here, including a null type info, is logged and turned into a null
                // result instead of propagating.
                string productName = dtmFunctionComponent.GetDtmTypeInfo().ProductName;
                return VersionUtility.GetDtmInformation(productName);
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                return dtmInfo;
            }
        }

        /// <summary>
        /// Provides MessageBoxButton based on the MessageBoxType input.
        /// </summary>
        /// <param name="type">MessageBoxType value to determine MessageBoxButton.</param>
        /// <returns>MessageBoxButton data.</returns>
        protected System.Windows.MessageBoxButton ToMessageBoxButton(MessageBoxType type)
        {
            // Any MessageBoxType not listed below falls back to a single OK button.
            System.Windows.MessageBoxButton button = System.Windows.MessageBoxButton.OK;
            switch (type)
            {
                case MessageBoxType.OKError:
                case MessageBoxType.OKInformation:
                case MessageBoxType.OKWarning:
                    button = System.Windows.MessageBoxButton.OK;
                    break;
                case MessageBoxType.OKCancelError:
                case MessageBoxType.OKCancelInformation:
                case MessageBoxType.OKCancelWarning:
                    button = System.Windows.MessageBoxButton.OKCancel;
                    break;
                case MessageBoxType.YesNoError:
                case MessageBoxType.YesNoQuestion:
                case MessageBoxType.YesNoWarning:
                    button = System.Windows.MessageBoxButton.YesNo;
                    break;
                case MessageBoxType.YesNoCancelError:
                case MessageBoxType.YesNoCancelQuestion:
                case MessageBoxType.YesNoCancelWarning:
                    button = System.Windows.MessageBoxButton.YesNoCancel;
                    break;
            }

            return button;
        }

        /// <summary>
        ///  Provides MessageBoxImage based on the MessageBoxType input.
        /// </summary>
        /// <param name="type">MessageBoxType value to determine MessageBoxImage.</param>
        /// <returns>MessageBoxImage data.</returns>
        protected System.Windows.MessageBoxImage ToMessageBoxImage(MessageBoxType type)
        {
            // Types not listed below show no icon.
            System.Windows.MessageBoxImage image = System.Windows.MessageBoxImage.None;
            switch (type)
            {
                case MessageBoxType.OKError:
                case MessageBoxType.OKCancelError:
                case MessageBoxType.YesNoError:
                case MessageBoxType.YesNoCancelError:
                    // Every error variant is shown with the Hand icon.
                    image = System.Windows.MessageBoxImage.Hand;
                    break;
                case MessageBoxType.OKInformation:
                case MessageBoxType.OKCancelInformation:
                    image = System.Windows.MessageBoxImage.Asterisk;
                    break;
                case MessageBoxType.OKWarning:
                case MessageBoxType.OKCancelWarning:
                // The yes/no warning variants share the Exclamation icon with the OK warnings.
                case MessageBoxType.YesNoWarning:
                case MessageBoxType.YesNoCancelWarning:
                    image = System.Windows.MessageBoxImage.Exclamation;
                    break;
                // Both question variants show the Question icon.
                case MessageBoxType.YesNoQuestion:
                case MessageBoxType.YesNoCancelQuestion:
                    image = System.Windows.MessageBoxImage.Question;
                    break;
            }

            return image;
        }

        /// <summary>
        /// Shows the message dialog with the message and the message box type.
        /// </summary>
        /// <param name="message">Message which will show on the message box.</param>
        /// <param name="messageBoxType">Message box type which to determine which style of message box will show.</param>
        /// <returns>Operation result.</returns>
        public System.Windows.MessageBoxResult ShowMessageBox(string message, MessageBoxType messageBoxType)
        {
            System.Windows.MessageBoxResult result = System.Windows.MessageBoxResult.None;
            // The dialog is shown through ThreadUtility.DoEvents, and the result captured by the
            // lambda is returned afterwards; if the action does not run, None is returned.
            Welbetor.IA.Rcct.Common.Utilities.ThreadUtility.DoEvents(new Action(() =>
                {
                    // The caption is always the Rotamass resource string, whatever the message
                    // type.
                    result = dtmFunctionComponent.FrameUi.ShowMessageBox(message, Properties.RcctResources.Rotamass, ToMessageBoxButton(messageBoxType), ToMessageBoxImage(messageBoxType));
                }));
            return result;
        }
    }
}
