/*
 * Runs single device reads through the function context's ReadWriteUtility and reports only their
 * boolean outcome. Each read method starts one request and, from its callback, raises
 * SequenceCompleted with the returned flag. The error value from the callback is not passed on, so
 * subscribers see only success or failure.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;


namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    public class GeneralEnhancedVerificationSequence
    {
        #region Constructor
        public GeneralEnhancedVerificationSequence(VerificationFunctionContext functionContext)
        {
            this.functionContext = functionContext;
        }


        #endregion

        #region Declarision

        VerificationFunctionContext functionContext;
        public VerificationFunctionContext FunctionContext
        {
            get { return functionContext; }
        }
        /// <summary>
        /// Public delegate field; RaiseSequenceCompleted invokes it only when something is
        /// attached, so with no subscriber a result is dropped.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<bool>> SequenceCompleted;

        private void RaiseSequenceCompleted(bool result)
        {
            if (this.SequenceCompleted != null)
            {
                this.SequenceCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }

        #endregion

        public void ReadDeviceTypeID()
        {
            var message = new GetDeviceInfoFromDeviceRequestMessage();
            FunctionContext.ReadWriteUtility.ReadDeviceTypeIDParameter(message, (ret, error) =>
            {
                RaiseSequenceCompleted(ret);
            });
        }

        public void ReadVerifyOpt()
        {
            var readReqMessage = new Datatypes.VFMessage.ReadVFParameterRequestMessage() { Parameters = new List<string>() };
            // The request asks for one parameter, named by this fixed string, and is sent in a
            // list holding that one message.
            readReqMessage.Parameters.Add("Option built-in verification");
            List<Datatypes.VFMessage.ReadVFParameterRequestMessage> messags = new List<Datatypes.VFMessage.ReadVFParameterRequestMessage>() { readReqMessage };
            FunctionContext.ReadWriteUtility.ReadVFParameter(messags, (ret, error) =>
            {
                this.RaiseSequenceCompleted(ret);
            }, 3);
        }
    }
}
