/*
 * Reads and writes one device's loop-test values over HART. InitParList adds the output-selection
 * and variable-code entries to m_parList. Each read or write step then builds request and reply
 * lists from ParInfo entries and passes them, with a HARTCommand, to m_comModule.DHrtPrmCmd. Both
 * read steps are small state machines keyed by m_readPointer: each call sends at most one command,
 * advances the pointer, and reports completion once the pointer has passed the last command. The
 * stored analog-output selection sets the pressure_value label and how the command 3 reply bytes
 * are split.
 */
using System;
using System.Collections;
using BelneDor;

namespace  DTMLoopTestModule
{
	/// <summary>
	///输出模块的设备操作类：RCCT_IIIReader
	/// </summary>
	public class RCCT3Reader : DeviceReader
	{  
		/// <summary>
		/// 构造函数 
		/// </summary>
		public RCCT3Reader()
		{
		}
		
		//新建命令数据列表
		protected override void InitParList()
		{
			//调用基类函数
			base.InitParList();
			ParInfo info;
			TStatusType status;
			// Every entry added here is display-only, needs a read and lives on the device, so its
			// value comes from the replies below.
			status = TStatusType.STATUSLOC_DISPONLY|TStatusType.STATUSNEEDREAD|TStatusType.STATUSLOC_DEVICE;

			info = new ParInfo("RCCT_exi_output_select", status, "", TValueType.VALUE1_BYTE, "Exi Out Select", 1); //Exi Output Selection
			this.m_parList.AddParameter(info);

			info = new ParInfo("RCCT_a_output_select", status, "", TValueType.VALUE1_BYTE, "Analog Out Select", 1); 
			// Starting the analog selection at 1 means that, before any reply arrives, the command
			// 3 layout and OnAOSelChanged both take the primary-variable branch.
			info.Value = 1;
			this.m_parList.AddParameter(info);

			info = new ParInfo("PV_code", status, "", TValueType.VALUE1_BYTE, "PV is", 1);
			this.m_parList.AddParameter(info);

			info = new ParInfo("SV_code", status, "", TValueType.VALUE1_BYTE, "SV is", 1);
			this.m_parList.AddParameter(info);

			info = new ParInfo("AO_unit", status, "", TValueType.VALUE1_BYTE, "AO Unit", 1);  //AO Unit
			this.m_parList.AddParameter(info);
		}
		//改变模拟输出开关
		public void OnAOSelChanged()
		{
			ParInfo AO_unit = this.m_parList.GetItemByID("RCCT_a_output_select");
			ParInfo pressint_value = this.m_parList.GetItemByID("pressure_value");
			// A selection of 1 labels the shared pressure_value entry as PV, and any other value
			// labels it SV, matching the reply layout chosen in ReadMemoryNext.
			if(Convert.ToInt32(AO_unit.Value)==1)
			{
				pressint_value.Label = "Primary Variable (PV)";
				
			}
			else
			{
				pressint_value.Label = "Secondary Variable (SV)";
			}
		}
		protected override bool ReadInitShowParam()
		{
			// Outside the initial-show state this reports the read as finished, so the caller
			// sends nothing.
			if(this.state!=EnumServiceState.SVCSTATE_READ_INIT_SHOW)
			return true;
			bool bReadFinished = false;
			//准备response's packet
			ArrayList requestPacket = new ArrayList();
			this.m_replyPacket = new ArrayList();
			ParInfo info;
			// Pointer 0 sends command 131, pointer 1 sends command 50, and any higher value sends
			// nothing and returns true.
			switch (this.m_readPointer)
			{
				//command cmd_131
				case 0: 
					{
						requestPacket = null;
						// Unnamed filler entries absorb reply bytes that are not shown: here 2
						// bytes before the output selection and 6 after it.
						info = new ParInfo("dummy", TStatusType.STATUSNULL, ":s", TValueType.VALUE10_NULL);
						info.ByteLength = 2;
						m_replyPacket.Add(info);
						 
						info = this.m_parList.GetItemByID("RCCT_exi_output_select");
						m_replyPacket.Add(info);
						info = new ParInfo("dummy", TStatusType.STATUSNULL, ":s", TValueType.VALUE10_NULL);
						info.ByteLength =6;
						m_replyPacket.Add(info);
						m_currentCmd = new HARTCommand(131, 0, 9);
						this.m_comModule.DHrtPrmCmd(this.m_currentCmd, requestPacket, this.m_replyPacket);
						break;
					}
				case 1: //command cmd_50
					{
						requestPacket = null;
						info = this.m_parList.GetItemByID("PV_code");
						m_replyPacket.Add(info);
						info = this.m_parList.GetItemByID("SV_code");
						m_replyPacket.Add(info);
						info = new ParInfo("dummy", TStatusType.STATUSNULL, ":s", TValueType.VALUE10_NULL);
						info.ByteLength = 2;
						m_replyPacket.Add(info);
						m_currentCmd = new HARTCommand(50, 0, 4);
						this.m_comModule.DHrtPrmCmd(this.m_currentCmd, requestPacket, this.m_replyPacket);
						break;
					}
				default: 
					bReadFinished = true;
					break;
			}
			// The pointer is incremented on every path, including the finished one, so each call
			// moves on to the next command.
			this.m_readPointer++;
			return bReadFinished;
		}
		protected override bool ReadMemoryNext()
		{
			// This is the same guard as in ReadInitShowParam, applied to the read-parameter state.
			if(this.state!=EnumServiceState.SVCSTATE_READ_PARAM)
				return true;
			bool bReadFinished = false;
			//准备request's packet
			ArrayList requestPacket = new ArrayList();
			//准备response's packet
			m_replyPacket = new ArrayList();
			ParInfo dummy = new ParInfo("dummy", TStatusType.STATUSNULL, ":s", TValueType.VALUE10_NULL);
			ParInfo info;
			switch (this.m_readPointer)
			{
				//command cmd_60
				case 0: 
					{
						info = this.m_parList.GetItemByID("RCCT_a_output_select");
						// Copying the stored selection into EditValue makes the request byte send
						// the current choice; the same entry is also in the reply list, so the
						// device's answer lands back in it.
						info.EditValue = info.Value;
						info.ByteLength = 1;
						requestPacket.Add(info);
						m_replyPacket.Add(info);
						info = this.m_parList.GetItemByID("AO_unit");
						m_replyPacket.Add(info);
						info = this.m_parList.GetItemByID("analog_output_value");
						m_replyPacket.Add(info);
						info = this.m_parList.GetItemByID("PV_percent_range");
						m_replyPacket.Add(info);
						this.m_currentCmd = new HARTCommand(60, 1, 10);
						this.m_comModule.DHrtPrmCmd(this.m_currentCmd, requestPacket, this.m_replyPacket);
						break;
					}
				
				//command cmd_3
				case 1: 
					{
						requestPacket = null;
						m_replyPacket.Clear();
						//根据组态显示，获取不同的长度
						ParInfo select = this.m_parList.GetItemByID("RCCT_a_output_select");
						// The filler around units and value shifts with the selection: 4 bytes
						// before and 15 after when it is 1, otherwise 9 before and 10 after; both
						// total 19, so only the position of the pressure fields changes.
						if(Convert.ToInt32(select.Value)==1)
						{
							dummy.ByteLength = 4;
							m_replyPacket.Add(dummy);
						}
						else
						{
							dummy.ByteLength = 9;
							m_replyPacket.Add(dummy);
						}
						info = this.m_parList.GetItemByID("pressure_units");
						m_replyPacket.Add(info);
						info = this.m_parList.GetItemByID("pressure_value");
						m_replyPacket.Add(info);
						dummy = new ParInfo("dummy", TStatusType.STATUSNULL, ":s", TValueType.VALUE10_NULL);
						if(Convert.ToInt32(select.Value)==1)
						{//开启选择
							dummy.ByteLength = 15;
							m_replyPacket.Add(dummy);
						}
						else
						{
							dummy.ByteLength = 10;
							m_replyPacket.Add(dummy);
						}
						this.m_currentCmd = new HARTCommand(3, 0, 24);

						this.m_comModule.DHrtPrmCmd(new HARTCommand(3, 0, 24), requestPacket, this.m_replyPacket);
						break;
					}
					
				default:
					bReadFinished = true;
					break;
			}
			this.m_readPointer++;
			return bReadFinished;
		}
		//输出回路测试的值
		protected override void WriteVarNext()
		{
			
			ParInfo info = m_parList.GetItemByID("test_output_value"); 
			// Nothing is sent when the test value is marked not-applicable or has no pending edit
			// (dirty flag clear).
			if ((int)(info.Status & TStatusType.STATUSNOTAPPLY) > 0) 
				return;
			if ((int)(info.Status & TStatusType.STATUSDIRTY) == 0) 
				return;
			// An edited value of 0 is not sent as a number; it goes through WriteNANtoDevice
			// instead.
			if(Convert.ToSingle(info.EditValue)==0) //设置成NAN
			{
				this.WriteNANtoDevice();
				return;
			}
			//准备request's packet
			ArrayList requestData = new ArrayList();
			//准备response's packet
			this.m_replyPacket = new ArrayList();
			// The request order is selection, unit, then the test value, and each is also in the
			// reply list so command 66's reply updates the same entries; selection and unit send
			// their stored values.
			ParInfo code = this.m_parList.GetItemByID("RCCT_a_output_select");
			code.EditValue = code.Value;
			requestData.Add(code);
			ParInfo unit = this.m_parList.GetItemByID("AO_unit");
			unit.EditValue = unit.Value;
			requestData.Add(unit);
			requestData.Add(info);
			m_replyPacket.Add(code);
			m_replyPacket.Add(unit);
			m_replyPacket.Add(info);
			m_currentCmd = new HARTCommand(66,6,6);
			this.m_comModule.DHrtPrmCmd(m_currentCmd, requestData, this.m_replyPacket);
			
		}
		
