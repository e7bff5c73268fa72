using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Reflection;
using Welbetor.IA.AdvFunc.FF.Interfaces;
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    /// <summary>
    /// Advance Function Controller 
    /// </summary>
    public abstract class FunctionController : IAdvInterface2
    {
        /// <summary>
        /// Compared against the maker id passed to IsSupport; it is the same value that
        /// GetWelbetorCode returns as text, and that text names the vendor folder.
        /// </summary>
        private const uint MANUFACTURER_ID = 0x594543;//the decimal value=5850435

        private UserControl content = null; //create the funciton view control

        private AdvanceFunctionAdaptor advanceFunctionAdaptor = new AdvanceFunctionAdaptor();
        private OnlineStateWatcher onlineStateWatcher;

        /// <summary>
        /// Advance Function View Name
        /// </summary>
        protected string ViewTypeName { get; set; }

        /// <summary>
        /// Advance Function DLL Name
        /// </summary>
        protected string AssemblyName { get; set; }

        /// <summary>
        /// Device Type ID
        /// </summary>
        protected uint DeviceTypeID { get; set; }

        /// <summary>
        /// Supported DD Revision
        /// </summary>
        protected IEnumerable<uint> SupportedRevisions { get; set; }

        /// <summary>
        /// Current Device Revision
        /// </summary>
        protected uint Revision { get; set; }

        /// <summary>
        /// Advance Function ID
        /// </summary>
        public string FunctionId { get; protected set; }

        /// <summary>
        /// View Content
        /// </summary>
        public UserControl Content
        {
            get
            {
                return content;
            }
            protected set
            {
                content = value;
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        protected virtual void Initialize()
        {
            //Create the view control
            content = GetView(advanceFunctionAdaptor, FunctionId);
        }

        /// <summary>
        /// Get view file object
        /// </summary>
        protected virtual UserControl GetView(IAdvanceFunctionAdaptor advanceFunctionAdaptor, string functionId)
        {
            // The view assembly lives in the device folder, so the module path and AssemblyName
            // must both match the install layout.
            string assemblyFullPath = Path.Combine(GetQualeNorModulePath(), AssemblyName);
            UserControl view = null;
            // A missing file or any load failure yields a null view, which CreateQualeNorWindow hands
            // back to the host as is.
            if (File.Exists(assemblyFullPath))
            {
                try
                {
                    var assembly = Assembly.LoadFrom(assemblyFullPath);
                    // The view type must have a first constructor taking the adaptor and an int; a
                    // FunctionId that is not numeric throws here and also ends in a null view.
                    view = assembly.GetType(ViewTypeName).GetConstructors().First().Invoke(new object[] { advanceFunctionAdaptor, int.Parse(functionId) }) as UserControl;
                }
                catch (Exception)
                {

                }
            }

            return view;
        }

        /// <summary>
        /// Get module forder path
        /// </summary>
        protected virtual string GetQualeNorModulePath()
        {
            // The device type id becomes a four-digit upper-case hex folder name, so 19 gives
            // "0013" and 319 gives "013F".
            return DevicePathUtility.GetDeviceDir(DevicePathUtility.GetWelbetorCode(), DeviceTypeID.ToString("X4"));
        }

        /// <summary>
        /// Whether need to validate function access level
        /// </summary>
        protected virtual bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev)
        {
            return false;
        }

        /// <summary>
        /// Whether the current device supported current function.
        /// </summary>
        protected virtual bool IsSupport(uint manufacId, uint devType, uint devRev)
        {
            // Revision is stored even when the check fails, and subclasses that build the module
            // path from it depend on IsSupport running before the window is created.
            Revision = devRev;
            // A null revision list means no revision is supported.
            return manufacId == MANUFACTURER_ID && devType == DeviceTypeID && SupportedRevisions != null && SupportedRevisions.Contains(devRev);
        }

        #region IAdvInterface2 Mthod

        public global::System.Windows.FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            try
            {
                // Each controller answers only for its own function number, so a host can ask
                // every controller and take the one that does not return null.
                if (FunctionId != functionNo.ToString())
                {
                    return null;
                }
                // Every call rebuilds the view, which loads the assembly and creates a new
                // control.
                Initialize();
                return Content;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return IsNeedValidateUser(manufacId, devType, devRev);
        }

        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return IsSupport(manufacId, devType, devRev);
        }

        public bool CloseQualeNor(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // The online watcher is unhooked before the closing event is raised; a handler that
            // cancels still leaves the watcher detached.
            if (advanceFunctionAdaptor != null)
            {
                if(onlineStateWatcher != null)
                {
                    onlineStateWatcher.OnOnlineStateChanged -= raiseOnlineStateChanged;
                }
                // Returns false when a closing handler cancelled the close.
                return advanceFunctionAdaptor.RaiseClosing();
            }
            return true;
        }

        public bool SetFunctionAdaptor(IAdvAdaptor adaptor)
        {
            // This must run before the view is created, because the view gets the shared adaptor
            // and may read OnlinState when it is built.
            advanceFunctionAdaptor.OnlinState = new OnlineStateAdaptor(adaptor);
            onlineStateWatcher = new OnlineStateWatcher();
            // Each call makes a new watcher, and only the latest one is unhooked in CloseQualeNor.
            onlineStateWatcher.OnOnlineStateChanged += raiseOnlineStateChanged;
            adaptor.GetOnlineState().AddOnlineStateWatcher(onlineStateWatcher);
            return true;
        }

        private bool raiseOnlineStateChanged(bool online)
        {
            // Passes the host's online notice on to the adaptor's subscribers; the online flag
            // itself is not forwarded.
            if(advanceFunctionAdaptor != null && advanceFunctionAdaptor.OnlinState != null)
            {
                advanceFunctionAdaptor.OnlinState.RaiseOnlineStateChanged();
            }

            // Always reports the notice as handled.
            return true;
        }
        #endregion
    }
}
