using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.FlowNavigator.Help.Views;
using Welbetor.IA.FlowNavigator.Help.ViewModels;

namespace Welbetor.IA.Dyf.Fcw.UI.Wizard
{

    /// <summary>
    /// The Sequence Model
    /// </summary>
    public class SequenceModel : ViewModelBase
    {
        #region Fileds
        private FlowConfigModeType mode;
        private FrameworkElement content;
        private Guid pageID;
        private ImageSource imageSource;
        private string header;
        private ICommand licenseCommand = null;
        private ICommand userSiteCommand = null;

        #endregion

        #region Properties

        /// <summary>
        /// Get or set ImageSource.
        /// </summary>
        public ImageSource ImageSource
        {
            get
            {
                return imageSource;
            }

            set
            {
                imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        /// <summary>
        /// Gets the page identifier.
        /// </summary>
        /// <value>
        /// The page identifier.
        /// </value>
        public Guid PageId
        {
            get
            {
                return this.pageID;
            }
        }

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public string Header
        {
            get
            {
                return this.header;
            }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public FrameworkElement Content
        {
            get
            {
                return this.content;
            }

            set
            {
                this.content = value;
                OnPropertyChanged("Content");
            }
        }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public FlowConfigModeType Mode
        {
            get
            {
                return this.mode;
            }
        }

        /// <summary>
        /// This opens the user website and ignores the command parameter.
        /// </summary>
        public ICommand UserSiteCommand
        {
            get
            {
                // The command is created on first read and then cached, so every binding gets the
                // same instance.
                if (userSiteCommand == null)
                {
                    this.userSiteCommand = new RelayCommand(ExecuteUserSiteCommand);
                }

                return this.userSiteCommand;
            }
        }

        public ICommand LicenseCommand
        {
            get
            {
                if (this.licenseCommand == null)
                {
                    this.licenseCommand = new RelayCommand(ExecuteLicenseCommand);
                }

                return this.licenseCommand;
            }
        }

        private void ExecuteUserSiteCommand(object obj)
        {
            // Process.Start with a URL string hands it to the shell, which opens it in the default
            // browser. It throws if no handler can start it.
            Process.Start(Resources.UserSiteUrl);
        }
        #endregion

        #region Methods


        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceModel"/> class.
        /// </summary>
        /// <param name="pageId">The page identifier.</param>
        /// <param name="header">The header.</param>
        /// <param name="content">The content.</param>
        /// <param name="mode">The mode.</param>
        public SequenceModel(Guid pageId, string header, FrameworkElement content, FlowConfigModeType mode, ImageSource imageSource = null)
        {
            // The page identifier, header and mode are set only here and have no setters. Content
            // and image can change later and raise change notifications.
            this.pageID = pageId;
            this.header = header;
            this.content = content;
            this.mode = mode;
            this.imageSource = imageSource;
        }
        #endregion
        /// <summary>
        /// Executes the License command.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ExecuteLicenseCommand(object obj)
        {
            // The dialog is queued on the dispatcher of this page's content, so it is created on
            // that element's UI thread and opened after the current command handler returns. This
            // needs a non-null content, because a null content throws here before anything is
            // shown.
            this.content.Dispatcher.BeginInvoke(new Action(delegate()
            {
                // Topmost keeps the help and license window above the wizard and other windows
                // while it is modal.
                MainView mainView = new MainView() { Topmost = true };
                MainViewViewModel viewModel = new MainViewViewModel() { CloseAction = mainView.Close };
                mainView.DataContext = viewModel;
                // ShowDialog blocks until the window closes. The view model's CloseAction is bound
                // to mainView.Close, which lets the view model shut the window without holding a
                // reference to the view.
                mainView.ShowDialog();
            }));
        }
    }
}
