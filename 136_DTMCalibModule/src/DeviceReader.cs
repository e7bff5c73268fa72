/*
 * Runs the multi-step HART exchange that sends a new password to the device. OnEnterNewPassword
 * starts it only from the idle state, resets the step counter and hands control to the base class
 * through WriteRequest. Each later WriteVarNext call routes by _state to SendNewPassword, which
 * issues one command per step and reports whether the sequence is done. OnReadMemFinished returns
 * _state to idle, so a new request is refused until that happens.
 */
using System.Collections;
using BelneDor;

namespace DTMCalibModule
{
   /// <summary>
   /// Handles the communication with the device
   /// </summary>
   public class DeviceReader : baseDeviceReader
   {
      protected EnumServiceState  _state;
      /// <summary>
      /// Step index within SendNewPassword; reset to 0 before each sequence and advanced once per
      /// call, even past the last step.
      /// </summary>
      protected int               m_readPointer;


      public DeviceReader()
      {
      }

      #region public Methods
      public void OnEnterNewPassword()
      {
         if (_state != EnumServiceState.SVCSTATE_IDLE)
            return;
         m_readPointer = 0;
         m_comModule.ReverseByteOrder = false;	
         WriteRequest(EnumServiceState.SVCSTATE_ENTER_NEWPW);
      }
      #endregion

      #region protected methods
      protected void WriteRequest(EnumServiceState s)
      {
         if (_state != EnumServiceState.SVCSTATE_IDLE)
            return;
         
         // The state must be set before WriteParamToDevice so that WriteVarNext routes to the
         // password steps.
         _state = s;
         WriteParamToDevice();
      }

      protected override bool WriteVarNext()
      {
         // States with no step sequence, including idle, report ready at once.
         bool ready = true;

         m_comModule.ReverseByteOrder = false;	
         switch (_state)
         {
            case EnumServiceState.SVCSTATE_ENTER_NEWPW:
               ready = SendNewPassword();
               break;
            default:
               break;
         }

         return ready;
      }
      
      protected override void OnReadMemFinished(int errorType)
      {
         base.OnReadMemFinished (errorType);
         _state = EnumServiceState.SVCSTATE_IDLE;
      }
      #endregion
      
      private bool SendNewPassword()
      {
         if (_state != EnumServiceState.SVCSTATE_ENTER_NEWPW)
            return true;

         bool ready = false;
         ArrayList tmpReqPacket = new ArrayList();
         m_replyPacket = new ArrayList();

         ParInfo dummy = new ParInfo("dummy",TStatusType.TYPDEF_ALL,":s",TValueType.VALTYPE_STRING);

         ParInfo par;
         // Example: calls with the pointer at 0, 1, 2 and 3 send command 249 (no request data,
         // 12-byte reply), then command 251 twice with new_password as both request and reply,
         // then 249 again, each returning false; the fifth call sends nothing and returns true.
         switch (m_readPointer)
         {
            case 0:
               tmpReqPacket = null;
               dummy.ByteLength = 12;
               m_replyPacket.Add(dummy);
               m_currentCmd = new HARTCommand(249,0,dummy.ByteLength);
               m_comModule.DHrtPrmCmd(m_currentCmd, tmpReqPacket, m_replyPacket);
               break;
               
            case 1:
               par = m_parList.GetItemByID("new_password");
               tmpReqPacket.Add(par);
               m_replyPacket.Add(par);
               m_currentCmd = new HARTCommand(251,par.ByteLength,par.ByteLength);
               m_comModule.DHrtPrmCmd(m_currentCmd,tmpReqPacket,m_replyPacket);
               break;

            case 2:
               par = m_parList.GetItemByID("new_password");
               tmpReqPacket.Add(par);
               m_replyPacket.Add(par);
               m_currentCmd = new HARTCommand(251,par.ByteLength,par.ByteLength);
               m_comModule.DHrtPrmCmd(m_currentCmd,tmpReqPacket,m_replyPacket);
               break;

            case 3:
               tmpReqPacket = null;
               dummy.ByteLength = 12;
               m_replyPacket.Add(dummy);
               m_currentCmd = new HARTCommand(249,0,dummy.ByteLength);
               m_comModule.DHrtPrmCmd(m_currentCmd, tmpReqPacket, m_replyPacket);
               break;
               

            default:
               ready = true;   				
               break;
         } // end switch m_readPointer
         m_readPointer++;

         return ready;
      }
   }
}
