/*
 * Runs the four-coefficient curve fit on a thread-pool thread for every dataset in a request,
 * exposed as a Begin/End pair. BeginCalculate wraps the request in an AsyncResult and queues
 * Calculate with that object as state. Calculate converts and filters each dataset and fits it
 * with one reused AdvanceCalcLMFittingRev3. It then completes the AsyncResult with either the
 * response or the caught exception. EndCalculate blocks on the wait handle, then rethrows the
 * stored exception or returns the response. The download pair follows the same pattern but
 * completes at once with default(DownloadResponse).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.RCCT.Common;
using System.Threading;

namespace Welbetor.RCCT.BL.Concentration_004204
{
	public class AdvanceCalculation : ICalculationLogic
	{
		#region ICalculationLogic Members
		public IAsyncResult BeginCalculate(CalculationRequest calculationRequest, ProgressCallback progressCallback, AsyncCallback callback)
		{
			AsyncResult<CalculationResponse> asyncResult = null;

			try
			{
				asyncResult = new AsyncResult<CalculationResponse>(progressCallback, callback, calculationRequest);
				// The AsyncResult itself is the work item's state, so Calculate can read the
				// request from AsyncState and signal completion on the same object.
				System.Threading.WaitCallback waitCallback = new System.Threading.WaitCallback((this.Calculate));
				System.Threading.ThreadPool.QueueUserWorkItem(waitCallback, asyncResult);
			}
			catch (Exception)
			{
			}

			return asyncResult;
		}

		public CalculationResponse EndCalculate(IAsyncResult asyncResult)
		{
			// Because of this cast, only an IAsyncResult returned by BeginCalculate may be passed
			// here.
			AsyncResult<CalculationResponse> myAsyncResult = (AsyncResult<CalculationResponse>)asyncResult;
			// Blocks the caller until Calculate has called Complete or HandleException on this
			// object.
			myAsyncResult.AsyncWaitHandle.WaitOne();

			//raise exception if any occur
			if (myAsyncResult.Exception != null)
			{
				throw myAsyncResult.Exception;
			}

			return myAsyncResult.Result;
		}

		public IAsyncResult BeginDownload(CalculationRequest calculationRequest, ProgressCallback progressCallback, AsyncCallback callback)
		{
			AsyncResult<DownloadResponse> asyncResult = null;

			try
			{
				asyncResult = new AsyncResult<DownloadResponse>(progressCallback, callback, calculationRequest);
				System.Threading.WaitCallback waitCallback = new System.Threading.WaitCallback((this.Download));
				System.Threading.ThreadPool.QueueUserWorkItem(waitCallback, asyncResult);
			}
			catch (Exception)
			{
			}

			return asyncResult;
		}
		public DownloadResponse EndDownload(IAsyncResult asyncResult)
		{
			AsyncResult<DownloadResponse> myAsyncResult = (AsyncResult<DownloadResponse>)asyncResult;
			myAsyncResult.AsyncWaitHandle.WaitOne();

			//raise exception if any occur
			if (myAsyncResult.Exception != null)
			{
				throw myAsyncResult.Exception;
			}

			return myAsyncResult.Result;
		}
		#endregion

		/// <summary>
		/// Unused methods that was found in StandardCalculation 
		/// </summary>
		/// <param name="asyncResult"></param>
		private void Download(object asyncResult)
		{
			((AsyncResult<DownloadResponse>)asyncResult).Complete(default(DownloadResponse), false);
		}

		#region "Calculation for Rev 3sub (LM)"
		private void Calculate(object asyncResult)
		{
			AsyncResult<CalculationResponse> myAsyncResult = (AsyncResult<CalculationResponse>)asyncResult;

			try
			{
				//CheckIfDataInRangeSolver
				StandardCalcLMFittingRev3 standardCalcLMFittingSolver = new StandardCalcLMFittingRev3();

				// Cast the async state into its correct type.
				CalculationRequest request = myAsyncResult.AsyncState as CalculationRequest;

				CalculationResponse result = new RCCT3AdvanceCalculationResponse();
				result.Revision = request.Revision;
				result.IDReferences = request.IDReferences;

				//Calculate coef A,B,C,D
				AdvanceCalcLMFittingRev3 mySolver = new AdvanceCalcLMFittingRev3();
				foreach (Calculation data in request.CalculationData)
				{
					List<DataPair> calculatedXandY;
					calculatedXandY = ConversionUtility.ToListPairInternalUnit(data.InputDataPairs, request.YUnit ,0);
					// Pairs with a NaN X or NaN Y are dropped before fitting.
					calculatedXandY = calculatedXandY.FindAll(p => !(double.IsNaN(p.XValue) || double.IsNaN(p.YValue)));

					var dataX = from p in calculatedXandY select Convert.ToDouble(p.XValue);
					var dataY = from p in calculatedXandY select Convert.ToDouble(p.YValue);

					// Yields one zero per original input pair, including pairs that were just
					// dropped.
					var initialValue = from p in data.InputDataPairs
									   select 0.0;

					// Fits four parameters, matching the four derivatives the solver's model
					// returns. The same solver object is reused for every dataset, so its
					// coefficients and fitted values are read right after this call, before the
					// next dataset's Solve.
					mySolver.Solve(dataX, dataY, initialValue, ConversionUtility.ToInternalUnit(data.ReferenceDensity, request.YUnit) ,4);

					var coeffs = mySolver.GetCoefs();

					var result1 = new Result();
					List<Result> resultList;
					// The list is created on the first dataset and reused afterwards, so Results
					// ends with one entry per dataset, in request order.
					if (result.Results == null)
					{
						resultList = new List<Result>();
					}
					else
					{
						resultList = result.Results;
					}
					result1.ID = data.ID;
					result1.InputDataPairs = data.InputDataPairs;
					result1.ReferenceDensity = data.ReferenceDensity;
					result1.ResultDataPairs = new List<DataPair>();

					// Coefficients are copied only when at least four came back. They are narrowed
					// to float with no unit conversion.
					if (coeffs.Length > 3)
					{
						var dataValue = Convert.ToSingle(coeffs[0]);
						result1.CoefA = dataValue;

						var dataValue1 = Convert.ToSingle(coeffs[1]);
						result1.CoefB = dataValue1;

						var dataValue2 = Convert.ToSingle(coeffs[2]);
						result1.CoefC = dataValue2;

						var dataValue3 = Convert.ToSingle(coeffs[3]);
						result1.CoefD = dataValue3;
					}

					double[] mySolverResults = mySolver.GetCalculatedValues();
					if (mySolverResults !=null && mySolverResults.Length > 0 )
					{
						for (int i = 0; i < mySolverResults.Length; i++)
						{
							// Each fitted Y is paired with the X of the input pair at the same
							// index, taken as originally supplied.
							DataPair pair = new DataPair(data.InputDataPairs[i].XValue, Convert.ToSingle(mySolverResults[i]));
							result1.ResultDataPairs.Add(pair);

						}
					}

					resultList.Add(result1);
					result.Results = resultList;
				}

				myAsyncResult.Complete(result, false);
			}
			catch (Exception ex)
			{
				// The exception goes to the AsyncResult rather than escaping the thread-pool
				// thread; EndCalculate then rethrows it through its Exception property.
				myAsyncResult.HandleException(ex, false);
			}
			
		}
		#endregion  "Calculation for Rev 3sub (LM)"
	}
}
