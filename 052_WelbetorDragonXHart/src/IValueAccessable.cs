namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// IValueAccessable.
    /// </summary>
    public interface IValueAccessable
    {
        /// <summary>
        /// Value of Variable.
        /// </summary>
        byte[] value { get; set; }

        /// <summary>
        /// Refreshes the value from the device when that is possible and returns the current
        /// buffer.
        /// </summary>
        byte[] renew { get; }

        /// <summary>
        /// Binds the storage that backs value; after the first call the binding is fixed.
        /// </summary>
        void SetDataSource(DataSource dataSource);

        DataSource GetDataSource();

        /// <summary>
        /// Tells whether the buffer is untouched, holds the default, or was set through value.
        /// </summary>
        DataStatus GetDataStatus();

        void SetDataStatus(DataStatus status);
    }

    /// <summary>
    /// DataStatus.
    /// </summary>
    public enum DataStatus
    {
        /// <summary>
        /// None.  
        /// </summary>
        None,
        /// <summary>
        /// Set by Value.
        /// </summary>
        Set,
        /// <summary>
        /// Default Value.
        /// </summary>
        Default,
        /// <summary>
        /// The held value must be read again from the device before it is used; the bytes stay.
        /// </summary>
        ValueNarrow,
        /// <summary>
        /// Second names used by the device DTM: a value known from the device or a write, and a
        /// value that is only the default.
        /// </summary>
        ValueWide = Set,
        ValueInvalid = Default
    }
}
