/*
 * Describes a refresh item as base item information plus two item-reference arrays, depend_items
 * and update_items.
 */
namespace Welbetor.Dds.Hart
{
    public interface IRefresh : IItemBaseInformation
    {
        OP_REF_ITEM[] depend_items { get; set; }

        OP_REF_ITEM[] update_items { get; set; }
    }
}
