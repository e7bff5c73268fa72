namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// Represents the mandatory attributes and optional attributes types of DDL.
    /// </summary>
    public enum ConditionalAttributeType : uint
    {
        /// <summary>
        /// No Conditional Value.
        /// </summary>
        COND_UNKNOWN = 0, 

        /// <summary>
        /// Intermediate value of valid conditional value.
        /// </summary>
        COND_ITEM_VALID, 
        /// <summary>
        /// Intermediate value of label conditional value.
        /// </summary>
        COND_ITEM_LABEL, 

        /// <summary>
        /// Intermediate value of help conditional value.
        /// </summary>
        COND_ITEM_HELP, 

        /// <summary>
        /// Intermediate value of enumeration type.
        /// </summary>
        COND_VAR_ENUM, 
        /// <summary>
        /// Intermediate value of classification conditional value.
        /// </summary>
        COND_VAR_CLASS, 

        /// <summary>
        /// Intermediate value of access type.
        /// </summary>
        COND_VAR_HADLING,
        /// <summary>
        /// Intermediate value of unit conditional value.
        /// </summary>
        COND_VAR_UNIT, 
        /// <summary>
        /// Intermediate value of default value.
        /// </summary>
        COND_VAR_DEFAULT, 

        /// <summary>
        /// Intermediate value of conditional variable scale.
        /// </summary>
        COND_NUM_SCALE, 

        /// <summary>
        /// Intermediate value of display format value.
        /// </summary>
        COND_NUM_DISP, 
        /// <summary>
        /// Intermediate value of edit format value.
        /// </summary>
        COND_NUM_EDIT, 

        /// <summary>
        /// Intermediate value of minimum value.
        /// </summary>
        COND_NUM_MIN, 
        /// <summary>
        /// Intermediate value of maximum value.
        /// </summary>
        COND_NUM_MAX, 

        /// <summary>
        /// Intermediate value of time conditional value.
        /// </summary>
        COND_TIME_SCALE, 
        /// <summary>
        /// Intermediate value of display format value.
        /// </summary>
        COND_TIME_FORMAT,

        /// <summary>
        /// OBSOLETE : Intermediate value of description acquisition.
        /// </summary>
        COND_ENUM_DESC, 

        /// <summary>
        /// Intermediate value of conditional Index.
        /// </summary>
        COND_INDEX_INDEX, 
        /// <summary>
        /// Intermediate value of part value.
        /// </summary>
        COND_MENU_ITEMS
    }
}
