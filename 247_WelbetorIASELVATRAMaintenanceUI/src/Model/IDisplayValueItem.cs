/*
 * Read-only label, display value and unit strings for one displayed item.
 */
namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public interface IDisplayValueItem
    {
        string Label { get; }
        string DislpayValue { get; }
        string Unit { get; }
    }
}
