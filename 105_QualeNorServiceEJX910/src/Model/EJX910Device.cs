/*
 * Switches the device's STB block into a factory state and back by writing block parameters
 * through CommInterface, and throws DeviceException when a call returns a negative result. The
 * bookkeeping fields are static and guarded by one lock, so all instances share one count and one
 * saved TARGET byte. InitFactoryMode and ResetFactoryMode work in pairs: the first Init saves
 * MODE_BLK TARGET and writes 1, and the Reset that brings the count to zero writes 0 to TEST_KEY1
 * and TEST_1 and restores TARGET.
 */
using QualeNor.Service.EJX910.Resource;
using QualeNor.Model;

namespace QualeNor.Service.EJX910.Model
{
    /// <summary>
    /// EJX910 device class.
    /// </summary>
    public class EJX910Device
    {
        private static byte[] TargetMode;
        /// <summary>
        /// Number of InitFactoryMode calls not yet matched by ResetFactoryMode; it is raised even
        /// when the TARGET read fails, so each Init call needs a matching Reset call.
        /// </summary>
        private static int InitCounter = 0;
        private static bool ModeChanged = false;
        private static object lockObject = null;

        static EJX910Device()
        {
            lockObject = new object();
        }

        /// <summary>
        /// Enter factory mode
        /// </summary>
        public static void EnterFactoryMode()
        {
            byte[] buf = new byte[2];
            DataUtility.CopyToByteArrayLocal(ref buf, 0x464D, 2, 0); //Service FACTMODE CMD

            int ret = CommInterface.CommExWriteFF("STB", "TEST_1", string.Empty, buf, 2);
            if (ret < 0)
            {
                throw new DeviceException(Strings.Error_FailedToEnterFactoryMode);
            }
        }

        /// <summary>
        /// Initialize the factory mechanics
        /// </summary>
        /// <returns></returns>
        public bool InitFactoryMode()
        {
            byte[] mode = new byte[1];
            short[] arrayLength = new short[1];
            arrayLength[0] = 1;

            bool ret;
            lock (lockObject)
            {
                // The current TARGET is read inside the lock and is the value restored later.
                ret = CommInterface.CommExReadFF("STB", "MODE_BLK", "TARGET", ref mode, ref arrayLength) >= 0;
                InitCounter++;

                // Only the first successful Init after a full reset writes TARGET; two Init calls
                // take the count to 2 but write TARGET once, and only the second Reset restores
                // it.
                if (ret && !ModeChanged)
                {
                    byte[] buf = new byte[2];
                    byte target = 0x01;
                    DataUtility.CopyToByteArrayLocal(ref buf, target, 1, 0);
                    ret = CommInterface.CommExWriteFF("STB", "MODE_BLK", "TARGET", buf, 1) >= 0;

                    if (ret)
                    {
                        ModeChanged = true;
                        TargetMode = new byte[] { mode[0] };
                    }
                }
            }

            if (!ret)
            {
                throw new DeviceException(Strings.Error_FailedToInitSTBBlockModeTarget);
            }
            else
            {
                return ret;
            }
        }

        /// <summary>
        /// reset the factory mechanics
        /// </summary>
        /// <returns></returns>
        public bool ResetFactoryMode()
        {
            bool reset = false;
            byte[] mode = new byte[1];
            lock (lockObject)
            {
                InitCounter--;
                if (InitCounter == 0)
                {
                    if (ModeChanged)
                    {
                        reset = true;
                        mode[0] = TargetMode[0];
                    }
                    // ModeChanged is cleared whenever the count reaches zero, while a nonzero
                    // count, including a negative one after an unmatched Reset, restores nothing.
                    ModeChanged = false;
                }

                if (reset)
                {
                    byte[] buf = new byte[2];

                    uint dev = 0x0;
                    DataUtility.CopyToByteArrayLocal(ref buf, dev, 2, 0);
                    bool ret = (CommInterface.CommExWriteFF("STB", "TEST_KEY1", "1", buf, 2) >= 0);

                    // With &= every write still runs after an earlier one fails, and the single
                    // check below then throws if any failed.
                    ret &= (CommInterface.CommExWriteFF("STB", "TEST_1", string.Empty, buf, 2) >= 0);


                    ret &= (CommInterface.CommExWriteFF("STB", "MODE_BLK", "TARGET", mode, 1) >= 0);

                    if (!ret)
                    {
                        throw new DeviceException(Strings.Error_FailedToResetFactoryMode);
                    }
                }
            }

            return true;
        }
    }
}
