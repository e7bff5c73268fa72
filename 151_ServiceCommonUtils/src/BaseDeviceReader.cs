/*
 * Reads parameters from a field device through CommInterface and turns the raw reply bytes into
 * typed values and display strings. A caller passes CommDeviceInfo entries to ReadParameters,
 * which picks one of three paths by the entry's pattern: a plain read, a history read (write two
 * selector items, then read) or a memory read (write a mode and a request packet, wait, then
 * read). Each path fills the entry's reply-packet ParameterInfo objects through CopyToParInfo and
 * then SetOutputValueFormat. InitFactoryMode must come before history reads, because it caches the
 * device type and revision they test, and it should be paired with ResetFactoryMode. The mode
 * counter, the saved target mode and the read lock are static, so every instance shares them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

namespace ServiceCommonUtils
{
	public class BaseDeviceReader
	{
		/// <summary>
		/// Set by PopulateParamList before the InitParList hook runs, so derived classes can build
		/// on it there.
		/// </summary>
		protected ParameterInfoList ParamInfoList;

		public System.Collections.ArrayList ReplyPaket;
		/// <summary>
		/// Static, so ReadParameters serializes reads across every instance, not just this one.
		/// </summary>
		private static object lockObj = new System.Object();


		/// <summary>
		/// Copied from the entry's m_nReverse at the start of each read path. CopyToParInfo uses it
		/// to choose little-endian integral decoding, so a direct CopyToParInfo call sees whatever
		/// the last read left here.
		/// </summary>
		private bool ReverseByteOrderFlag;
		/// <summary>
		/// Target mode byte saved by the first InitFactoryMode and written back by the matching
		/// ResetFactoryMode; it is static so the save and the restore can come from different
		/// instances.
		/// </summary>
		private static byte[] TargetMode;

		/// <summary>
		/// Nesting depth of InitFactoryMode calls over all instances; only the 0 to 1 step saves
		/// and switches the mode, and only the 1 to 0 step restores it.
		/// </summary>
		private static int InitCounter = 0;

		/// <summary>
		/// One read request: variableData selects the read path and its names and items, and
		/// replyPaket holds the ParameterInfo entries decoded in order from the reply bytes.
		/// </summary>
		public struct CommDeviceInfo{
			public VariableDefine variableData;
			public byte[] replyData;
			public System.Collections.ArrayList reqestPaket;
			public System.Collections.ArrayList replyPaket;
		}
		#region Constructors
		public BaseDeviceReader()
		{
			ReverseByteOrderFlag = false;
		}
		#endregion


		public void PopulateParamList(ParameterInfoList argInitialParamInfoList)
		{
			ParamInfoList = argInitialParamInfoList;
			InitParList();
		}

		protected virtual void InitParList(){
		}

		public virtual void CreateLabelInfo(ref LabelInfo[] ParLabelLookup){}
		public virtual void SetParameterData(ref BaseDeviceReader.CommDeviceInfo commInfo, int readPointer){}
		public virtual void SetVariablePair(ref BaseDeviceReader.CommDeviceInfo commInfo, int readPointer){}
		#region ReadParameters


		/// <summary>
		/// Entries must be CommDeviceInfo values; each is read in turn and takes the lock
		/// separately.
		/// </summary>
		public void ReadParameters(System.Collections.ArrayList paramArray)
		{
			foreach(BaseDeviceReader.CommDeviceInfo cInfo in paramArray){
				ReadParameters(cInfo);
			}
		}


		/// <summary>
		/// Copies byteArray.Length bytes starting two bytes into responseData, so responseData must
		/// be at least two bytes longer than byteArray.
		/// </summary>
		private void TrimForResponseData(ref byte[] byteArray, byte[] responseData){
			for(int i = 0; i<byteArray.Length; i++){
				byteArray[i] = responseData[i+2];
			}

		}

		/// <summary>
		/// Fills DisplayValue from Value; a null entry leaves everything untouched.
		/// </summary>
		private void SetOutputValueFormat(ref ParameterInfo pInfo){
			string outputStr = string.Empty;

			if(pInfo == null)
					return;

			if(pInfo.NameID == "read_memory_addr"){
				// Addresses always show as eight hex digits, e.g. 0x1A2B becomes "00001A2B".
				outputStr = string.Format("{0:X8}",pInfo.Value);
			}
			else if(pInfo.NameID == "read_memory_data"){
				uint temp_value = 0;
				byte byte_len = (byte)pInfo.ByteLength;
				// Memory data is decoded as a big-endian four-byte value, so shorter lengths keep
				// only the top bytes: with Value 0x12345678, length 1 gives 0x12 shown as "12",
				// and length 2 gives 0x1234 shown as "1234".
				switch(byte_len){
					case 1:
						temp_value = (Convert.ToUInt32(pInfo.Value) & 0xFF000000) >>24;
						break;
					case 2:
						temp_value = ((uint)pInfo.Value & 0xFFFF0000) >>16;
						break;
					case 3:
						temp_value = (Convert.ToUInt32(pInfo.Value) & 0xFFFFFF00) >>8;
						break;
					default:
						temp_value = (uint)pInfo.Value;
						break;
				}
				// The digit count is twice the byte length, so leading zeros are kept.
				outputStr = string.Format("{0:X" + (byte)pInfo.ByteLength*2 + "}",temp_value);
			}
			else{
				switch (pInfo.Type)
				{
					case TValueType.VALTYPE_DATEANDTIME:
						DTMDataConverter.DateAndTimeDisplayValue((ulong)pInfo.Value,ref outputStr);
						break;
					case TValueType.VALTYPE_DATE:
						DTMDataConverter.DateDisplayValue((uint)pInfo.Value, ref outputStr);
						break;
					case TValueType.VALTYPE_PACKEDASCII:
						outputStr = pInfo.Value.ToString().Trim();
						break;
					case TValueType.VALTYPE_STRING:
						outputStr = pInfo.Value.ToString().Trim();
						break;
					case TValueType.VALTYPE_SINGLE:
						// DisplayFormat is spliced in after the index, so ":F2" yields the pattern
						// "{0:F2}".
						if (pInfo.DisplayFormat != "")
							outputStr =String.Format("{0" + pInfo.DisplayFormat + "}", pInfo.Value);
						else
							outputStr = DTMDataConverter.Float2String((float)pInfo.Value);
						break;
					case TValueType.VALTYPE_BYTE:
						outputStr = pInfo.Value.ToString();
						break;
					case TValueType.VALTYPE_UINT32:
						outputStr = pInfo.Value.ToString();
						break;
					// Types without a formatter, such as UINT16, show this literal text rather
					// than throwing.
					default:
						outputStr = "not found";
						break;
				}
			}
			pInfo.DisplayValue = outputStr;
		}


		/// <summary>
		/// Writes the low size bytes of value big-endian at byteCounter: value 0x1234 with size 2
		/// gives 0x12 then 0x34. Any failure, including a size outside 1 to 4 or a write past the
		/// array end, is rethrown as ArgumentNullException carrying the original message.
		/// </summary>
		public static void CopyToByteArrayLocal(ref byte[] byteArray, uint value, int size, int byteCounter)
		{
			try
			{
				switch(size)
				{
					case 1:
						byteArray[byteCounter] = (byte)(((byte)value)& 0xFF);
						break;
					case 2:
						byteArray[byteCounter] = (byte)(((ushort)value & 0xFF00)>> 8);
						byteArray[byteCounter+1] = (byte)(((ushort)value) & 0xFF);
						break;
					case 3:
						byteArray[byteCounter] = (byte)(((int)value & 0xFF0000) >> 16);
						byteArray[byteCounter+1] = (byte)(((int)value & 0xFF00) >> 8);
						byteArray[byteCounter+2] = (byte)(((int)value) & 0xFF);
						break;
					case 4:
						byteArray[byteCounter] = (byte)(((uint)value & 0xFF000000) >> 24);
						byteArray[byteCounter+1] = (byte)(((uint)value & 0xFF0000) >> 16);
						byteArray[byteCounter+2] = (byte)(((uint)value & 0xFF00) >> 8);
						byteArray[byteCounter+3] = (byte)(((uint)value) & 0xFF);
						break;
					default:
						throw new System.ArgumentException("Integral type parameter byte length should be within [1,4]");
				}
			}
			catch(Exception ex){
				throw new System.ArgumentNullException(ex.Message);
			}
		}


		/// <summary>
		/// Pattern 0 is a plain read, 1 a history read and 2 a memory read; any other pattern does
		/// nothing. The static lock keeps the multi-step write/read sequences of different callers
		/// from interleaving.
		/// </summary>
		public void ReadParameters(BaseDeviceReader.CommDeviceInfo commInfo)
		{
			lock(lockObj){
				if (commInfo.variableData.m_nPattern == 0)
				{
					ReadParameter(commInfo);
				}
				else if(commInfo.variableData.m_nPattern == 1)
				{
					ReadHistory(commInfo);
				}
				else if(commInfo.variableData.m_nPattern == 2)
				{
					ReadMemory(commInfo);
				}
			}
		}


		/// <summary>
		/// Reads up to 100 bytes from the send parameter and decodes the replyPaket entries back to
		/// back: entries of 4 and 1 bytes are taken from offsets 0 and 4.
		/// </summary>
		public void ReadParameter(BaseDeviceReader.CommDeviceInfo commInfo)
		{
			int byteCounter = 0;
			byte[] replypacket = new byte[100];
			short[] responseLength = new short[1];
			responseLength[0] = 100;

			CommInterface.CommExReadFF(
				commInfo.variableData.m_strBlockTag,
				commInfo.variableData.m_strSendParamName,
				"",
				ref replypacket,
				ref responseLength);
			// Must be set before CopyToParInfo runs, because it reads this flag for each entry.
			this.ReverseByteOrderFlag = commInfo.variableData.m_nReverse;
			foreach(ParameterInfo pInfo in commInfo.replyPaket)
			{
				CopyToParInfo(replypacket, pInfo, byteCounter);
				ParameterInfo outputInfo = pInfo;
				SetOutputValueFormat(ref outputInfo);
				byteCounter += pInfo.ByteLength;
			}
		}


		/// <summary>
		/// Selects a history record by writing item 1 to sub-index 1 and item 2 to sub-index 2 of
		/// the send parameter. It then reads the receive parameter and decodes it the way
		/// ReadParameter does.
		/// </summary>
		public void ReadHistory(BaseDeviceReader.CommDeviceInfo commInfo)
		{
			int byteCounter = 0;
			byte[] sendpacket = new byte[2];
			byte[] replypacket = new byte[100];
			short[] responseLength = new short[1];
			responseLength[0] = 100;

			// Only the low 16 bits of the item are sent, big-endian.
			CopyToByteArrayLocal(ref sendpacket, commInfo.variableData.m_nSendItem1, 2, 0);

			CommInterface.CommExWriteFF(
				commInfo.variableData.m_strBlockTag,
				commInfo.variableData.m_strSendParamName,
				"1",
				sendpacket,
				2);

			// Depends on DeviceType and DeviceRev cached by InitFactoryMode; before that call they
			// are null and 0. When the condition holds, decoding starts 31 bytes into the reply
			// instead of at 0.
			if (commInfo.variableData.m_nSendItem1 != 0x1481 && DeviceType == "EJX (FF)" && DeviceRev < 5 ){
				byteCounter = 31;
			}
			
			CopyToByteArrayLocal(ref sendpacket, (uint)commInfo.variableData.m_nSendItem2, 2, 0);

			CommInterface.CommExWriteFF(
				commInfo.variableData.m_strBlockTag,
				commInfo.variableData.m_strSendParamName,
				"2",
				sendpacket,
				2);

			// Sub-index 0 means the whole receive parameter is read, with no sub-index string.
			if(commInfo.variableData.m_nRecSubIndex == 0){
				CommInterface.CommExReadFF(
				commInfo.variableData.m_strBlockTag,
				commInfo.variableData.m_strRecParamName,
				"",
				ref replypacket,
				ref responseLength);
			}
			else{
				CommInterface.CommExReadFF(
					commInfo.variableData.m_strBlockTag,
					commInfo.variableData.m_strRecParamName,
					commInfo.variableData.m_nRecSubIndex.ToString(),
					ref replypacket,
					ref responseLength);
			}

			this.ReverseByteOrderFlag = commInfo.variableData.m_nReverse;
			foreach(ParameterInfo pInfo in commInfo.replyPaket)
			{
				CopyToParInfo(replypacket, pInfo, byteCounter);
				ParameterInfo outputInfo = pInfo;
				SetOutputValueFormat(ref outputInfo);

				byteCounter += pInfo.ByteLength;
			}
		}

		/// <summary>
		/// Polls in 10 ms steps until the stopwatch passes the timeout, so the wait is at least the
		/// requested time and may run about one step longer.
		/// </summary>
		private void SleepEx(int millisecondsTimeout){
			Stopwatch oStopwatch = new Stopwatch();
			oStopwatch.Start();
			while(oStopwatch.ElapsedMilliseconds<millisecondsTimeout){
				System.Threading.Thread.Sleep(10);
			}
			oStopwatch.Stop();
		}

		/// <summary>
		/// Writes a mode value to the test parameter, then a 39-byte request holding the address
		/// (bytes 0-3, big-endian), the parameter size (byte 4) and a key (bytes 5-6), with the
		/// rest zero. After a one-second wait it reads 39 bytes back and decodes only the first
		/// replyPaket entry, starting at offset 7.
		/// </summary>
		public void ReadMemory(BaseDeviceReader.CommDeviceInfo commInfo)
		{
			this.ReverseByteOrderFlag = commInfo.variableData.m_nReverse;
			byte[] ipkt_mode = new byte[2];
			ushort mode = 0x464D;
			CopyToByteArrayLocal(ref ipkt_mode, mode, 2, 0);
			CommInterface.CommExWriteFF("STB", "TEST_1", "", ipkt_mode, 2);

			byte[] ipkt_temp_memory = new byte[39];
			uint address = commInfo.variableData.m_nSendItem1;
			CopyToByteArrayLocal(ref ipkt_temp_memory,address, 4, 0);
			byte param_size = (byte)commInfo.variableData.m_nParamSize;
			CopyToByteArrayLocal(ref ipkt_temp_memory, param_size, 1, 4);
			ushort protect_key = 0x5244;
			CopyToByteArrayLocal(ref ipkt_temp_memory, protect_key, 2, 5);

			CommInterface.CommExWriteFF(
				commInfo.variableData.m_strBlockTag,
				commInfo.variableData.m_strSendParamName,
				"",
				ipkt_temp_memory,
				39);
			// The reply is read from the same send parameter once the device has had time to fill
			// it.
			SleepEx(1000);
			byte[] replypacket = new byte[39];
			short[] responseLength = new short[1];
			responseLength[0] = 39;
			CommInterface.CommExReadFF(
				commInfo.variableData.m_strBlockTag,
				commInfo.variableData.m_strSendParamName,
				"",
				ref replypacket,
				ref responseLength);
			ParameterInfo pInfo = (ParameterInfo)commInfo.replyPaket[0];
			CopyToParInfo(replypacket, pInfo, 7);
			ParameterInfo outputInfo = pInfo;
			SetOutputValueFormat(ref outputInfo);
		}
		/// <summary>
		/// Decodes the first two reply bytes as a big-endian number and maps two known codes to
		/// type strings; any other code gives an empty string.
		/// </summary>
		public string GetDeviceType()
		{
			short[] responseLength = new short[1];
			responseLength[0] = 2;

			byte[] replypacket = new byte[4];

			CommInterface.CommExReadFF(
				"RS", "DEV_TYPE", "", 
				ref replypacket, 
				ref responseLength);
			short dtype = (short)((replypacket[0] << 8) + replypacket[1]);
			if (dtype == 12 ) 
				return "EJX (FF)";
			else if (dtype == 17)
				return "EJA-NEXT (FF)";
			else
				return "";
		}

		private string DeviceType;

		/// <summary>
		/// Decodes the four reply bytes little-endian: bytes 05 00 00 00 give revision 5.
		/// </summary>
		public uint GetDeviceRev()
		{
			short[] responseLength = new short[1];
			responseLength[0] = 4;

			byte[] replypacket = new byte[4];

			CommInterface.CommExReadFF(
				"RS", "DEV_REV", "", 
				ref replypacket, 
				ref responseLength);

			return (  (uint)replypacket[3] <<24)
				+ ((uint)replypacket[2]<<16)
				+ ((uint)replypacket[1]<<8)
				+ replypacket[0];
		}

		private uint DeviceRev;

		/// <summary>
		/// Every call bumps the shared counter and refreshes this instance's cached type and
		/// revision. Only the first outstanding call saves the current target mode and writes mode
		/// 1.
		/// </summary>
		public void InitFactoryMode()
		{
			if (InitCounter == 0)
			{
				byte[] sendpacket = new byte[2];
				{
					short[] responseLength = new short[1];
					responseLength[0] = 1;
					TargetMode = new byte[1];
					CommInterface.CommExReadFF(
						"STB", "MODE_BLK", "TARGET", 
						ref TargetMode, 
						ref responseLength);

					byte mode = 1;
					CopyToByteArrayLocal(ref sendpacket, mode, 1, 0);

					CommInterface.CommExWriteFF(
						"STB", "MODE_BLK", "TARGET", 
						sendpacket, 
						1);
				}
			}
			InitCounter++;
			DeviceType = this.GetDeviceType();
			DeviceRev = this.GetDeviceRev();
		}
		/// <summary>
		/// Pairs with InitFactoryMode: only the call that brings the counter from 1 to 0 clears the
		/// test key and the test parameter and restores the saved target mode. Extra calls drive
		/// the counter below zero, and then the next InitFactoryMode no longer saves the mode.
		/// </summary>
		public void ResetFactoryMode()
		{
			if (InitCounter == 1)
			{
				byte[] sendpacket = new byte[2];

				{
					// Zero is sent as two bytes and reused for both test writes.
					uint mode = 0;
					CopyToByteArrayLocal(ref sendpacket, mode, 2, 0);
					CommInterface.CommExWriteFF(
						"STB", "TEST_KEY1", "1", 
						sendpacket, 
						2);

					CommInterface.CommExWriteFF(
						"STB", "TEST_1", "", 
						sendpacket, 
						2);

					CommInterface.CommExWriteFF(
						"STB", "MODE_BLK", "TARGET", 
						TargetMode, 
						1);
				}
			}
			InitCounter--;
		}

		/// <summary>
		/// Writes 0 and then 7 to sub-indexes 1 and 2 of the first test key, reads the third test
		/// key, sets its byte 31 to 1 and writes the whole 100-byte buffer back. Bytes beyond the
		/// 32 requested are sent as the read left them.
		/// </summary>
		public void ResetRecover()
		{


			byte[] sendpacket = new byte[2];
			byte[] replypacket = new byte[100];
			short[] responseLength = new short[1];
			responseLength[0] = 32;

			CopyToByteArrayLocal(ref sendpacket, 0, 2, 0);

			CommInterface.CommExWriteFF(
				"STB", "TEST_KEY1", "1", 
				sendpacket, 
				2);
			CopyToByteArrayLocal(ref sendpacket, 0x07, 2, 0);
			CommInterface.CommExWriteFF(
				"STB", "TEST_KEY1", "2", 
				sendpacket, 
				2);

			CommInterface.CommExReadFF(
				"STB", "TEST_KEY3", "", 
				ref replypacket, 
				ref responseLength);

			replypacket[31] = 0x01;

			CommInterface.CommExWriteFF(
				"STB", "TEST_KEY3", "", 
				replypacket, 
				100);
		}

		/// <summary>
		/// Returns a fresh 100-byte array with res reversed at its start and zeros after it:
		/// {1,2,3} gives {3,2,1,0,...}. Input longer than 100 bytes throws.
		/// </summary>
		public byte[] reverseResponseData(byte[] res)
		{
			byte[] cloneArray= new byte[100];
			for (int i = 0; i < res.Length;i++ )
			{
				cloneArray[i] = res[res.Length-1-i];

			}
			return cloneArray;
		}

		/// <summary>
		/// Decodes the bytes at byteCounter into pInfo.Value by its type, or by its byte length
		/// when ReverseByteOrderFlag is set. Entries marked as not existing are skipped untouched.
		/// </summary>
		public void CopyToParInfo(byte[] byteArray, ParameterInfo pInfo, int byteCounter)
		{
			if (byteArray == null || pInfo == null)
				return;

				if((pInfo.Status & TStatusType.PS_NOTEXIST) != 0)

					return;

			// Default path: dates and date-times are little-endian (3 and 7 bytes), and UINT32 is
			// big-endian. Types without a case keep their old Value.
			if(!ReverseByteOrderFlag)
			{
				switch (pInfo.Type)
				{
					case TValueType.VALTYPE_PACKEDASCII:
						pInfo.Value = DTMDataConverter.UnpackAsciiString(pInfo.ByteLength, byteArray, byteCounter);
						break;
					case TValueType.VALTYPE_DATE:
						pInfo.Value = ((uint)byteArray[byteCounter + 2] << 16) +
							((uint)byteArray[byteCounter + 1] << 8) +
							byteArray[byteCounter];
						break;
					case TValueType.VALTYPE_DATEANDTIME:
						pInfo.Value = 
							((ulong)byteArray[byteCounter + 6] << 48) +
							((ulong)byteArray[byteCounter + 5] << 40) +
							((ulong)byteArray[byteCounter + 4] << 32) +
							((ulong)byteArray[byteCounter + 3] << 24) +
							((ulong)byteArray[byteCounter + 2] << 16) +
							((ulong)byteArray[byteCounter + 1] <<   8) +
							byteArray[byteCounter];
						break;
					case TValueType.VALTYPE_UINT32:
						pInfo.Value = ((uint)byteArray[byteCounter] << 24) + 
							((uint)byteArray[byteCounter + 1] << 16) +
							((uint)byteArray[byteCounter + 2] << 8) +
							(uint)byteArray[byteCounter + 3];
						break;
					case TValueType.VALTYPE_SINGLE:
						pInfo.Value = DTMDataConverter.ByteArrayToFloat(byteArray, byteCounter);
						break;
					case TValueType.VALTYPE_BYTE:
						pInfo.Value = byteArray[byteCounter];
						break;
					// Takes up to ByteLength characters and stops at the first zero byte.
					case TValueType.VALTYPE_STRING:
						string strRet = "";
						string strbuf = "";
						for(int i = 0; i < pInfo.ByteLength; i++){
							if(byteArray[byteCounter + i] == 0){
								break;
							}
							
							strbuf = Encoding.ASCII.GetString(byteArray, byteCounter+i, 1);
							strRet += strbuf;
						}
						pInfo.Value = strRet;
						break;
				}
			}
			else
			{
				// Reversed order applies only to integral types; any other type throws before a
				// byte is read.
				if (pInfo.Type != TValueType.VALTYPE_BYTE && 
					pInfo.Type != TValueType.VALTYPE_UINT16 && 
					pInfo.Type != TValueType.VALTYPE_UINT32 && 
					pInfo.Type != TValueType.VALTYPE_INT32)
				{
					throw new System.ArgumentException("parameter type should be integral numetic type");
				}

				try
				{
					switch (pInfo.ByteLength)
					{
						case 1:
							pInfo.Value = byteArray[byteCounter];
							break;
						case 2:
							// Little-endian: bytes 34 12 give 0x1234.
							pInfo.Value = ((uint)byteArray[byteCounter + 1] << 8) + byteArray[byteCounter];
							break;
						case 3:
							pInfo.Value = (byteArray[byteCounter + 2] << 16) + (byteArray[byteCounter + 1] << 8) + byteArray[byteCounter];
							break;
						case 4:
							pInfo.Value = ((uint)byteArray[byteCounter + 3] << 24) + ((uint)byteArray[byteCounter + 2] << 16) +
								((uint)byteArray[byteCounter + 1] << 8) + byteArray[byteCounter];
							break;
						default:
							throw new System.ArgumentException("parameter byte length should be within [1,4]");
					}
				}
				catch(Exception ex)
				{
					// Every decode failure here, including an index past the array end, surfaces
					// as ArgumentNullException with the original message.
					throw new System.ArgumentNullException(ex.Message);
				}

			}
			// A successful decode, or an unhandled type on the default path, clears the set and
			// security error flags.
			pInfo.Status &= ~TStatusType.PS_SETERROR;
			pInfo.Status &= ~TStatusType.PS_SECURITYERROR;
		}

		/// <summary>
		/// Encodes pInfo.EditValue at byteCounter as packed ASCII, as four float bytes, or as a
		/// big-endian integer sized by ByteLength. Any failure is rethrown as
		/// ArgumentNullException.
		/// </summary>
		public void CopyToByteArray(ref byte[] byteArray, ParameterInfo pInfo, int byteCounter)
		{
			try
			{
				if (pInfo.Type == TValueType.VALTYPE_PACKEDASCII)
				{
					DTMDataConverter.PackAsciiString(pInfo.ByteLength, byteCounter, byteArray, pInfo.EditValue.ToString());
				}
				else if(pInfo.Type == TValueType.VALTYPE_SINGLE)
				{
					byte[] byteA = DTMDataConverter.FloatToByteArray((float)pInfo.EditValue);
					Array.Copy(byteA,0,byteArray,byteCounter,4);
				}
				else
				{
					switch(pInfo.ByteLength)
					{
						case 1:
							byteArray[byteCounter] = (byte)(((byte)pInfo.EditValue)& 0xFF);
							break;
						case 2:
							byteArray[byteCounter] = (byte)(((ushort)pInfo.EditValue & 0xFF00)>> 8);
							byteArray[byteCounter+1] = (byte)(((ushort)pInfo.EditValue) & 0xFF);
							break;
						case 3:
							byteArray[byteCounter] = (byte)(((int)pInfo.EditValue & 0xFF0000) >> 16);
							byteArray[byteCounter+1] = (byte)(((int)pInfo.EditValue & 0xFF00) >> 8);
							byteArray[byteCounter+2] = (byte)(((int)pInfo.EditValue) & 0xFF);
							break;
						case 4:
							byteArray[byteCounter] = (byte)(((uint)pInfo.EditValue & 0xFF000000) >> 24);
							byteArray[byteCounter+1] = (byte)(((uint)pInfo.EditValue & 0xFF0000) >> 16);
							byteArray[byteCounter+2] = (byte)(((uint)pInfo.EditValue & 0xFF00) >> 8);
							byteArray[byteCounter+3] = (byte)(((uint)pInfo.EditValue) & 0xFF);
							break;
						default:
							throw new System.ArgumentException("Integral type parameter byte length should be within [1,4]");
					}
				}
			}
			catch(Exception ex){
				throw new System.ArgumentNullException(ex.Message);
			}
		}



		#endregion
	}
}
