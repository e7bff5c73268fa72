namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.FF.Functions.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using Welbetor.IA.AdvFunc.FF.Interfaces;

    /// <summary>
    /// Base for one add-on screen; subclasses set the device type, revisions, function id, view
    /// type and assembly name in their constructors.
    /// </summary>
    public abstract class FunctionController : IAdvInterface2
    {
        /// <summary>The Welbetor manufacturer id</summary>
        private const uint MANUFACTURER_ID = 5850435;

        /// <summary>Gets or sets the type name of the view.</summary>
        protected string ViewTypeName { get; set; }

        /// <summary>Gets or sets the name of the assembly.</summary>
        protected string AssemblyName { get; set; }

        /// <summary>Gets or sets the type of the device.</summary>
        protected uint DeviceTypeID { get; set; }

        /// <summary>Gets or sets the supported revisions.</summary>
        protected IEnumerable<uint> SupportedRevisions { get; set; }

        /// <summary>Gets or sets the function identifier.</summary>
        protected int FunctionId { get; set; }

        /// <summary>Gets the content.</summary>
        public UserControl Content { get; protected set; }

        /// <summary>The advance function adaptor</summary>
        private AdvanceFunctionAdaptor advanceFunctionAdaptor = new AdvanceFunctionAdaptor();
        
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // Each call builds a fresh view and replaces Content.
            Content = GetView(this.advanceFunctionAdaptor, this.FunctionId);
        }
        
        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <param name="advanceFunctionAdaptor">The advance function adaptor.</param>
        /// <param name="functionId">The function identifier.</param>
        protected virtual UserControl GetView(IAdvanceFunctionAdaptor advanceFunctionAdaptor, int functionId)
        {
            // Module path is assemblyDir\594543\<type as 4 hex digits>; for device type 21 that is
            // ...\594543\0015.
            string adpterAssemblyPath = Path.Combine(this.GetQualeNorModulePath(), this.AssemblyName);

            UserControl content = null;
            // A missing file, missing type, constructor mismatch or load failure all yield null,
            // with no exception reaching the host.
            if (File.Exists(adpterAssemblyPath))
            {
                try
                {
                    // The view type needs a public constructor taking (IAdvanceFunctionAdaptor,
                    // int).
                    object instance = Activator.CreateInstance(Assembly.LoadFrom(adpterAssemblyPath).GetType(this.ViewTypeName), new object[] { advanceFunctionAdaptor, functionId });
                    content = instance as UserControl;
                }
                catch (Exception ex)
                {

                }
            }

            return content;
        }

        /// <summary>
        /// Gets the advanced UI module path.
        /// </summary>
        protected virtual string GetQualeNorModulePath() => DevicePathUtility.GetDeviceDir(DevicePathUtility.GetWelbetorCode(), this.DeviceTypeID.ToString("X4"));
        
        /// <summary>
        /// Determines whether user validation is need or not.
        /// </summary>
        /// <param name="manufacId">The manufacturer identifier.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The device revision.</param>
        protected virtual bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev)
        {
            return false;
        }

        /// <summary>
        /// Determines whether device is support or not.
        /// </summary>
        /// <param name="manufacId">The manufacturer identifier.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The device revision.</param>
        protected virtual bool IsSupport(uint manufacId, uint devType, uint devRev)
        {
            // All three must match; a null revision list means nothing is supported.
            return manufacId == MANUFACTURER_ID && devType == this.DeviceTypeID && this.SupportedRevisions != null && this.SupportedRevisions.Contains(devRev);
        }

        /// <summary>
        /// Create option settings window.
        /// </summary>
        /// <param name="manufacId">The manufacturer identifier.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The device revision.</param>
        /// <param name="functionNo">The function no.</param>
        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // The IDs and function number are ignored here; a support check is assumed to have
            // happened before.
            this.Initialize();
            return this.Content;
        }

        /// <summary>
        /// Determines whether user validation is need or not.
        /// </summary>
        /// <param name="manufacId">The manufacturer identifier.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The device revision.</param>
        /// <param name="functionNo">The function no.</param>
        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return this.IsNeedValidateUser(manufacId, devType, devRev);
        }

        /// <summary>
        /// Determines whether device is support or not.
        /// </summary>
        /// <param name="manufacId">The manufacturer identifier.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The device revision.</param>
        /// <param name="functionNo">The function no.</param>
        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return this.IsSupport(manufacId, devType, devRev);
        }

        /// <summary>
        /// Closes QualeNor.
        /// </summary>
        /// <param name="manufacId">The manufacturer identifier.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The device revision.</param>
        /// <param name="functionNo">The function no.</param>
        public bool CloseQualeNor(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // Returns false only when a Closing handler cancels.
            return this.advanceFunctionAdaptor == null || this.advanceFunctionAdaptor.RaiseClosing();
        }

        /// <summary>
        /// Sets the function adaptor.
        /// </summary>
        /// <param name="adaptor">The adaptor.</param>
        public bool SetFunctionAdaptor(IAdvAdaptor adaptor)
        {
            // Each call adds a new watcher to the host and does not remove the old one.
            this.advanceFunctionAdaptor.OnlinState = new OnlineStateAdaptor(adaptor);
            this.onlineStateWatcher = new OnlineStateWatcher();
            this.onlineStateWatcher.OnOnlineStateChanged += this.RaiseOnlineStateChanged;
            adaptor.GetOnlineState().AddOnlineStateWatcher(this.onlineStateWatcher);
            return true;
        }

        private OnlineStateWatcher onlineStateWatcher;

        /// <summary>
        /// Raises the online state changed.
        /// </summary>
        /// <param name="online">if set to <c>true</c> [online].</param>
        private bool RaiseOnlineStateChanged(bool online)
        {
            // Forwards only the notification; screens must call GetOnlineState to read the new
            // value.
            if (this.advanceFunctionAdaptor != null && this.advanceFunctionAdaptor.OnlinState != null)
            {
                this.advanceFunctionAdaptor.OnlinState.RaiseOnlineStateChanged();
            }

            return true;
        }
    }
}
