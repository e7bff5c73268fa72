/*
 * Describes a grid item as base item information plus width, height, orientation, handling, masks
 * and an array of vectors.
 */
namespace Welbetor.Dds.Hart
{
    public interface IGrid : IItemBaseInformation
    {
        Handling handling { get; set; }

        uint height { get; set; }

        MASKS masks { get; set; }

        uint orient { get; set; }

        uint width { get; set; }

        H_VECTOR[] vectors { get; set; }
    }
}
