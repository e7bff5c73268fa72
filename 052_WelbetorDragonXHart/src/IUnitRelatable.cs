namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// Item whose unit may be given by a related unit item.
    /// </summary>
    public interface IUnitRelatable
    {
        /// <summary>
        /// Get Unit.
        /// </summary>
        /// <param name="unit">unit.</param>
        /// <returns>true is found relation.</returns>
        bool GetUnit(out string unit);
    }
}
