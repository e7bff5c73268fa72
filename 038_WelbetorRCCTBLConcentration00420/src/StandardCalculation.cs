/*
 * Runs the two-coefficient density fit on a thread-pool thread for each dataset in a request,
 * behind a Begin/End pair. Calculate first runs CheckAdequacyWarning over the whole request and
 * appends its text to BLErrorMessages without stopping. For each dataset it then shifts
 * temperatures by the reference temperature and fits through one reused StandardCalcLMFittingRev3.
 * It converts the coefficients back to display units. Either the response or the caught exception
 * is recorded on the AsyncResult that EndCalculate waits on. CheckAdequacyError checks, row by
 * row, that density moves opposite to temperature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.RCCT.Common;
using System.Threading;

namespace Welbetor.RCCT.BL.Concentration_004204
{
	public class StandardCalculation : ICalculationLogic
	{
		#region ICalculationLogic Members
		public IAsyncResult BeginCalculate(CalculationRequest calculationRequest, ProgressCallback progressCallback, AsyncCallback callback)
		{
			AsyncResult<CalculationResponse> asyncResult = null;

			try
			{
				asyncResult = new AsyncResult<CalculationResponse>(progressCallback, callback, calculationRequest);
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
			AsyncResult<CalculationResponse> myAsyncResult = (AsyncResult<CalculationResponse>)asyncResult;
			// Blocks until Calculate has finished; a recorded exception is rethrown below instead
			// of a result being returned.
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
		/// No download work is done; the AsyncResult is completed immediately with
		/// default(DownloadResponse).
		/// </summary>
		private void Download(object asyncResult)
		{
			((AsyncResult<DownloadResponse>)asyncResult).Complete(default(DownloadResponse), false);
		}


		#region "Calculation for Rev 3sub (LMFitting)"
		private void Calculate(object asyncResult)
		{
			AsyncResult<CalculationResponse> myAsyncResult = (AsyncResult<CalculationResponse>)asyncResult;

			try
			{
				//CheckIfDataInRangeSolver
				StandardCalcLMFittingRev3 standardCalcLMFittingSolver = new StandardCalcLMFittingRev3();

				// Cast the async state into its correct type.
				CalculationRequest request = myAsyncResult.AsyncState as CalculationRequest;

				CalculationResponse result = new Common.RCCT3StandardCalculationResponse();
				result.Revision = request.Revision;
				result.IDReferences = request.IDReferences;

				//Calculate coef A,B
				StandardCalcLMFittingRev3 mySolver = new StandardCalcLMFittingRev3();

				//Step 2 AdequacyWarning
				StringBuilder messageBuilder = CheckAdequacyWarning(request);
				// Warnings only add text to the response; the fit below still runs.
				if (messageBuilder != null && messageBuilder.Length > 0)
				{
					result.BLErrorMessages.Append(messageBuilder.ToString());
				}

				foreach (Calculation data in request.CalculationData)
				{
					List<DataPair> calculatedXandY;
					// No NaN filtering happens on this path, so every converted pair reaches the
					// solver.
					calculatedXandY = ConversionUtility.ToListPairInternalUnit(data.InputDataPairs, request.XUnit, request.YUnit);

					// X becomes the offset from the reference temperature, with both values in
					// internal units. For example, a reading of 25 with a reference of 15 gives x
					// = 10, so A and B describe the curve around the reference point.
					var dataX = from p in calculatedXandY
						select Convert.ToDouble(p.XValue) - ConversionUtility.ToInternalUnit(request.ReferenceTemperature, request.XUnit);

					var dataY = from p in calculatedXandY select Convert.ToDouble(p.YValue);

					var initialValue = from p in data.InputDataPairs
					                   select 0.0;

					// A supplied CoefA (not NaN) is converted to internal units and held fixed,
					// leaving one parameter, B, to fit. Otherwise both A and B are fitted with two
					// parameters.
					if (!double.IsNaN(data.CoefA))
					{
						mySolver.SolveWithCoefA(dataX, dataY, initialValue, ConversionUtility.ToInternalUnit(data.ReferenceDensity, request.YUnit),
						                        ConversionUtility.ToCoeffInternalUnit(data.CoefA, request.XUnit, CoefficientLevel.Linear), 1);
					}
					else
					{
						mySolver.Solve(dataX, dataY, initialValue, ConversionUtility.ToInternalUnit(data.ReferenceDensity, request.YUnit), 2);
					}

					// coeffs holds {A, B} after Solve or {B} after SolveWithCoefA; the branches
					// below index it accordingly.
					var coeffs = mySolver.GetCoefs();

					var result1 = new Result();
					List<Result> resultList;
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

					if (double.IsNaN(data.CoefA))
					{
						if (coeffs.Length > 1)
						{
							// Coefficients are turned back into display units, A at Linear and B
							// at Squared, matching their x and x^2 terms.
							result1.CoefA = ConversionUtility.ToCoeffDisplayUnit(Convert.ToSingle(coeffs[0]), request.XUnit, CoefficientLevel.Linear);

							result1.CoefB = ConversionUtility.ToCoeffDisplayUnit(Convert.ToSingle(coeffs[1]), request.XUnit, CoefficientLevel.Squared);
						}
					}
					else
					{
						if (coeffs.Length > 0)
						{
							// The caller's CoefA is returned exactly as supplied, still in display
							// units.
							result1.CoefA = data.CoefA;

							result1.CoefB = ConversionUtility.ToCoeffDisplayUnit(Convert.ToSingle(coeffs[0]), request.XUnit, CoefficientLevel.Squared);
						}
					}

					double[] mySolverResults = mySolver.GetCalculatedValues();
					if (mySolverResults != null && mySolverResults.Length > 0)
					{
						for (int i = 0; i < mySolverResults.Length; i++)
						{
							// Fitted Y values are paired by index with the original input X
							// values.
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
				// Recorded on the AsyncResult so that EndCalculate can rethrow it on the caller's
				// thread.
				myAsyncResult.HandleException(ex, false);
			}
		}
		#endregion  "Calculation for Rev 3sub (LMFitting)"

		#region Private Methods
		/// <summary>
		/// Compares each row with the previous valid row of the same dataset. It reports rows
		/// missing X or Y, and rows where density does not move opposite to temperature.
		/// </summary>
		private List<UIErrorMessage> CheckAdequacyError(Calculation objToValidate, EnumUnit densityUnit)
		{
			List<UIErrorMessage> errorReturnList = new List<UIErrorMessage>();

			double valPrevValueX = double.NaN;
			double valPrevValueY = double.NaN;
			
			var errorRawIndex = 0;

			foreach (DataPair pair in objToValidate.InputDataPairs)
			{
				if (double.IsNaN(pair.XValue) || double.IsNaN(pair.YValue))
				{
					var uiErrorMessage = new UIErrorMessage();
					uiErrorMessage.ID = objToValidate.ID;
					// errorRawIndex advances only for rows with both values present, so a NaN row
					// gets the same index the next valid row will get.
					uiErrorMessage.RowIndex = errorRawIndex;
					uiErrorMessage.ErrorMessage = Properties.Resources.ValueXYRequired;

					errorReturnList.Add(uiErrorMessage);
				}
				else
				{
					var temperatureIncrease = true;
					var densityIncrease     = true; 

					// The first valid row has nothing to compare with and never raises a message.
					if (double.IsNaN(valPrevValueX) && double.IsNaN(valPrevValueY))
					{
						temperatureIncrease = true;
						densityIncrease = true;
					}
					else if (pair.XValue > valPrevValueX)
					{
						// When temperature rose, density must fall. For example, (10, 1000)
						// followed by (20, 1001) clears temperatureIncrease and yields
						// TemperatureIncDensityDec.
						if( pair.YValue < valPrevValueY)
						{
							temperatureIncrease = true;
						}
                        else
							temperatureIncrease = false;
					}
					else if ( pair.XValue < valPrevValueX )
					{
						// When temperature fell, density must rise; otherwise densityIncrease is
						// cleared.
						if (pair.YValue > valPrevValueY)
						{
							densityIncrease = true;
						}
                        else
                            densityIncrease = false;
					}

					// Equal temperatures leave both flags true, and at most one ordering message
					// is added per row.
					if (!temperatureIncrease)
					{
						var uiErrorMessage = new UIErrorMessage();
						uiErrorMessage.ID = objToValidate.ID;
						uiErrorMessage.RowIndex = errorRawIndex;
						uiErrorMessage.ErrorMessage = Properties.Resources.TemperatureIncDensityDec;

						errorReturnList.Add(uiErrorMessage);
					}
					else if (!densityIncrease)
					{
						var uiErrorMessage = new UIErrorMessage();
						uiErrorMessage.ID = objToValidate.ID;
						uiErrorMessage.RowIndex = errorRawIndex;
						uiErrorMessage.ErrorMessage = Properties.Resources.TemperatureDecDensityInc;

						errorReturnList.Add(uiErrorMessage);
					}

					// The previous values update only for valid rows, so a NaN row is skipped in
					// the comparison.
					valPrevValueX = pair.XValue;
					valPrevValueY = pair.YValue;

					errorRawIndex++;

				}
			}

			return errorReturnList;
		}


		/// <summary>
		/// Builds warning text with one CRLF-terminated line per finding. It runs three checks:
		/// density resolution between consecutive rows, whether the reference temperature lies
		/// within each dataset's temperature range, and the gap between the first two reference
		/// densities.
		/// </summary>
		private StringBuilder CheckAdequacyWarning(CalculationRequest request)
		{
			StringBuilder errorMsg = new StringBuilder();
			var densityUnit = request.YUnit;

			double stdDensityVal;

			double tempMax;
			double tempMin;

			var inputTemp = ConversionUtility.ToInternalUnit(request.ReferenceTemperature, request.XUnit);

			bool tempWithinRange = true;

			foreach (Calculation data in request.CalculationData)
			{
				// These values are reset for each dataset, so comparisons and ranges never mix
				// datasets.
				stdDensityVal = double.NaN;
				tempMin = double.MaxValue;
				tempMax = double.MinValue;

				var calculatedXandY = ConversionUtility.ToListPairInternalUnit(data.InputDataPairs, request.XUnit, request.YUnit);

				foreach (DataPair pair in calculatedXandY)
				{
					// Consecutive densities closer than 0.1 in internal units append
					// ResolutionOfDensity once per such pair. For example, 998.20 followed by
					// 998.25 differ by 0.05 and trigger it.
					var resolutionOfDensity = 0.1;
					if (!double.IsNaN(stdDensityVal))
					{
						var abs = Math.Abs((pair.YValue - stdDensityVal));

						if (abs < resolutionOfDensity)
						{
							errorMsg.AppendFormat("{0}\r\n", Properties.Resources.ResolutionOfDensity);
						}
					}

					if (pair.XValue > tempMax)
					{
						tempMax = pair.XValue;
					}

					if (pair.XValue < tempMin)
					{
						tempMin = pair.XValue;
					}

					stdDensityVal = pair.YValue;
				}

				// A dataset with no pairs keeps tempMin = MaxValue and tempMax = MinValue, so any
				// reference temperature counts as out of range.
				if (inputTemp < tempMin ||
					inputTemp > tempMax)
				{
					// One out-of-range dataset is enough; the message is appended once, after the
					// loop.
					tempWithinRange = false;
				}
			}

			// Only the first two datasets are compared, however many there are.
			if (request.CalculationData.Count() > 1)
			{
				var densityDif = 50;

				var valdensityDif =
					Math.Abs(ConversionUtility.ToInternalUnit(request.CalculationData[0].ReferenceDensity, request.YUnit) -
							 ConversionUtility.ToInternalUnit(request.CalculationData[1].ReferenceDensity, request.YUnit));
				// Reference densities less than 50 internal units apart give
				// ReferenceDensityChange; for example, 1000 and 980 differ by 20.
				if (valdensityDif < densityDif)
				{
					errorMsg.AppendFormat("{0}\r\n", Properties.Resources.ReferenceDensityChange);
				}
			}

			if (!tempWithinRange)
			{
				errorMsg.AppendFormat("{0}\r\n", Properties.Resources.ReferenceTempMustWithinRange);
			}

			// Never null; the builder is empty when no check fired.
			return errorMsg;
		}

		
		#endregion
    }
}
