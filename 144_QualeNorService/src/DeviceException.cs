/*
 * Exception type that DeviceService.ExcuteOperation catches and counts as a failed operation, so
 * it does not leave the batch.
 */
using System;

namespace QualeNor.Service
{
    public class DeviceException:Exception
    {
        public DeviceException(string message):base(message)
        {
        }
    }
}
