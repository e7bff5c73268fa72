/*
 * Holds a trend snapshot and fills it from one of two sources. BaseTrendDataProvider keeps the
 * inlet and outlet series, the reference time and the limits, and ConvertTrendData fills all of
 * them from a TrendData object and also stores that object on the context's VFResult.
 * DeviceTrendViewDataProvider requests trend data from the device, converts it, serializes the
 * whole VFResult and sends a save-to-dataset request, and calls back only after that reply
 * arrives. DatasetTrendViewDataProvider converts the TrendData already held on VFResult without
 * any request. Every failure path starts an error box on a separate delegate call and calls back
 * with false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

using Fdt.Dtm;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using System.Windows;
using Welbetor.IA.Rcct.ResourceLibrary;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    /// <summary>
    /// BaseTrendDataProvider
    /// </summary>
    abstract class BaseTrendDataProvider : ITrendDataProvider, IUpdateData
    {
        /// <summary>
        /// The series stay null until ConvertTrendData runs, so the getters return null before the
        /// first successful update.
        /// </summary>
        List<StiffnessMeanValue> inletValues = null;
        List<StiffnessMeanValue> outletValues = null;
        Double? referenceTime = null;
        /// <summary>
        /// The limits start at 0, not null. ConvertTrendData replaces them with the TrendData's
        /// values.
        /// </summary>
        Double? upperLimit = 0;
        Double? lowerLimit = 0;

        /// <summary>
        /// FunctionContext
        /// </summary>
        public abstract VerificationFunctionContext FunctionContext { get; }

        #region IUpdateData

        /// <summary>
        /// UpdateData
        /// </summary>
        /// <param name="callBack"></param>
        public abstract void UpdateData(Action<bool, ITrendDataProvider> callBack);

        #endregion

        #region ITrendDataProvider

        /// <summary>
        /// GetInletValues
        /// </summary>
        /// <returns></returns>
        public IList<StiffnessMeanValue> GetInletValues()
        {
            return this.inletValues;
        }

        /// <summary>
        /// GetOutletValues
        /// </summary>
        /// <returns></returns>
        public IList<StiffnessMeanValue> GetOutletValues()
        {
            return this.outletValues;
        }

        /// <summary>
        /// GetReferenceTime
        /// </summary>
        /// <returns></returns>
        public Double? GetReferenceTime()
        {
            return this.referenceTime;
        }

        /// <summary>
        /// GetUpperLimit
        /// </summary>
        /// <returns></returns>
        public Double? GetUpperLimit()
        {
            return this.upperLimit;
        }

        /// <summary>
        /// GetLowerLimit
        /// </summary>
        /// <returns></returns>
        public Double? GetLowerLimit()
        {
            return this.lowerLimit;
        }

        #endregion

        // Model
        VFResult vfResult
        {
            // Read through FunctionContext on every access, so it always follows the context's
            // current VFResult.
            get { return this.FunctionContext.VFResult; }
        }

        /// <summary>
        /// ConvertTrendData
        /// </summary>
        /// <param name="data"></param>
        protected Boolean ConvertTrendData(TrendData data)
        {
            // Set trend data to vfResult
            this.vfResult.TrendData = data;

            // TrendData is stored on VFResult before the copy, so a later serialization of
            // VFResult carries the same data as these lists. Each point is copied into a new
            // StiffnessMeanValue in a new list.
            this.inletValues = (from v in data.InletValues
                                select new StiffnessMeanValue
                                {
                                    Time = v.Time,
                                    Value = v.Value
                                }).ToList<StiffnessMeanValue>();
            this.outletValues = (from v in data.OutletValues
                                 select new StiffnessMeanValue
                                 {
                                     Time = v.Time,
                                     Value = v.Value
                                 }).ToList<StiffnessMeanValue>();
            // Only the reference point's Time is kept. A missing reference clears any reference
            // time left from an earlier update.
            if (data.ReferenceValue != null)
            {
                this.referenceTime = data.ReferenceValue.Time;
            }
            else
            {
                this.referenceTime = null;
            }
            this.upperLimit = data.UpperLimit;
            this.lowerLimit = data.LowerLimit;
            // Returns true whenever it gets this far. There is no path that returns false.
            return true;
        }
    }

    /// <summary>
    /// DeviceTrendViewDataProvider
    /// </summary>
    class DeviceTrendViewDataProvider : BaseTrendDataProvider
    {
        private VerificationFunctionContext functionContext = null;

        /// <summary>
        /// A null context is rejected here, so FunctionContext is never null for this provider.
        /// </summary>
        public DeviceTrendViewDataProvider(VerificationFunctionContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            this.functionContext = context;
        }

        /// <summary>
        /// FunctionContext
        /// </summary>
        public override VerificationFunctionContext FunctionContext
        {
            get { return this.functionContext; }
        }

        #region IUpdateData

        /// <summary>
        /// UpdateData
        /// </summary>
        /// <param name="callBack"></param>
        public override void UpdateData(Action<bool, ITrendDataProvider> callBack)
        {
            // Adapts the internal bool-only callback to the public signature by adding this
            // provider. The callback is not null-checked.
            this.UpdateTubeTrendData(
                (bool result) =>
                {
                    callBack(result, this);
                });
        }

        /// <summary>
        /// UpdateTubeTrendData
        /// </summary>
        /// <param name="callBack"></param>
        private void UpdateTubeTrendData(Action<bool> callBack)
        {
            // Each request gets an invoke id from the context. The reply arrives through the
            // lambda passed to ProcessMessage.
            var requestMessage = new TrendDataReuqestMessage(RequestMessageOperation.GetInvokeId(this.FunctionContext));

            RequestMessageOperation.ProcessMessage(
                this.FunctionContext,
                requestMessage,
                (DtmResponseMessage resp) =>
                {
                    // The cast uses "as", so a reply of any other type becomes null and takes the
                    // failure branch.
                    this.OnUpdateTubeTrendDataCompleted(
                        resp as TrendDataResponseMessage,
                        callBack);
                });
        }

        /// <summary>
        /// OnUpdateTrendDataCompleted
        /// </summary>
        /// <param name="response"></param>
        /// <param name="callBack"></param>
        private void OnUpdateTubeTrendDataCompleted(
            TrendDataResponseMessage response,
            Action<bool> callBack)
        {
            // Success needs a non-null reply, IsSuccessed set and non-null Data. Any one missing
            // leads to the error box and a false callback.
            if (response != null && response.IsSuccessed && response.Data != null)
            {
                bool result = this.ConvertTrendData(response.Data);
                if (result)
                {
                    // Save trend data to Dataset
                    this.SaveToDataset(callBack);
                }
                else
                {
                    callBack(result);
                }
            }
            else
            {
                // The error box runs through BeginInvoke on a separate delegate call.
                // callBack(false) is therefore reached without waiting for the user to close the
                // box.
                Action action = () =>
                    {
                        this.functionContext.FrameUi.ShowMessageBox(
                            Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR,
                            Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ERROR,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    };
                action.BeginInvoke(null, null);
                callBack(false);
            }
        }

        /// <summary>
        /// Save To Dataset
        /// </summary>
        private void SaveToDataset(Action<bool> callBack)
        {
            // Serializes the whole VFResult, not just the trend data, as the payload for the save
            // request.
            var data = Model.VFResult.GetSericalizedVerificationResult(this.FunctionContext.VFResult);
            var requestMessage = new SaveVFResultToDatasetRequestMessage(RequestMessageOperation.GetInvokeId(this.FunctionContext))
            {
                VFResultData = data
            };
            RequestMessageOperation.ProcessMessage(
                this.FunctionContext,
                requestMessage,
                (DtmResponseMessage resp) =>
                {
                    this.OnSaveToDatasetCompleted(
                        resp as SaveVFResultToDatasetResponseMessage,
                        callBack);
                });
        }

        /// <summary>
        /// OnSaveToDatasetCompleted
        /// </summary>
        /// <param name="response"></param>
        /// <param name="callBack"></param>
        private void OnSaveToDatasetCompleted(
            SaveVFResultToDatasetResponseMessage response,
            Action<bool> callBack)
        {
            // A missing or unsuccessful save reply reports false even though the trend data was
            // already converted and stored on VFResult.
            if (response != null && response.IsSuccessed)
            {
                callBack(true);
            }
            else
            {
                Action action = () =>
                {
                    this.functionContext.FrameUi.ShowMessageBox(
                        Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR,
                        Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ERROR,
                         MessageBoxButton.OK, MessageBoxImage.Hand);
                };
                action.BeginInvoke(null, null);
                callBack(false);
            }
        }

        #endregion
    }

    /// <summary>
    /// DatasetTrendViewDataProvider
    /// </summary>
    class DatasetTrendViewDataProvider : BaseTrendDataProvider
    {
        /// <summary>
        /// Same context field as in the device provider. The constructor rejects null.
        /// </summary>
        private VerificationFunctionContext functionContext = null;

        public DatasetTrendViewDataProvider(VerificationFunctionContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            this.functionContext = context;
        }

        /// <summary>
        /// FunctionContext
        /// </summary>
        public override VerificationFunctionContext FunctionContext
        {
            get { return this.functionContext; }
        }

        #region IUpdateData

        /// <summary>
        /// UpdateData
        /// </summary>
        /// <param name="callBack"></param>
        public override void UpdateData(Action<bool, ITrendDataProvider> callBack)
        {
            // Reads the TrendData already held on VFResult, for example one loaded from a dataset
            // or left by an earlier device update. No request is sent.
            if (this.FunctionContext != null
                && this.FunctionContext.VFResult != null
                && this.FunctionContext.VFResult.TrendData != null)
            {
                // ConvertTrendData's return value is not checked, and the callback always reports
                // true on this branch.
                this.ConvertTrendData(this.FunctionContext.VFResult.TrendData);
                callBack(true, this);
            }
            else
            {
                Action action = () =>
                {
                    this.functionContext.FrameUi.ShowMessageBox(
                        Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR,
                        Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ERROR,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                };
                action.BeginInvoke(null, null);
                // The callback runs on the caller's thread while the error box is still pending.
                callBack(false, this);
            }
        }

        #endregion
    }
}
