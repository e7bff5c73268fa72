/*
 * Drives HART reads and writes of diagnostic parameters through the base device reader. A caller
 * passes a service state to SendHARTReadWriteRequest, which picks a command number, raises
 * commStateChange and starts the base read cycle. The base class then calls ReadVarNext, which for
 * each non-idle state delegates to ReadMemoryNext. ReadMemoryNext builds request and reply packets
 * from the parameters set up in InitParList and sends them through the communication module. It
 * returns false after sending and true when the command number is 0 or unknown.
 */
using System;
using System.Timers;
using System.Collections;

using BelneDor;
using DTMEjxTORSADEXModule;

namespace DTMEjxTORSADEXModule.DG6ConfigParam
{
	public class clsDeviceReader:baseDeviceReader
	{
        protected int m_readPointer = 0;
        public event OnCommStateChange  commStateChange;
		public SdkActXParList m_DataSet;
		protected EnumServiceState _state;
        public int m_nNumberOfRespParams = 0;

		/// <summary>
		/// Stays -1 until a request sets it to 221, 222 or 201; an idle request leaves the previous
		/// value in place.
		/// </summary>
		private int m_nCommandNumber=-1;
		/// <summary>
		/// Holds the option parsed in SendHARTReadWriteRequest until command 201 sends it.
		/// </summary>
		long m_nWrireDiagOptionValue = 0;
		
		public clsDeviceReader()
		{
		}

        public override void ReadRequest()
        {
            base.ReadParamFromDevice();
        }

        protected void commStateChangeEvent(object sender, AsyncStatusEventArgs msg)
        {
            if (commStateChange != null)
            {
                commStateChange(sender, msg);
            }
        }

		protected override void InitParList()
		{
			// The byte lengths given here feed GetTotalByteLength, so each must match the field's
			// size in the device packet.
			ParInfo P1 = new ParInfo("diag_mode", TStatusType.PARST_W_BASIC|TStatusType.PARST_R_BASIC, TVariableType.PARVAR_ENUM,
				TValueType.PARVALUE_BYTE);
			EnumRange E1 = new EnumRange();
			E1.AddValueCapPair(0,"STOP");
			E1.AddValueCapPair(1,"CALC");
			E1.AddValueCapPair(2,"REFERENCE");
			P1.EnumRange = E1;
			m_parList.AddParameter(P1);

		    P1 = new ParInfo("value_dpavg", TStatusType.PARST_R_BASIC, ":E3", TValueType.PARVALUE_ULONG, "Value DP Avg", 4);
			m_parList.AddParameter(P1);
  
		    P1 = new ParInfo("diag_description", TStatusType.PARST_W_BASIC|TStatusType.PARST_R_BASIC,"",TValueType.PARVALUE_CSTRING, "Diag Description",8);
			m_parList.AddParameter(P1);

			P1 = new ParInfo("diag_option", TStatusType.PARST_W_BASIC|TStatusType.PARST_R_BASIC,"",TValueType.PARVALUE_USHORT, "Diag Option",2);
			m_parList.AddParameter(P1);

			P1 = new ParInfo("ref_blkf", TStatusType.PARST_R_BASIC, ":E3", TValueType.PARVALUE_ULONG, "Ref BlkF", 4);
			m_parList.AddParameter(P1);

			P1 = new ParInfo("ref_fdp", TStatusType.PARST_R_BASIC, ":E3", TValueType.PARVALUE_ULONG, "Ref fDP", 4);
			m_parList.AddParameter(P1);

			P1 = new ParInfo("ref_fsph", TStatusType.PARST_R_BASIC, ":E3", TValueType.PARVALUE_ULONG, "Ref fSPh", 4);
			m_parList.AddParameter(P1);

			P1 = new ParInfo("ref_fspl", TStatusType.PARST_R_BASIC, ":E3", TValueType.PARVALUE_ULONG, "Ref fSPl", 4);
			m_parList.AddParameter(P1);

			P1 = new ParInfo("ref_dpavg", TStatusType.PARST_R_BASIC, ":E3", TValueType.PARVALUE_ULONG, "Ref DP Avg", 4);
			m_parList.AddParameter(P1);
		}

		protected override bool ReadVarNext()
		{
			bool reval = true;
			// Byte reversal is switched off before every step, whatever an earlier caller set.
			m_comModule.ReverseByteOrder = false;
			switch(_state )
			{
				case EnumServiceState.SVCSTATE_WRITE_DIAG_MODE_OFF:
				case EnumServiceState.SVCSTATE_READ_ALL_DG6_PARAMS:
				case EnumServiceState.SVCSTATE_WRITE_DIAG_OPTION:
					reval = ReadMemoryNext();
					break;
				default:
					break;
			}
			// When ReadMemoryNext has sent a command it has already advanced the pointer, so a
			// sending step advances it by two.
			m_readPointer++;
			return reval;
		}

        /// <summary>
        /// A null list gives 0, and entries that are not ParInfo are skipped by the catch; for
        /// command 201 the request is a 1-byte dummy plus the 2-byte diag_option, giving 3.
        /// </summary>
        private int GetTotalByteLength(ArrayList alPacket)
        {
            int nByteLength = 0;
            if (alPacket != null)
            {
                foreach (var itemPar in alPacket)
                {
                    try
                    {
                        nByteLength += ((ParInfo)itemPar).ByteLength;
                    }
                    catch
                    {
                        //Do Nothing
                    }
                }
            }
            return nByteLength;
        }

