/*
 * Runs the advanced concentration calculation on a thread-pool thread behind a Begin/End pair.
 * BeginCalculate wraps the request in an AsyncResult and queues Calculate. Calculate filters and
 * converts each item's pairs, picks a model by pair count, fits it with one reused
 * AdvanceCalcLMFittingRev4, maps the coefficients onto A..D, and builds fitted pairs. It then
 * completes the AsyncResult. EndCalculate blocks on the wait handle and rethrows a recorded
 * exception. The Download pair completes at once with the default response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;
using System.Threading;

namespace Welbetor.IA.Rcct4.BL.Concentration
{
    ///<summary>
    /// Class stand for Advance Caculation (Master) for Revision4  
    ///</summary>
    public class AdvanceCalculation : ICalculationLogic
    {
        /// <summary>
        /// Begin call async  for Down load Advance Calutating
        /// </summary>
        /// <param name="calculationRequest"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IAsyncResult BeginCalculate(RcctBaseRequestMessage calculationRequest, ProgressCallback progressCallback, AsyncCallback callback)
        {
            AsyncResult<Rcct4AdvancedCalculationResponseMessage> result = null;

            // The request becomes the AsyncState, which Calculate casts back to
            // Rcct4AdvancedCalculationRequestMessage.
            result = new AsyncResult<Rcct4AdvancedCalculationResponseMessage>(progressCallback, callback, calculationRequest);

            // Calculate runs on a pool thread; the caller gets the AsyncResult back at once and
            // later passes it to EndCalculate.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.Calculate), result);

            return result;
        }

        /// <summary>
        /// End call async for Down load Advance Calutating 
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public RcctBaseResponseMessage EndCalculate(IAsyncResult asyncResult)
        {
            // The cast throws InvalidCastException if the handle came from BeginDownload rather
            // than BeginCalculate.
            AsyncResult<Rcct4AdvancedCalculationResponseMessage> result = (AsyncResult<Rcct4AdvancedCalculationResponseMessage>)asyncResult;

            // Blocks the calling thread until Calculate calls Complete.
            result.AsyncWaitHandle.WaitOne();

            // An exception recorded on the AsyncResult is rethrown on the caller's thread instead
            // of returning a result.
            if (result.Exception != null)
            {
                throw result.Exception;
            }

            return result.Result;
        }

        /// <summary>
        /// Begin call async  for Down load Advance Calutating
        /// </summary>
        /// <param name="calculationRequest"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IAsyncResult BeginDownload(Rcct4AdvancedCalculationRequestMessage calculationRequest, ProgressCallback progressCallback, AsyncCallback callback)
        {
            AsyncResult<DownloadResponse> result = null;

            result = new AsyncResult<DownloadResponse>(progressCallback, callback, calculationRequest);

            // Download runs on a pool thread, so EndDownload must still wait on the handle.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.Download), result);

            return result;
        }

        /// <summary>
        /// End call async for Down load Advance Calutating 
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public DownloadResponse EndDownload(IAsyncResult asyncResult)
        {
            AsyncResult<DownloadResponse> result = (AsyncResult<DownloadResponse>)asyncResult;

            result.AsyncWaitHandle.WaitOne();

            if (result.Exception != null)
            {
                throw result.Exception;
            }

            return result.Result;
        }

        /// <summary>
        /// Completes immediately with the default value of DownloadResponse; no work is done.
        /// </summary>
        private void Download(object asyncResult)
        {
            ((AsyncResult<DownloadResponse>)asyncResult).Complete(default(DownloadResponse), false);
        }

        /// <summary>
        /// Worker for BeginCalculate. It always ends in result.Complete, on success or after a
        /// caught exception.
        /// </summary>
        private void Calculate(object asyncResult)
        {
            //Async result mediate
            AsyncResult<Rcct4AdvancedCalculationResponseMessage> result = (AsyncResult<Rcct4AdvancedCalculationResponseMessage>)asyncResult;

            //Calculation response
            Rcct4AdvancedCalculationResponseMessage response;

            //Get request as
            Rcct4AdvancedCalculationRequestMessage response2 = result.AsyncState as Rcct4AdvancedCalculationRequestMessage;


            // Any exception discards the partial response and replaces it with a fresh message
            // that holds only the exception text.
            try
            {
            response = new Rcct4AdvancedCalculationResponseMessage();

            //revision - because this is R430 calculation method
            response.Revision = response2.Revision;

            // The ID references are copied so that a failing item's Label can be looked up below
            // when its fit yields NaN.
            StaticHelper.AssignNew(response.IDReferences, response2.IDReferences);

            // A single fitter is reused for every item; each Solve overwrites the coefficients and
            // values of the previous item.
            AdvanceCalcLMFittingRev4 LM = new AdvanceCalcLMFittingRev4();

            // Collects the labels of items whose fitted values contain NaN.
            List<string> lstErrorNo = new List<string>();
           
           
            foreach (var calcItem in response2.CalculationData)
            {
                // Pairs with a missing X or Y are dropped before fitting, and the model choice
                // below counts the filtered pairs.
                var inputPairs = calcItem.InputDataPairs.FindAll(p => p.XValue.HasValue && p.YValue.HasValue);
                // Only the filtered pairs are converted, so the x, y and zero sequences below all
                // have the same length as inputPairs.
                var inPutDataPairs = ConversionUtility.ToListPairInternalUnit(inputPairs, response2.YUnit, 0);
                var _xValue = inPutDataPairs.Select(p => Convert.ToDouble(p.XValue));
              
                var _yValue = inPutDataPairs.Select(p => Convert.ToDouble(p.YValue));
                // One zero per pair, passed as the initialValues argument of the chosen Solve.
                var _zValue = inPutDataPairs.Select(p => 0.0); //IniCoef 

                var _refDensity = Convert.ToDouble(calcItem.ReferenceDensity.Value);

                //calculate has 3 coefficents.
                if (inPutDataPairs.Count == 3)
                {
                    // Three pairs select the three-parameter quadratic, so the parameter count
                    // equals the number of points.
                    LM.Solve3(_xValue, _yValue, _zValue, _refDensity, 3);
                }
                //calculate numbb and have 2 coefficents.
                else if (inPutDataPairs.Count == 2)
                {
                    // Two pairs select the two-parameter line.
                    LM.Solve2(_xValue, _yValue, _zValue, _refDensity, 2);
                }
                //normal calculate. so it must has 4 coefficents.
                else {
                    // Every other count, such as 5 pairs but also 0, 1 or 4, goes to the four-term
                    // model.
                    LM.Solve(_xValue, _yValue, _zValue, _refDensity, 4);
                }                        

                // A*X^2 + B*X + C/X + D

                double[] coefs = LM.GetCoefs();
                Result res = new Result();

                // The result list is rebuilt from response.Results plus this item on every pass
                // and then assigned back at the end of the loop body.
                List<Result> results;
                if (response.Results == null)
                {
                    results = new List<Result>();
                }
                else
                {
                    results = new List<Result>();
                    results.AddRange(response.Results);
                }

                res.ID = calcItem.ID;
                StaticHelper.AssignNew(res.InputDataPairs, calcItem.InputDataPairs);
               
                //Note*: Assigning density value only
                res.ReferenceDensity = Convert.ToSingle(calcItem.ReferenceDensity.Value);
                StaticHelper.AssignNew(res.ResultDataPairs, new List<DataPair>());

                // Maps the coefficients by their count: four give A, B, C and D directly. Three
                // (quadratic T0*x^2 + T1*x + T2) give A = T0, B = T1, C = 0 and D = T2. Two (line
                // T0*x + T1) give A = 0, B = T0, C = 0 and D = T1; for example, coefs {2, 5} give
                // B = 2 and D = 5. With fewer than two, the coefficients keep the Result defaults.
                if(coefs.Length > 3){
                    res.CoefA = Convert.ToSingle(coefs[0]);
                    res.CoefB = Convert.ToSingle(coefs[1]);
                    res.CoefC = Convert.ToSingle(coefs[2]);
                    res.CoefD = Convert.ToSingle(coefs[3]);
                }
                else if(coefs.Length > 2){
                    res.CoefA = Convert.ToSingle(coefs[0]);
                    res.CoefB = Convert.ToSingle(coefs[1]);
                    res.CoefC = 0;
                    res.CoefD = Convert.ToSingle(coefs[2]);
                }
                else if (coefs.Length > 1)
                {
                    res.CoefA = 0;
                    res.CoefB = Convert.ToSingle(coefs[0]);
                    res.CoefC = 0;
                    res.CoefD = Convert.ToSingle(coefs[1]);
                }

                // The fitted values are read after the coefficients, from the same last Solve.
                double[] calcVal = LM.GetCalculatedValues();
                if (calcVal != null && calcVal.Length != 0)
                {
                    for (int j = 0; j < calcVal.Length; j++)
                    {
                        // At the first NaN the item's label is recorded and no more pairs are
                        // added for it, but the item is still appended to the results.
                        if(double.IsNaN(calcVal[j])){
                                string refer =  response2.IDReferences.Find(t => t.ID == calcItem.ID).Label;
                                lstErrorNo.Add(refer);
                                break;
                        }

                        // Fitted values are indexed against the filtered pairs used for the fit,
                        // and keep their X in the input unit.
                        DataPair pair = new DataPair(inputPairs[j].XValue.Value, Convert.ToDecimal(calcVal[j])); 
                        res.ResultDataPairs.Add(pair);
                    }
                }
                
                // The item is appended even when it failed; a failure is only acted on after the
                // loop.
                results.Add(res);
                StaticHelper.AssignNew(response.Results, results);
            }

            //Check array category if have any in then clear and reset values base on response2
            if (lstErrorNo.Count > 0)
            {              
                // If any item failed, every result and every earlier message is removed and
                // replaced by a single message. For example, labels P1 and P2 are formatted as
                // "P1, P2".
                response.Results.Clear();
                response.BLErrorMessages.Clear();
                string errorResult = lstErrorNo.Count > 1 ? String.Join(", ", lstErrorNo) : lstErrorNo.FirstOrDefault();
                response.BLErrorMessages.Append(String.Format(Properties.Resources.CalculationFailedNoNConvergenceAdv, errorResult));
            }
            }
            catch (Exception ex)
            {
                response = new Rcct4AdvancedCalculationResponseMessage();
                response.BLErrorMessages.Append(ex.Message);
            }
            // Runs on both the success path and the exception path, so EndCalculate is always
            // released.
            result.Complete(response, false);
        }

    }
}
