/*
 * A modal WPF dialog that shows one step of a device method and sends the user's answer back
 * through DtmUiMessaging. The nested MethodExecMainView function sends a
 * TriggerMethodInfoRequestMessage in Initialize and creates this control. Each
 * MethodContentsUpdateMessage replaces the single child of ContentsArea with a message, value-edit
 * or menu view and records the contents type. The ok and abort handlers, and the auto-acknowledge
 * timer, read that view's result through IMethodManager and send a
 * MethodResultsUpdateRequestMessage. When the send completes, they set the modal result and
 * request close on the dispatcher.
 */
using System;
using DeviceDtm.Dtm.Messages;
using Fdt;
using Fdt.Deployment;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DeviceDtm.Dtm;
using Welbetor.Dtm.EddlViewControl.MethodDialog;

namespace DeviceDtm.Gui
{
	public partial class MethodExecMainViewControl
		: YWpfFunction
	{
		/// <summary>
		/// Stays Message until the first content update and is sent back in every result message.
		/// </summary>
		MethodType _contentsType = MethodType.Message;

		/// <summary>
		/// Counts down the seconds before a no-acknowledge message view is answered automatically.
		/// </summary>
		DispatcherTimer _delayTimer;

		public MethodExecMainViewControl()
		{

			this.InitializeComponent();

			_delayTimer = new DispatcherTimer();
			_delayTimer.Tick += delay_Tick;
		}

		private void ok_Click(object sender, RoutedEventArgs e)
		{
			performOk();
		}

		private void performOk()
		{
			// Disabling both buttons before the asynchronous send keeps further clicks from
			// sending a second result while the first is pending.
			button1.IsEnabled = false;
			button2.IsEnabled = false;

			// Stopping the timer keeps a later tick from calling performOk again after a manual
			// answer.
			if (_delayTimer.IsEnabled)
			{
				_delayTimer.Stop();
			}

			// Each content update clears ContentsArea before adding its view, so index 0 is the
			// view shown last.
			var view = ContentsArea.Children[0] as IMethodManager;
			var val = view.GetResult();

			FdtList<DtmRequestMessage> messageList;

			// The last constructor argument is true only for a SelectFromMenuViewBitEnum view; the
			// abort path always passes false.
			var tmpView = view as SelectFromMenuViewBitEnum;
			if (tmpView != null)
			{
				messageList = new FdtList<DtmRequestMessage>
								{
									new MethodResultsUpdateRequestMessage(_contentsType, 
										(int)MethodResultType.OK,
										val,
										true)
								};
			}
			else
			{
				messageList = new FdtList<DtmRequestMessage>
								{
									new MethodResultsUpdateRequestMessage(_contentsType, 
										(int)MethodResultType.OK,
										val,
										false)
								};
			}

			// The completion callback ignores send failures, so the dialog still closes when
			// delivery fails, then uses DispatchCall to set the result and close.
			DtmUiMessaging.BeginSendMessages(
				messageList,
				null,
				(asyncStartDtm) =>
				{
					try
					{
						// end the operation
						DtmUiMessaging.EndSendMessages(asyncStartDtm);
					}
					catch (Exception)
					{
						// nothing to do
					}

					DispatchCall(
						() =>
						{
							try
							{
								// set result
								Function.SetModalResult(new FunctionResult());

								// close
								Function.SendCloseRequest();
							}
							catch (Exception)
							{
								// no operation
							}
						},
						true);
				},
				null);
		}

		private void abort_Click(object sender, RoutedEventArgs e)
		{
			button1.IsEnabled = false;
			button2.IsEnabled = false;

			if (_delayTimer.IsEnabled)
			{
				_delayTimer.Stop();
			}

			var view = ContentsArea.Children[0] as IMethodManager;
			var val = view.GetResult();

			// Same sequence as performOk, except that MethodResultType.Cancel is sent; the view's
			// current result is still included.
			var messageList = new FdtList<DtmRequestMessage>
			{
				new MethodResultsUpdateRequestMessage(_contentsType, (int)MethodResultType.Cancel, val, false)
			};

			DtmUiMessaging.BeginSendMessages(
				messageList,
				null,
				(asyncStartDtm) =>
				{
					try
					{
						// end the operation
						DtmUiMessaging.EndSendMessages(asyncStartDtm);
					}
					catch (Exception)
					{
						// nothing to do
					}

					DispatchCall(
						() =>
						{
							try
							{
								// set result
								Function.SetModalResult(new FunctionResult());

								// close
								Function.SendCloseRequest();
							}
							catch (Exception)
							{
								// no operation
							}
						},
						true);
				},
				null);	
		}

		private void delay_Tick(object sender, EventArgs e)
		{
			// A tick acts like the ok handler, and performOk stops the timer, so it fires at most
			// once per message.
			performOk();
		}

		/// <summary>
		/// Handles encapsulated DTM messages that this UI is subscribed for.
		/// </summary>
		/// <param name="message"></param>
		public override void OnDtmSpecificEventOccurred(DtmEventMessage message)
		{
			if (message is MethodContentsUpdateMessage)
			{
				var tmp = (MethodContentsUpdateMessage)message;

				_contentsType = tmp.ContentsType;

				// Message and EditDeviceValue get their own views; any other contents type is
				// shown as a menu selection.
				if (_contentsType == MethodType.Message)
				{
					DispMessageView view = new DispMessageView();
					view.Create(tmp.Title, tmp.Text, tmp.NoAck);

					ContentsArea.Children.Clear();
					ContentsArea.Children.Add(view);

					// A nonzero NoAck is a count of seconds. For example, NoAck 5 hides both
					// buttons, sets Interval to 0:00:05 and runs performOk five seconds later.
					if (tmp.NoAck != 0)
					{
						button2.Visibility = Visibility.Collapsed;
						button1.Visibility = Visibility.Collapsed;

						_delayTimer.Interval = new TimeSpan(0, 0, tmp.NoAck);

						_delayTimer.Start();
					}
					else
					{
						// With acknowledgement required, button2 gets the focus.
						button2.Focusable = true;
						button2.Focus();
					}
				}
				else if (_contentsType == MethodType.EditDeviceValue)
				{
					EditDeviceValueView view = new EditDeviceValueView();
					view.Create(tmp.Title, tmp.Text, tmp.Vari, tmp.Val, tmp.Unit, tmp.Type);

					ContentsArea.Children.Clear();
					ContentsArea.Children.Add(view);

					view.SetInitialFocus();
				}
				else
				{
					// A null BitValue selects the plain menu view; otherwise the bit-enum view
					// receives the bit value as well.
					if (tmp.BitValue == null)
					{
						SelectFromMenuView view = new SelectFromMenuView();
						view.Create(tmp.Title, tmp.Text, tmp.SelectList, tmp.Answer);

						ContentsArea.Children.Clear();
						ContentsArea.Children.Add(view);

						view.SetInitialFocus();
					}
					else
					{
						var view = new SelectFromMenuViewBitEnum();
						view.Create(tmp.Title, tmp.Text, tmp.SelectList, tmp.BitValue, tmp.Answer);

						ContentsArea.Children.Clear();
						ContentsArea.Children.Add(view);

						view.SetInitialFocus();
					}
				}
			}
		}

		/// <summary>
		/// Handles the close request, is called async.
		/// Provides an easy way to override the default close procedure.
		/// </summary>
		/// <param name="progress">Optional callback to provide progress report.</param>
		/// <param name="asyncState">Optional user object, is passed to the async callback.</param>
		public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
		{
			// call base
			base.OnDtmFunctionClose(progress, asyncState);

			if (_delayTimer == null)
			{
				return;
			}

			// Stopping a running timer keeps a pending auto-acknowledge tick from running
			// performOk while the function closes.
			if (_delayTimer.IsEnabled)
			{
				_delayTimer.Stop();
			}
		}

		/// <summary>
		/// This function class provides an instance of this user control.
		/// </summary>
		[DtmUserInterfaceFunctionControlAttribute(UiControlType.Wpf, IsModal = true)]
		[DtmUserInterfaceFunctionAttribute(2000)]
		public class MethodExecMainView
			: GuiFunction
		{
			/// <summary>
			/// Initialize the GUI procedure
			/// </summary>
			protected override void Initialize()
			{
				FdtList<DtmRequestMessage> messageList = new FdtList<DtmRequestMessage>
				{
					new TriggerMethodInfoRequestMessage()
				};

				// EndSendMessages waits for the send to finish, and any exception is ignored so
				// that control creation still proceeds.
				IAsyncResult asyncResult = DtmUiMessaging.BeginSendMessages(messageList, null, null, null);
				try
				{
					// end the operation
					DtmUiMessaging.EndSendMessages(asyncResult);
				}
				catch (Exception)
				{
					// nothing to do
				}
			}

			/// <summary>
			/// Create the control for this function
			/// </summary>
			/// <returns>Instance of the function control</returns>
			protected override IDtmFunctionControl CreateControl()
			{
				// IsModal is read from this class's own attribute, which sets it to true, and
				// stored in the inherited isModal.
				DtmUserInterfaceFunctionControlAttribute sttt = (DtmUserInterfaceFunctionControlAttribute)Attribute.GetCustomAttribute(typeof(MethodExecMainView), typeof(DtmUserInterfaceFunctionControlAttribute));
				if (sttt != null)
				{
					// set modal state
					isModal = sttt.IsModal;
				}

				return new MethodExecMainViewControl();
			}
		}
	}
}