		private void SendHARTCommand(int cmdNumber, ArrayList alRequesPacket, ArrayList alReplyPacket)
		{
            // The command carries the summed request and reply byte counts, and the reply list
            // kept in m_replyPacket is the same list handed to DHrtPrmCmd.
            m_currentCmd = new HARTCommand(cmdNumber, GetTotalByteLength(alRequesPacket), GetTotalByteLength(alReplyPacket)); 
            m_replyPacket = alReplyPacket;
            m_comModule.DHrtPrmCmd(m_currentCmd, alRequesPacket, m_replyPacket);
		}

		private ParInfo DummyParam(int nByteLen)
		{
			ParInfo tmpPInfo = new ParInfo("dummy", TStatusType.PARST_WRITE_STATIC, ":s", TValueType.PARVALUE_BYTE);
			tmpPInfo.ByteLength = nByteLen;
			return tmpPInfo;
		}

		/// <summary>
		/// Copies the byte length of the named item in m_DataSet, falling back to 1 byte if
		/// m_DataSet is null or the lookup throws.
		/// </summary>
		private ParInfo DummyParam(string sParamName)
		{
			int nLen =1;
			try
			{
				ParInfo tmpInfo = m_DataSet.GetItemByID(sParamName);
				nLen = tmpInfo.ByteLength;;
			}
			catch{}//Ignore Exception
			return DummyParam(nLen); 
		}

		/// <summary>
		/// Sets both EditValue and Value; a null parameter or value leaves the parameter unchanged.
		/// </summary>
		private ParInfo WriteParam(ParInfo tmpPInfo, object val)
		{
			if (tmpPInfo != null && val != null)
			{
				tmpPInfo.EditValue = val;
				tmpPInfo.Value = val;
			}
			return tmpPInfo;
		}
		
		public bool ReadMemoryNext()
		{
            ArrayList alRequesPacket = new ArrayList();
            ArrayList alReplyPacket = new ArrayList();
			m_replyPacket = new ArrayList();
			switch(m_nCommandNumber)
			{
                // Command 221 sends no request data; the eight reply entries are listed in the
                // order the reply bytes are parsed.
                case 221:
                    alRequesPacket = null;
                    alReplyPacket = new ArrayList();
					m_nNumberOfRespParams = 8;
                    alReplyPacket.Add(m_parList.GetItemByID("diag_mode"));
                    alReplyPacket.Add(m_parList.GetItemByID("diag_description"));
                    alReplyPacket.Add(m_parList.GetItemByID("ref_blkf"));
                    alReplyPacket.Add(m_parList.GetItemByID("ref_fdp"));
                    alReplyPacket.Add(m_parList.GetItemByID("ref_fsph"));
                    alReplyPacket.Add(m_parList.GetItemByID("ref_fspl"));
                    alReplyPacket.Add(m_parList.GetItemByID("ref_dpavg"));
                    alReplyPacket.Add(m_parList.GetItemByID("value_dpavg"));
                    SendHARTCommand(m_nCommandNumber, alRequesPacket, alReplyPacket);
					break;
                case 222:
					{
                        alRequesPacket = new ArrayList();
                        alReplyPacket = new ArrayList();
                        m_nNumberOfRespParams = 1;
                        // The value 0 is written into the same diag_mode object that the reply
                        // list then reads back into.
                        alRequesPacket.Add(WriteParam(m_parList.GetItemByID("diag_mode"), 0));
                        alReplyPacket.Add(m_parList.GetItemByID("diag_mode"));
                        SendHARTCommand(m_nCommandNumber, alRequesPacket, alReplyPacket);
					}
					break;
				case 201:
					{
                        alRequesPacket = new ArrayList();
                        alReplyPacket = new ArrayList();
                        m_nNumberOfRespParams = 4;
                        // The request is a 1-byte dummy holding 1 followed by the option value,
                        // and the reply mirrors that layout with a dummy placeholder.
                        alRequesPacket.Add(WriteParam(DummyParam(1), 1));
                        alRequesPacket.Add(WriteParam(m_parList.GetItemByID("diag_option"), m_nWrireDiagOptionValue));
                        alReplyPacket.Add(DummyParam(1));
                        alReplyPacket.Add(m_parList.GetItemByID("diag_option"));
                        SendHARTCommand(m_nCommandNumber, alRequesPacket, alReplyPacket);
                        // Resetting to 0 makes the next call return true without sending 201
                        // again.
                        m_nCommandNumber=0;
					}
					break;
				// Command 0 and any unset or unknown number send nothing and leave the pointer
				// unchanged.
				case 0:
					return true;
				default:
					return true;
			}
			m_readPointer++;
			return false;
		}

		protected override void PreReadActions()
		{
			
		}

		public EnumServiceState CommunicationState
		{
			get{return _state;}
			set{_state=value;}
		}

		public void SendHARTReadWriteRequest(EnumServiceState eServiceState, object val)
		{
			switch(eServiceState)
			{
				case EnumServiceState.SVCSTATE_READ_ALL_DG6_PARAMS:
					m_nCommandNumber = 221;
					break;
				case EnumServiceState.SVCSTATE_WRITE_DIAG_MODE_OFF:
					m_nCommandNumber = 222;
					break;
				case EnumServiceState.SVCSTATE_WRITE_DIAG_OPTION:
					m_nCommandNumber= 201;
					// A null value throws a NullReferenceException and non-numeric text throws a
					// FormatException, before the state or event changes.
					m_nWrireDiagOptionValue = long.Parse(val.ToString());
					break;
				default:
					break;
			}
			// The state is stored before the event fires, so subscribers and ReadVarNext see the
			// new state.
			_state = eServiceState;
			commStateChangeEvent(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.COMM_STATE_CHANGE,_state));
			base.ReadParamFromDevice();
		}
	}
}
