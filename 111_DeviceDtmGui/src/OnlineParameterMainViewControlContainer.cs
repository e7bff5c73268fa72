/*
 * Picks which concrete parameter view to host from the device model string, adds it as a child,
 * hands it the GuiFunction, and then forwards the framework's lifecycle, event and action
 * callbacks to it. The online container uses a touch view for models containing "simple". The
 * offline container shows a "Not Supported" placeholder for models containing "simple dtm". Both
 * checks compare in lower case. The inner view is built only in OnDtmFunctionInit, so every
 * forwarding method except the label change and DispatchCall needs init to have run first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Datatypes;
using System.Windows.Media.Animation;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.QualeNor.Service;

namespace DeviceDtm.Gui
{
	public class OnlineParameterMainViewControlContainer : YWpfFunction
	{
		/// <summary>
		/// Kept from the constructor because the inner view does not exist yet; it is handed over
		/// by SetFunction once InitialFunction builds the view.
		/// </summary>
		GuiFunction GuiFunction = null;
		/// <summary>
		/// Inner view chosen in InitialFunction; it stays null until OnDtmFunctionInit runs.
		/// </summary>
		YWpfFunction function = null;
		public OnlineParameterMainViewControlContainer(GuiFunction GuiFunction)
		{
			this.GuiFunction = GuiFunction;
		}

		private void InitialFunction()
		{
			string model, manufacturer, devTypeId, devRev, manufacturerName, devRevName;
			this.ReadDeviceInformation(out model, out manufacturer, out devTypeId, out devRev,
				out manufacturerName, out devRevName);

			// Lower-casing makes the test case-insensitive, so "Simple Meter" and "SIMPLE DTM"
			// both get the touch view here.
			if (!model.ToLower().Contains("simple"))
			{
				function = new OnlineParameterMainViewControl();
			}
			else
			{
				function = new DeviceDtm.Gui.TouchViews.OnlineParameterView();
			}
			this.AddChild(function);
			function.SetFunction(this.GuiFunction);
		}
		public override void OnDtmSystemGuiLabelChanged()
		{
			if (this.function != null)
			{
				this.function.OnDtmSystemGuiLabelChanged();
			}
		}
		/// <summary>
		/// Builds and attaches the inner view before letting it run its own init, so the view
		/// already holds the GuiFunction when its init starts.
		/// </summary>
		public override void OnDtmFunctionInit()
		{
			this.InitialFunction();
			this.function.OnDtmFunctionInit();
		}

		/// <summary>
		/// Like the other forwarders below, this needs OnDtmFunctionInit to have run, because
		/// function is dereferenced without a null check.
		/// </summary>
		public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
		{
			this.function.OnDtmFunctionClose(progress, asyncState);
		}

		public override void OnDtmSpecificEventOccurred(global::Fdt.Dtm.DtmEventMessage eventMessage)
		{
			this.function.OnDtmSpecificEventOccurred(eventMessage);
		}
		public override void InvokeStandardAction(global::Fdt.Dtm.Functions.StandardActionId action)
		{
			this.function.InvokeStandardAction(action);
		}
		public override void InvokeCustomAction(int actionId)
		{
			this.function.InvokeCustomAction(actionId);
		}
		/// <summary>
		/// Before init there is no inner view, so dispatch requests fall back to the base
		/// implementation instead of being dropped.
		/// </summary>
		public override void DispatchCall(Action action, bool synchronously = false)
		{
			if (this.function != null)
			{
				this.function.DispatchCall(action, synchronously);
			}
			else
			{
				base.DispatchCall(action, synchronously);
			}
		}

		public override void OnUseOfOnlineFunctionAllowedChanged(Boolean allowed, String errorMessage, DeviceTypeCheckResult devTypeChkResult)
		{
			this.function.OnUseOfOnlineFunctionAllowedChanged(allowed, errorMessage, devTypeChkResult);
		}
	}
	public class OfflineParameterMainViewControlContainer : YWpfFunction
	{
		GuiFunction GuiFunction = null;
		YWpfFunction function = null;
		public OfflineParameterMainViewControlContainer(GuiFunction GuiFunction)
		{
			this.GuiFunction = GuiFunction;
		}

		private void InitialFunction()
		{
			string model, manufacturer, devTypeId, devRev, manufacturerName, devRevName;
			this.ReadDeviceInformation(out model, out manufacturer, out devTypeId, out devRev,
				out manufacturerName, out devRevName);

			// The longer "simple dtm" substring means a model such as "Simple Meter" gets the
			// touch view online but still gets the full OfflineParameterMainViewControl here.
			if (!model.ToLower().Contains("simple dtm"))
			{
				function = new OfflineParameterMainViewControl();
			}
			else
			{
				function = new OfflineParameterNotSupportViewControl();
			}
			this.AddChild(function);
			function.SetFunction(this.GuiFunction);
		}
		public override void OnDtmSystemGuiLabelChanged()
		{
			if (this.function != null)
			{
				this.function.OnDtmSystemGuiLabelChanged();
			}
		}
		public override void OnDtmFunctionInit()
		{
			this.InitialFunction();
			this.function.OnDtmFunctionInit();
		}

		public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
		{
			this.function.OnDtmFunctionClose(progress, asyncState);
		}

		public override void OnDtmSpecificEventOccurred(global::Fdt.Dtm.DtmEventMessage eventMessage)
		{
			this.function.OnDtmSpecificEventOccurred(eventMessage);
		}
		public override void InvokeStandardAction(global::Fdt.Dtm.Functions.StandardActionId action)
		{
			this.function.InvokeStandardAction(action);
		}
		public override void InvokeCustomAction(int actionId)
		{
			this.function.InvokeCustomAction(actionId);
		}
		public override void DispatchCall(Action action, bool synchronously = false)
		{
			if (this.function != null)
			{
				this.function.DispatchCall(action, synchronously);
			}
			else
			{
				base.DispatchCall(action, synchronously);
			}
		}

		public override void OnUseOfOnlineFunctionAllowedChanged(Boolean allowed, String errorMessage, DeviceTypeCheckResult devTypeChkResult)
		{
			this.function.OnUseOfOnlineFunctionAllowedChanged(allowed, errorMessage, devTypeChkResult);
		}
	}

	/// <summary>
	/// Placeholder for the offline container: a centred "Not Supported" text at font size 30,
	/// offering only Close and Help.
	/// </summary>
	public class OfflineParameterNotSupportViewControl : YWpfFunction
	{
		public OfflineParameterNotSupportViewControl()
		{
			this.AddChild(new ContentControl() { Content = new TextBlock() { Text = "Not Supported", HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Center, FontSize = 30 } });
		}

		public override void OnDtmFunctionInit()
		{
			// Registers only Close and Help, each with false as the first StandardActionItem
			// argument, before base init runs.
			FdtList<StandardActionItem> StandardActions = new FdtList<global::Fdt.Dtm.Functions.StandardActionItem>();
			StandardActions.Add(new global::Fdt.Dtm.Functions.StandardActionItem(false, global::Fdt.Dtm.Functions.StandardActionId.Close));
			StandardActions.Add(new global::Fdt.Dtm.Functions.StandardActionItem(false, global::Fdt.Dtm.Functions.StandardActionId.Help));
			this.Function.SetStandardActions(StandardActions);
			base.OnDtmFunctionInit();
		}

		/// <summary>
		/// Left empty, so changes in online permission do not affect the placeholder.
		/// </summary>
		public override void OnUseOfOnlineFunctionAllowedChanged(Boolean allowed, String errorMessage, DeviceTypeCheckResult devTypeChkResult)
		{

		}
	}
}
