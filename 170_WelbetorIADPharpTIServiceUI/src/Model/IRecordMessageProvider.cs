/*
 * Exposes two alarm message tables, one for recorded messages and one for current errors.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.Model {
    using System.Xml.Serialization;
    using Welbetor.IA.DPharpTI.Service.UI.Model.xml;

    public interface IRecordMessageProvider {
        AlarmMessageTable RecordMessageTable { get; }
        AlarmMessageTable CurrentErrorMessageTable { get; }
    }
}
