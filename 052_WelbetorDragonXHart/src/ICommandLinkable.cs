/*
 * Declares read access to the HART commands linked to an item.
 */
namespace Welbetor.DragonX.Hart
{
    using Welbetor.Dds.Hart;

    public interface ICommandLinkable
    {
        COMMAND[] commands { get; }
    }
}
