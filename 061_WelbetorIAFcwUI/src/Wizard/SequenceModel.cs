/*
 * Acts as the view model for one wizard page, carrying its id, header, mode, content element and
 * optional image. Id, header and mode are fixed at construction; content and image can be replaced
 * and raise property-change notices so bound views refresh. It also offers two lazily created
 * commands: one starts the process named by the UserSiteUrl resource, and one shows a help window
 * modally on the content element's UI thread.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.FlowNavigator.Help.ViewModels;
using Welbetor.IA.FlowNavigator.Help.Views;

namespace Welbetor.IA.Fcw.UI.Wizard
{
    public class SequenceModel: ViewModelBase
    {
        private FlowConfigModeType mode;

        private FrameworkElement content;

        private string header;

        private Guid pageID;

        private ImageSource imageSource;

        private ICommand userSiteCommand;

        private ICommand licenseCommand;

        public ImageSource ImageSource
        {
            get { return imageSource; }
            set
            {
                imageSource = value;

                // The string must match the property name exactly, or bindings to ImageSource will
                // not refresh.
                OnPropertyChanged("ImageSource");
            }
        }


        public Guid PageId
        {
            get { return pageID; }
        }

        public string Header
        {
            get { return header; }
        }

        public FrameworkElement Content
        {
            get { return content; }
            set
            {
                content = value;

                OnPropertyChanged("Content");
            }
        }

        public FlowConfigModeType Mode
        {
            get { return mode; }
        }


        public SequenceModel(Guid pageId,string header, FrameworkElement content, FlowConfigModeType mode, ImageSource imageSource = null)
        {
            this.pageID = pageId;
            this.header = header;
            this.content = content;
            this.mode = mode;
            this.imageSource = imageSource;
        }

        public ICommand UserSiteCommand
        {
            get
            {
                // Built on first read and reused afterwards, so every binding shares one command
                // instance.
                if (userSiteCommand == null)
                {
                    userSiteCommand = new RelayCommand(ExecuteUserSiteCommand);
                }
                return userSiteCommand;
            }

        }

        public ICommand LicenseCommand
        {
            get
            {
                if (licenseCommand == null)
                {
                    licenseCommand = new RelayCommand(ExecuteLicenseCommand);
                }
                return licenseCommand;
            }

        }

        private void ExecuteUserSiteCommand(object obj)
        {
            // Any exception from starting the process is caught here and goes no further, so the
            // command does not throw to its invoker.
            try
            {
                System.Diagnostics.Process.Start(Resources.UserSiteUrl);
            }
            catch (Exception)
            {
                
            }
        }

        private void ExecuteLicenseCommand(object obj)
        {
            // Content must be non-null, because its Dispatcher is used to queue the window
            // creation on that element's UI thread; the command returns before the window opens.
            Content.Dispatcher.BeginInvoke(new Action(() =>
            {
                MainView mainView = new MainView();
                mainView.Topmost = true;

                var datacontext = new MainViewViewModel();
                // The view model closes the window through this callback.
                datacontext.CloseAction = () => { mainView.Close(); };

                mainView.DataContext = datacontext;
                // ShowDialog blocks inside the queued callback until the window is closed.
                mainView.ShowDialog();
            }));

        }
    }
}
