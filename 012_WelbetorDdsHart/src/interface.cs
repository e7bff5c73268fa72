namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// Basic information common to all items.
    /// </summary>
    public interface IItemBaseInformation
    {
        /// <summary>
        /// These are the members every item exposes. The id is the key used to refer to items, for
        /// example from var or var_units in a unit.
        /// </summary>
        uint id { get; set; }
        string sym_name { get; set; }
        string label { get; set; }
        string help { get; set; }
        uint validity { get; set; }
        /// <summary>
        /// The type is read-only, so each implementing class fixes its own item type.
        /// </summary>
        ItemType type { get; }
    }

    /// <summary>
    /// Item of type command.
    /// </summary>
    public interface ICommand : IItemBaseInformation
    {
        uint command { get; set; }
        CommandType c_type { get; set; }
        TRANSACTION[] transactions { get; set; }
    }

    /// <summary>
    /// Commands related to a variable.
    /// </summary>
    public interface ICommandOfVariable
    {
        COMMAND[] commands { get; set; }
    }

    /// <summary>
    /// Conditional information.
    /// </summary>
    public interface IConditional
    {
        CONDITIONAL[] conditional { get; set; }
    }

    /// <summary>
    /// Item of type edit display.
    /// </summary>
    public interface IEditDisplay : IItemBaseInformation
    {
        MASKS masks { get; set; }
        uint[] pre_edit_act { get; set; }
        uint[] post_edit_act { get; set; }
        uint[] disp_items { get; set; }
        uint[] edit_items { get; set; }
    }

    /// <summary>
    /// Item of type menu.
    /// </summary>
    public interface IMenu : IItemBaseInformation
    {
        MASKS masks { get; set; }
        MenuStyle style { get; set; }
        string style_string { get; set; }
        /// <summary>
        /// This can be null, and entries may repeat, but a menu must not contain itself through its
        /// sub-menus.
        /// </summary>
        MENU_ITEM[] items { get; set; }
    }

    /// <summary>
    /// Item of type method.
    /// </summary>
    public interface IMethod : IItemBaseInformation
    {
        MASKS masks { get; set; }
        uint class_attr { get; set; }
        uint scope { get; set; }
    }

    /// <summary>
    /// Item of type unit.
    /// </summary>
    public interface IUnit : IItemBaseInformation
    {
        uint var { get; set; }
        /// <summary>
        /// This holds item ids of variables, not values.
        /// </summary>
        uint[] var_units { get; set; }
    }

    /// <summary>
    /// Item of type variable.
    /// </summary>
    public interface IVariable : IItemBaseInformation
    {
        MASKS masks { get; set; }
        Classes class_attr { get; set; }
        Handling handling { get; set; }
        TYPE_SIZE type_size { get; set; }
        string display { get; set; }
        string edit { get; set; }
        ENUM_VALUE[] enums { get; set; }
        uint index_item_array { get; set; }
        uint resp_codes { get; set; }
        VAR_ACTIONS actions { get; set; }
        VAR_MISC misc { get; set; }
    }

    /// <summary>
    /// A variable whose value is a binary block (BLOB); persistent gives the size of the block the
    /// device keeps.
    /// </summary>
    public interface IVariableBINARY : IVariable
    {
        TYPE_SIZE persistent { get; set; }
    }
}
