/*
 * Names the progress-reporting invokers and derives a device name for progress text. It falls back
 * to "DeviceDTM" when the component is null or the lookup throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Fdt.Dtm.CommonComponent.Contract;

namespace Fdt.Dtm.Infrastructure.DataTypes
{
    public class ProgressInvoker
    {
        public const String UPLOAD = "Upload";
        public const String DOWNLOAD_FROM_UI = "DownloadFromUI";
        public const String DOWNLOAD_FROM_BL = "DownloadFromBL";

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static String GetProgressBarDtmName(IDtmComponent dtmComponent)
        {
            String dtmName = "DeviceDTM";
            if (dtmComponent == null)
            {
                return dtmName;
            }
            try
            {
                // Any exception along this chain of lookups leaves the fallback name in place.
                dtmName = dtmComponent.RuntimeInformation.GetDeviceType(dtmComponent.RuntimeInformation.ActiveDeviceType).Identity.Name;
            }
            catch (Exception)
            {

            }
            return dtmName;
        }
    }
}
