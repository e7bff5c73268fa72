/*
 * Reads identity, calibration and diagnostic values from a device in fixed step sequences, one
 * request per call, and fills a shared parameter list with the replies. The public entry methods
 * start a sequence only from IDLE. Each one sets _state, announces it through commStateChangeEvent
 * and calls ReadParamFromDevice. ReadVarNext then routes each step by _state to ReadMemoryNext,
 * ReadDataAtAddr or ResetRecover. m_readPointer, offset and count are shared by these methods and
 * track which step is next and what progress text to show.
 */
using System;
using System.Collections;
using BelneDor;

namespace LorreLor
{
	public class EJXReader : mainEJXReader
	{
				public EJXReader()
		{
		}
		#region comm_function
		/// <summary>
		/// Registers every device field with its display format, value type and byte width (the
		/// last argument). The widths must match the reply layouts in ReadMemoryNext; for example,
		/// soft_rev 4 + dummy 14 + mftr_date 3 + style_no 4 = 25, the reply length of command 178.
		/// </summary>
		protected override void InitParList()
		{
			TStatusType status = TStatusType.MOD_OP;
			ParInfo par= new ParInfo("style_no",status,":0.00",TValueType.FLOAT, "Style No.", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("serial_no",status,":s",TValueType.STRING, "Serial No.", 12);
			m_parList.AddParameter(par);
			par = new ParInfo("mftr_date",status,":d",TValueType.TIME, "Mftr. Date", 3);
			m_parList.AddParameter(par);
			par = new ParInfo("extra_no",status,":s",TValueType.STRING, "Extra No.", 12);
			m_parList.AddParameter(par);
			par = new ParInfo("cap_sn",status,":s",TValueType.STRING, "Cap sn", 12);
			m_parList.AddParameter(par);
			par = new ParInfo("cap_date",status,":d",TValueType.TIME, "Cap date", 3);
			m_parList.AddParameter(par); 
			par = new ParInfo("cap_rev",status,":0.00",TValueType.FLOAT, "Cap rev", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("cap_info",status,":s",TValueType.STRING, "Cap info.", 6);
			m_parList.AddParameter(par);
			par = new ParInfo("soft_rev",status,":0.00",TValueType.FLOAT, "Soft rev", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("sens_sn",status,":s",TValueType.STRING, "Sens sn", 12);
			m_parList.AddParameter(par);
			par = new ParInfo("sens_date",status,":d",TValueType.TIME, "Sens date", 3);
			m_parList.AddParameter(par);
			par = new ParInfo("driver_sn",status,":s",TValueType.STRING, "Driver sn", 6);
			m_parList.AddParameter(par);
			par = new ParInfo("driver_date",status,":d",TValueType.TIME, "Driver date", 3);
			m_parList.AddParameter(par);
			par = new ParInfo("amp_sn",status,":s",TValueType.STRING, "Amp sn", 6);
			m_parList.AddParameter(par);
			par = new ParInfo("amp_date",status,":d",TValueType.TIME, "Amp date", 3);
			m_parList.AddParameter(par); 
			par = new ParInfo("amp_rev",status,":0.00",TValueType.FLOAT, "Amp rev", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("amp_info",status,":s",TValueType.STRING, "Amp info.", 6);
			m_parList.AddParameter(par);
			par = new ParInfo("fc",status,"",TValueType.FLOAT, "Fc (Hz)", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("fr",status,"",TValueType.FLOAT, "Fr (Hz)", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("fts",status,"",TValueType.FLOAT, "Fts (Hz)", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("fta",status,"",TValueType.FLOAT, "Fta (Hz)", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("dp_comp",status,"",TValueType.FLOAT, "DP comp", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("sp_comp",status,"",TValueType.FLOAT, "SP comp", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("x",status,"",TValueType.FLOAT, "X", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("y",status,"",TValueType.FLOAT, "Y", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("dp_adj",status,"",TValueType.FLOAT, "DP adj", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("sp_adj",status,"",TValueType.FLOAT, "SP adj", 4);
			m_parList.AddParameter(par); 
			par = new ParInfo("dp_a_rate",status,"",TValueType.FLOAT, "DP A rate", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("dp_b_rate",status,"",TValueType.FLOAT, "DP B rate", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("dp_c_rate",status,"",TValueType.FLOAT, "DP C rate", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("sp_rate",status,"",TValueType.FLOAT, "SP rate", 4);
			m_parList.AddParameter(par);
			par = new ParInfo("recover_count",status,"",TValueType.INT, "Recover Count",1);
			m_parList.AddParameter(par);
			
			// The memory-read address, length and data entries are kept in fields because
			// ReadDataAtAddr puts these same objects in both its request and its reply lists.
			// Their widths, 3 + 1 + 4, add up to the 8 used by command 238.
			pInfoAddr = new ParInfo("read_memory_addr", TStatusType.MOD_CONFIG, "", TValueType.INT32, "Address", 3);
			pInfoLen = new ParInfo("read_memory_len", TStatusType.MOD_CONFIG, "", TValueType.INT, "Length", 1);
			pInfoData = new ParInfo("read_memory_data", TStatusType.MOD_COMMAND, "", TValueType.HEX_STRING, "Data", 4);
			m_parList.AddParameter(pInfoAddr);
			m_parList.AddParameter(pInfoLen);
			m_parList.AddParameter(pInfoData);
		}
		/// <summary>
		/// Starts the full nine-step read. A call made while any other sequence is running is
		/// ignored without any notice.
		/// </summary>
		public override void UploadAllParameters()
		{
			if (_state != EnumService2State.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			_state= EnumService2State.SVCSTATE_READ_PARAM;
			this.commStateChangeEvent( this, new AsyncStatusEventArgs(TAsyncStatusEventArg.REQSTAT_ACCEPT, _state));
			ReadParamFromDevice();

		}
		/// <summary>
		/// Sends the request for the current step and advances m_readPointer. It returns false
		/// while a command has been sent and true once the pointer is past 8. The default branch
		/// does not advance the pointer, so later calls keep returning true.
		/// </summary>
		public bool ReadMemoryNext()
		{
			string disp;
			if ((m_readPointer >= 0) && (m_readPointer <= 8))
			{
				// Progress is relative to the sequence start. With offset 0 and count 9, pointer 0
				// shows "1/9"; with offset 5 and count 3, pointer 7 shows "3/3".
				disp = "Now uploading... " + (m_readPointer - offset + 1) + "/" + count;
				this.UpdateStatusEvent( this, new ReaderEventArgs( disp ));
			}
			ArrayList reqPacket = new ArrayList();
			m_replyPacket = new ArrayList();
			// Placeholder that takes up reply bytes not stored in any named parameter. It is
			// created on each call because its ByteLength is set per step.
			ParInfo dummy = new ParInfo("dummy", TStatusType.MOD_IDENT, ":s", TValueType.BINARY_STRING);
			ParInfo pInfo;
			switch (m_readPointer)
			{
				case 0:
					reqPacket = null;
					pInfo = m_parList.GetItemByID("serial_no");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("extra_no");
					m_replyPacket.Add(pInfo);
					// The reply widths serial_no 12 + extra_no 12 add up to 24, the last argument.
					// Each later step keeps this same sum: 25, 25, 19, 24, 24, 24, 17 and 1.
					m_currentCmd = new HARTCommand((Byte)(177),0, 24);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(177),0, 24), reqPacket, m_replyPacket);
					break;
				case 1:
					reqPacket = null;
					pInfo = m_parList.GetItemByID("soft_rev");
					m_replyPacket.Add(pInfo);
					// Skips 14 bytes between soft_rev and mftr_date.
					dummy.ByteLength = 14;
					m_replyPacket.Add(dummy);
					pInfo = m_parList.GetItemByID("mftr_date");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("style_no");
					m_replyPacket.Add(pInfo);
					m_currentCmd = new HARTCommand((Byte)(178),0, 25);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(178),0, 25), reqPacket, m_replyPacket);
					break;
				case 2:
					reqPacket = null;
					pInfo = m_parList.GetItemByID("cap_sn");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("cap_date");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("cap_rev");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("cap_info");
					m_replyPacket.Add(pInfo);
					m_currentCmd = new HARTCommand((Byte)(216),0, 25);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(216),0, 25), reqPacket, m_replyPacket);
					break;
				case 3:
					reqPacket = null;
					pInfo = m_parList.GetItemByID("amp_sn");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("amp_date");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("amp_rev");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("amp_info");
					m_replyPacket.Add(pInfo);
					m_currentCmd = new HARTCommand((Byte)(218),0, 19);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(218),0, 19), reqPacket, m_replyPacket);
					break;
				case 4:
					reqPacket = null;
					pInfo = m_parList.GetItemByID("sens_sn");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("sens_date");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("driver_sn");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("driver_date");
					m_replyPacket.Add(pInfo);
					m_currentCmd = new HARTCommand((Byte)(220),0, 24);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(220),0, 24), reqPacket, m_replyPacket);
					break;
				case 5:
					reqPacket = null;
					pInfo = m_parList.GetItemByID("fc");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("fr");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("fta");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("fts");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("dp_comp");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("sp_comp");
					m_replyPacket.Add(pInfo);
					m_currentCmd = new HARTCommand((Byte)(234),0, 24);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(234),0, 24), reqPacket, m_replyPacket);
					break;
				case 6:
					reqPacket = null;
					pInfo = m_parList.GetItemByID("x");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("y");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("dp_adj");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("sp_adj");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("dp_a_rate");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("dp_b_rate");
					m_replyPacket.Add(pInfo);
					m_currentCmd = new HARTCommand((Byte)(235),0, 24);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(235),0, 24), reqPacket, m_replyPacket);
					break;
				case 7:
					reqPacket = null;
					// The first 9 bytes of the command 236 reply are skipped; 9 + 4 + 4 = 17.
					dummy.ByteLength = 9;
					m_replyPacket.Add(dummy);
					pInfo = m_parList.GetItemByID("dp_c_rate");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("sp_rate");
					m_replyPacket.Add(pInfo);
					m_currentCmd = new HARTCommand((Byte)(236),0, 17);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(236),0, 17), reqPacket, m_replyPacket);
					break;
				case 8:
					reqPacket = null;
					pInfo = m_parList.GetItemByID("recover_count");
					m_replyPacket.Add(pInfo);
					m_currentCmd = new HARTCommand((Byte)(225),0, 1);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(225),0, 1), reqPacket, m_replyPacket);
					break;
				default:
					return true;
			}
			m_readPointer++;
			return false;
		}
		/// <summary>
		/// Two-step sequence. Step 0 sends command 226 with no reply fields, and step 1 reads
		/// recover_count again with command 225 so the list shows the new count. Unlike
		/// ReadMemoryNext, the pointer advances even on the finishing call. Outside RESET_RECOVER
		/// it returns true at once, and no command is sent.
		/// </summary>
		private bool ResetRecover()
		{
            ArrayList reqPacket = new ArrayList();
			ParInfo par;
			bool retv=false;
			if (_state != EnumService2State.SVCSTATE_RESET_RECOVER)
				return true;
			string disp;
			if ((m_readPointer >= 0) && (m_readPointer <= 1))
			{
				disp = "Reset recover";
				this.UpdateStatusEvent( this, new ReaderEventArgs( disp ));
			}
			m_replyPacket = new ArrayList();
			ParInfo dummy = new ParInfo("dummy", TStatusType.MOD_IDENT, ":s", TValueType.BINARY_STRING);
			switch(m_readPointer)
			{
				case 0:					
					reqPacket = null;
					m_currentCmd = new HARTCommand((Byte)(226),0, 0);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(226),0, 0), reqPacket, m_replyPacket);
					break;
				case 1:
					reqPacket = null;
					par = m_parList.GetItemByID("recover_count");
					m_replyPacket.Add(par);
					m_currentCmd = new HARTCommand((Byte)(225),0, 1);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(225),0, 1), reqPacket, m_replyPacket);					
					break;
				default:
					retv = true;
					break;
			}
			m_readPointer++;
			return retv;
		}
		
		/// <summary>
		/// The dummy argument is not used. Clearing starts the ResetRecover sequence only from
		/// IDLE.
		/// </summary>
		public override void OnClick_Clear(int dummy)
		{
			if (_state != EnumService2State.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			_state= EnumService2State.SVCSTATE_RESET_RECOVER;
			this.commStateChangeEvent(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.REQSTAT_ACCEPT, _state));
			ReadParamFromDevice();
		}
			
		/// <summary>
		/// Re-reads only the calibration and adjustment steps. PreReadActions starts this state at
		/// pointer 5, and ReadVarNext stops it before pointer 8.
		/// </summary>
		public override void RequestReadInternalData()
		{
			if (_state != EnumService2State.SVCSTATE_IDLE)
				return;

			m_readPointer = 0;
			_state= EnumService2State.SVCSTATE_READ_INTERNAL;
			this.commStateChangeEvent( this, new AsyncStatusEventArgs(TAsyncStatusEventArg.REQSTAT_ACCEPT, _state));
			ReadParamFromDevice();

		}
		public override void OnClick_Read()
		{
			if (_state != EnumService2State.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			_state= EnumService2State.SVCSTATE_READ_ADDR;
			this.commStateChangeEvent( this, new AsyncStatusEventArgs(TAsyncStatusEventArg.REQSTAT_ACCEPT, _state));
			ReadParamFromDevice();

		}
		/// <summary>
		/// A single-step exchange. Step 0 sends command 238 with the address, length and data
		/// entries, and the next call returns true.
		/// </summary>
		private bool ReadDataAtAddr()
		{
            if (_state != EnumService2State.SVCSTATE_READ_ADDR)
				return true;
			this.UpdateStatusEvent( this, new ReaderEventArgs( "Reading memory data.." ));
			ArrayList reqPacket = new ArrayList();
			m_replyPacket = new ArrayList();
			bool retv=false;
			switch (m_readPointer)
			{
				case 0:
					reqPacket.Add(pInfoAddr);
					reqPacket.Add(pInfoLen);
					reqPacket.Add(pInfoData);
					m_replyPacket.Add(pInfoAddr);
					m_replyPacket.Add(pInfoLen);
					m_replyPacket.Add(pInfoData);
					m_currentCmd = new HARTCommand((Byte)(238),8, 8);
					m_comModule.DHrtPrmCmd(new HARTCommand((Byte)(238),8, 8), reqPacket, m_replyPacket);
					break;
				default:
					retv = true;
					break;
			}
			m_readPointer++;
			return retv;
		}
		/// <summary>
		/// Dispatches one step of whichever sequence _state names. It returns true when that
		/// sequence has finished. Unlisted states, including IDLE, also return true, so no command
		/// is sent for them. Byte reversal is turned off before each step.
		/// </summary>
		protected override bool ReadVarNext()
		{
			bool retv = true;
			m_comModule.ReverseByteOrder=false;
			switch (_state)
			{			
				case EnumService2State.SVCSTATE_READ_PARAM:
					retv = ReadMemoryNext();
					break;
				case EnumService2State.SVCSTATE_READ_ADDR:
					retv = ReadDataAtAddr();
					break;
				case EnumService2State.SVCSTATE_READ_INTERNAL:
					// Stops at pointer 8, so for an internal read only steps 5, 6 and 7 run and
					// recover_count is not re-read.
					if (m_readPointer >= 8)
						retv = true;
					else
						retv = ReadMemoryNext();
					break;
				case EnumService2State.SVCSTATE_RESET_RECOVER:
					retv = ResetRecover();
					break;
				default:
					break;
			}
			return retv;
		}
		/// <summary>
		/// Sets the starting step and progress counters for the state. For READ_INTERNAL the
		/// pointer starts at 5 with count 3, so the progress text runs from 1/3 to 3/3. The REQ_
		/// states and unlisted states leave the counters unchanged.
		/// </summary>
		protected override void PreReadActions()
		{
            switch (_state)
			{
				case EnumService2State.SVCSTATE_READ_PARAM:
					m_readPointer = 0;
					offset = 0;
					count = 9 ;
					break;
				case EnumService2State.SVCSTATE_READ_ADDR:
					m_readPointer = 0;
					break;
				case EnumService2State.SVCSTATE_RESET_RECOVER:
					m_readPointer = 0;
					break;
				case EnumService2State.SVCSTATE_READ_INTERNAL:
					m_readPointer = 5;
					offset = 5;
					count = 3;
					break;
				case EnumService2State.SVCSTATE_REQ_RECOVER:
				case EnumService2State.SVCSTATE_REQ_READADDR:
				case EnumService2State.SVCSTATE_REQ_READ_INTERNAL:
					break;
				default:
					break;
			}

		}
		#endregion
	}
}
