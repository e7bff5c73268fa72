/*
 * Checks a tool license with the device through the context's ReadWriteUtility and saves a key
 * that passes to the registry. OnStartupCheckActivate reads the saved key. If the key is blank it
 * reports false without contacting the device; otherwise it hands the key to CheckActivateState.
 * CheckActivateState sends one ActivateRequestMessage. On success it writes the key back before
 * invoking the caller's callback, which may be null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.SELVATRA.Maintenance.Resources;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Activation
{
    public class ActivateOperationModel
    {
        private MaintenanceFunctionContext functionContext;

        public ActivateOperationModel(MaintenanceFunctionContext functionContext)
        {
            this.functionContext = functionContext;
        }

        public MaintenanceFunctionContext FunctionContext
        {
            get
            {
                return functionContext;
            }
        }

        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                return FunctionContext.ReadWriteUtility;
            }
        }

        public void OnStartupCheckActivate(Action<bool> onActivate)
        {
            string k = RegistryUtilility.RetrieveToolLicense();
            // The Trim test makes a key of only spaces count as missing, so a saved "   " reports
            // false at once.
            if (!string.IsNullOrEmpty(k) && !string.IsNullOrEmpty(k.Trim()))
            {
                this.CheckActivateState(k, r =>
                {
                    if (onActivate != null)
                    {
                        onActivate(r);
                    }
                });
            }
            else
            {
                if (onActivate != null)
                {
                    onActivate(false);
                }
            }
        }

        public void CheckActivateState(string license, Action<bool> onChecked)
        {
            // Each request carries a fresh Guid. The result reaches the caller only through this
            // callback, never as a return value.
            ReadWriteUtility.UpdateActivateState(
                new ActivateRequestMessage(Guid.NewGuid(), license), (r, l) =>
                {
                    if (r)
                    {
                        try
                        {
                            // Only a key the device accepted is stored, so the next startup check
                            // can reuse it. A failed write is swallowed, and the caller still
                            // receives true.
                            RegistryUtilility.WriteToolLicenseKey(license);
                        }
                        catch (Exception)
                        {

                        }
                    }
                    if (onChecked != null)
                    {
                        onChecked(r);
                    }
                });
        }
    }
}
