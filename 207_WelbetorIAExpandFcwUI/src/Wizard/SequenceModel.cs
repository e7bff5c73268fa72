using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Welbetor.IA.ExpandFcw.UI.ViewModel;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.FlowNavigator.Help.ViewModels;
using Welbetor.IA.FlowNavigator.Help.Views;

namespace Welbetor.IA.ExpandFcw.UI.Wizard
{
    /// <summary>
    ///     View part model for Sequence.
    /// </summary>
    public class SequenceModel : ViewModelBase
    {
        #region Backing Fields
        /// <summary>
        ///     UserControl that shows parameter setting screen
        /// </summary>
        /// <remarks>
        ///     This value is shown as the right side area of startup screen.
        ///     Show Nothing Screen if not selected.
        /// </remarks>
        private FrameworkElement content;

        private ImageSource imageSource;

        private ICommand licenseCommand;

        private ICommand userSiteCommand;

        /// <summary>
        ///  ViewHeader
        /// </summary>
        private string viewHeader;

        private string aboutVersion;

        private string resourceVersion;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceModel" /> class.
        /// </summary>
        /// <param name="pageId">The page ID.</param>
        /// <param name="header">The header.</param>
        /// <param name="content">The content.</param>
        /// <param name="mode">The mode.</param>
        /// <param name="imageSource">The ImageSource.</param>
        public SequenceModel(Guid pageId, string header, FrameworkElement content, FlowConfigModeType mode, ImageSource imageSource = null)
        {
            // PageId, Header and Mode are fixed here; Content, ImageSource and the version strings
            // can change later through their setters.
            this.PageId = pageId;
            this.Header = header;
            this.content = content;
            this.Mode = mode;
            this.imageSource = imageSource;
            // The initial view header is the plain header, without the Resources.Setup suffix that
            // the ViewHeader setter appends.
            this.viewHeader = header;
            // Both version labels are read from the registry once, at construction; later changes
            // appear only if the setters are called.
            this.aboutVersion = SystemUtil.GetRegistryVersion("Gui_EjxMVTool");
            this.resourceVersion = SystemUtil.GetRegistryVersion("Calculation");
        }

        /// <summary>
        /// Property of aboutVersion
        /// </summary>
        public string AboutVersion
        {
            get { return this.aboutVersion; }
            set
            {
                this.aboutVersion = value;
                base.OnPropertyChanged("AboutVersion");
            }
        }

        /// <summary>
        /// Property of resourceVersion
        /// </summary>
        public string ResourceVersion
        {
            get { return this.resourceVersion; }
            set
            {
                this.resourceVersion = value;
                base.OnPropertyChanged("ResourceVersion");
            }
        }

        /// <summary>
        ///     ImageSource property in the right area.
        /// </summary>
        public ImageSource ImageSource
        {
            get { return this.imageSource; }
            set
            {
                this.imageSource = value;
                this.OnPropertyChanged("ImageSource");
            }
        }

        /// <summary>
        ///     Page ID for specifying 'ICON' or above Headers
        /// </summary>
        public Guid PageId { get; private set; }

        /// <summary>
        ///     Page's header bar text
        /// </summary>
        public string Header { get; private set; }

        /// <summary>
        ///     The value is shown as message at the top of view area if selected.
        /// </summary>
        /// <remarks>
        ///     This message is 'Copy mode', 'Edit mode', ''Select Add functions mode''
        /// </remarks>
        public string ViewHeader
        {
            get { return this.viewHeader; }
            set
            {
                // A null value is ignored, keeping the previous header and raising no change
                // notification.
                if (value != null)
                {
                    // The suffix is appended on every set, so passing in a value that already ends
                    // with it duplicates the suffix.
                    this.viewHeader = value + Resources.Setup;
                    OnPropertyChanged("ViewHeader");
                }
            }
        }

        /// <summary>
        ///     UserControl that shows parameter setting screen
        /// </summary>
        /// <remarks>
        ///     This value is shown as the right side area of startup screen.
        ///     Show Nothing Screen if not selected.
        /// </remarks>
        public FrameworkElement Content
        {
            get { return this.content; }
            set
            {
                this.content = value;
                OnPropertyChanged("Content");
            }
        }

        /// <summary>
        ///     Gets Configuration mode: Create / CuatomParameter / Edit
        /// </summary>
        public FlowConfigModeType Mode { get; private set; }

        /// <summary>
        ///     Gets User site command.
        /// </summary>
        public ICommand UserSiteCommand
        {
            get
            {
                // Created lazily and cached, so bindings always receive the same command instance.
                if (this.userSiteCommand == null)
                {
                    this.userSiteCommand = new RelayCommand(this.ExecuteUserSiteCommand);
                }

                return this.userSiteCommand;
            }
        }

        /// <summary>
        ///     Gets License command.
        /// </summary>
        public ICommand LicenseCommand
        {
            get
            {
                // Cached the same way as UserSiteCommand, so every binding shares one instance.
                if (this.licenseCommand == null)
                {
                    this.licenseCommand = new RelayCommand(this.ExecuteLicenseCommand);
                }

                return this.licenseCommand;
            }
        }

        /// <summary>
        ///     ExecuteUserSiteCommand
        /// </summary>
        /// <param name="obj">null</param>
        private void ExecuteUserSiteCommand(object obj)
        {
            // Failures to open the URL are swallowed on purpose, so a missing browser or URL
            // handler leaves the wizard running with no error shown.
            try
            {
                System.Diagnostics.Process.Start(Resources.UserSiteUrl);
            }
            catch (System.IO.FileNotFoundException)
            {
                // The site could not be opened; ignore.
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // No application could open the site; ignore.
            }
            catch (System.ObjectDisposedException)
            {
                // The process object has already been disposed; ignore.
            }
        }

        /// <summary>
        /// ExecuteLicenseCommand
        /// </summary>
        /// <param name="obj">null</param>
        private void ExecuteLicenseCommand(object obj)
        {
            // Goes through the Content element's dispatcher, so Content must be non-null here;
            // BeginInvoke queues the modal window instead of opening it inside the command call.
            this.Content.Dispatcher.BeginInvoke((Action)(() =>
            {
                var licenseView = new MainView();
                // Topmost keeps the help window above the wizard while it is modal.
                licenseView.Topmost = true;
                var vm = new MainViewViewModel();
                // The view model closes the window through this delegate and needs no reference to
                // the view type.
                vm.CloseAction = () => licenseView.Close();
                licenseView.DataContext = vm;
                // ShowDialog blocks within the queued dispatcher callback until the window closes.
                licenseView.ShowDialog();
            }));
        }
    }
}
