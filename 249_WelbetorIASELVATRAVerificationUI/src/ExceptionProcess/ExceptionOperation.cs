namespace Welbetor.IA.SELVATRA.Verification.UI.ExceptionProcess
{
    using System;
    using Welbetor.IA.Device.AdvFunc.UI.Model;

    /// <summary>
    /// The callback argument of an exception operation.
    /// </summary>
    public class ExceptionOperationCallbackArgs : ExecuteActionCallbackArgs
    {
        /// <summary>
        /// Gets or sets whether the user cancelled the operation.
        /// </summary>
        public bool IsCanceled { get; set; }
    }

    /// <summary>
    /// Handling of a connection error of the verification function.
    /// </summary>
    public abstract class ExceptionOperation
    {
        /// <summary>
        /// Tells the user about the error; onEntered is called once the user has answered.
        /// </summary>
        public abstract void EnterExceptionOperation(Action<bool, ExceptionOperationCallbackArgs> onEntered);
    }
}
