using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
 
    /// <summary>
    /// Handlings : json.handlingsの値ReadOnly/Write/Noneが設定される
    /// </summary>
    public enum Handlings
    {
        /// <summary>
        /// Order fixes the underlying values: None is 0 and the default of an unset field.
        /// </summary>
        None,
        READ,
        WRITE,
    }

    /// <summary>
    /// Validations : json.validityの値Valid/Invalidが設定される
    /// </summary>
    public enum Validations
    {
        /// <summary>
        /// Invalid is 0, so an unset Validations value reads as Invalid.
        /// </summary>
        Invalid,
        Valid
    }

    public interface IEddlViewModelBase
    {
        /// <summary>
        /// Label : itemObject.label
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Help : itemObject.help
        /// </summary>
        string Help { get; set; }

        /// <summary>
        /// Id : itemObject.ui-hint.id
        /// Validity : itemObject.ui-hint.validity
        /// </summary>
        uint Id { get; set; }
        /// <summary>
        /// Filled from the same ui-hint object as Id.
        /// </summary>
        Validations Validity { get; set; }

        /// <summary>
        /// Type : itemObject.type
        /// SymName : itemObject.symbolName
        /// </summary>
        string SymName { get; set; }
        ItemType Type { get; set; }
    }
}
