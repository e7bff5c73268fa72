/*
 * Turns trend data into the point lists, reference time and limits that a trend view reads through
 * ITrendDataProvider. The abstract base holds this converted state, and ConvertTrendData both
 * fills it and stores the raw data in the context's VFResult, so the list getters return null
 * until a conversion has run. The device provider requests trend data, converts it, then
 * serializes the whole VFResult and asks for it to be saved to the dataset before reporting
 * success. The dataset provider converts trend data already held in VFResult without any request.
 * Every failure shows an error box and reports false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    internal abstract class BaseTrendDataProvider : ITrendDataProvider, IUpdateData
    {
        public abstract void UpdateData(Action<bool, ITrendDataProvider> callBack);

        /// <summary>
        /// Null until ConvertTrendData runs, then replaced by new lists on each conversion, so a
        /// caller holding an earlier list keeps the old points.
        /// </summary>
        List<StiffnessMeanValue> inletValues;
        List<StiffnessMeanValue> outletValues;

        public IList<StiffnessMeanValue> GetInletValues()
        {
            return inletValues;
        }

        public IList<StiffnessMeanValue> GetOutletValues()
        {
            return outletValues;
        }

        public double? GetReferenceTime()
        {
            return referenceTime;
        }

        public double? GetUpperLimit()
        {
            return upperLimit;
        }

        public double? GetLowerLimit()
        {
            return lowerLimit;
        }



        public abstract VerificationFunctionContext FunctionContext { get; }


        /// <summary>
        /// Read through FunctionContext on every access, so it follows whatever VFResult the
        /// context holds at that moment.
        /// </summary>
        private Model.VFResult vfResult
        {
            get { return FunctionContext.VFResult; }
        }

        /// <summary>
        /// Stores data on VFResult first, which the device provider later serializes when saving,
        /// then copies each point's Time and Value into new objects. The reference time becomes
        /// null when the data has no reference point. It always returns true.
        /// </summary>
        protected bool ConvertTrendData(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.TrendData data)
        {
            vfResult.TrendData = data;
            inletValues = data.InletValues.Select(v => new StiffnessMeanValue()
            {
                Time = v.Time,
                Value = v.Value
            }).ToList();
            outletValues = data.OutletValues.Select(v => new StiffnessMeanValue()
            {
                Time = v.Time,
                Value = v.Value
            }).ToList();
            if (data.ReferenceValue != null)
            {
                referenceTime = data.ReferenceValue.Time;
            }
            else
            {
                referenceTime = null;
            }
            upperLimit = data.UpperLimit;
            lowerLimit = data.LowerLimit;
            return true;
        }

        double? referenceTime = null;
        /// <summary>
        /// Start at 0 rather than null, so the getters report limits of 0 before any conversion,
        /// and afterwards whatever the data holds, null included.
        /// </summary>
        double? upperLimit = 0;
        double? lowerLimit = 0;
    }

    internal class DeviceTrendViewDataProvider : BaseTrendDataProvider
    {
        private VerificationFunctionContext functionContext;
        public override VerificationFunctionContext FunctionContext
        {
            get { return functionContext; }
        }

        public DeviceTrendViewDataProvider(VerificationFunctionContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            functionContext = context;
        }
        /// <summary>
        /// Adapts the bool-only callback so the caller also receives this provider; callBack is
        /// invoked without a null check.
        /// </summary>
        public override void UpdateData(Action<bool, ITrendDataProvider> callBack)
        {
            UpdateTubeTrendData(r =>
            {
                callBack.Invoke(r, this);
            });
        }

        /// <summary>
        /// Sends a trend request with a fresh invoke id. The response is cast with as, so a
        /// response of another type arrives as null and counts as a failure.
        /// </summary>
        private void UpdateTubeTrendData(Action<bool> callBack)
        {
            RequestMessageOperation.ProcessMessage(FunctionContext,
                    new TrendDataReuqestMessage(RequestMessageOperation.GetInvokeId(FunctionContext)),
                    resp =>
                    {
                        OnUpdateTubeTrendDataCompleted(resp as TrendDataResponseMessage, callBack);
                    });
        }

        private void OnUpdateTubeTrendDataCompleted(TrendDataResponseMessage response, Action<bool> callBack)
        {
            // Since ConvertTrendData always returns true, a valid response always goes on to
            // saving, and success is reported only after the save completes.
            if (response != null && response.IsSuccessed && response.Data != null)
            {
                bool r = ConvertTrendData(response.Data);
                if (r)
                {
                    SaveToDataset(callBack);
                }
                else
                {
                    callBack.Invoke(r);
                }
            }
            else
            {
                // The message box is raised through BeginInvoke so the failure callback below is
                // not held up while the user reads it.
                new Action(() =>
                {
                    functionContext.FrameUi.ShowMessageBox(
                        Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR, 
                        Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ERROR, 
                        System.Windows.MessageBoxButton.OK, 
                        System.Windows.MessageBoxImage.Hand);
                }).BeginInvoke(null, null);

                callBack.Invoke(false);
            }

        }

        private void SaveToDataset(Action<bool> callBack)
        {
            // The serialized VFResult now includes the trend data just stored by ConvertTrendData.
            byte[] data = Model.VFResult.GetSericalizedVerificationResult(FunctionContext.VFResult);
            RequestMessageOperation.ProcessMessage(FunctionContext,
                    new SaveVFResultToDatasetRequestMessage(RequestMessageOperation.GetInvokeId(FunctionContext)) { VFResultData = data },
                    resp =>
                    {
                        OnSaveToDatasetCompleted(resp as SaveVFResultToDatasetResponseMessage, callBack);
                    });
        }
        private void OnSaveToDatasetCompleted(SaveVFResultToDatasetResponseMessage response, Action<bool> callBack)
        {
            if (response != null && response.IsSuccessed)
            {
                callBack.Invoke(true);
            }
            else
            {
                new Action(() =>
                {
                    functionContext.FrameUi.ShowMessageBox(
                        Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR,
                        Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ERROR,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Hand);
                }).BeginInvoke(null, null);

                callBack.Invoke(false);
            }
        }
    }

    internal class DatasetTrendViewDataProvider : BaseTrendDataProvider
    {
        private VerificationFunctionContext functionContext;
        public override VerificationFunctionContext FunctionContext
        {
            get { return functionContext; }
        }

        public DatasetTrendViewDataProvider(VerificationFunctionContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            functionContext = context;
        }

        public override void UpdateData(Action<bool, ITrendDataProvider> callBack)
        {
            // Success depends only on trend data already present in VFResult, for example stored
            // there by an earlier ConvertTrendData call.
            if ((FunctionContext != null) && (FunctionContext.VFResult != null) && (FunctionContext.VFResult.TrendData != null))
            {
                // The return value is ignored because ConvertTrendData always returns true.
                ConvertTrendData(FunctionContext.VFResult.TrendData);
                callBack.Invoke(true, this);
            }
            else
            {
                new Action(() =>
                {
                    functionContext.FrameUi.ShowMessageBox(
                        Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR,
                        Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ERROR,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Hand);
                }).BeginInvoke(null, null);

                callBack.Invoke(false, this);
            }
        }
    }
}