		//设置回路测试值为NAN
		private void WriteNANtoDevice()
		{
			ParInfo info = m_parList.GetItemByID("test_output_value"); 
			ArrayList requestData = new ArrayList();
			//准备response's packet
			this.m_replyPacket = new ArrayList();
			ParInfo code = this.m_parList.GetItemByID("RCCT_a_output_select");
			code.EditValue = code.Value;
			requestData.Add(code);
			ParInfo unit = this.m_parList.GetItemByID("AO_unit");
			unit.EditValue = unit.Value;
			requestData.Add(unit);
			//准备Nan值
			ParInfo byte1  = new ParInfo("NAN_byte1", TStatusType.STATUSLOC_DISPEDIT|TStatusType.STATUSLOC_DEVICE, "", TValueType.VALUE1_BYTE, "", 1);
			byte1.EditValue = 0x7F;
			ParInfo byte2  = new ParInfo("NAN_byte2", TStatusType.STATUSLOC_DISPEDIT|TStatusType.STATUSLOC_DEVICE, "", TValueType.VALUE1_BYTE, "", 1);
			byte2.EditValue = 0xA0;
			ParInfo byte3  = new ParInfo("NAN_byte3", TStatusType.STATUSLOC_DISPEDIT|TStatusType.STATUSLOC_DEVICE, "", TValueType.VALUE1_BYTE, "", 1);
			byte3.EditValue = 0x00;
			ParInfo byte4  = new ParInfo("NAN_byte4", TStatusType.STATUSLOC_DISPEDIT|TStatusType.STATUSLOC_DEVICE, "", TValueType.VALUE1_BYTE, "", 1);
			byte4.EditValue = 0x00;
			requestData.Add(byte1);
			requestData.Add(byte2);
			requestData.Add(byte3);
			requestData.Add(byte4);
			
			// The reply list mirrors the request, so the returned bytes go into the temporary byte
			// entries rather than into test_output_value.
			m_replyPacket.Add(code);
			m_replyPacket.Add(unit);
			m_replyPacket.Add(byte1);
			m_replyPacket.Add(byte2);
			m_replyPacket.Add(byte3);
			m_replyPacket.Add(byte4);
			m_currentCmd = new HARTCommand(66,6,6);
			this.m_comModule.DHrtPrmCmd(m_currentCmd, requestData, this.m_replyPacket);
			
		}
	}

}
