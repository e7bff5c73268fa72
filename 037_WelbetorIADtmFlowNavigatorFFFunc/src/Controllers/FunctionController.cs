namespace Welbetor.IA.Dtm.FlowNavigator.FF.Functions.Controllers
{
    using Welbetor.IA.FlowNavigator.FF.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents a function controller, Provides a common implementation creating and showing the main Advance Function window.
    /// </summary>
    public abstract class FunctionController : IAdvInterface
    {
        /// <summary>
        /// Holds the manufacturer id.
        /// </summary>
        private const uint MANUFACTURER_ID = 5850435;

        /// <summary>
        /// Holds the content.
        /// </summary>
        private UserControl content;

        /// <summary>
        /// Gets or sets the name of the view type.
        /// </summary>
        /// <value>
        /// The name of the view type.
        /// </value>
        protected string ViewTypeName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the assembly.
        /// </summary>
        /// <value>
        /// The name of the assembly.
        /// </value>
        protected string AssemblyName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the device type identifier.
        /// </summary>
        /// <value>
        /// The device type identifier.
        /// </value>
        protected uint DeviceTypeID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the supported revisions.
        /// </summary>
        /// <value>
        /// The supported revisions.
        /// </value>
        protected IEnumerable<uint> SupportedRevisions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <value>
        /// User Control.
        /// </value>
        public UserControl Content
        {
            get { return this.content; }

            protected set { this.content = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionController"/> class.
        /// </summary>
        protected FunctionController()
            : base()
        {
        } 

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            AdvanceFunctionAdaptor functionAdaptor = new AdvanceFunctionAdaptor();
            this.content = this.GetView(functionAdaptor);
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <param name="advanceFunctionAdaptor">The advance function adaptor.</param>
        /// <returns>
        /// Returns User Control.
        /// </returns>
        protected virtual UserControl GetView(IAdvanceFunctionAdaptor advanceFunctionAdaptor)
        {
            // AssemblyName is set by each concrete controller; the DLL is looked up only in the
            // fixed add-on folder.
            var path = Path.Combine(PathUtil.GetFlowNavigatorPath(), this.AssemblyName);

            UserControl control = null;
            // If the add-on is not installed, Content stays null and no exception is raised.
            if (File.Exists(path))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(path);
                    // GetType returns null for an unknown type name, and CreateInstance then
                    // throws into the catch, so a wrong ViewTypeName also gives a null view.
                    Type type = assembly.GetType(this.ViewTypeName);
                    // The view type needs a public constructor that takes one
                    // IAdvanceFunctionAdaptor argument. A control that is not a UserControl also
                    // gives null.
                    control = Activator.CreateInstance(type, advanceFunctionAdaptor) as UserControl;
                }
                catch (Exception)
                {
                }
            }

            return control;
        }

        /// <summary>
        /// Determines whether the user needs to be validated.
        /// </summary>
        /// <param name="manufacId">The manufacturer id.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The rev number.</param>
        /// <returns>
        /// Returns True if the user needs to be validated.
        /// </returns>
        protected virtual bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev)
        {
            // By default no user validation is required; subclasses can override this.
            return false;
        }

        /// <summary>
        /// Determines whether this instance is supported.
        /// </summary>
        /// <param name="manufacId">The manufacturer id.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The rev number.</param>
        /// <returns>
        /// True whether supported.
        /// </returns>
        protected virtual bool IsSupport(uint manufacId, uint devType, uint devRev)
        {
            // All three must match: the fixed manufacturer id, this controller's DeviceTypeID, and
            // a revision in SupportedRevisions. A null revision list means nothing is supported.
            return (manufacId == MANUFACTURER_ID && devType == this.DeviceTypeID && this.SupportedRevisions != null && this.SupportedRevisions.Contains(devRev));
        }
        #region IAdvInterface Interface Methods

        /// <summary>
        /// Creates the QUALENOR window.
        /// </summary>
        /// <param name="manufacId">The manufacturer id.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The rev number.</param>
        /// <param name="functionNo">To identify the Main Function Window. Valid value is one.</param>
        /// <returns>
        /// Returns UserControl.
        /// </returns>
        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // The arguments and functionNo are not checked here. Each call builds a new adaptor
            // and loads a new view, which replaces Content.
            this.Initialize();
            return this.Content;
        }

        /// <summary>
        /// Determines whether the user needs to be validated.
        /// </summary>
        /// <param name="manufacId">Manufacturer ID</param>
        /// <param name="devType">Device Type</param>
        /// <param name="devRev">Device revision</param>
        /// <param name="functionNo">The function no.</param>
        /// <returns>
        /// Returns True if the user needs to be validated.
        /// </returns>
        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return this.IsNeedValidateUser(manufacId, devType, devRev);
        }

        /// <summary>
        /// Determines whether this instance is supported.
        /// </summary>
        /// <param name="manufacId">The manufacturer id.</param>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The rev number.</param>
        /// <param name="functionNo">The function no.</param>
        /// <returns>
        /// True if supported.
        /// </returns>
        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return this.IsSupport(manufacId, devType, devRev);
        }
        #endregion
    }
}
