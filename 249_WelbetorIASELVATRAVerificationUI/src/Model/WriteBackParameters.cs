namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    using Welbetor.IA.Device.AdvFunc.Datatypes;
    using Welbetor.IA.Device.AdvFunc.UI;

    /// <summary>
    /// Represents Write Back Settings Required.
    /// </summary>
    public class WriteBackParameters
    {
        /// <summary>
        /// Initializes a new instance of the WriteBackParameters class.
        /// </summary>
        /// <param name="context">Represents FunctionContext.</param>
        public WriteBackParameters(FunctionContext context)
        {
            // The context is stored as passed; a null context is not rejected here.
            this.Context = context;
        }

        /// <summary>
        /// Gets Context.
        /// </summary>
        public FunctionContext Context { get; private set; }

        /// <summary>
        /// Gets User Role.
        /// </summary>
        public VariableItem<UserRoles> UserRole
        {
            get
            {
                // The same VariableItem instance is returned on every call, so callers that set
                // its value share one user role held by this object.
                return this.userRole;
            }
        }

        /// <summary>
        /// Variable of User Role.
        /// </summary>
        private VariableItem<UserRoles> userRole = new VariableItem<UserRoles>();
    }
}
