namespace Fdt.Dtm.Infrastructure.DataTypes
{
	/// <summary>
	/// Custom data attached to DD items; IsEquals decides whether an item is the one a key refers
	/// to.
	/// </summary>
	public interface IItemCustomInformation
	{
		CustomItemType Type { get; }

        /// <summary>
        /// If it checks that the customItem is equal to a definite condition,
        /// the method returns true.
        /// </summary>
        /// <param name="key">key for check condition.</param>
        /// <returns>returns true if the item is the one of the specified key.</returns>
        bool IsEquals(object key);

        // For diff operation
        uint Masks { get; set; }
	}
}
