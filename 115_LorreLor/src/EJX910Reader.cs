/*
 * Defines the parameter table for one device model and runs multi-step reads of it, one command
 * per step, indexed by m_readPointer. InitParList registers every readable value in m_parList with
 * its type and byte length, plus three hidden entries used for raw memory reads. Four starters
 * (UploadAllParameters, OnClick_Clear, RequestReadInternalData, OnClick_Read) act only when _state
 * is idle: each sets _state, raises commStateChangeEvent and calls the inherited
 * ReadParamFromDevice. ReadVarNext dispatches on _state to ReadMemoryNext, ReadDataAtAddr or
 * ResetRecover. Each of these sends the command for the current step, advances the pointer, and
 * returns true once no step is left. PreReadActions sets the starting pointer and the offset and
 * count used in the progress text, so the internal and flow reads run only a slice of
 * ReadMemoryNext's steps.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using BelneDor;

namespace LorreLor
{
	/// <summary>
	/// Reader for one device model, built on mainEJXReader. It fills and drives inherited members
	/// such as m_parList, m_readPointer, _state, m_comModule, m_replyPacket and m_currentCmd, none
	/// of which are declared in this class.
	/// </summary>
	public class EJX910Reader : mainEJXReader
	{
		public EJX910Reader()
		{
		}

		/// <summary>
		/// Highest step index of ReadMemoryNext (case 26). Progress text is shown only for pointers
		/// 0 to 26, so the terminating call at 27 reports nothing.
		/// </summary>
		int end_count = 26;

		/// <summary>
		/// Builds the parameter table. Each ParInfo gets an ID, a status type, a format string, a
		/// value type, a display label and a byte length. ReadMemoryNext looks each entry up by ID.
		/// The lengths, together with skipped dummy bytes, add up to the reply lengths expected
		/// there: serial_no and extra_no at 12 bytes each make up the 24 bytes expected from
		/// command 177.
		/// </summary>
		protected override void InitParList()
		{
			// The identity values carry display formats: ':0.00' for floats, ':s' for strings and
			// ':d' for dates. FLOAT entries take 4 bytes and DATE entries 3.
			m_parList.AddParameter(new ParInfo("style_no",
                TStatusType.READ, ":0.00",
                TValueType.FLOAT, "Style No.",
                4));
			// Strings have fixed widths: 12 bytes for serial_no, extra_no, cap_sn and sens_sn, and
			// 6 bytes for cap_info, driver_sn, amp_sn and amp_info.
			m_parList.AddParameter(new ParInfo("serial_no",
                TStatusType.READ, ":s",
                TValueType.STRING, "Serial No.",
				12));
			m_parList.AddParameter(new ParInfo("mftr_date",
                TStatusType.READ, ":d",
				TValueType.DATE, "Mftr. Date",
				3));
			m_parList.AddParameter(new ParInfo("extra_no",
                TStatusType.READ, ":s",
				TValueType.STRING, "Extra No.",
				12));
			m_parList.AddParameter(new ParInfo("cap_sn",
				TStatusType.READ, ":s",
				TValueType.STRING, "Cap sn",
				12));
			m_parList.AddParameter(new ParInfo("cap_date",
				TStatusType.READ, ":d",
				TValueType.DATE, "Cap date",
				3));
			m_parList.AddParameter(new ParInfo("cap_rev",
				TStatusType.READ, ":0.00",
				TValueType.FLOAT, "Cap rev",
				4));
			m_parList.AddParameter(new ParInfo("cap_info",
				TStatusType.READ, ":s",
				TValueType.STRING, "Cap info.",
				6));
			m_parList.AddParameter(new ParInfo("soft_rev",
				TStatusType.READ, ":0.00",
				TValueType.FLOAT, "Soft rev",
				4));
			m_parList.AddParameter(new ParInfo("sens_sn",
				TStatusType.READ, ":s",
				TValueType.STRING, "Sens sn",
				12));
			m_parList.AddParameter(new ParInfo("sens_date",
				TStatusType.READ, ":d",
				TValueType.DATE, "Sens date",
				3));
			m_parList.AddParameter(new ParInfo("driver_sn",
				TStatusType.READ, ":s",
				TValueType.STRING, "Driver sn",
				6));
			m_parList.AddParameter(new ParInfo("driver_date",
				TStatusType.READ, ":d",
				TValueType.DATE, "Driver date",
				3));
			m_parList.AddParameter(new ParInfo("amp_sn",
				TStatusType.READ, ":s",
				TValueType.STRING, "Amp sn",
				6));
			m_parList.AddParameter(new ParInfo("amp_date",
				TStatusType.READ, ":d",
				TValueType.DATE, "Amp date",
				3));
			m_parList.AddParameter(new ParInfo("amp_rev",
				TStatusType.READ, ":0.00",
				TValueType.FLOAT, "Amp rev",
				4));
			m_parList.AddParameter(new ParInfo("amp_info",
				TStatusType.READ, ":s",
				TValueType.STRING, "Amp info.",
				6));
			// From here on the format string is empty; only the identity values above have a
			// display format.
			m_parList.AddParameter(new ParInfo("fc",
				TStatusType.READ, "",
				TValueType.FLOAT, "Fc (Hz)",
				4));
			m_parList.AddParameter(new ParInfo("fr",
				TStatusType.READ, "",
				TValueType.FLOAT, "Fr (Hz)",
				4));
			m_parList.AddParameter(new ParInfo("fts",
				TStatusType.READ, "",
				TValueType.FLOAT, "Fts (Hz)",
				4));
			m_parList.AddParameter(new ParInfo("fta",
				TStatusType.READ, "",
				TValueType.FLOAT, "Fta (Hz)",
				4));
			m_parList.AddParameter(new ParInfo("dp_comp",
				TStatusType.READ, "",
				TValueType.FLOAT, "DP comp",
				4));
			m_parList.AddParameter(new ParInfo("sp_comp",
				TStatusType.READ, "",
				TValueType.FLOAT, "SP comp",
				4));
			m_parList.AddParameter(new ParInfo("x",
				TStatusType.READ, "",
				TValueType.FLOAT, "X",
				4));
			m_parList.AddParameter(new ParInfo("y",
				TStatusType.READ, "",
				TValueType.FLOAT, "Y",
				4));
			m_parList.AddParameter(new ParInfo("dp_adj",
				TStatusType.READ, "",
				TValueType.FLOAT, "DP adj",
				4));
			m_parList.AddParameter(new ParInfo("sp_adj",
				TStatusType.READ, "",
				TValueType.FLOAT, "SP adj",
				4));
			m_parList.AddParameter(new ParInfo("dp_a_rate",
				TStatusType.READ, "",
				TValueType.FLOAT, "DP A rate",
				4));
			m_parList.AddParameter(new ParInfo("dp_b_rate",
				TStatusType.READ, "",
				TValueType.FLOAT, "DP B rate",
				4));
			m_parList.AddParameter(new ParInfo("dp_c_rate",
				TStatusType.READ, "",
				TValueType.FLOAT, "DP C rate",
				4));
			m_parList.AddParameter(new ParInfo("sp_rate",
				TStatusType.READ, "",
				TValueType.FLOAT, "SP rate",
				4));
			// These five BYTE entries take one reply byte each. recover_count is read by step 13
			// of ReadMemoryNext and again by ResetRecover after a clear.
			m_parList.AddParameter(new ParInfo("recover_count",
				TStatusType.READ, "",
				TValueType.BYTE, "Recover Count",
				1));
			m_parList.AddParameter(new ParInfo("primary_device",
				TStatusType.READ, "",
				TValueType.BYTE, "Primary Device",
				1));
			m_parList.AddParameter(new ParInfo("density_unit",
				TStatusType.READ, "",
				TValueType.BYTE, "Density Unit",
				1));
			m_parList.AddParameter(new ParInfo("length_unit",
				TStatusType.READ, "",
				TValueType.BYTE, "Length Unit",
				1));
			m_parList.AddParameter(new ParInfo("et_unit",
				TStatusType.READ, "",
				TValueType.BYTE, "ET Unit",
				1));
			m_parList.AddParameter(new ParInfo("ad",
				TStatusType.READ, "",
				TValueType.FLOAT, "ad",
				4));
			// ad and aD are separate entries that differ only in letter case, as are dr/Dr,
			// Tdr/TDr and dK/DK below; ReadMemoryNext looks each one up by its exact spelling.
			m_parList.AddParameter(new ParInfo("aD",
				TStatusType.READ, "",
				TValueType.FLOAT, "aD",
				4));
			m_parList.AddParameter(new ParInfo("vol_flow_base_dens",
				TStatusType.READ, "",
				TValueType.FLOAT, "Vol Flow Base Dens",
				4));
			m_parList.AddParameter(new ParInfo("dr",
				TStatusType.READ, "",
				TValueType.FLOAT, "dr",
				4));
			m_parList.AddParameter(new ParInfo("Dr",
				TStatusType.READ, "",
				TValueType.FLOAT, "Dr",
				4));
			m_parList.AddParameter(new ParInfo("Tdr",
				TStatusType.READ, "",
				TValueType.FLOAT, "Tdr",
				4));
			m_parList.AddParameter(new ParInfo("TDr",
				TStatusType.READ, "",
				TValueType.FLOAT, "TDr",
				4));
			m_parList.AddParameter(new ParInfo("dK",
				TStatusType.READ, "",
				TValueType.FLOAT, "dK",
				4));
			m_parList.AddParameter(new ParInfo("DK",
				TStatusType.READ, "",
				TValueType.FLOAT, "DK",
				4));
			m_parList.AddParameter(new ParInfo("v0_value",
				TStatusType.READ, "",
				TValueType.FLOAT, "V0 Value",
				4));
			m_parList.AddParameter(new ParInfo("v1_value",
				TStatusType.READ, "",
				TValueType.FLOAT, "V1 Value",
				4));
			m_parList.AddParameter(new ParInfo("v2_value",
				TStatusType.READ, "",
				TValueType.FLOAT, "V2 Value",
				4));
			m_parList.AddParameter(new ParInfo("v3_value",
				TStatusType.READ, "",
				TValueType.FLOAT, "V3 Value",
				4));
			m_parList.AddParameter(new ParInfo("resistance_value",
				TStatusType.READ, "",
				TValueType.FLOAT, "Resistance Value",
				4));
			m_parList.AddParameter(new ParInfo("external_temp_cmp",
				TStatusType.READ, "",
				TValueType.FLOAT, "External Temp Cmp",
				4));
			m_parList.AddParameter(new ParInfo("comp_damp",
				TStatusType.READ, "",
				TValueType.FLOAT, "Comp Damp",
				4));
			m_parList.AddParameter(new ParInfo("temp_damp",
				TStatusType.READ, "",
				TValueType.FLOAT, "Temp Damp",
				4));
			m_parList.AddParameter(new ParInfo("resistance_damp",
				TStatusType.READ, "",
				TValueType.FLOAT, "Resistance Damp",
				4));
			m_parList.AddParameter(new ParInfo("pK",
				TStatusType.READ, "",
				TValueType.FLOAT, "pK",
				4));
			m_parList.AddParameter(new ParInfo("CK",
				TStatusType.READ, "",
				TValueType.FLOAT, "CK",
				4));
			m_parList.AddParameter(new ParInfo("eK",
				TStatusType.READ, "",
				TValueType.FLOAT, "eK",
				4));
			m_parList.AddParameter(new ParInfo("reynolds#_k",
				TStatusType.READ, "",
				TValueType.FLOAT, "Reynolds# K",
				4));
			m_parList.AddParameter(new ParInfo("uK",
				TStatusType.READ, "",
				TValueType.FLOAT, "uK",
				4));
			// Coefficient groups of six floats, k0 to k5. Only the k0 label names the group; the
			// others read K1 to K5. Each group fills one 25-byte reply of command 198 in steps 14
			// to 19 of ReadMemoryNext.
			m_parList.AddParameter(new ParInfo("discharge_coef_k0",
				TStatusType.READ, "",
				TValueType.FLOAT, "DISCHARGE COEF K0",
				4));
			m_parList.AddParameter(new ParInfo("discharge_coef_k1",
				TStatusType.READ, "",
				TValueType.FLOAT, "K1",
				4));
			m_parList.AddParameter(new ParInfo("discharge_coef_k2",
				TStatusType.READ, "",
				TValueType.FLOAT, "K2",
				4));
			m_parList.AddParameter(new ParInfo("discharge_coef_k3",
				TStatusType.READ, "",
				TValueType.FLOAT, "K3",
				4));
			m_parList.AddParameter(new ParInfo("discharge_coef_k4",
				TStatusType.READ, "",
				TValueType.FLOAT, "K4",
				4));
			m_parList.AddParameter(new ParInfo("discharge_coef_k5",
				TStatusType.READ, "",
				TValueType.FLOAT, "K5",
				4));
			m_parList.AddParameter(new ParInfo("expansion_fact_coef_k0",
				TStatusType.READ, "",
				TValueType.FLOAT, "EXPANSION FACT. COEF K0",
				4));
			m_parList.AddParameter(new ParInfo("expansion_fact_coef_k1",
				TStatusType.READ, "",
				TValueType.FLOAT, "K1",
				4));
			m_parList.AddParameter(new ParInfo("expansion_fact_coef_k2",
				TStatusType.READ, "",
				TValueType.FLOAT, "K2",
				4));
			m_parList.AddParameter(new ParInfo("expansion_fact_coef_k3",
				TStatusType.READ, "",
				TValueType.FLOAT, "K3",
				4));
			m_parList.AddParameter(new ParInfo("expansion_fact_coef_k4",
				TStatusType.READ, "",
				TValueType.FLOAT, "K4",
				4));
			m_parList.AddParameter(new ParInfo("expansion_fact_coef_k5",
				TStatusType.READ, "",
				TValueType.FLOAT, "K5",
				4));
			m_parList.AddParameter(new ParInfo("viscosity_coef_k0",
				TStatusType.READ, "",
				TValueType.FLOAT, "VISCOSITY COEF K0",
				4));
			m_parList.AddParameter(new ParInfo("viscosity_coef_k1",
				TStatusType.READ, "",
				TValueType.FLOAT, "K1",
				4));
			m_parList.AddParameter(new ParInfo("viscosity_coef_k2",
				TStatusType.READ, "",
				TValueType.FLOAT, "K2",
				4));
			m_parList.AddParameter(new ParInfo("viscosity_coef_k3",
				TStatusType.READ, "",
				TValueType.FLOAT, "K3",
				4));
			m_parList.AddParameter(new ParInfo("viscosity_coef_k4",
				TStatusType.READ, "",
				TValueType.FLOAT, "K4",
				4));
			m_parList.AddParameter(new ParInfo("viscosity_coef_k5",
				TStatusType.READ, "",
				TValueType.FLOAT, "K5",
				4));
			m_parList.AddParameter(new ParInfo("density_coef0_k0",
				TStatusType.READ, "",
				TValueType.FLOAT, "DENSITY COEF0 K0",
				4));
			m_parList.AddParameter(new ParInfo("density_coef0_k1",
				TStatusType.READ, "",
				TValueType.FLOAT, "K1",
				4));
			m_parList.AddParameter(new ParInfo("density_coef0_k2",
				TStatusType.READ, "",
				TValueType.FLOAT, "K2",
				4));
			m_parList.AddParameter(new ParInfo("density_coef0_k3",
				TStatusType.READ, "",
				TValueType.FLOAT, "K3",
				4));
			m_parList.AddParameter(new ParInfo("density_coef0_k4",
				TStatusType.READ, "",
				TValueType.FLOAT, "K4",
				4));
			m_parList.AddParameter(new ParInfo("density_coef0_k5",
				TStatusType.READ, "",
				TValueType.FLOAT, "K5",
				4));
			m_parList.AddParameter(new ParInfo("density_coef1_k0",
				TStatusType.READ, "",
				TValueType.FLOAT, "DENSITY COEF1 K0",
				4));
			m_parList.AddParameter(new ParInfo("density_coef1_k1",
				TStatusType.READ, "",
				TValueType.FLOAT, "K1",
				4));
			m_parList.AddParameter(new ParInfo("density_coef1_k2",
				TStatusType.READ, "",
				TValueType.FLOAT, "K2",
				4));
			m_parList.AddParameter(new ParInfo("density_coef1_k3",
				TStatusType.READ, "",
				TValueType.FLOAT, "K3",
				4));
			m_parList.AddParameter(new ParInfo("density_coef1_k4",
				TStatusType.READ, "",
				TValueType.FLOAT, "K4",
				4));
			m_parList.AddParameter(new ParInfo("density_coef1_k5",
				TStatusType.READ, "",
				TValueType.FLOAT, "K5",
				4));
			m_parList.AddParameter(new ParInfo("density_coef2_k0",
				TStatusType.READ, "",
				TValueType.FLOAT, "DENSITY COEF2 K0",
				4));
			m_parList.AddParameter(new ParInfo("density_coef2_k1",
				TStatusType.READ, "",
				TValueType.FLOAT, "K1",
				4));
			m_parList.AddParameter(new ParInfo("density_coef2_k2",
				TStatusType.READ, "",
				TValueType.FLOAT, "K2",
				4));
			m_parList.AddParameter(new ParInfo("density_coef2_k3",
				TStatusType.READ, "",
				TValueType.FLOAT, "K3",
				4));
			m_parList.AddParameter(new ParInfo("density_coef2_k4",
				TStatusType.READ, "",
				TValueType.FLOAT, "K4",
				4));
			m_parList.AddParameter(new ParInfo("density_coef2_k5",
				TStatusType.READ, "",
				TValueType.FLOAT, "K5",
				4));
			// register variables that are not exposed to view
			pInfoAddr = new ParInfo("read_memory_addr",
				TStatusType.NOREAD, "",
				TValueType.UNSIGNED24, "Address",
				3);
			// Request fields for a raw memory read: a 3-byte address and a 1-byte length, both
			// with NOREAD status.
			pInfoLen = new ParInfo("read_memory_len",
				TStatusType.NOREAD, "",
				TValueType.BYTE, "Length",
				1);
			// Four ASCII bytes. With the address and length this gives 3 + 1 + 4 = 8 bytes, which
			// ReadDataAtAddr both sends and expects back.
			pInfoData = new ParInfo("read_memory_data",
				TStatusType.HIDDEN_READ, "",
				TValueType.ASCII, "Data",
				4);
			// The three raw-read entries are added to m_parList as well as kept in pInfoAddr,
			// pInfoLen and pInfoData, which ReadDataAtAddr uses directly.
			m_parList.AddParameter(pInfoAddr);
			m_parList.AddParameter(pInfoLen);
			m_parList.AddParameter(pInfoData);

		}

		/// <summary>
		/// Override UploadAllParameters
		/// </summary>
		public override void UploadAllParameters()
		{
			// Ignored unless the reader is idle, so a second request cannot restart a read already
			// in progress.
			if (_state != EnumService2State.SVCSTATE_IDLE)
				return;
			// Restart at step 0. For this state PreReadActions also sets the pointer to 0, with
			// offset 0 and count 27 for the progress text.
			m_readPointer = 0;
			_state = EnumService2State.SVCSTATE_READ_PARAM;
			// Listeners learn that the read started, with the new state, before the first command
			// is issued.
			this.commStateChangeEvent(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.STARTED, _state));
			// ReadParamFromDevice is inherited. The per-step work for SVCSTATE_READ_PARAM is in
			// ReadMemoryNext, reached through ReadVarNext.
			this.ReadParamFromDevice();
		}

		/// <summary>
		/// Read parameters from the device
		/// </summary>
		/// <returns></returns>
		public bool ReadMemoryNext()
		{
			// One step per call. The step at m_readPointer lists in m_replyPacket the parameters
			// and skip bytes in reply order, sends the command, advances the pointer and returns
			// false. At 27 or above, or below 0, nothing is sent and true ends the read. The
			// progress text counts within the current slice: with offset 14 and count 13, pointer
			// 14 shows '1/13' and pointer 26 shows '13/13'.
			if (m_readPointer >= 0 && m_readPointer <= end_count)
			{
				string statStr = "Now uploading... " + (m_readPointer - offset + 1) + "/" + count;
				UpdateStatusEvent(this, new ReaderEventArgs(statStr));
			}
			ParInfo tmpPar;
			// Most steps add one selector byte to cmdPacket; the steps that send no request data
			// replace it with null.
			ArrayList cmdPacket = new ArrayList();
			// A fresh reply list for every step, stored in the inherited m_replyPacket rather than
			// kept local.
			m_replyPacket = new ArrayList();
			// Filler entry that stands for reply bytes no table value takes. A step sets its
			// ByteLength before adding it, and it is never added to m_parList.
			ParInfo dummy = new ParInfo("dummy",
				TStatusType.QUAL, ":s",
				TValueType.OCTET);
			// In every step the second HARTCommand argument matches the request size (0 with a
			// null cmdPacket, 1 with a single selector byte) and the third is the expected reply
			// length.
			switch (m_readPointer)
			{
				// Command 177 with no request data: two 12-byte strings, 12 + 12 = 24 bytes.
				case 0:
					cmdPacket = null;
					tmpPar = m_parList.GetItemByID("serial_no");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("extra_no");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 177, 0, 24);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 178: soft_rev (4), 14 skipped bytes, mftr_date (3) and style_no (4), so
				// 4 + 14 + 3 + 4 = 25. Moving one entry would shift every value after it.
				case 1:
					cmdPacket = null;
					tmpPar = m_parList.GetItemByID("soft_rev");
					m_replyPacket.Add(tmpPar);
					dummy.ByteLength = 14;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("mftr_date");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("style_no");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 178, 0, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 207 returns four 3-byte dates, 4 x 3 = 12, in the order cap, amp, sens,
				// driver. This differs from the table order.
				case 2:
					cmdPacket = null;
					tmpPar = m_parList.GetItemByID("cap_date");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("amp_date");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("sens_date");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("driver_date");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 207, 0, 12);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 220 with selector byte 5. The same command runs with selector 0 in step
				// 10, 1 in step 11, 2 in step 12, 3 in step 25 and 4 in step 26.
				case 3:
					// The request byte is a ParInfo built on the spot, not a table entry; its
					// EditValue is the selector sent to the device.
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 5;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("cap_rev");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("amp_rev");
					m_replyPacket.Add(tmpPar);
					// For selector 5, the reply is 1 skipped byte + 4 + 4 = 9 bytes, which is
					// given as the expected length.
					m_currentCmd = new HARTCommand((byte) 220, 1, 9);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Steps 4 to 9 each send command 222 with selectors 0 to 5 and read one string
				// after a skipped byte. Here that is cap_sn, 1 + 12 = 13 bytes.
				case 4:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 0;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("cap_sn");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 222, 1, 13);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				case 5:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 1;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("cap_info");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 222, 1, 13);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;

				case 6:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 2;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("amp_sn");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 222, 1, 13);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				case 7:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 3;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("amp_info");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 222, 1, 13);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Selector 4 returns sens_sn, the other 12-byte string in this group, again 1 + 12
				// = 13 bytes.
				case 8:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 4;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("sens_sn");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 222, 1, 13);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				case 9:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 5;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("driver_sn");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 222, 1, 13);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;

				// Command 220, selector 0: six floats after one skipped byte, 1 + 6 x 4 = 25. fta
				// is listed before fts, the reverse of the table order, because the reply order
				// decides which value lands where.
				case 10:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 0;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("fc");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("fr");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("fta");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("fts");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("dp_comp");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("sp_comp");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 220, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Selector 1 gives another 25-byte reply holding six floats.
				case 11:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 1;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("x");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("y");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("dp_adj");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("sp_adj");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("dp_a_rate");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("dp_b_rate");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 220, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Selector 2 carries only two floats, so the expected length drops to 1 + 4 + 4 =
				// 9.
				case 12:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 2;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("dp_c_rate");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("sp_rate");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 220, 1, 9);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 205 with no request data: three skipped bytes then recover_count, 3 + 1
				// = 4 bytes. Step 1 of ResetRecover uses the same layout.
				case 13:
					cmdPacket = null;
					dummy.ByteLength = 3;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("recover_count");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 205, 0, 4);
					m_comModule.DHrtPrmCmd(new HARTCommand((byte) 205, 0, 4), cmdPacket, m_replyPacket);
					break;
				// Steps 14 to 19 send command 198 with selectors 0, 2, 4, 6, 7 and 8. Each reads a
				// six-float group after a skipped byte, 1 + 24 = 25: discharge, expansion,
				// viscosity, then the three density groups. Steps 14 to 26 form the flow slice set
				// up for SVCSTATE_READ_FLOW.
				case 14:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 0;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("discharge_coef_k0");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("discharge_coef_k1");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("discharge_coef_k2");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("discharge_coef_k3");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("discharge_coef_k4");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("discharge_coef_k5");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 198, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				case 15:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 2;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("expansion_fact_coef_k0");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("expansion_fact_coef_k1");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("expansion_fact_coef_k2");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("expansion_fact_coef_k3");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("expansion_fact_coef_k4");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("expansion_fact_coef_k5");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 198, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				case 16:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 4;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("viscosity_coef_k0");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("viscosity_coef_k1");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("viscosity_coef_k2");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("viscosity_coef_k3");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("viscosity_coef_k4");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("viscosity_coef_k5");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 198, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				case 17:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 6;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("density_coef0_k0");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef0_k1");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef0_k2");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef0_k3");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef0_k4");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef0_k5");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 198, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				case 18:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 7;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("density_coef1_k0");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef1_k1");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef1_k2");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef1_k3");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef1_k4");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef1_k5");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 198, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				case 19:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 8;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("density_coef2_k0");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef2_k1");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef2_k2");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef2_k3");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef2_k4");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("density_coef2_k5");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 198, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 200: primary_device, a skipped byte, two unit bytes, then ad and aD, so
				// 1 + 1 + 1 + 1 + 4 + 4 = 12. Here the skipped byte sits second, not first.
				case 20:
					cmdPacket = null;
					tmpPar = m_parList.GetItemByID("primary_device");
					m_replyPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("density_unit");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("length_unit");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("ad");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("aD");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 200, 0, 12);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 202 mixes sizes: skip 1, dr 4, Dr 4, et_unit 1, Tdr 4, TDr 4, for 18
				// bytes in all.
				case 21:
					cmdPacket = null;
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("dr");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("Dr");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("et_unit");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("Tdr");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("TDr");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 202, 0, 18);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 204: five floats after one skipped byte, 1 + 5 x 4 = 21.
				case 22:
					cmdPacket = null;
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("pK");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("CK");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("eK");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("reynolds#_k");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("uK");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 204, 0, 21);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 214: one float after one skipped byte, 1 + 4 = 5.
				case 23:
					cmdPacket = null;
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("vol_flow_base_dens");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 214, 0, 5);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 216: two floats after one skipped byte, 1 + 8 = 9.
				case 24:
					cmdPacket = null;
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("dK");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("DK");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 216, 0, 9);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Command 220, selector 3: six floats, 1 + 24 = 25 bytes.
				case 25:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 3;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("v0_value");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("v1_value");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("v2_value");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("v3_value");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("resistance_value");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("external_temp_cmp");
					m_replyPacket.Add(tmpPar);
					m_currentCmd = new HARTCommand((byte) 220, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Selector 4 carries three floats, 1 + 12 = 13 bytes. The 12 trailing bytes are
				// skipped so the layout covers the full 25-byte reply.
				case 26:
					tmpPar = new ParInfo();
					tmpPar.Type = TValueType.BYTE;
					tmpPar.ByteLength = 1;
					tmpPar.EditValue = (int) 4;
					cmdPacket.Add(tmpPar);
					dummy.ByteLength = 1;
					m_replyPacket.Add(dummy);
					tmpPar = m_parList.GetItemByID("comp_damp");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("temp_damp");
					m_replyPacket.Add(tmpPar);
					tmpPar = m_parList.GetItemByID("resistance_damp");
					m_replyPacket.Add(tmpPar);
					// A separate filler instance describes the 12 trailing bytes, so the
					// ByteLength of dummy, already at the head of this list with 1 byte, is not
					// touched.
					ParInfo dummyTail = new ParInfo("dummy",
						TStatusType.QUAL, ":s",
						TValueType.OCTET);
					dummyTail.ByteLength = 12;
					m_replyPacket.Add(dummyTail);
					m_currentCmd = new HARTCommand((byte) 220, 1, 25);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				// Past the last step nothing is sent and the pointer is not advanced, so every
				// further call returns true.
				default:
					return true;
			}
			// Reached only after a command was issued; the next call moves on to the following
			// step.
			m_readPointer++;
			return false;
		}

		/// <summary>
		/// Two-step clear sequence. Step 0 sends command 225 with no request data and an expected
		/// reply of 0 bytes. Step 1 reads recover_count back with command 205. In any other state
		/// it returns true at once, ending the read.
		/// </summary>
		protected bool ResetRecover()
		{
			if (_state != EnumService2State.SVCSTATE_RESET_RECOVER)
				return true;
			// Status text only for the two steps that send a command.
			if (m_readPointer >= 0 && m_readPointer <= 1)
			{
				UpdateStatusEvent(this, new ReaderEventArgs("Reset recover"));
			}
			ArrayList cmdPacket = new ArrayList();
			m_replyPacket = new ArrayList();
			ParInfo dummy = new ParInfo("dummy",
				TStatusType.QUAL, ":s",
				TValueType.OCTET);
			// Stays false while a command is sent; only the call past the last step sets it.
			bool end = false;
			switch (m_readPointer)
			{
				case 0:
					cmdPacket = null;
					// Empty reply list and reply length 0, so nothing from this command lands in
					// the table.
					m_currentCmd = new HARTCommand((byte) 225, 0, 0);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				case 1:
					cmdPacket = null;
					// Same layout as step 13 of ReadMemoryNext: 3 skipped bytes then the 1-byte
					// recover_count, 4 in all. The table then shows the count as it stands after
					// the clear.
					dummy.ByteLength = 3;
					m_replyPacket.Add(dummy);
					ParInfo recovCount = m_parList.GetItemByID("recover_count");
					m_replyPacket.Add(recovCount);
					m_currentCmd = new HARTCommand((byte) 205, 0, 4);
					m_comModule.DHrtPrmCmd(m_currentCmd, cmdPacket, m_replyPacket);
					break;
				default:
					end = true;
					break;
			}
			// Unlike ReadMemoryNext, the pointer also advances on the final call: the third call
			// sees 2, ends, and leaves 3.
			m_readPointer++;
			return end;
		}
		/// <summary>
		/// Starts the clear sequence handled by ResetRecover, with the same idle check, pointer
		/// reset and start event as UploadAllParameters.
		/// </summary>
		public override void OnClick_Clear(int dummy)
		{
			if (_state != EnumService2State.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			_state = EnumService2State.SVCSTATE_RESET_RECOVER;
			this.commStateChangeEvent(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.STARTED, _state));
			this.ReadParamFromDevice();
		}
		/// <summary>
		/// Starts a read of the internal slice, steps 10 to 12 of ReadMemoryNext. For this state
		/// PreReadActions sets the pointer to 10, and ReadVarNext stops it at 13.
		/// </summary>
		public override void RequestReadInternalData()
		{
			if (_state != EnumService2State.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			_state = EnumService2State.SVCSTATE_READ_INTERNAL;
			this.commStateChangeEvent(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.STARTED, _state));
			this.ReadParamFromDevice();
		}
		/// <summary>
		/// Starts a single raw memory read through ReadDataAtAddr, which uses the address, length
		/// and data entries as its request.
		/// </summary>
		public override void OnClick_Read()
		{
			if (_state != EnumService2State.SVCSTATE_IDLE)
				return;
			m_readPointer = 0;
			_state = EnumService2State.SVCSTATE_READ_ADDR;
			this.commStateChangeEvent(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.STARTED, _state));
			this.ReadParamFromDevice();
		}

		/// <summary>
		/// One-command sequence. Step 0 sends command 238 with the address (3 bytes), length (1)
		/// and data (4) entries, 8 bytes in all, and reads the same three entries back from an
		/// 8-byte reply. The next call returns true, as does any call in another state.
		/// </summary>
		protected bool ReadDataAtAddr()
		{
			if (_state != EnumService2State.SVCSTATE_READ_ADDR)
				return true;
			// Shown on every call in this state, including the final one that sends nothing.
			UpdateStatusEvent(this, new ReaderEventArgs("Reading memory data.."));
			ArrayList cmdPacket = new ArrayList();
			m_replyPacket = new ArrayList();

			bool end = false;
			switch (m_readPointer)
			{
				case 0:
					cmdPacket.Add(pInfoAddr);
					cmdPacket.Add(pInfoLen);
					cmdPacket.Add(pInfoData);
					m_replyPacket.Add(pInfoAddr);
					m_replyPacket.Add(pInfoLen);
					m_replyPacket.Add(pInfoData);
					m_currentCmd = new HARTCommand((byte) 238, 8, 8);
					m_comModule.DHrtPrmCmd(new HARTCommand((byte) 238, 8, 8), cmdPacket, m_replyPacket);
					break;
				default:
					end = true;
					break;
			}
			m_readPointer++;
			return end;
		}

		/// <summary>
		/// Runs one step of the sequence chosen by _state and passes on its end flag; states
		/// without a case return true at once.
		/// </summary>
		protected override bool ReadVarNext()
		{
			bool end = true;
			// Cleared before every step, so each command runs with ReverseByteOrder off whatever
			// was set before.
			m_comModule.ReverseByteOrder = false;
			switch (_state)
			{
				case EnumService2State.SVCSTATE_READ_PARAM:
					end = ReadMemoryNext();
					break;
				case EnumService2State.SVCSTATE_READ_ADDR:
					end = ReadDataAtAddr();
					break;
				case EnumService2State.SVCSTATE_READ_INTERNAL:
					// Limits the internal read to steps 10 to 12: at pointer 13 it ends before
					// step 13 would be sent.
					if (m_readPointer >= 13)
						end = true;
					else
						end = this.ReadMemoryNext();
					break;
				case EnumService2State.SVCSTATE_READ_FLOW:
					// The flow read covers steps 14 to 26; 27 is also where ReadMemoryNext ends on
					// its own.
					if (m_readPointer >= 27)
						end = true;
					else
						end = this.ReadMemoryNext();
					break;
				case EnumService2State.SVCSTATE_RESET_RECOVER:
					end = this.ResetRecover();
					break;
			}
			return end;
		}

		/// <summary>
		/// Sets the starting step and the progress numbers for each state. ReadMemoryNext subtracts
		/// offset from the pointer and uses count as the denominator, so during the internal read
		/// pointer 11 shows 11 - 10 + 1 = 2 of 3.
		/// </summary>
		protected override void PreReadActions()
		{
			switch (_state)
			{
				case EnumService2State.SVCSTATE_READ_PARAM:
					m_readPointer = 0;
					offset = 0;
					// 27 steps, indices 0 to 26.
					count = 27;
					break;
				case EnumService2State.SVCSTATE_READ_ADDR:
					m_readPointer = 0;
					break;
				case EnumService2State.SVCSTATE_RESET_RECOVER:
					m_readPointer = 0;
					break;
				case EnumService2State.SVCSTATE_READ_INTERNAL:
					m_readPointer = 10;
					offset = 10;
					// 3 steps, indices 10 to 12, matching the limit of 13 in ReadVarNext.
					count = 3;
					break;
				case EnumService2State.SVCSTATE_READ_FLOW:
					m_readPointer = 14;
					offset = 14;
					// 13 steps, indices 14 to 26, matching the limit of 27 in ReadVarNext.
					count = 13;
					break;
				// The request states and any other state change nothing here; the pointer, offset
				// and count keep their current values.
				case EnumService2State.SVCSTATE_REQ_RECOVER:
					break;
				case EnumService2State.SVCSTATE_REQ_READADDR:
					break;
				case EnumService2State.SVCSTATE_REQ_READ_INTERNAL:
					break;
				default:
					break;
			}
		}
	}
}
