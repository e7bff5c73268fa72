/*
 * Drives a HART device through a loop test: it reads the device's contact output setting and
 * writes a pulse value, a status value or a stop command. The public Read and Enter entry points
 * reset a step counter and go through ReadRequest or WriteRequest. Those two accept work only
 * while the reader is idle; they record the service state, raise commStateChange and hand over to
 * the base class. The base class then calls ReadVarNext or WriteVarNext step by step until one
 * returns true, and OnReadMemFinished puts the state back to idle. Three public flags choose which
 * write command WriteVarNext sends.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Windows.Forms;
using System.Resources;

using SDKTYPELIBLib;
using BelneDor;

namespace DTMPulseStatusLoopTest
{
	public class DYFReader: baseDeviceReader
	{
		/// <summary>
		/// Backing delegate for commStateChange; it is null while nothing is subscribed, so each
		/// raise below checks it first.
		/// </summary>
		private OnCommStateChange m_commStateChange;

		public event OnCommStateChange commStateChange
		{
			// Synchronized makes the accessor lock on this instance, so concurrent subscribe and
			// unsubscribe calls cannot lose handlers from the combined delegate.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_commStateChange += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_commStateChange -= value;
			}
		}

        /// <summary>
        /// Write selection flags, read at step 0 of WriteVarNext: bStopLoopTest wins over
        /// bTestPulseValue, and the status write is used when neither is set.
        /// </summary>
        public Boolean bTestPulseValue = false;
        public Boolean bStopLoopTest = false;
        public Boolean bTestStatusValue = false;

        // Member variable declaration
        protected int m_readPointer = 0;
		/// <summary>
		/// ReadRequest and WriteRequest run only from SVCSTATE_IDLE, and within this class only
		/// OnReadMemFinished sets the state back to idle. m_readPointer above counts the steps of
		/// the current request and is reset to 0 by each entry point.
		/// </summary>
		protected EnumServiceState _state = EnumServiceState.SVCSTATE_IDLE;

        //overridden from baseDeviceReader
        protected override void InitParList()
		{          
            //Test Output Pulse Value
            TStatusType status = TStatusType.ParStatusNoSupport;
            // Every parameter starts as ParStatusNoSupport; the last argument (4 for the float, 1
            // for each bool) matches the counts WriteVarNext passes with each test command.
            ParInfo parInfo = new ParInfo("test_output_pulse_value", status, "", TValueType.ValueTypeFloat, "Test Output Pulse Value", 4);
            m_parList.AddParameter(parInfo);

            //Test Output Status Value
            parInfo = new ParInfo("test_output_status_value", status, "", TValueType.ValueTypeBool, "Test Output Status Value", 1);
            m_parList.AddParameter(parInfo);

            //Write Protect
            parInfo = new ParInfo("write_protect", status, "", TValueType.ValueTypeBool, "Write Protect", 1);
            m_parList.AddParameter(parInfo);
        }
		
        //
        // Read Contact Output
        //
        protected virtual Boolean ReadContactOutput()
        {
            // In any other service state this step does not apply, so it reports final at once.
            if (_state != EnumServiceState.SVCSTATE_READ_CONTACT_OUTPUT)
            {
                return true;
            }

            Boolean b_final;
            ArrayList m_writeSendBuff;

            b_final = false;
            m_writeSendBuff = new ArrayList();
            m_replyPacket = new ArrayList();

            //Contact Output - response
            ParInfo parInfo;

            // This is a two-call sequence: with the pointer at 0 the command is sent and false is
            // returned, and the next call finds 1, falls to default and returns true.
            switch (m_readPointer)
            {
                case 0:
                    // The read carries no request data, so no send buffer is passed.
                    m_writeSendBuff = null;

                    parInfo = m_parList.GetItemByID("contact_output");
                    m_replyPacket.Add(parInfo); 
                    // Filler entry that takes the 13 reply bytes after the 1-byte contact_output
                    // value, giving the total of 14 passed to the command below.
                    parInfo = new ParInfo("dummy", TStatusType.InfoError, ":s", TValueType.ValueTypeOctet); //string length 13
                    parInfo.ByteLength = 13;
                    m_replyPacket.Add(parInfo);            

                    // m_currentCmd holds a separate HARTCommand built with the same arguments as
                    // the one sent.
                    m_currentCmd = new HARTCommand((int)HART_DYFCommands.DYF_CONTACT_OUTPUT, 0, 14);
                    m_comModule.DHrtPrmCmd(new HARTCommand((int)HART_DYFCommands.DYF_CONTACT_OUTPUT, 0, 14), m_writeSendBuff, m_replyPacket);
                    break;
                default:
                    b_final = true;
                    break;
            }

            m_readPointer++;
            return b_final;
        }

        //
        // Read/Write V2 Only parameter
        //
        public new void OnRead_Click()
        {
            // in case the reader is busy now
            if (IsBusy())
            {
                // A busy reader answers with a -1 finish event instead of queuing the read.
                ActionFinishEvent(this, new ReaderEventArgs(-1));
                return;
            }

            // clear other message if any
            UpdateStatusEvent(this, new ReaderEventArgs(""));

            // refresh param values
            m_readPointer = 0;

			// Byte order is set before the request is made; ReadVarNext sets it again for each
			// step.
			m_comModule.ReverseByteOrder = false;

            // send message asynchronously
            ReadRequest(EnumServiceState.SVCSTATE_READ_CONTACT_OUTPUT);
        }

        /// <summary>
        /// Like OnRead_Click, this hides the base member with new, so only calls made through a
        /// DYFReader reference run it; it starts a write that WriteVarNext carries out according to
        /// the three flags.
        /// </summary>
        public new void OnEnter_Press()
        {
            // in case the reader is busy now
            if (IsBusy())
            {
                ActionFinishEvent(this, new ReaderEventArgs(-1));
                return;
            }

            // clear other message if any
            UpdateStatusEvent(this, new ReaderEventArgs(""));

            // refresh param values
            m_readPointer = 0;

			m_comModule.ReverseByteOrder = false;

            // send message asynchronously
            WriteRequest(EnumServiceState.SVCSTATE_WRITE_PARAM);
        }

        //
        // Write the parameter value(s) to the device
        //
        protected override Boolean WriteVarNext()
        {
            Boolean b_final;
            ArrayList writeSendBuff;

            b_final = false;
            writeSendBuff = new ArrayList();
            m_replyPacket = new ArrayList();

            ParInfo parInfo;

            // Only one step: step 0 sends the chosen command and returns false, and the following
            // call returns true.
            switch (m_readPointer)
            {
                case 0:
                    // Stop loop test
                    if (this.bStopLoopTest)
                    {
                        // Stop needs no data, so both counts are 0 and both buffers stay empty.
                        m_currentCmd = new HARTCommand((int)HART_DYFCommands.DYF_STOP_LOOP_TEST, 0, 0);
                        m_comModule.DHrtPrmCmd(new HARTCommand((int)HART_DYFCommands.DYF_STOP_LOOP_TEST, 0, 0), writeSendBuff, m_replyPacket);

                    }
                    // test pulse
                    else if (this.bTestPulseValue)
                    {
                        parInfo = m_parList.GetItemByID("test_output_pulse_value");

                        // Unless the user is editing the value, EditValue is loaded from Value so
                        // that the write sends the stored value.
                        if ((parInfo.Status & TStatusType.StatusEditing) == 0)
                        {
                            parInfo.EditValue = parInfo.Value;
                        }

                        // The same ParInfo goes into the send buffer and the reply packet, so the
                        // 4-byte reply lands back in the pulse parameter.
                        writeSendBuff.Add(parInfo);
                        m_replyPacket.Add(parInfo);
                        m_currentCmd = new HARTCommand((int)HART_DYFCommands.DYF_PULSE_LOOP_TEST, 4, 4);
                        m_comModule.DHrtPrmCmd(new HARTCommand((int)HART_DYFCommands.DYF_PULSE_LOOP_TEST, 4, 4), writeSendBuff, m_replyPacket);                        
                    }
                    else
                    {
                        parInfo = m_parList.GetItemByID("test_output_status_value");

                        if ((parInfo.Status & TStatusType.StatusEditing) == 0)
                        {
                            parInfo.EditValue = parInfo.Value;
                        }

                        writeSendBuff.Add(parInfo);
                        m_replyPacket.Add(parInfo);
                        // The status test sends 1 byte and expects 1 back, matching the bool
                        // parameter's length.
                        m_currentCmd = new HARTCommand((int)HART_DYFCommands.DYF_STATUS_LOOP_TEST, 1, 1);
                        m_comModule.DHrtPrmCmd(new HARTCommand((int)HART_DYFCommands.DYF_STATUS_LOOP_TEST, 1, 1), writeSendBuff, m_replyPacket);
                    }

                    break;
                default:
                    b_final = true;
                    break;
            }

            m_readPointer++;
            return b_final;
        }

        //
        // Read the parameter value(s) from the device
        //
        protected override Boolean ReadVarNext()
        {
            Boolean b_final = true;

            m_comModule.ReverseByteOrder = false;

            // handle reading request step by step
            switch (_state)
            {
                // contact output
                case EnumServiceState.SVCSTATE_READ_CONTACT_OUTPUT:
                    // Returns false after sending the command and true on the following call,
                    // which ends the read.
                    b_final = ReadContactOutput();
                    break;

                // States with no read step, write states included, return the initial true and end
                // the read at once.
                default:
                    break;
            }
            return b_final;
        }

        protected void ReadRequest(EnumServiceState s)
        {
            // A request made while another is active is dropped, and callers get no event.
            if (_state != EnumServiceState.SVCSTATE_IDLE)
            {
                return;
            }

            _state = s;
            // Subscribers see the new state before the base class starts the transfer.
            if (m_commStateChange != null)
            {
                m_commStateChange(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.AsyncStateChange, _state));
            }
            ReadParamFromDevice();
        }

        protected void WriteRequest(EnumServiceState s)
        {
            if (_state != EnumServiceState.SVCSTATE_IDLE)
            {
                return;
            }

            _state = s;
            if (m_commStateChange != null)
            {
                m_commStateChange(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.AsyncStateChange, _state));
            }
            WriteParamToDevice();
        }

        protected override void OnReadMemFinished(int errorType)
        {
            base.OnReadMemFinished(errorType);
            // The state returns to idle only after the base class has handled the finish, so the
            // next ReadRequest or WriteRequest is accepted, and subscribers are told.
            _state = EnumServiceState.SVCSTATE_IDLE;
            if (m_commStateChange != null)
            {
                // return to IDLE state
                m_commStateChange(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.AsyncStateChange, _state));
            }
        }
	}
}
