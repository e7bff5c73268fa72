/*
 * Drives a fixed sequence of HART commands against an EJA device, one command per step, for three
 * jobs: uploading parameters, clearing trim data and writing the analog output range limits. A
 * public entry method checks that the reader is idle, resets m_readPointer and calls ReadRequest
 * or WriteRequest. Those set _state, raise commStateChange and hand over to the base reader's read
 * or write routine. When ReadVarNext or WriteVarNext is called, it picks the step routine by
 * _state; each call issues at most one command, advances m_readPointer and returns true once no
 * command is left. OnReadMemFinished returns _state to idle, and after a write that ended with no
 * error it starts a fresh upload.
 */
using System.Collections;
using BelneDor;

namespace DTMEjaService
{
	public class EJAReader : baseDeviceReader
	{
		/// <summary>
		/// Number of entries in htParIDLookup; the memory-read steps run from m_readOffset up to
		/// m_readOffset + 7, so this must match that array's length.
		/// </summary>
		protected const int NUM_OF_PAIR_STRUCTS = 7;

		public event OnCommStateChange commStateChange;

		/// <summary>
		/// Request fields shared by every cmd137 step; they are not in m_parList, and each step
		/// overwrites their EditValue before sending.
		/// </summary>
		protected ParInfo pInfoAddr;
		protected ParInfo pInfoLen;
		protected ParInfo pInfoData;
		/// <summary>
		/// Index of the next step in the running job; each entry method sets it to 0 and the step
		/// routines advance it.
		/// </summary>
		protected int m_readPointer;
		/// <summary>
		/// First step that reads an htParIDLookup entry; PreReadActions sets it to 4, after the
		/// four fixed steps 0 to 3.
		/// </summary>
		protected int m_readOffset;
		/// <summary>
		/// Step count shown in the upload progress text; only steps below it post a progress
		/// message.
		/// </summary>
		protected int m_readCount;
		/// <summary>
		/// Current job; any value other than SVCSTATE_IDLE makes the entry methods and
		/// ReadRequest/WriteRequest ignore new requests.
		/// </summary>
		protected EnumServiceState _state;

		/// <summary>
		/// Device memory addresses paired with the parameter IDs they fill; the order is the upload
		/// order, since step m_readPointer reads entry m_readPointer - m_readOffset. With offset 4,
		/// step 4 reads 702 into dpmax and step 10 reads 718 into tamin.
		/// </summary>
		public AddrVarPair[] htParIDLookup = new AddrVarPair[]
		{
			new AddrVarPair(702, "dpmax"),
			new AddrVarPair(706, "dpmin"),
			new AddrVarPair(710, "spmax"),
			new AddrVarPair(722, "tsmax"),
			new AddrVarPair(726, "tsmin"),
			new AddrVarPair(714, "tamax"),
			new AddrVarPair(718, "tamin")
		};

		/// <summary>
		/// Value-to-caption pairs for the error record words; every value is a distinct power of
		/// two, and this one list backs all four error record parameters.
		/// </summary>
		private static AddrVarPair[] enumValCaption = new AddrVarPair[]
		{
			new AddrVarPair(1, "Out of zero adjustment range (Er.12)"),
			new AddrVarPair(2, "Out of span setting range (Er.11)"),
			new AddrVarPair(4, "Out of HRV setting range (Er.10)"),
			new AddrVarPair(8, "Out of LRV setting range (Er.09)"),
			new AddrVarPair(16, "Output abnormality (Er.07)"),
			new AddrVarPair(32, "Amplifier temperature abnormality (Er.06)"),
			new AddrVarPair(64, "Capsule temperature abnormality (Er.05)"),
			new AddrVarPair(128, "Static pressure abnormality (Er.04)"),
			new AddrVarPair(256, "Pressure abnormality (Er.03)"),
			new AddrVarPair(1024, "Amplifier EEPROM abnormality (Er.02)"),
			new AddrVarPair(2048, "Capsule EEPROM abnormality (Er.01)"),
			new AddrVarPair(4096, "Amplifier temperature sensor abnormality (Er.02)"),
			new AddrVarPair(8192, "Capsule temperature sensor abnormality (Er.01)"),
			new AddrVarPair(16384, "Pressure sensor abnormality (Er.01)"),
			new AddrVarPair(32768, "Out of display limit range (Er.08)")
		};

