namespace Fdt.Dtm.Infrastructure.DataTypes
{
    /// <summary>
    /// Kind of custom item; NotDefined is the default value.
    /// </summary>
    [global::System.Serializable]
    public enum CustomItemType
    {
        NotDefined,
        /// <summary>
        /// Access for function in UI
        /// </summary>
        UiFunctionAccess
    }
}
