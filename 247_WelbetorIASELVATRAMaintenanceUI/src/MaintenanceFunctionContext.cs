using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI
{
    /// <summary>
    /// Shared state of one SELVATRA maintenance function (wave monitor, frequency analyzer, sensor
    /// prognosis): the parameters kept for rollback, the operations run before each write, the
    /// exception and user role operations and the configuration folder read from the DTM.
    /// </summary>
    public class MaintenanceFunctionContext : FunctionContext
    {
        private ReadWriteUtility readWriteUtility;

        private List<ActionSequenceItem> writePreOperations = new List<ActionSequenceItem>();

        /// <summary>
        /// Parameters written by the function, with their original values for the write back.
        /// </summary>
        public WriteBackParameters Parameters { get; set; }

        /// <summary>
        /// Steps put in front of every write sequence (for HART: user role, then write protection).
        /// </summary>
        public List<ActionSequenceItem> WritePreOperations
        {
            get { return this.writePreOperations; }
        }

        /// <summary>
        /// Handling of a device error: saves the changed parameters and asks the user.
        /// </summary>
        public ExceptionOperation ExceptionOperation { get; set; }

        /// <summary>
        /// Releases and restores the device user role.
        /// </summary>
        public UserRoleOperation UserRoleOperations { get; set; }

        /// <summary>
        /// True once the write protection was released for maintenance, so the exit restores it.
        /// </summary>
        public bool IsInMaintenance { get; set; }

        /// <summary>
        /// Configuration folder (relative path and tool license) given by the DTM.
        /// </summary>
        public ConfigFolderInfo Config { get; set; }

        /// <summary>
        /// Created on first access with this context and reused afterwards.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                if (this.readWriteUtility == null)
                {
                    this.readWriteUtility = new ReadWriteUtility(this);
                }
                return this.readWriteUtility;
            }
        }

        /// <summary>
        /// Sends the request and, while the reply reports a communication error (NW), sends it
        /// again, at most retryCount times in all. The callback gets the last reply.
        /// </summary>
        public void ProcessMessage<TRequest, TResponse>(TRequest request, Action<TResponse> callback, int retryCount)
            where TRequest : AdvanceFunctionRequestMessage
            where TResponse : AdvFuncResponseMessage
        {
            this.ProcessMessage<TRequest, TResponse>(request, (TResponse resp) =>
            {
                if (retryCount > 1 && resp != null && !resp.IsSucceed &&
                    resp.ErrorInfo != null && resp.ErrorInfo.Error == DataAccessError.NW)
                {
                    this.ProcessMessage<TRequest, TResponse>(request, callback, retryCount - 1);
                }
                else
                {
                    callback(resp);
                }
            });
        }

        /// <summary>
        /// A communication error ends the function: the exception operation saves the changed
        /// parameters to the rollback file and asks the user; once confirmed the function closes.
        /// Without an exception operation the function closes at once.
        /// </summary>
        public virtual void OnCommunicationHasError()
        {
            if (this.ExceptionOperation == null)
            {
                this.IsBusy = false;
                this.CloseFunction();
                return;
            }

            this.ExceptionOperation.EnterExceptionOperation((result, args) =>
            {
                this.IsBusy = false;
                this.CloseFunction();
            });
        }

        /// <summary>
        /// Path of a file in the device's configuration folder (Config.RelativePath under the
        /// common application data folder of the tool).
        /// </summary>
        public string GetConfigFilePath(string fileName)
        {
            string relativePath = (this.Config != null && this.Config.RelativePath != null) ? this.Config.RelativePath : string.Empty;
            return FilePathUtility.GetFilePath(relativePath, fileName);
        }

        /// <summary>
        /// Path of the license agreement file (its name is a resource) in the configuration folder.
        /// </summary>
        public string GetLicenseAgreementFilePath()
        {
            return this.GetConfigFilePath(Welbetor.IA.SELVATRA.Maintenance.Resources.Resources.License_Agreement_File_Name);
        }

        /// <summary>
        /// Device information shown by the function: parameter name to display label. The device
        /// protocol part gives the list.
        /// </summary>
        public virtual Dictionary<string, string> GetDeviceInfoParameterList()
        {
            return new Dictionary<string, string>();
        }
    }
}
