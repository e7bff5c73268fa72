/*
 * Holds the single shared UI state for the verification tool: culture, dispatcher, device
 * identity, data agents and the busy flag. The busy flag is paired with a ManualResetEvent so that
 * any thread can block in WaitProgressCompleted until the work started by StartBusy is ended by
 * EndBusy or Initialize. Change notifications for IsBusy go through the Dispatcher when one is
 * assigned, because busy state is also changed from background delegates.
 */
using System;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using System.Globalization;
using System.Windows;
using System.Threading;
using System.Windows.Threading;
using Welbetor.IA.VerificationTool.UI.WriteProtect;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI
{
	public class FunctionContext : ObservableObject
	{
		public EventHandler FunctionCloseEvent;
		private bool isBusy;
		private bool isVerificationInitialStatus = true;
		private bool isVerificationToolOpened;
		private bool hasCommunicationError;
		/// <summary>
		/// Starts unsignalled, but the constructor signals it, so a wait before the first StartBusy
		/// returns at once.
		/// </summary>
		private ManualResetEvent waitHandle = new ManualResetEvent(false);
		private bool isReading;

		public static FunctionContext Instance { get; private set; }
        /// <summary>
        /// The static constructor creates the only instance; the private constructor keeps other
        /// code from making more.
        /// </summary>
        static FunctionContext()
		{
			Instance = new FunctionContext();
		}

		private FunctionContext()
		{
			// Reset followed by Set leaves the handle signalled, meaning "not busy".
			this.waitHandle.Reset();
			this.waitHandle.Set();
		}

		public CultureInfo CurrentUICulture { get; set; }

		public CultureInfo CurrentCulture { get; set; }

		public Dispatcher Dispatcher { get; set; }

		public FrameworkElement BaseElement { get; set; }

		public IUIDataAccessAgent UIDataAccessAgent { get; set; }

		public IUIFunction UIFrame { get; set; }
        public WriteProtectOperation WriteProtect { get; set; }
		/// <summary>
		/// Replaces the wait handle after signalling the old one, so a thread still blocked on the
		/// old handle is released by this call.
		/// </summary>
		public void Initialize()
		{
			this.waitHandle.Set();
			this.waitHandle = new ManualResetEvent(false);
			// As in the constructor, the new handle ends up signalled, so waiters pass until the
			// next StartBusy.
			this.waitHandle.Reset();
			this.waitHandle.Set();
			this.IsBusy = false;
			this.HasCommunicationError = false;
			this.IsVerificationInitialStatus = true;
		}

        public VerificationToolVariables Variables { get; set; }
        public VFDatasetVariables DatasetSaveVariables { get; set; }
		
		public void StartBusy()
		{
			// The handle is reset before IsBusy changes, so a waiter that sees IsBusy true will
			// block.
			this.waitHandle.Reset();
			this.IsBusy = true;
		}

		public void EndBusy()
		{
			this.waitHandle.Set();
			this.IsBusy = false;
		}

		public bool WaitProgressCompleted()
		{
			// WaitOne has no timeout here; it blocks until EndBusy or Initialize signals the
			// handle, and then returns true.
			return this.waitHandle.WaitOne();
		}

		public void RaiseFunctionClose()
		{
			if (this.FunctionCloseEvent != null)
			{
				this.FunctionCloseEvent(this, new EventArgs());
			}
		}

		public virtual bool IsBusy
		{
			get { return this.isBusy; }
			set
			{
				this.isBusy = value;
                // Raised asynchronously, because StartBusy and EndBusy are also called from
                // delegates running off the UI thread.
                this.AsyncRaisePropertyChanged("IsBusy");
			}
		}
		
        /// <summary>
        /// Unlike the other flags, this one raises no change notification, so bindings do not see
        /// updates.
        /// </summary>
        public bool IsVerificationInitialStatus
        {
            get { return this.isVerificationInitialStatus; }
            set
            {
                this.isVerificationInitialStatus = value;
            }
        }

        public bool HasVerificationToolOpened
		{
			get { return this.isVerificationToolOpened; }
			set
			{
				this.isVerificationToolOpened = value;
			}
		}

        public bool HasCommunicationError
        {
            get { return this.hasCommunicationError; }
            set
            {
                this.hasCommunicationError = value;
                this.RaisePropertyChanged("HasCommunicationError");
            }
        }
        public bool IsReading
        {
            get { return this.isReading; }
            set
            {
				this.isReading = value;
                this.RaisePropertyChanged("IsReading");
            }
        }
        public void AsyncRaisePropertyChanged(string property)
        {
            // With no Dispatcher assigned, the notification is raised at once on the calling
            // thread.
            if (this.Dispatcher != null)
            {
                this.Dispatcher.BeginInvoke(
                    new Action(() => { RaisePropertyChanged(property); }));
            }
            else
            {
                RaisePropertyChanged(property);
            }
        }

        public string DeviceID { get; set; }
        public string DeviceType { get; set; }
        public string DeviceRev { get; set; }
    }

    
}
