namespace Welbetor.IA.Device.AdvFunc.UI.Model
{
    /// <summary>
    /// Releases or sets device write protection, reporting the result through the callback.
    /// </summary>
    public abstract class WriteProtectOperation
    {
        public FunctionContext Context { get; private set; }

        public WriteProtectOperation(FunctionContext context)
        {
            this.Context = context;
        }

        public abstract void ReleaseWriteProtect(ExecuteActionCallback onReleased);

        public abstract void SetWriteProtect(ExecuteActionCallback onSet);
    }

    /// <summary>
    /// IsCanceled lets a caller tell a user cancel apart from a device failure.
    /// </summary>
    public class ReleaseWriteProtectResultArgs : ExecuteActionCallbackArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is canceled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is canceled; otherwise, <c>false</c>.
        /// </value>
        public bool IsCanceled { get; set; }

       
    }

    public class SetWriteProtectResultArgs : ExecuteActionCallbackArgs
    {
       
    }

    /// <summary>
    /// IsProtected is valid only when the result is true.
    /// </summary>
    public class GetDeviceWriteProtectStateArgs : ExecuteActionCallbackArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the device is write protected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the device is write protected; otherwise, <c>false</c>.
        /// </value>
        public bool IsProtected{get;set;}
    }
}
