/*
 * Hosts a loop-test view for UI function 13. On init, one pool task creates the device, and only
 * if that succeeds a second task reads device information and sends a request with 0x0 and no
 * data. The reply callback takes the revision from response byte 7 and builds the LoopTestView on
 * the UI thread in LoopTestMainGrid. Close waits 3 s, closes the view, then waits on the
 * dispatcher for every pending async handle captured under a lock. WpfLoopTest4Function registers
 * the control as modal.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Functions;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Datatypes;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.QualeNor.Service;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// WpfLoopTest4Function.xaml の相互作用ロジック
    /// </summary>
    public partial class WpfLoopTest4FunctionControl : YWpfFunction
    {
        /// <summary>
        /// Set only in the dispatched reply callback; it stays null when device creation fails or
        /// no reply comes, and close checks for that.
        /// </summary>
        private LoopTestView loopTest;
        public WpfLoopTest4FunctionControl()
        {
            this.InitializeComponent();

        }

        /// <summary>
        /// Device creation runs on a pool task whose exceptions become false. Only a true result
        /// queues MainArea_Loaded on a second task. The caller never waits on either.
        /// </summary>
        public void UiInit()
        {
            Task<Boolean>.Factory.StartNew(() =>
            {
                try
                {
                    this.WpfFunction_Loaded();
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }).ContinueWith(result =>
            {
                if (result.Result == false)
                {
                    return;
                }
                try
                {
                    Task.Factory.StartNew(() =>
                    {
                        this.MainArea_Loaded();
                    });
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            });
        }

        private void WpfFunction_Loaded()
        {
            CreateDevice(true);

        }

        private void MainArea_Loaded()
        {
            string model = "EJX HART7";
            string manufacturer = "";
            string devTypeId = "0x3751";
            string devRev = "0x000a";
            string manufacturerName = "";
            string devRevName = "";

            // Being out parameters, these replace all the literals above with values from the
            // device information.
            ReadDeviceInformation(out model, out manufacturer, out devTypeId, out devRev, out manufacturerName, out devRevName);

            IWpfEddlCommunicateFunction mainWindow = this;
            // A successful reply sets devRev to response[7] as two hex digits, so 10 becomes "0a".
            // After a communication error devRev keeps the value already read, and the view is
            // still built.
            mainWindow.CommunicationDevice(0x0, null, delegate(byte[] response, byte responseCode, byte deviceStatus, CommunicationErrorData commError)
            {
                if (false == commError.IsCommunicationError)
                {
                    UInt32 devRevUinit32 = Convert.ToUInt32(response[7]);
                    devRev = devRevUinit32.ToString("x2");
                }
                // The view is a WPF element and this code starts on a pool task, so it is built
                // and added through a synchronous dispatch. The 13 matches the
                // DtmUserInterfaceFunction id below.
                DispatchCall(() =>
                {
                    loopTest = new LoopTestView(ref mainWindow, model, devTypeId, devRev, 13);
                    this.LoopTestMainGrid.Children.Add(loopTest);
                }, true);
            });
        }

        public override void OnDtmFunctionClose(ProgressCallback progress, Object asyncState)
        {
            try
            {
                if (this.loopTest != null)
                {
                    // The closing thread sleeps 3 s before the view is told to close, and errors
                    // are swallowed so the handle wait still runs.
                    System.Threading.Thread.Sleep(3000);
                    this.loopTest.FunctionClose();
                }
            }
            catch (Exception ex)
            {
            }
            try
            {
                // The snapshot is taken under the lock so the waits do not hold it. Each
                // incomplete handle is waited in 2 s slices until it signals, and then both lists
                // are emptied.
                List<IAsyncResult> messageHandles; lock (handles) { messageHandles = new List<IAsyncResult>(handles); }
                DispatchCall(() =>
                {
                    foreach (IAsyncResult handle in messageHandles)
                    {
                        if (false == handle.IsCompleted)
                        {
                            while (false == handle.AsyncWaitHandle.WaitOne(2000))
                            {
                            }
                        }
                    }
                    messageHandles.Clear();
                    lock (handles) { handles.Clear(); }
                }, true);
            }
            catch (Exception ex)
            {
            }

        }

        public override void OnDtmFunctionInit()
        {
            base.OnDtmFunctionInit();
            // UiInit only queues its tasks, so init returns before the device exists.
            try
            {
                UiInit();
            }
            catch (Exception ex)
            {
            }
        }

    }

    [DtmUserInterfaceFunction(13)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = true)]
    public class WpfLoopTest4Function : GuiFunction
    {
        /// <summary>
        /// Reads the attribute on this class, so IsModal = true makes isModal true before the
        /// control is returned.
        /// </summary>
        protected override IDtmFunctionControl CreateControl()
        {
            DtmUserInterfaceFunctionControlAttribute attr =
                 (DtmUserInterfaceFunctionControlAttribute)
                 Attribute.GetCustomAttribute(typeof(WpfLoopTest4Function),
                 typeof(DtmUserInterfaceFunctionControlAttribute));
            if (attr != null)
                this.isModal = attr.IsModal;

            return new WpfLoopTest4FunctionControl();
        }
    }
}
