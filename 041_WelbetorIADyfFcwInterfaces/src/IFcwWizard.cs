namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    /// <summary>
    /// Represents FCW Wizard interface
    /// </summary>
    public interface IFcwWizard
    {
        /// <summary>
        /// Gets or sets a value indicating whether has error.
        /// </summary>
        bool HasError { set; get; }

        /// <summary>
        /// The initialize function.
        /// </summary>
        /// <param name="fcwContext">The fcw context</param>
        void Initialize(IFcwContext fcwContext);
    }
}
