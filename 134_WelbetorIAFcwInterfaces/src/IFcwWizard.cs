using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    /// Fcw public interface
    /// </summary>
    public interface IFcwWizard
    {
        #region - Methods -
        /// <summary>
        /// Initialize things for fcwContext
        /// </summary>
        /// <param name="fcwContext"></param>
        void Initialize(IFcwContext fcwContext);
        #endregion

        #region - Properties -
        /// <summary>
        /// This member has no documentation here; implementers have only the name and the bool type
        /// to go on.
        /// </summary>
        bool HasError { get; set; }

        #endregion
    }
}
