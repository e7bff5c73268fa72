/*
 * Base for the view model that hosts the license screens. It keeps the agent that creates the
 * licensed UI and a swappable ContentControlView that the host view binds to. Subclasses decide
 * through HasAllValidDependencies and ValidateAndRedirect which view to show.
 */
using System;
using System.Windows;
using Welbetor.IA.Dtm.LicenseManagement.CommonDatatypes;
using Welbetor.IA.Dtm.LicenseManagement.Interface;

namespace Welbetor.IA.Dtm.LicenseManagement.Overview
{
    public abstract class ContainerViewModel : ViewModelBase
    {
        private IUiLicenseAgent uiLicenseAgent;
        public IUiLicenseAgent UiLicenseAgent
        {
            get { return uiLicenseAgent; }
        }

        private FrameworkElement contentControlView;
        public FrameworkElement ContentControlView
        {
            get { return contentControlView; }
            set 
            {
                // Assigning the same element again raises no notification.
                if(contentControlView != value)
                {
                    contentControlView = value;
                    OnPropertyChanged("ContentControlView");
                }
            }
        }

        protected ContainerViewModel(IUiLicenseAgent licenseAgent)
        {
            if (licenseAgent == null)
                throw new ArgumentNullException("licenseAgent");

            this.uiLicenseAgent = licenseAgent;
        }

        public abstract void ValidateAndRedirect();


        public abstract Result HasAllValidDependencies();

        /// <summary>
        /// In the Fcw subclass, IsValid false without HasError leads to the license entry screen
        /// rather than an error view.
        /// </summary>
        public struct Result
        {
            public bool IsValid { get; set; }
            public bool HasError { get; set; }
            public string Error { get; set; }
        }
    }
}
