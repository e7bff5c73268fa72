namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    using System;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
    using Welbetor.IA.Device.AdvFunc.UI;
    using Welbetor.IA.Device.AdvFunc.UI.Extensions;
    using Welbetor.IA.Device.AdvFunc.UI.Model;

    /// <summary>
    /// represent a common clss to update data.
    /// </summary>
    /// <typeparam name="TRequest">Request Message type.</typeparam>
    /// <typeparam name="TResponse">Response Message Type.</typeparam>
    public abstract class MonitorBaseDataUpdater<TRequest, TResponse> : IDataUpdater where TRequest : AdvFuncRequestMessage where TResponse : AdvFuncResponseMessage
    {
        #region Public Abstract Method
        /// <summary>
        /// Abstract method to create a request messgae.
        /// </summary>
        /// <returns>
        /// The Create Response Message.
        /// </returns>
        protected abstract TRequest CreateRequestMessage();

        /// <summary>
        /// Abstract method to Parse Response message
        /// </summary>
        /// <param name="response">
        /// Response Message.
        /// </param>
        protected abstract void ParseResponseMessage(TResponse response);

        #endregion Public Abstract Method

        #region Public Properties
        /// <summary>
        /// Update the data.
        /// </summary>
        /// <param name="context">
        /// The Contextof current method.
        /// </param>
        /// <param name="onUpdated">
        /// Callback to be triggered after update action.
        /// </param>
        public virtual void Update(FunctionContext context, ExecuteActionCallback onUpdated)
        {
            // The request is built once per Update; ParseResponseMessage runs only for a
            // successful response of the expected type.
            context.ProcessMessage<TRequest, TResponse>(
                this.CreateRequestMessage(),
                resp =>
                {
                    // Whatever the outcome, OnUpdateCallBack still runs, so the caller's callback
                    // is always reached even when the response failed or had the wrong type.
                    if (resp is TResponse && resp.IsSucceed)
                    {
                        this.ParseResponseMessage(resp);
                    }

                    // Subclasses that override OnUpdateCallBack must still invoke onUpdated, or
                    // the action sequence never continues.
                    this.OnUpdateCallBack(resp, onUpdated);
                });
        }
        #endregion Public Properties

        #region Public Events
        /// <summary>
        /// Event of raised when TP2 Data is Updated.
        /// </summary>
        public event EventHandler DataUpdatedEvent;
        #endregion Public Events

        #region Protected Methods
        /// <summary>
        /// Raised DataUpdated Event of TP2.
        /// </summary>
        protected void RaiseDataUpdateEvent()
        {
            // Checked for null first because invoking an event with no subscribers would throw.
            if (this.DataUpdatedEvent != null)
            {
                this.DataUpdatedEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Call back for update operation
        /// </summary>
        /// <param name="response">Response Message</param>
        /// <param name="onUpdated">OnUpdated Callback.</param>
        protected virtual void OnUpdateCallBack(TResponse response, ExecuteActionCallback onUpdated)
        {
            response.ExecuteResponseCallBack(onUpdated);
        }
        #endregion Protected Methods
    }
}
