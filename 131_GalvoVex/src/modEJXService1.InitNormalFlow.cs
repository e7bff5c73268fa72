using System;

using BelneDor;

namespace GalvoVex
{
    public partial class modEJXService1
    {
        /// <summary>
        /// Runs once the service password has been accepted: ties the reader for the transmitter
        /// model to the host's HART communication and starts the upload, whose report the panel
        /// writes when the reader finishes. An initialization string naming EJX910 selects the
        /// EJX910 reader and report; any other string the EJX ones.
        /// </summary>
        private void InitNormalFlow(bool bAuthenticatedUser)
        {
            if (!bAuthenticatedUser)
                return;

            //For Async Communications
            m_SDKAsyncStatus = new AsyncStatus();
            m_comModule = new EJXHartCmm(m_SDKAsyncStatus);
            m_comModuleSDK = m_comModule;
            m_comModuleSDK.Initialize(m_moduleID, (int)m_lFunctionId, m_bstrInitialization, m_SDKManager);

            bool bEJX910 = m_bstrInitialization != null &&
                m_bstrInitialization.IndexOf("EJX910", StringComparison.OrdinalIgnoreCase) >= 0;
            if (bEJX910)
                m_deviceReader = new EJX910Reader();
            else
                m_deviceReader = new EJXReader();

            m_SDKAsyncStatus.asyncResult += new AsyncResultHandler(m_deviceReader.SDKAsyncStatus_asyncResult);
            m_deviceReader.PopulateParamList(m_parList);
            m_deviceReader.Initialize(m_comModuleSDK, m_comModule);

            // The panel decodes the list the reader fills.
            ctlService1Panel1.m_parList = m_parList;
            m_deviceReader.updateStatus += new OnUpdateStatus(ctlService1Panel1.StatusUpdateHandler);
            if (bEJX910)
                m_deviceReader.actionFinish += new OnActionFinish(ctlService1Panel1.ReadFinishHandler_EJX910);
            else
                m_deviceReader.actionFinish += new OnActionFinish(ctlService1Panel1.ReadFinishHandler);

            m_deviceReader.ReadRequest();
        }
    }
}
