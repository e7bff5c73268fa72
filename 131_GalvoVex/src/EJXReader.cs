/*
 * Reads a fixed set of diagnostic and identity values from a HART device, one command per step.
 * InitParList registers six writable identity and alarm parameters, plus one display-only
 * parameter for each address in htParIDLookup, with a byte width chosen by address range. It also
 * builds three internal parameters that form the memory-read request. ReadRequest sets
 * m_readPointer to -4. Each ReadVarNext call then sends one command for the current step and
 * advances the pointer: steps -4 to -1 use fixed commands, and steps 0 to 51 read one table
 * address with command 238.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace GalvoVex
{
	public class EJXReader : BelneDor.baseDeviceReader
	{
		/// <summary>
		/// 56 - 4 = 52 table entries; with the four fixed steps this gives the 56 shown in the
		/// status text, and the array initializer must hold exactly this many entries.
		/// </summary>
		protected const int NUM_OF_PAIR_STRUCTS = 56-4;

		/// <summary>
		/// Values -4 to -1 select the fixed commands in ReadVarNext, 0 to 51 index htParIDLookup,
		/// and 52 is the final step that sends nothing.
		/// </summary>
		protected int m_readPointer;
		/// <summary>
		/// These three are kept in fields rather than m_parList and are refilled for every memory
		/// read in the default branch of ReadVarNext.
		/// </summary>
		protected BelneDor.ParInfo pInfoAddr;
		protected BelneDor.ParInfo pInfoLen;
		protected BelneDor.ParInfo pInfoData;

		/// <summary>
		/// Array order is read order, and each label doubles as the parameter ID registered in
		/// InitParList and fetched again in ReadVarNext, so a label change affects both.
		/// </summary>
		public BelneDor.AddrVarPair[] htParIDLookup = new BelneDor.AddrVarPair[NUM_OF_PAIR_STRUCTS]
			{
				new BelneDor.AddrVarPair(2097760,"Runtime"),
				new BelneDor.AddrVarPair(2097764,"Runtime Count"),
				new BelneDor.AddrVarPair(2097766,"ErrRec Point"),
				new BelneDor.AddrVarPair(2097767,"ErrRec Count"),
				new BelneDor.AddrVarPair(2097769,"ErrRec User Point"),
				new BelneDor.AddrVarPair(2097770,"MaxMin Count"),
				new BelneDor.AddrVarPair(2097772,"Runtime@Error(latest)"),
				new BelneDor.AddrVarPair(2097776,"ErrRec 1A"),
				new BelneDor.AddrVarPair(2097780,"ErrRec 1B"),
				new BelneDor.AddrVarPair(2097784,"ErrRec 2A"),
				new BelneDor.AddrVarPair(2097788,"ErrRec 2B"),
				new BelneDor.AddrVarPair(2097792,"ErrRec 3A"),
				new BelneDor.AddrVarPair(2097796,"ErrRec 3B"),
				new BelneDor.AddrVarPair(2097800,"ErrRec 4A"),
				new BelneDor.AddrVarPair(2097804,"ErrRec 4B"),
				new BelneDor.AddrVarPair(2097808,"ErrRec 5A"),
				new BelneDor.AddrVarPair(2097812,"ErrRec 5B"),
				new BelneDor.AddrVarPair(2097816,"ErrRec 6A"),
				new BelneDor.AddrVarPair(2097820,"ErrRec 6B"),
				new BelneDor.AddrVarPair(2097824,"ErrRec 7A"),
				new BelneDor.AddrVarPair(2097828,"ErrRec 7B"),
				new BelneDor.AddrVarPair(2097832,"ErrRec 8A"),
				new BelneDor.AddrVarPair(2097836,"ErrRec 8B"),
				new BelneDor.AddrVarPair(2097840,"Interval 1"),
				new BelneDor.AddrVarPair(2097842,"Interval 2"),
				new BelneDor.AddrVarPair(2097844,"Interval 3"),
				new BelneDor.AddrVarPair(2097846,"Interval 4"),
				new BelneDor.AddrVarPair(2097848,"Interval 5"),
				new BelneDor.AddrVarPair(2097850,"Interval 6"),
				new BelneDor.AddrVarPair(2097852,"Interval 7"),
				new BelneDor.AddrVarPair(2097854,"Interval 8"),
				new BelneDor.AddrVarPair(2097856,"DPcomp Max"),
				new BelneDor.AddrVarPair(2097860,"DPcomp Min"),
				new BelneDor.AddrVarPair(2097864,"SPcomp Max"),
				new BelneDor.AddrVarPair(2097868,"SPcomp Min"),
				new BelneDor.AddrVarPair(2097872,"CapTemp Max"),
				new BelneDor.AddrVarPair(2097876,"CapTemp Min"),
				new BelneDor.AddrVarPair(2097880,"AmpTemp Max"),
				new BelneDor.AddrVarPair(2097884,"AmpTemp Min"),
				new BelneDor.AddrVarPair(2097888,"Fc@Error"),
				new BelneDor.AddrVarPair(2097892,"Fr@Error"),
				new BelneDor.AddrVarPair(2097896,"Fts@Error"),
				new BelneDor.AddrVarPair(2097900,"Fta@Error"),
				new BelneDor.AddrVarPair(1068,"Fc Unosc Count"),
				new BelneDor.AddrVarPair(1070,"Fr Unosc Count"),
				new BelneDor.AddrVarPair(1072,"Fc Outside Count"),
				new BelneDor.AddrVarPair(1074,"Fr Outside Count"),
				new BelneDor.AddrVarPair(2097746,"AL01(Sensor) Recover Cnt"),
				new BelneDor.AddrVarPair(2097747,"BackCal Out Count"),
				new BelneDor.AddrVarPair(2097750,"AL01(Unosc) Recover Cnt"),
				new BelneDor.AddrVarPair(1052868,"DP Max Range"),
				new BelneDor.AddrVarPair(1052884,"SP Max Range"),
			};

		public EJXReader() { }

		/// <summary>
		/// Initializes the parameter internal storage
		/// </summary>
		protected override void InitParList()
		{
			BelneDor.ParInfo	ctlpi;
			// All six fixed parameters share this status; it changes only for the table loop
			// below.
			BelneDor.TStatusType tst = BelneDor.TStatusType.ST_WRITABLE;

			ctlpi = new BelneDor.ParInfo ("tag", 
				tst,
				":s", BelneDor.TValueType.VT_STRING);
			ctlpi.ByteLength = 6;
			m_parList.AddParameter(ctlpi);

			ctlpi = new BelneDor.ParInfo ("asc_serial_no", 
				tst,
				":s", BelneDor.TValueType.VT_STRING);
			ctlpi.ByteLength = 12;
			m_parList.AddParameter(ctlpi);

			ctlpi = new BelneDor.ParInfo ("mftr_date", 
				tst,
				":d", BelneDor.TValueType.VT_DATE);
			ctlpi.ByteLength = 3;
			m_parList.AddParameter(ctlpi);

			ctlpi = new BelneDor.ParInfo ("software_revision_2", 
				tst,
				":F", BelneDor.TValueType.VT_FLOAT);
			ctlpi.ByteLength = 4;
			m_parList.AddParameter(ctlpi);

			ctlpi = new BelneDor.ParInfo ("alarm_1", 
				tst,
				":x8",BelneDor.TValueType.VT_HEX);
			ctlpi.ByteLength = 4;
			m_parList.AddParameter(ctlpi);

			ctlpi = new BelneDor.ParInfo ("alarm_2", 
				tst,
				":x8",BelneDor.TValueType.VT_HEX);
			ctlpi.ByteLength = 4;
			m_parList.AddParameter(ctlpi);

			// Every table-driven parameter is display-only.
			tst = BelneDor.TStatusType.ST_DISPLAY_ONLY;
			for (int i = 0; i < NUM_OF_PAIR_STRUCTS; i++) 
			{
				BelneDor.AddrVarPair avp = htParIDLookup[i];

				// Four-byte values: Runtime, the two Max Range addresses, and 2097772 to 2097836,
				// which covers Runtime@Error and ErrRec 1A to 8B; e.g. ErrRec 4A at 2097800 falls
				// inside that range.
				if (avp.Addr == 2097760 || avp.Addr == 1052868 || avp.Addr == 1052884 ||
					(avp.Addr >= 2097772 && avp.Addr <= 2097836) ) 
				{
					ctlpi = new BelneDor.ParInfo (avp.Label, 
						tst,
						":x8",BelneDor.TValueType.VT_HEX);
					ctlpi.ByteLength = 4;
				}
				else if (avp.Addr == 2097764 || avp.Addr == 2097770 ||
					avp.Addr == 2097767 ||
					(avp.Addr >= 1068 && avp.Addr <= 1074)) 
				{
					ctlpi = new BelneDor.ParInfo (avp.Label, 
						tst,
						":x4",BelneDor.TValueType.VT_HEX4);
					ctlpi.ByteLength = 2;
				}
				else if (avp.Addr >= 2097840 && avp.Addr <= 2097854) 
				{
					ctlpi = new BelneDor.ParInfo (avp.Label, 
						tst,
						":x4",BelneDor.TValueType.VT_HEX4);
					ctlpi.ByteLength = 2;
				}
				else if (avp.Addr >= 2097856 && avp.Addr <= 2097900 ) 
				{
					ctlpi = new BelneDor.ParInfo (avp.Label, 
						tst,
					":F",BelneDor.TValueType.VT_HEX);
					ctlpi.ByteLength = 4;
				} 
				else 
				{
					// Whatever is left gets one byte: ErrRec Point, ErrRec User Point, and the
					// three entries at 2097746, 2097747 and 2097750.
					ctlpi = new BelneDor.ParInfo (avp.Label, 
						tst,
						":x2",BelneDor.TValueType.VT_HEX2);
					ctlpi.ByteLength = 1;
				}
				ctlpi.Label = avp.Label;
				m_parList.AddParameter(ctlpi);
			}

			// Request layout is a 3-byte address, a 1-byte length and a 4-byte data field, 8 bytes
			// in total.
			pInfoAddr = new BelneDor.ParInfo ("read_memory_addr",
				BelneDor.TStatusType.ST_HART_INTERNAL,
				0,
				BelneDor.TValueType.VT_INTEGER);
			pInfoAddr.ByteLength = 3;

			pInfoLen = new BelneDor.ParInfo ("read_memory_len",
				BelneDor.TStatusType.ST_HART_INTERNAL,
				0,
				BelneDor.TValueType.VT_HEX2);
			pInfoLen.ByteLength = 1;

			pInfoData = new BelneDor.ParInfo ("read_memory_data",
				BelneDor.TStatusType.ST_READABLE,
				0,
				BelneDor.TValueType.VT_HEX);
			pInfoData.ByteLength = 4;
		}

		/// <summary>
		/// Uploads parameters from the device. 
		/// Sends an event for each upload of parameter
		/// </summary>
		public override void ReadRequest()
		{
			// Starting at -4 makes the first step the tag read with command 13.
			m_readPointer = -4;
			ReadParamFromDevice();
		}

		/// <summary>
		/// Iterates over the locally stored array of parameters and pair addr pairedVars.
		/// </summary>
		/// <returns>
		/// true: if read procedure is finished for every parameter
		/// false: if read procedure is not finished</returns>
		protected override bool ReadVarNext()
		{
			string strCompleteness;
			// The shown count is m_readPointer + 5, so -4 shows "1/56" and 51 shows "56/56"; the
			// final step at 52 shows nothing.
			if (m_readPointer >= -4 &&
				m_readPointer < NUM_OF_PAIR_STRUCTS)
			{
				strCompleteness = "Now uploading... " + (m_readPointer+5) +
					"/56";
				UpdateStatusEvent(this,new BelneDor.ReaderEventArgs(strCompleteness));
			}
			// The fixed steps replace this with null because they send no request data; only the
			// default branch fills it.
			ArrayList REFAdjustment = new ArrayList();

			m_replyPacket = new ArrayList();

			// Reset on every call because the memory-read branch turns reversal on, and it would
			// otherwise carry over to the fixed commands.
			m_comModule.ReverseByteOrder = false; // do not reverse
			BelneDor.ParInfo	pi;
			switch(m_readPointer)
			{
				// Reply layout is the 6-byte tag plus 15 padding bytes, which adds up to the 21
				// given as the third HARTCommand argument.
				case -4:
					REFAdjustment = null;
					pi = m_parList.GetItemByID("tag");
					BelneDor.ParInfo Pad0 = new BelneDor.ParInfo(
						"dummy", 
						BelneDor.TStatusType.ST_DEVICE_INTERNAL, 
						":s", BelneDor.TValueType.VT_SPARE);
					Pad0.ByteLength = 15;
					m_replyPacket.Add(pi);
					m_replyPacket.Add(Pad0);
					m_currentCmd = new BelneDor.HARTCommand(13,0,21);
					m_comModule.DHrtPrmCmd(new BelneDor.HARTCommand(13,0,21),REFAdjustment,m_replyPacket);
					break;
				// A 12-byte serial number plus 12 padding bytes gives 24, matching the command's
				// third argument.
				case -3:
					REFAdjustment = null;
					pi = m_parList.GetItemByID("asc_serial_no");
					BelneDor.ParInfo Pad1 = new BelneDor.ParInfo(
						"dummy", 
						BelneDor.TStatusType.ST_DEVICE_INTERNAL, 
						":s", BelneDor.TValueType.VT_SPARE);
					Pad1.ByteLength = 12;
					m_replyPacket.Add(pi);
					m_replyPacket.Add(Pad1);
					m_currentCmd = new BelneDor.HARTCommand(177,0,24);
					m_comModule.DHrtPrmCmd(new BelneDor.HARTCommand(177,0,24),REFAdjustment,m_replyPacket);
					break;

				// 4 + 14 + 3 + 4 = 25 bytes, matching the third argument; the padding entries skip
				// the reply bytes between and after the two values.
				case -2:
					REFAdjustment = null;
					pi = m_parList.GetItemByID("software_revision_2");
					m_replyPacket.Add(pi);
					BelneDor.ParInfo Pad2 = new BelneDor.ParInfo(
						"dummy", 
						BelneDor.TStatusType.ST_DEVICE_INTERNAL, 
						":s", BelneDor.TValueType.VT_SPARE);
					Pad2.ByteLength = 14;
					m_replyPacket.Add(Pad2);

					pi = m_parList.GetItemByID("mftr_date");
					m_replyPacket.Add(pi);
					BelneDor.ParInfo Pad3 = new BelneDor.ParInfo(
						"dummy", 
						BelneDor.TStatusType.ST_DEVICE_INTERNAL, 
						":s", BelneDor.TValueType.VT_SPARE);
					Pad3.ByteLength = 4;
					m_replyPacket.Add(Pad3);

					m_currentCmd = new BelneDor.HARTCommand(178,0,25);
					m_comModule.DHrtPrmCmd(new BelneDor.HARTCommand(178,0,25),REFAdjustment,m_replyPacket);
					break;
				// Two 4-byte alarm words plus 6 padding bytes give 14, matching the third
				// argument.
				case -1:
					REFAdjustment = null;
					pi = m_parList.GetItemByID("alarm_1");
					m_replyPacket.Add(pi);

					pi = m_parList.GetItemByID("alarm_2");
					m_replyPacket.Add(pi);

					BelneDor.ParInfo Pad = new BelneDor.ParInfo(
						"dummy", 
						BelneDor.TStatusType.ST_DEVICE_INTERNAL, 
						":s", BelneDor.TValueType.VT_SPARE);
					Pad.ByteLength = 6;
					m_replyPacket.Add(Pad);

					m_currentCmd = new BelneDor.HARTCommand(232,0,14);
					m_comModule.DHrtPrmCmd(new BelneDor.HARTCommand(232,0,14),REFAdjustment,m_replyPacket);
					break;
				default:
					// At 52 this guard fails, so nothing is sent; the pointer goes to 53 and the
					// method returns true. The step after entry 51 therefore only ends the read.
					if (m_readPointer >= 0 && m_readPointer < NUM_OF_PAIR_STRUCTS)
					{
						pi = m_parList.GetItemByID(htParIDLookup[m_readPointer].Label);

						// The read length sent is the width chosen for this label in InitParList;
						// e.g. Interval 3 asks for 2 bytes.
						pInfoAddr.EditValue = htParIDLookup[m_readPointer].Addr;
						pInfoLen.EditValue = pi.ByteLength;
						pInfoData.EditValue = 0;
						REFAdjustment.Add(pInfoAddr);
						REFAdjustment.Add(pInfoLen);
						REFAdjustment.Add(pInfoData);
						// The reply is decoded as the echoed address, the echoed length, and then
						// the value into pi, which is cleared here first.
						pi.Value = 0;
						m_replyPacket.Add(pInfoAddr);
						m_replyPacket.Add(pInfoLen);
						m_replyPacket.Add(pi);
						m_currentCmd = new BelneDor.HARTCommand(238,8,8);
						// Only memory reads use reversed byte order; the next call resets it at
						// the top.
						m_comModule.ReverseByteOrder = true;   // reverse
						m_comModule.DHrtPrmCmd(new BelneDor.HARTCommand(238,8,8),REFAdjustment,m_replyPacket);
					}

					break;
			}
			// Advancing happens after every call, including the final one that sends nothing, so
			// entry 51 returns false and the following call returns true.
			m_readPointer++;
			if (m_readPointer > NUM_OF_PAIR_STRUCTS ) 
			{
				return true;
			}
			return false;
		}
	}
}
