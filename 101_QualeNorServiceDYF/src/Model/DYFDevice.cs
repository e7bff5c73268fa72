/*
 * Manages a device-wide switch of the "TARGET" element of "MODE_BLK" in block "TB". Each call to
 * InitTBBlockMode raises a shared counter. The first successful call saves the current value and
 * writes mode 1, and ResetTBBlockMode puts the saved value back once every Init has a matching
 * Reset. The counter, flag and saved mode are static, so all instances share them under the one
 * lock, and calls must be paired with Init first.
 */
using System;
using QualeNor.Model;
using QualeNor.Model.Variables;
using System.Resources;


namespace QualeNor.Service.DYF.Model
{
    public class DYFDevice
    {
        /// <summary>
        /// Mode byte read just before the first write of mode 1; the final Reset writes it back.
        /// </summary>
        static byte[] TargetMode;
        /// <summary>
        /// Number of Init calls not yet matched by a Reset; it is raised even when the read fails.
        /// </summary>
        static int InitCounter;
        static bool ModeChanged;
        static object lockObject = null;

        static DYFDevice()
        {
            lockObject = new object();
        }
        public bool InitTBBlockMode()
        {
            byte[] modeRead = new byte[1];
            Int16[] length = { 1 };
            bool ret;
            lock (lockObject)
            {
                ret = CommInterface.CommExReadFF("TB", "MODE_BLK", "TARGET", ref modeRead, ref length) >= 0;
                // Example: two Inits in a row. The first writes mode 1 and sets ModeChanged, and
                // the second only raises the counter to 2, so two Resets are needed before the
                // saved mode is restored.
                InitCounter++;
                if (ret && !ModeChanged)
                {
                    byte[] writeMode = new byte[2];
                    byte mode = 1;
                    DataUtility.CopyToByteArrayLocal(ref writeMode, (uint)mode, 1, 0);
                    ret = CommInterface.CommExWriteFF("TB", "MODE_BLK", "TARGET", writeMode, 1) >= 0;
                    if (ret)
                    {
                        ModeChanged = true;
                        TargetMode = new byte[] { modeRead[0] };
                    }
                }
            }
            // A failed read or a failed write both end here as a DeviceException, so callers never
            // see false.
            if (!ret)
            {
                throw new DeviceException(Resource.Strings.Error_FailedToInitTBBlockModeTarget);
            }
            return ret;
        }

        /// <summary>
        /// Only the last Reset, when the counter reaches 0, writes back the saved mode. The write
        /// runs inside the lock.
        /// </summary>
        public bool ResetTBBlockMode()
        {
            bool needWrite = false;
            byte[] writeMode = new byte[1];
            lock (lockObject)
            {
                InitCounter--;
                if (InitCounter == 0)
                {
                    if (ModeChanged)
                    {
                        needWrite = true;
                        writeMode[0] = TargetMode[0];
                    }
                    ModeChanged = false;
                }

                if (needWrite)
                {
                    bool ret = CommInterface.CommExWriteFF("TB", "MODE_BLK", "TARGET", writeMode, 1) >= 0;
                    if (!ret)
                    {
                        throw new DeviceException(Resource.Strings.Error_FailedToResetTBBlockModeTartget);
                    }
                }
            }
            return true;
        }
    }
}
