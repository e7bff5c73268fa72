/*
 * Describes a device item that also carries UI function access data: function id, label, enabled,
 * hidden and descriptor.
 */
using Welbetor.Dds.Hart;
namespace Fdt.Dtm.Infrastructure.DataTypes
{
    public interface IUiFunctionAccess: IItemBaseInformation, IItemCustomInformation
    {
        int FunctionId { get; set; }

        string Label { get; set; }

        bool Enabled { get; set; }

        bool Hidden { get; set; }

        string Descriptor { get; set; }         
    }
}
