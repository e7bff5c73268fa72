namespace Welbetor.DragonX.Hart
{
    using Welbetor.Dds.Hart;

    /// <summary>
    /// Item that knows which items the last evaluation of each of its conditional attributes
    /// depended on.
    /// </summary>
    public interface IEvaluationKnowable
    {
        /// <summary>
        /// The items the last evaluation of the attribute depended on; null when it had no
        /// condition.
        /// </summary>
        IItemBaseInformation[] GetEvaluationObject(Variable.AttributeNo MemberNo);
    }
}
