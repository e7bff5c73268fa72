/*
 * Extends the EJA reader with a recover counter: it registers a one-byte RecoverCount parameter,
 * adds a cmd185 read of it to the upload, and adds a job that clears and rereads it. ReadVarNext
 * routes SVCSTATE_CLEAR_RECOVER_COUNT to ClearRecoverCount and every other state to the base
 * dispatcher, which reaches the ReadMemoryNext override here because that method is virtual. The
 * override hands steps 0 to 3 to the base implementation and runs the later steps itself, making
 * the upload one step longer than the base one.
 */
using System.Collections;
using ModuleBaseActiveX;
using ModuleControls;
using BelneDor;

namespace DTMEjaService
{
	public class EJARev3Reader : EJAReader
	{
		public EJARev3Reader()
		{
		}

		protected override void InitParList()
		{
			base.InitParList();

			ParInfo parInfo;

			TStatusType canRD = TStatusType.PRI_NORMAL | TStatusType.CAN_READ | TStatusType.CATEGORY_DEVPARAM;

			parInfo = new ParInfo("RecoverCount", canRD, "", TValueType.vtInt, "Recover Count", 1);
			m_parList.AddParameter(parInfo);
		}
		/// <summary>
		/// Starts the recover-count job through the read path; OnReadMemFinished only re-uploads
		/// after writes, so this job ends idle without a full upload.
		/// </summary>
		public void OnRecoverCountClear()
		{
			if (_state != EnumServiceState.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			m_comModule.ReverseByteOrder = false;
			ReadRequest(EnumServiceState.SVCSTATE_CLEAR_RECOVER_COUNT);
		}

		/// <summary>
		/// The upload counts seven progress steps here instead of six; entries still start at step
		/// 4.
		/// </summary>
		protected override void PreReadActions()
		{
			EnumServiceState stat = _state;
			if(stat == EnumServiceState.SVCSTATE_READ_PARAM)
			{
				m_readOffset = 4;
				m_readCount = 7;
			}
			else
			{
				base.PreReadActions();
			}
		}
		protected override bool ReadVarNext()
		{
			bool doneProc = true;
			m_comModule.ReverseByteOrder = false;
			EnumServiceState stat = _state;
			if(stat == EnumServiceState.SVCSTATE_CLEAR_RECOVER_COUNT)
			{
				doneProc = ClearRecoverCount();
			}
			else
			{
				doneProc = base.ReadVarNext();
			}
			return doneProc;
		}

		/// <summary>
		/// Steps 0 to 3 reuse the base steps; after them come 4 to 10 for htParIDLookup reads, 11
		/// cmd185 RecoverCount, 12 cmd0, 13 cmd170, and 14 finishes.
		/// </summary>
		protected override bool ReadMemoryNext()
		{
			if (_state != EnumServiceState.SVCSTATE_READ_PARAM)
				return true;

			if (m_readPointer >= 0 && m_readPointer < m_readCount)
			{
				string cap = "Now uploading... " + (m_readPointer + 1) + "/" + m_readCount;
				base.UpdateStatusEvent(this, new ReaderEventArgs(cap));
			}

			bool doneProc = false;
			ArrayList commArguments = new ArrayList();
			m_replyPacket = new ArrayList();
			ParInfo pInfo;
			switch (m_readPointer)
			{
				case 0:
				case 1:
				case 2:
				case 3:
					// The base method advances m_readPointer itself, which is why the increment
					// below sits only inside the default branch.
					doneProc = base.ReadMemoryNext();
					break;
				default:
					if (m_readPointer >= m_readOffset && m_readPointer < (NUM_OF_PAIR_STRUCTS + m_readOffset))
					{
						pInfo = m_parList.GetItemByID(htParIDLookup[m_readPointer - m_readOffset].Label);
						pInfoAddr.EditValue = htParIDLookup[m_readPointer - m_readOffset].Addr;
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
					else if (m_readPointer == (NUM_OF_PAIR_STRUCTS + m_readOffset))		// recover count : cmd185 //
					{
						commArguments = null;

						// cmd185 uses the byte order set in ReadVarNext, which is normal.
						pInfo = m_parList.GetItemByID("RecoverCount");
						m_replyPacket.Add(pInfo);

						m_currentCmd = new HARTCommand(185, 0x00, 0x01);
						m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					}
					else if (m_readPointer == (NUM_OF_PAIR_STRUCTS + 1 + m_readOffset))	// cmd0 //
					{
						commArguments = null;
						pInfo = new ParInfo("dummy", TStatusType.RREF_READER, ":s", TValueType.vtCustom);
						pInfo.ByteLength = 12;
						m_replyPacket.Add(pInfo);

						m_currentCmd = new HARTCommand(0x00, 0x00, 12);
						m_comModule.ReverseByteOrder = false;
						m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					}
					else if (m_readPointer == (NUM_OF_PAIR_STRUCTS + 2 + m_readOffset))	// AO range limit : cmd170 //
					{
						commArguments = null;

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
						doneProc = true;
					}
					m_readPointer++;
					break;
			}

			return doneProc;
		}

		/// <summary>
		/// Takes three calls: cmd186 clears the count, cmd185 reads it back into RecoverCount, then
		/// true ends the job.
		/// </summary>
		private bool ClearRecoverCount()
		{
			if (_state != EnumServiceState.SVCSTATE_CLEAR_RECOVER_COUNT)
				return true;

			if (m_readPointer == 0)
				base.UpdateStatusEvent(this, new ReaderEventArgs("Recover count clear."));

			ArrayList commArguments = new ArrayList();
			m_replyPacket = new ArrayList();
			ParInfo pInfo;

			bool doneProc = false;
			switch (m_readPointer)
			{
				case 0: // cmd 186 (0xBA) Recover Count Clear
					commArguments = null;

					m_currentCmd = new HARTCommand(186, 0x00, 0x00);
					m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					break;

				case 1: // cmd 185 (0xB9) read Recover Count
					commArguments = null;

					pInfo = m_parList.GetItemByID("RecoverCount");
					m_replyPacket.Add(pInfo);

					m_currentCmd = new HARTCommand(185, 0x00, 0x01);
					m_comModule.DHrtPrmCmd(m_currentCmd, commArguments, m_replyPacket);
					break;

				default:
					doneProc = true;
					break;
			}

			m_readPointer++;

			return doneProc;
		}
	}
}
