/*
 * Service states DeviceReader uses to gate and route its write steps.
 */
namespace DTMCalibModule       
{
   public enum EnumServiceState : byte
   {
      SVCSTATE_IDLE = 0,
      SVCSTATE_ENTER_NEWPW = 1
   };

}
