/*
 * Runs the standard concentration calculation on a thread-pool thread behind a Begin/End pair.
 * Calculate first adds a warning if the reference temperature lies outside any item's X range. For
 * user-input items it converts the request's coefficients to display units. For other items it
 * fits a quadratic in (X minus reference temperature) and reports T0 as the reference density,
 * with A = T1/T0 and B = T2/T0. A NaN coefficient marks the item as Carrier or Product, and after
 * the loop all results are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Threading;
using Welbetor.IA.Rcct4.Message.Response;

namespace Welbetor.IA.Rcct4.BL.Concentration
{
    public class StandardCalculation : ICalculationLogic
    {
        /// <summary>
        /// Begin call async for Coef Downloading
        /// </summary>
        /// <param name="calculationRequest"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IAsyncResult BeginDownload(Rcct4StandardCalculationRequestMessage calculationRequest, ProgressCallback progressCallback, AsyncCallback callback)
        {
            AsyncResult<DownloadResponse> result = null;

            // The request travels as AsyncState and is read back by the worker method.
            result = new AsyncResult<DownloadResponse>(progressCallback, callback, calculationRequest);

            ThreadPool.QueueUserWorkItem(new WaitCallback(this.Download), result);

            return result;
        }

        /// <summary>
        /// End call async for Coef Downloading
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public DownloadResponse EndDownload(IAsyncResult asyncResult)
        {
            AsyncResult<DownloadResponse> result = (AsyncResult<DownloadResponse>)asyncResult;

            // Blocks until the worker calls Complete, then rethrows any exception it recorded.
            result.AsyncWaitHandle.WaitOne();

            if (result.Exception != null)
            {
                throw result.Exception;
            }

            return result.Result;
        }

        /// <summary>
        /// Completes immediately with the default value of DownloadResponse.
        /// </summary>
        private void Download(object asyncResult)
        {
            ((AsyncResult<DownloadResponse>)asyncResult).Complete(default(DownloadResponse), false);
        }

        /// <summary>
        /// Worker for BeginCalculate; it ends in result.Complete on both the normal and the
        /// exception path.
        /// </summary>
        private void Calculate(object asyncResult)
        {
            //Async result mediate
            AsyncResult<Rcct4StandardCalculationResponseMessage> result = (AsyncResult<Rcct4StandardCalculationResponseMessage>)asyncResult;

            //Calculation response
            Rcct4StandardCalculationResponseMessage response;

            // An exception anywhere replaces the response with a fresh message containing only its
            // text.
            try
            {
            //Get request as
            Rcct4StandardCalculationRequestMessage request = result.AsyncState as Rcct4StandardCalculationRequestMessage;


            response = new Rcct4StandardCalculationResponseMessage();

            //revision - because this is R430 calculation method
            response.Revision = request.Revision;

            StaticHelper.AssignNew(response.IDReferences, request.IDReferences);

            // One fitter is reused for all items; every Solve overwrites the last fit.
            StandardCalcLMFittingRev4 LM = new StandardCalcLMFittingRev4();

            // Holds Carrier or Product for each item whose coefficients came back NaN.
            List<string> lstErrorNo = new List<string>();

            // The adequacy warning is added first; the Clear calls further down can remove it
            // again.
            var errorMessage = CheckAdequacyWarning(request);
            if (errorMessage != null && errorMessage.Length > 0)
            {
                response.BLErrorMessages.Append(errorMessage.ToString());
            }

            foreach (var calcItem in request.CalculationData)
            {
                // The result list is rebuilt from response.Results plus this item each time and
                // assigned back when the item is added.
                List<Result> results;
                Result res = new Result();
                if (response.Results == null)
                {
                    results = new List<Result>();
                }
                else
                {
                    results = new List<Result>();
                    StaticHelper.AssignNew(results, response.Results);
                }

                res.ID = calcItem.ID;
                StaticHelper.AssignNew(res.InputDataPairs, calcItem.InputDataPairs);
                StaticHelper.AssignNew(res.ResultDataPairs, new List<DataPair>());

                // User-entered items skip fitting. The reference density is copied as-is, CoefA is
                // converted at the linear level and CoefB at the squared level, and
                // ResultDataPairs stays empty.
                if (calcItem.IsUserInput)
                {
                    res.ReferenceDensity = Convert.ToSingle(calcItem.ReferenceDensity.Value);
                    res.CoefA = Convert.ToSingle(ConversionUtility.ToCoeffDisplayUnit(calcItem.CoefA.Value, request.XUnit, CoefficientLevel.Linear));
                    res.CoefB = Convert.ToSingle(ConversionUtility.ToCoeffDisplayUnit(calcItem.CoefB.Value, request.XUnit, CoefficientLevel.Squared));
                    results.Add(res);
                    StaticHelper.AssignNew(response.Results, results);
                }
                else
                {
                    var inPutDataPairsConverted = ConversionUtility.ToListPairInternalUnit(calcItem.InputDataPairs, request.XUnit, request.YUnit);
                    // The reference temperature is converted to the same internal X unit as the
                    // pairs, so the subtraction below compares like units.
                    double refTempCoverted = Convert.ToDouble(ConversionUtility.ToInternalUnit(request.ReferenceTemperature, request.XUnit));
                    // X is shifted so the fit is centred on the reference temperature; for
                    // example, a reference of 15 and an X of 25 give 10. T0 is then the fitted
                    // value at the reference temperature.
                    var _xValue = inPutDataPairsConverted.Select(p => Convert.ToDouble(p.XValue.Value) - refTempCoverted);
                    var _yValue = inPutDataPairsConverted.Select(p => Convert.ToDouble(p.YValue.Value));
                    // One zero per input pair, the same count as the converted pairs.
                    var _zValue = calcItem.InputDataPairs.Select(p => 0.0); //IniCoef

                    // Three parameters match the three terms of StandardCalcLMFittingRev4.Solve.
                    LM.Solve(_xValue, _yValue, _zValue, 0, 3);

                    double[] coefs = LM.GetCoefs();

                    //When initial value is 0 then LM result coefficient has some value not calculate.so i will be negative value. ex: aa*2+bb*-2+cc*100.
                   if (coefs.Length > 2 && !double.IsNaN(coefs[0]) && !double.IsNaN(coefs[1]) && !double.IsNaN(coefs[2]))
                   {
                       // T0 is converted from internal units to the Y display unit and reported as
                       // the reference density.
                       decimal refDensity = ConversionUtility.ToDisplayUnit(Convert.ToDecimal(coefs[0]), request.YUnit);
                        res.ReferenceDensity = Convert.ToSingle(refDensity);
                        // A non-positive T0 clears all messages, including the adequacy warning,
                        // and adds UndetermineCoefs. The break skips the remaining items, while
                        // results already added stay.
                        if (coefs[0] <= 0)
                        {
                            response.BLErrorMessages.Clear();
                            response.BLErrorMessages.Append(Properties.Resources.UndetermineCoefs);
                            break;
                        }
                        // Dividing by T0 rewrites the fit as T0*(1 + A*dx + B*dx^2). For example,
                        // T = {1000, -0.5, 0.001} gives A = -0.0005 and B = 0.000001 before unit
                        // conversion.
                        decimal aVal = ConversionUtility.ToCoeffDisplayUnit(Convert.ToDecimal(coefs[1]/coefs[0]), request.XUnit, CoefficientLevel.Linear);
                        res.CoefA = Convert.ToSingle(aVal);
                        decimal bVal = ConversionUtility.ToCoeffDisplayUnit(Convert.ToDecimal(coefs[2] / coefs[0]), request.XUnit, CoefficientLevel.Squared);
                        res.CoefB = Convert.ToSingle(bVal);

                        double[] calcVal = LM.GetCalculatedValues();
                        if (calcVal != null && calcVal.Length != 0)
                        {
                            for (int j = 0; j < calcVal.Length; j++)
                            {
                                // Each fitted value is paired with the original, unshifted X from
                                // the request, indexed by position, so the fitted values must come
                                // in input order.
                                DataPair pair = new DataPair(calcItem.InputDataPairs[j].XValue.Value, Convert.ToDecimal(calcVal[j]));
                                res.ResultDataPairs.Add(pair);
                            }
                        }

                        results.Add(res);
                        StaticHelper.AssignNew(response.Results, results);
                    }
                    else
                    {
                        // An item with ID 0 is reported as Carrier and any other ID as Product.
                        if (calcItem.ID == 0)
                            lstErrorNo.Add(Properties.Resources.Carrier);
                        else
                            lstErrorNo.Add(Properties.Resources.Product);
                    }
                }
            }
           
            //Check array category if have any in then clear and reset values base on response2
            if (lstErrorNo.Count > 0)
            {                
                // Any NaN failure wipes all results and messages, then adds one message listing
                // the failed names, for example "Carrier, Product".
                response.Results.Clear();
                response.BLErrorMessages.Clear();
                string errorResult = lstErrorNo.Count > 1 ? String.Join(", ", lstErrorNo) : lstErrorNo.FirstOrDefault();                
                response.BLErrorMessages.Append(String.Format(Properties.Resources.CalculationFailedNoNConvergenceStd, errorResult));
            }
            }
            catch (Exception ex)
            {
                response = new Rcct4StandardCalculationResponseMessage();
                response.BLErrorMessages.Append(ex.Message);
            }
            result.Complete(response, false);
        }


        /// <summary>
        /// Returns a builder that is either empty or holds one warning line. The line is added
        /// once, no matter how many items have the reference temperature outside their X range.
        /// </summary>
        private StringBuilder CheckAdequacyWarning(Rcct4StandardCalculationRequestMessage request)
        {
            StringBuilder message = new StringBuilder();
            double converMaxval, converMinVal;
            bool check = true;

            double convertedRefTemp = Convert.ToDouble(ConversionUtility.ToInternalUnit(request.ReferenceTemperature, request.XUnit));

            foreach (var item in request.CalculationData)
            {

                converMinVal = double.MinValue;
                converMaxval = double.MaxValue;
                var converXvalues = ConversionUtility.ToListPairInternalUnit(item.InputDataPairs, request.XUnit, request.YUnit);
                // LINQ Min and Max throw InvalidOperationException on an empty list, so an item
                // without pairs ends in the catch in Calculate.
                List<decimal> listValueX = converXvalues.Select(x => x.XValue.Value).ToList();
                converMinVal = Convert.ToDouble(listValueX.Min());
                converMaxval = Convert.ToDouble(listValueX.Max());
                
                // For example, a reference of 15 against converted X values from 20 to 60 falls
                // outside the range and triggers the warning.
                if (convertedRefTemp < converMinVal || convertedRefTemp > converMaxval)
                {
                    check = false;
                }
            }
            if (!check)
            {
                message.AppendFormat("{0}\r\n", Properties.Resources.ReferenceTempMustWithinRange);
            }

            return message;
        }


        /// <summary>
        /// Both callbacks are optional; the request is stored as AsyncState for Calculate.
        /// </summary>
        public IAsyncResult BeginCalculate(RcctBaseRequestMessage calculationRequest, ProgressCallback progressCallback = null, AsyncCallback callback = null)
        {
            AsyncResult<Rcct4StandardCalculationResponseMessage> result = null;

            result = new AsyncResult<Rcct4StandardCalculationResponseMessage>(progressCallback, callback, calculationRequest);

            ThreadPool.QueueUserWorkItem(new WaitCallback(this.Calculate), result);

            return result;
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through an ICalculationLogic
        /// reference. The cast throws if the handle did not come from BeginCalculate.
        /// </summary>
        RcctBaseResponseMessage ICalculationLogic.EndCalculate(IAsyncResult asyncResult)
        {
            AsyncResult<Rcct4StandardCalculationResponseMessage> result = (AsyncResult<Rcct4StandardCalculationResponseMessage>)asyncResult;

            result.AsyncWaitHandle.WaitOne();

            if (result.Exception != null)
            {
                throw result.Exception;
            }

            return result.Result;
        }


    }
}