		public EJAReader()
		{
		}

		/// <summary>
		/// Registers the parameters the upload fills, then builds the memory-read request fields,
		/// which stay outside m_parList.
		/// </summary>
		protected override void InitParList()
		{
			ParInfo parInfo;

			// Only the two AO range limits get CAN_WRITE; they are the only values WriteVarNext
			// sends.
			TStatusType canRD = TStatusType.PRI_NORMAL | TStatusType.CAN_READ | TStatusType.CATEGORY_DEVPARAM;
			TStatusType canWR = TStatusType.PRI_NORMAL | TStatusType.CAN_READ | TStatusType.CAN_WRITE | TStatusType.CATEGORY_DEVPARAM;

			parInfo = new ParInfo("fc", canRD, "", TValueType.vtFloat, "Fc", 4);
			parInfo.Unit = "Hz";
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("fr", canRD, "", TValueType.vtFloat, "Fr", 4);
			parInfo.Unit = "Hz";
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("fts", canRD, "", TValueType.vtFloat, "Fts", 4);
			parInfo.Unit = "Hz";
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("fta", canRD, "", TValueType.vtFloat, "Fta", 4);
			parInfo.Unit = "Hz";
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("ao_range_limit_h", canWR, "", TValueType.vtFloat, "AO range limit(H)", 4);
			parInfo.Unit = "%";
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("ao_range_limit_l", canWR, "", TValueType.vtFloat, "AO range limit(L)", 4);
			parInfo.Unit = "%";
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("dpmax", canRD, "", TValueType.vtDWord, "DPmax", 4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("dpmin", canRD, "", TValueType.vtDWord, "DPmin", 4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("spmax", canRD, "", TValueType.vtDWord, "SPmax", 4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("tsmax", canRD, "", TValueType.vtDWord, "TSmax", 4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("tsmin", canRD, "", TValueType.vtDWord, "TSmin", 4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("tamax", canRD, "", TValueType.vtDWord, "TAmax", 4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("tamin", canRD, "", TValueType.vtDWord, "TAmin", 4);
			m_parList.AddParameter(parInfo);

			// One EnumRange instance is built here and shared by all four error records.
			EnumRange errRange = new EnumRange();
			foreach (AddrVarPair pair in enumValCaption)
			{
				errRange.AddValueCapPair(pair.Addr, pair.Label);
			}

			parInfo = new ParInfo("err_record_1", canRD, "", TValueType.vtWord, "Error record 1", 2);
			parInfo.VariableType = TVariableType.Enumerated;
			parInfo.EnumRange = errRange;
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("err_record_2", canRD, "", TValueType.vtWord, "Error record 2", 2);
			parInfo.VariableType = TVariableType.Enumerated;
			parInfo.EnumRange = errRange;
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("err_record_3", canRD, "", TValueType.vtWord, "Error record 3", 2);
			parInfo.VariableType = TVariableType.Enumerated;
			parInfo.EnumRange = errRange;
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("err_record_4", canRD, "", TValueType.vtWord, "Error record 4", 2);
			parInfo.VariableType = TVariableType.Enumerated;
			parInfo.EnumRange = errRange;
			m_parList.AddParameter(parInfo);

			// Two-byte address and one-byte length that every cmd137 step sends as its arguments;
			// m_replyPacket also lists them ahead of the data fields.
			pInfoAddr = new ParInfo("read_memory_addr", TStatusType.CAN_WRITE, TVariableType.Simple, TValueType.vtWord);
			pInfoAddr.ByteLength = 2;

			pInfoLen = new ParInfo("read_memory_len", TStatusType.CAN_WRITE, TVariableType.Simple, TValueType.vtInt);
			pInfoLen.ByteLength = 1;

			pInfoData = new ParInfo("read_memory_data", TStatusType.CAN_READ | TStatusType.CAN_WRITE, TVariableType.Simple, TValueType.vtDWord);
			pInfoData.ByteLength = 4;
		}

		/// <summary>
		/// Starts a parameter upload from step 0 with normal byte order.
		/// </summary>
		public void OnRead_Click()
		{
			if (_state != EnumServiceState.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			m_comModule.ReverseByteOrder = false;
			ReadRequest(EnumServiceState.SVCSTATE_READ_PARAM);
		}

		/// <summary>
		/// Issues one upload step per call and returns true once past the last step. With
		/// m_readOffset 4 the steps are: 0 cmd175 frequencies, 1 cmd140, 2 and 3 cmd137 error
		/// records, 4 to 10 cmd137 for each htParIDLookup entry, 11 cmd0, 12 cmd170 AO limits, and
		/// 13 finishes.
		/// </summary>
		protected virtual bool ReadMemoryNext()
		{
			if (_state != EnumServiceState.SVCSTATE_READ_PARAM)
				return true;

			// With m_readCount 6, steps 0 to 5 post progress as 1/6 through 6/6; later steps send
			// their commands without a new message.
			if (m_readPointer >= 0 && m_readPointer < m_readCount)
			{
				string cap = "Now uploading... " + (m_readPointer + 1) + "/" + m_readCount;
				base.UpdateStatusEvent(this, new ReaderEventArgs(cap));
			}

			bool doneProc = false;
			ArrayList commArguments = new ArrayList();
			// A fresh reply list per step, so each command's reply maps only onto the parameters
			// listed for this step.
			m_replyPacket = new ArrayList();
			ParInfo pInfo;
			switch (m_readPointer)
			{
				case 0:	// frequencies : cmd175 //
					// cmd175 takes no arguments; its reply list gives fc, fr, fts and fta in that
					// order.
					commArguments = null;

					pInfo = m_parList.GetItemByID("fc");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("fr");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("fts");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("fta");
					m_replyPacket.Add(pInfo);

					m_currentCmd = new HARTCommand(175, 0x00, 0x10);
					m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					break;

				case 1:	// cmd140 //
					// cmd140 is sent with a single argument byte of 0, and its reply list stays
					// empty.
					pInfo = new ParInfo("dummy", TStatusType.CAN_READ, "", TValueType.vtInt);
					pInfo.ByteLength = 1;
					pInfo.EditValue = 0;
					commArguments.Add(pInfo);

					m_currentCmd = new HARTCommand(140, 0x01, 0x00);
					m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					break;

				case 2:	// error record 1, 2 : cmd137 //
					// Reads four bytes from address 730 into two word-sized error records; step 3
					// reads the next four bytes from 734 into records 3 and 4.
					pInfoAddr.EditValue = 730;
					commArguments.Add(pInfoAddr);
					pInfoLen.EditValue = 4;
					commArguments.Add(pInfoLen);

					m_replyPacket.Add(pInfoAddr);
					m_replyPacket.Add(pInfoLen);
					pInfo = m_parList.GetItemByID("err_record_1");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("err_record_2");
					m_replyPacket.Add(pInfo);

					m_currentCmd = new HARTCommand(137, 0x03, 0x07);
					// cmd137 replies are decoded with reversed byte order; ReadVarNext resets it
					// to false before the next step.
					m_comModule.ReverseByteOrder = true;
					m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					break;

				case 3:	// error record 3, 4 : cmd137 //
					pInfoAddr.EditValue = 734;
					commArguments.Add(pInfoAddr);
					pInfoLen.EditValue = 4;
					commArguments.Add(pInfoLen);

					m_replyPacket.Add(pInfoAddr);
					m_replyPacket.Add(pInfoLen);
					pInfo = m_parList.GetItemByID("err_record_3");
					m_replyPacket.Add(pInfo);
					pInfo = m_parList.GetItemByID("err_record_4");
					m_replyPacket.Add(pInfo);

					m_currentCmd = new HARTCommand(137, 0x03, 0x07);
					m_comModule.ReverseByteOrder = true;
					m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					break;

				default:
					// Steps m_readOffset to m_readOffset + 6 read one htParIDLookup entry each,
					// e.g. step 5 reads address 706 into dpmin.
					if (m_readPointer >= m_readOffset && m_readPointer < (NUM_OF_PAIR_STRUCTS + m_readOffset))
					{
						pInfo = m_parList.GetItemByID(htParIDLookup[m_readPointer - m_readOffset].Label);
						pInfoAddr.EditValue = htParIDLookup[m_readPointer - m_readOffset].Addr;
						// The read length is taken from the target parameter's ByteLength.
						pInfoLen.EditValue = pInfo.ByteLength;
						commArguments.Add(pInfoAddr);
						commArguments.Add(pInfoLen);
						pInfo.Value = 0;

						m_replyPacket.Add(pInfoAddr);
						m_replyPacket.Add(pInfoLen);
						m_replyPacket.Add(pInfo);

						m_currentCmd = new HARTCommand(137, 0x03, 0x07);
						m_comModule.ReverseByteOrder = true;
						m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					}
					else if (m_readPointer == (NUM_OF_PAIR_STRUCTS + m_readOffset))		// cmd0 //
					{
						commArguments = null;
						// cmd0's 12-byte reply goes into a vtCustom parameter created just for
						// this step, not one held in m_parList.
						pInfo = new ParInfo("dummy", TStatusType.RREF_READER, ":s", TValueType.vtCustom);
						pInfo.ByteLength = 12;
						m_replyPacket.Add(pInfo);

						m_currentCmd = new HARTCommand(0x00, 0x00, 12);
						m_comModule.ReverseByteOrder = false;
						m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					}
					else if (m_readPointer == (NUM_OF_PAIR_STRUCTS + 1 + m_readOffset))	// AO range limit : cmd170 //
					{
						commArguments = null;

						// cmd170's reply list puts the low limit before the high limit.
						pInfo = m_parList.GetItemByID("ao_range_limit_l");
						m_replyPacket.Add(pInfo);

						pInfo = m_parList.GetItemByID("ao_range_limit_h");
						m_replyPacket.Add(pInfo);

						m_currentCmd = new HARTCommand(170, 0x00, 0x08);
						m_comModule.ReverseByteOrder = false;
						m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					}
					else
					{
						// Past the cmd170 step nothing is sent and the upload ends; m_readPointer
						// is still incremented below.
						doneProc = true;
					}
					break;
			}

			m_readPointer++;

			return doneProc;
		}

		public void OnClick_TrimDataClear()
		{
			if (_state != EnumServiceState.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			m_comModule.ReverseByteOrder = false;
			ReadRequest(EnumServiceState.SVCSTATE_TRIM_CLEAR);
		}

		/// <summary>
		/// Takes two calls: the first sends cmd133 with no arguments and no reply fields, and the
		/// second returns true.
		/// </summary>
		private bool TrimDataClear()
		{
			if (_state != EnumServiceState.SVCSTATE_TRIM_CLEAR)
				return true;

			if (m_readPointer == 0)
				base.UpdateStatusEvent(this, new ReaderEventArgs("Trim data clear"));

			ArrayList commArguments = new ArrayList();
			m_replyPacket = new ArrayList();

			bool doneProc = false;
			if (m_readPointer == 0)	// cmd133 //
			{
				commArguments = null;

				m_currentCmd = new HARTCommand(133, 0x00, 0x00);
				m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
			}
			else
			{
				doneProc = true;
			}

			m_readPointer++;

			return doneProc;
		}

		public void OnEnter_Press()
		{
			if (_state != EnumServiceState.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			m_comModule.ReverseByteOrder = false;
			WriteRequest(EnumServiceState.SVCSTATE_WRITE);
		}

		/// <summary>
		/// Sends both AO range limits in a single cmd171 on the first call and returns true on the
		/// next one; in any state other than SVCSTATE_WRITE it returns true at once.
		/// </summary>
		protected override bool WriteVarNext()
		{
			if (_state != EnumServiceState.SVCSTATE_WRITE)
				return true;

			if (m_readPointer >= 1)
				return true;

			ParInfo aoLimitL = m_parList.GetItemByID("ao_range_limit_l");
			ParInfo aoLimitH = m_parList.GetItemByID("ao_range_limit_h");

			base.UpdateStatusEvent(this, new ReaderEventArgs("Writing to device.."));

			ArrayList commArguments = new ArrayList();
			m_replyPacket = new ArrayList();

			// An unedited limit gets its current Value copied into EditValue, so cmd171 carries
			// both limits and the untouched one keeps its value.
			if ((aoLimitL.Status & TStatusType.MODIFIED) == 0)
				aoLimitL.EditValue = aoLimitL.Value;
			if ((aoLimitH.Status & TStatusType.MODIFIED) == 0)
				aoLimitH.EditValue = aoLimitH.Value;

			commArguments.Add(aoLimitL);
			commArguments.Add(aoLimitH);
			m_replyPacket.Add(aoLimitL);
			m_replyPacket.Add(aoLimitH);

			m_currentCmd = new HARTCommand(171, 0x08, 0x08);
			m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);

			m_readPointer++;

			return false;
		}

		/// <summary>
		/// Sets the upload window before a read: entries start at step 4 and progress counts six
		/// steps; other states leave both fields unchanged.
		/// </summary>
		protected override void PreReadActions()
		{
			EnumServiceState stat = _state;
			if (stat == EnumServiceState.SVCSTATE_READ_PARAM)
			{
				m_readOffset = 4;
				m_readCount = 6;
			}
		}

		/// <summary>
		/// Resets byte order to normal before every step, so a reversed setting from a cmd137 step
		/// does not carry over; states without a step routine return true at once.
		/// </summary>
		protected override bool ReadVarNext()
		{
			bool doneProc = true;
			m_comModule.ReverseByteOrder = false;
			switch (_state)
			{
				case EnumServiceState.SVCSTATE_READ_PARAM:
					doneProc = ReadMemoryNext();
					break;
				case EnumServiceState.SVCSTATE_TRIM_CLEAR:
					doneProc = TrimDataClear();
					break;
			}
			return doneProc;
		}

		/// <summary>
		/// Refuses to start unless idle; the state is set and announced before the base read
		/// begins, so ReadVarNext finds the new state.
		/// </summary>
		protected void ReadRequest(EnumServiceState s)
		{
			if (_state != EnumServiceState.SVCSTATE_IDLE)
				return;

			_state = s;
			if (commStateChange != null)
				commStateChange(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.STATUS_CHANGED, _state));

			base.ReadParamFromDevice();
		}

		/// <summary>
		/// Write counterpart of ReadRequest, handing over to the base write routine.
		/// </summary>
		protected void WriteRequest(EnumServiceState s)
		{
			if (_state != EnumServiceState.SVCSTATE_IDLE)
				return;

			_state = s;
			if (commStateChange != null)
				commStateChange(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.STATUS_CHANGED, _state));

			base.WriteParamToDevice();
		}

		/// <summary>
		/// Ends any job: after the base handling, _state goes back to idle and the change is
		/// announced. A write that finished with errorType 0 triggers a new upload; idle has to be
		/// set first, because OnRead_Click does nothing otherwise.
		/// </summary>
		protected override void OnReadMemFinished(int errorType)
		{
			base.OnReadMemFinished(errorType);

			EnumServiceState prevState = _state;
			_state = EnumServiceState.SVCSTATE_IDLE;
			if (commStateChange != null)
				commStateChange(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.STATUS_CHANGED, _state));

			if (prevState == EnumServiceState.SVCSTATE_WRITE && errorType == 0)
				OnRead_Click();
		}
	}
}
