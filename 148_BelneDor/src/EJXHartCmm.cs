/*
 * Exchanges HART command data with a device through the SDK communication server. Initialize
 * obtains and attaches the communication object. DHrtPrmCmd packs the request parameters into
 * bytes and starts an asynchronous transaction that reports through the shared AsyncStatus, and
 * PostReadAction later unpacks the reply bytes into the reply parameters. CopyToByteArray and
 * CopyToParInfo encode and decode each parameter. The disconnect callbacks release exclusive
 * access, detach and drop the server reference.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SDKTYPELIBLib;

namespace BelneDor
{
	/// <summary>
	/// Summary description for EJXHartCmm.
	/// </summary>
	public class EJXHartCmm : ISDKModule, ISDKCommClient
	{
		private SDKTYPELIBLib.ISDKManager m_SDKManager;
		private SDKTYPELIBLib.ISDKCommServer m_SDKCommServer;
		/// <summary>
		/// DHrtPrmCmd creates this object and reuses it for later commands; PostReadAction reads
		/// its ReplyData, so a command must have been sent first.
		/// </summary>
		private SDKTYPELIBLib.ISDKHProtocol m_SDKHProtocol;
		/// <summary>
		/// Affects only decoding in CopyToParInfo; CopyToByteArray always writes big-endian.
		/// </summary>
		private bool m_bReverseByteOrder;
		/// <summary>
		/// Without this, DHrtPrmCmd refuses to send.
		/// </summary>
		public AsyncStatus m_SDKAsyncStatus;
		protected HARTCommand m_Cmd;

		public EJXHartCmm()
		{
			m_SDKAsyncStatus = null;
			m_bReverseByteOrder = false;
		}
		public EJXHartCmm(AsyncStatus arg_SDKAsyncStatus)
		{
			m_SDKAsyncStatus = arg_SDKAsyncStatus;
		}
		public bool ReverseByteOrder
		{
			get
			{
				return this.m_bReverseByteOrder;
			}
			set
			{
				this.m_bReverseByteOrder = value ;
			}
		}
		public void PostReadAction(System.Collections.ArrayList ReplyPackets)
		{
			int bytecount =0;
			int bytecountNextParam = 0;

			if (ReplyPackets == null)
				return;

			// The total length is the sum of the parameter lengths: lengths 4, 2 and 1 give 7
			// bytes, decoded at offsets 0, 4 and 6. A zero or negative length throws before any
			// value is decoded.
			foreach (ParInfo m  in ReplyPackets )
			{
				if (m.ByteLength >0)
					bytecount += m.ByteLength;
				else
					throw new ArgumentException("Negative parameter byte length :" + m.NameID);
			}

			byte[] bytearray = new byte[bytecount];

			if (m_SDKHProtocol.ReplyData != null)
			{
				// Array.Copy throws if ReplyData holds fewer than bytecount bytes; any extra
				// trailing bytes are ignored.
				Array.Copy((System.Array)m_SDKHProtocol.ReplyData,(System.Array)bytearray ,bytecount);
				foreach (ParInfo m  in ReplyPackets )
				{
					CopyToParInfo(bytearray,m,bytecountNextParam );
					m.Status = m.Status &~TStatusType.PS_NOTACCESSIBLE;
					bytecountNextParam += m.ByteLength;
				}
			}


		}
		public  int GetStatusCode()  
		{
			if  (m_SDKHProtocol != null)
				return m_SDKHProtocol.Status;
			else
				return 0;
		}
		public  int GetErrorCode()
		{
			int iErrCode;
			iErrCode =0;

			if ( (m_SDKHProtocol == null) || (m_SDKHProtocol.ErrorCode ==null))  
				return 0;
			if (m_SDKHProtocol.ErrorCode is System.Array) 
			{
				int iDim;
				// An upper bound above 0 means at least two elements, so a one-element array
				// yields 0. For {5, 0} the first element is parsed as decimal, and 5 is returned.
				iDim = ((System.Array)m_SDKHProtocol.ErrorCode ).GetUpperBound(0) ;
				if (iDim >0)
				{
					iErrCode = Convert.ToInt32(((System.Array)m_SDKHProtocol.ErrorCode).GetValue(0).ToString(),10);
					return iErrCode;
				}
			}
			return 0;
		}
		public int DHrtPrmCmd(HARTCommand Cmd, ArrayList RequestPacket, ArrayList ReplyPacket)
		{
			// Returns -1 without sending. A return of 0 only means the transaction was started.
			if(m_SDKAsyncStatus==null)
				return -1;
			if(m_SDKHProtocol == null)
				m_SDKHProtocol = new SDKHProtocol();

			m_Cmd = Cmd;
			byte[] bytearray=null;
			// Parameters are packed back to back at running offsets. With a length of 0 or less,
			// RequestData is null and RequestPacket is not read.
			int bytecount = Cmd.RequestLength;
			if  (bytecount > 0)
			{	
				bytearray = new byte[bytecount];
				int bytecounter = 0;
				foreach(ParInfo m in RequestPacket)
				{
					CopyToByteArray(ref bytearray,m,bytecounter);
					bytecounter += m.ByteLength;
						
				}
			}	

			// Transform the command packet in HART protocol format
			m_SDKHProtocol.Command = Cmd.CommandNum;
			m_SDKHProtocol.RequestData = bytearray ;

			
			// Reset status
			m_SDKAsyncStatus.ResetResult(false);
			// The Reset methods set the fields without raising asyncResult. Initialize must
			// already have supplied m_SDKCommServer.
			m_SDKAsyncStatus.ResetStatus(SDKTYPELIBLib.enumSDKAsyncStatus.SDKASTAT_ACTIVE);
			m_SDKCommServer.AsynchronousTransaction(m_SDKAsyncStatus,m_SDKHProtocol);
			
			return 0;
		}

		public void CopyToParInfo(byte[] byteArray , ParInfo pInfo, int byteCounter)
		{
			if (byteArray ==null || pInfo == null )
				return;
			// copy only attend valid parameter
			if ((pInfo.Status & TStatusType.PS_NOTEXIST ) != 0)
				return;
			
			// copy data according to type
			if (!this.m_bReverseByteOrder)
			{
				// Decoding is big-endian except for DATE, which reads three bytes, lowest byte
				// first. For example, UINT16 bytes 0x01 0x02 give 258. For an unlisted type, Value
				// is left unchanged, but the flags below are still cleared.
				switch (pInfo.Type)
				{
					case TValueType.VALTYPE_PACKEDASCII : 
						pInfo.Value = DTMDataConverter.UnpackAsciiString(pInfo.ByteLength,byteArray  ,byteCounter);
						break;  
					case TValueType.VALTYPE_DATE : 
						pInfo.Value = (UInt32)((byteArray[byteCounter+2]<<16)+(byteArray[byteCounter+1 ]<<8)+ byteArray[byteCounter]);
						break;
					case TValueType.VALTYPE_UINT32 : 
						pInfo.Value = (UInt32)(((UInt32)byteArray[byteCounter]<<24)+((UInt32)byteArray[byteCounter+1 ]<<16)+
							((UInt32)byteArray[byteCounter+2 ]<<8) + byteArray[byteCounter+3]);
						break;
					case TValueType.VALTYPE_SINGLE : 
						pInfo.Value = DTMDataConverter.ByteArrayToFloat(byteArray,byteCounter);
						break;
					case TValueType.VALTYPE_BYTE : 
						pInfo.Value = byteArray[byteCounter];
						break;
					case TValueType.VALTYPE_UINT16 : 
						pInfo.Value = (UInt16)((byteArray[byteCounter]<<8) | byteArray[byteCounter+1]);
						break;
					case TValueType.VALTYPE_INT16 : 
					case TValueType.VALTYPE_INT32 : 
						// INT32 also holds 16- and 24-bit DD types and INT16 one-byte counts, so ByteLength gives the size.
						int iValue = 0;
						// ByteLength big-endian bytes are combined: 0x01 0x02 0x03 gives 66051.
						// For INT16 the cast keeps the low 16 bits.
						for (int i = 0; i < pInfo.ByteLength; i++)
							iValue = (iValue<<8) | byteArray[byteCounter+i];
						pInfo.Value = pInfo.Type == TValueType.VALTYPE_INT16 ? (object)(Int16)iValue : iValue;
						break;
				}
			}
			else 
			{
				//Reverse Byte Order

				if (pInfo.Type != TValueType.VALTYPE_BYTE  && pInfo.Type != TValueType.VALTYPE_UINT16 
					&& pInfo.Type !=TValueType.VALTYPE_UINT32 && pInfo.Type != TValueType.VALTYPE_INT32)
				{
					// This check sits outside the try, so it reaches the caller as an
					// ArgumentException.
					throw new ArgumentException("parameter type should be integral numetic type");
				}
				try
				{
					// Decoding is little-endian by ByteLength: the bytes 0x34 0x12 give 0x1234.
					// Lengths 2 and 4 are boxed as UInt32, 3 as int and 1 as byte, whatever the
					// declared type.
					switch (pInfo.ByteLength)
					{
						case 1:
							pInfo.Value = byteArray[byteCounter];
							break;
						case 2:
							pInfo.Value = (UInt32)((byteArray[byteCounter+1 ]<<8)+ byteArray[byteCounter]);
							break;
						case 3:									 
							pInfo.Value = (int)((byteArray[byteCounter+2]<<16)+(byteArray[byteCounter+1 ]<<8)+ byteArray[byteCounter]);
							break;
						case 4:
							pInfo.Value = (UInt32)((byteArray[byteCounter+3]<<24)+(byteArray[byteCounter+2]<<16)+
								(byteArray[byteCounter+1 ]<<8) +  byteArray[byteCounter]);
							break;
						default:
							throw new ArgumentException("parameter byte length should be within [1,4]");
					}			
				}
				catch(Exception ex)
				{
					// Any failure here, including a short array or a length outside 1 to 4,
					// becomes an ArgumentNullException that carries the original message.
					throw new ArgumentNullException(ex.Message);
				}
			}
			// update status code
			pInfo.Status = pInfo.Status &  ~ TStatusType.PS_WRONGTYPE ;
			pInfo.Status = pInfo.Status & ~TStatusType.PS_OUTOFRANGE ;
		}
		public void CopyToByteArray(ref byte[] byteArray , ParInfo pInfo, int byteCounter)
		{
			try
			{	
				if (pInfo.Type == TValueType.VALTYPE_PACKEDASCII)
				{
					DTMDataConverter.PackAsciiString(pInfo.ByteLength,byteCounter,byteArray,pInfo.EditValue.ToString());
				}
				else if  (pInfo.Type ==TValueType.VALTYPE_SINGLE)
				{
					// The cast unboxes, so EditValue must hold a float. SINGLE always occupies
					// four bytes.
					byte[] tmpArr = DTMDataConverter.FloatToByteArray((float)pInfo.EditValue);
					Array.Copy(tmpArr,0,byteArray,byteCounter,4);
				}
				else
				{	
					// Each length unboxes EditValue as a fixed type (1 byte, 2 UInt16, 3 int, 4
					// UInt32), so a value boxed as any other type throws. Bytes go out big-endian:
					// 0x12345678 becomes 12 34 56 78.
					switch (pInfo.ByteLength )
					{
						case 1:
							byteArray[byteCounter] = (byte)((byte)pInfo.EditValue & 0x00ff);
							break;
						case 2:
							byteArray[byteCounter ] = (byte) (((UInt16)pInfo.EditValue &0xff00) >> 8);
							byteArray[byteCounter+1] = (byte)((UInt16)pInfo.EditValue &0x00ff);
							break;
						case 3:
							byteArray[byteCounter ] = (byte) (((int)pInfo.EditValue &0x00ff0000) >> 16);
							byteArray[byteCounter+1 ] = (byte) (((int)pInfo.EditValue &0x0000ff00) >> 8);
							byteArray[byteCounter+2 ] = (byte) ((int)pInfo.EditValue &0x000000ff);
							break;
						case 4:
							byteArray[byteCounter ] = (byte) (((UInt32)pInfo.EditValue &0xff000000) >> 24);
							byteArray[byteCounter+1] = (byte) (((UInt32)pInfo.EditValue &0x00ff0000) >> 16);
							byteArray[byteCounter+2] = (byte) (((UInt32)pInfo.EditValue &0x0000ff00) >> 8);
							byteArray[byteCounter+3] = (byte) ((UInt32)pInfo.EditValue &0x000000ff);
							break;
						default :
							throw new ArgumentException("Integral type parameter byte length should be within [1,4]");
					}

	
				}
			}
			catch(Exception ex)
			{
				// Invalid casts and bad lengths reach the caller as an ArgumentNullException.
				throw new ArgumentNullException(ex.Message);
			}
		}

		public bool ReleaseExclusiveCommunication()
		{
			if (this.m_SDKCommServer != null)
				this.m_SDKCommServer.ReleaseExclusive();
			return false;

		}
		public void RequestExclusiveCommunication()
		{
			if (this.m_SDKCommServer != null)
				this.m_SDKCommServer.RequestExclusive(this.m_SDKAsyncStatus);
		}
		public void Initialize(string moduleID, int lFunctionId, string bstrInitialization, SDKTYPELIBLib.ISDKManager pSDKManager)
		{
			this.m_SDKManager = pSDKManager;
			// Attaching registers this instance as the server's client.
			this.m_SDKCommServer = m_SDKManager.CreateCommunicationObject();

			if( this.m_SDKCommServer != null )
				this.m_SDKCommServer.Attach(this);
		}
		public void Disconnect()
		{
		}
		public object GetModuleKey()
		{
			return "dummmy";
		}
		public object GetPersistentData()
		{
			return "dummy";				
		}
		public void LockGUI()
		{
		}
		public void OnConnectionStatusChange(string BusID, SDKTYPELIBLib.enumSDKConnectionState iStatus)
		{
			// Only a disconnect acts. Exclusive access is released and the client detached before
			// the references are dropped, so later null-checked calls do nothing.
			if( iStatus == enumSDKConnectionState.SDKCS_DISCONNECTED)
			{
				if( this.m_SDKCommServer != null)
				{
					m_SDKCommServer.ReleaseExclusive();
					m_SDKCommServer.Detach();
					m_SDKCommServer = null;
				}
				m_SDKManager = null;
			}
		}
		public bool OnFdtPrint(ref String xmlDocument)
		{
			return false;
		}
		public bool OnIdle(int lCount)
		{
			return true;
		}
		public void OnLanguageIDChange(string bstrNewLanguageID)
		{
		}
		public SDKTYPELIBLib.enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
		{
            return SDKTYPELIBLib.enumSDKQueryDisconnectResult.SDKDR_IMMEDIATE;
		}
		public SDKTYPELIBLib.enumSDKQueryDisconnectResult QueryDisconnect()
		{

			// Performs the same teardown as a disconnect and always allows an immediate
			// disconnect.
			if (this.m_SDKCommServer != null)
			{
				m_SDKCommServer.ReleaseExclusive();
				m_SDKCommServer.Detach();
				m_SDKCommServer = null;
			}
			m_SDKManager = null;
			return SDKTYPELIBLib.enumSDKQueryDisconnectResult.SDKDR_IMMEDIATE;
		}
		public void SetPersistentData(object varData)
		{
		}
		public void UnlockGUI()
		{
		}

		public bool OnPrint(ref object PrintData, int lType)
		{
			return false;
		}

		// asynchronous methods signaling exclusive communication events
		public void OnExclusivePing(bool bAlive)
		{
			;
		}
		public void PrepareToReleaseCommServer()   
		{
			;
		}
		public void ReleaseCommServer()   
		{
			// Drops the reference without releasing or detaching.
			m_SDKCommServer = null;
		}




	}  
}
