/*
 * Handles a restore request for sensor parameters by checking that a backup file suits the
 * connected device. The handler writes no parameters itself. It loads the backup and rejects it
 * when it is missing, belongs to another scope or has no sensor parameters. It then optionally
 * enters service and factory mode, reads the device's sensor type and compares it with the type
 * stored in the backup. The response reports a sensor type mismatch and the backup's serial
 * number, and any other request goes to the successor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;

using Welbetor.IA.Rcct4.Dtm.Handler;

namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
	public class DownloadSensorParametersRequestHandler : DtmRequestHandler
	{
		public bool NeedFactoryMode { get; set; }
		public bool NeedSerivceMode { get; set; }

		public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
		{
			AdvancedFunctionDtmResponseMessage response = null;

			// Any other request type is passed on; with no successor the method returns null.
			RestoreParametersRequest restoreParametersRequest = requestMessage as RestoreParametersRequest;
			
			if(restoreParametersRequest == null)
			{
				if (this.Successor != null)
				{
					return this.Successor.ProcessDtmMessage(requestMessage);
				}
			}
			else
				if (restoreParametersRequest != null)
				{
					try
					{
						BackupParametersData paramDownloadData = SerializationHelper.DeserializeBackupData<BackupParametersData>((requestMessage as RestoreParametersRequest).TargetFilePath);
						// The response starts as successful, and each later check flips it to
						// failed.
						response = new RestoreParametersResponse(true);

						if (paramDownloadData == null)
						{
							(response as RestoreParametersResponse).IsSucessuful = false;
							return response;
						}

						//check data mode
						if ((requestMessage as RestoreParametersRequest).RestoreTarget != BackupScope.SensorParameters)
						{
							(response as RestoreParametersResponse).IsSucessuful = false;
							(response as RestoreParametersResponse).Details = "Incompatible data";
							return response;
						}

						//check if there is Parameters to be downloaded
						if (paramDownloadData.SensorParameters == null)
						{
							(response as RestoreParametersResponse).IsSucessuful = false;
							return response;
						}

						// The flag chains the steps: if entering service mode fails, factory mode
						// and the sensor check are skipped. With only NeedFactoryMode set, factory
						// mode is entered from true.
						bool isChecdOk = true;
						try
						{
						if (NeedSerivceMode)
						{
							isChecdOk = ServiceFactoryModeUtility.EnterServiceMode(this.Adaptor);
						}
						if (NeedFactoryMode)
						{
							isChecdOk = isChecdOk && ServiceFactoryModeUtility.EnterFactoryMode(this.Adaptor);
						}

						/// Check the sensor type
						isChecdOk = isChecdOk && this.DoCheckSensorType(requestMessage.InvokeId, response, paramDownloadData);                        
                        
                        
						}
						finally
						{
						// Modes are disabled whenever either flag is set, even when entering
						// failed or the read threw.
						if(NeedSerivceMode || NeedFactoryMode)
						{
							ServiceFactoryModeUtility.DisableServiceFactoryFunctions(Adaptor);
						}
						}

						// A failed check replaces the response with a fresh failed one, so the
						// mismatch flag and serial number are lost. A sensor type mismatch alone
						// does not fail; it is reported on a successful response.
						if (!isChecdOk)
						{
							response = new RestoreParametersResponse(false);
							return response;
						}
					}
					catch (Exception ex)
					{
						// Exceptions from deserializing, mode changes or the read become a failed
						// response whose Details hold the exception message.
						LoggerUtility.Log(ex.Message, ex.StackTrace);
						response = new RestoreParametersResponse(false);
						(response as RestoreParametersResponse).Details = ex.Message;
					}

				}
			return response;
		}

		/// <summary>
		/// Reads the device's sensor type parameter and records on the response whether it differs
		/// from the backup. The returned value reflects only whether the read succeeded.
		/// </summary>
		private bool DoCheckSensorType(Guid invokeId, AdvancedFunctionDtmResponseMessage response, BackupParametersData restoredData)
		{
            bool isOk = true;
			List<ReadRequestInfo> requests = new List<ReadRequestInfo>()
            { 
                new ReadRequestInfo(invokeId, 
                        new Parameter( this.ConfigParameter.GetSpecificSensorParameter((int)Welbetor.IA.Rcct.Common.DataTypes.SensorParameterIndex.SensorType).DDVariableName),
                        0, DataAttributeType.Value)
            };

            string serverValue = string.Empty;
            bool isMismatch = false;
            // Invoke DTM to read the sensor type from the device
            IAsyncResult asyncResult = this.Adaptor.DeviceDataAccess.BeginRead(requests, null, null, null);

            // Retrieve result from asynchronous call
            List<TransactionResponseInfo> tres = this.Adaptor.DeviceDataAccess.EndRead(asyncResult).ToList();

            List<ReadResponseInfo> readResponses = tres.Cast<ReadResponseInfo>().ToList();
            // isOk turns false if any read response carries ErrorInfo.
            isOk = !readResponses.Exists(resp => resp.ErrorInfo != null);

            // With no response or no value, serverValue stays string.Empty.
            if (readResponses.Count > 0 && readResponses[0].DataValue != null)
            {
                serverValue = readResponses[0].DataValue.Value.ToString();
            }

            //when the sensor type read from the device is one of the default values, the download is allowed
            if (string.Equals(serverValue, Resources.DEFAULT_SENSOR_TYPE_ASTERISKS)
                || string.Equals(serverValue, Resources.DEFAULT_SENSOR_TYPE_SPACES))
            {
                isMismatch = false; //if the sensor type value is empty than download is allowed
            }
            else
            {
                // The static string.Equals compares ordinally and is case-sensitive.
                string localValue = restoredData.SensorTypeMsCode;
                isMismatch = !string.Equals(localValue, serverValue);
            }

			(response as RestoreParametersResponse).IsSensorTypeMismatch = isMismatch;
			(response as RestoreParametersResponse).SerialNumber = restoredData.SensorSerialNumber;

            // A mismatch does not change the result; the caller sees it only through
            // IsSensorTypeMismatch.
            return isOk;
		}
	}
}
