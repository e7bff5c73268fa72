namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    using System;
    using Welbetor.IA.Device.AdvFunc.Datatypes;
    using Welbetor.IA.Device.AdvFunc.UI;
    using Welbetor.IA.Device.AdvFunc.UI.Model;

    /// <summary>
    /// The Callback argument for exceptoin operation.
    /// </summary>
    public class ExceptionOperationCallbackArgs : ExecuteActionCallbackArgs
    {
        /// <summary>
        /// Gets or sets whether user canceled the rollback operation.
        /// </summary>
        public bool IsCanceled { get; set; }
    }

    /// <summary>
    /// Represents an exception operation such as escaping.
    /// </summary>
    public abstract class ExceptionOperation
    {
        /// <summary>
        /// Entering the exception operation step.
        /// </summary>
        /// <param name="onEntered">
        /// Callback method uses to notify then operation is completed.
        /// </param>
        public abstract void EnterExceptionOperation(Action<bool, ExceptionOperationCallbackArgs> onEntered);

        /// <summary>
        /// Rollback the current exception.
        /// </summary>
        /// <param name="onEntered">
        /// Callback method uses to notify then operation is completed.
        /// </param>
        public abstract void RollBackOperation(Action<bool, ExceptionOperationCallbackArgs> onEntered);
    }
}
