/*
 * Picks the image provider for the connected device. The provider list is filled lazily, and the
 * first provider whose matcher accepts the context's DeviceInfo is chosen. With only the CA
 * provider registered, a device that does not match yields null.
 */
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    public class ResourceImageProviderManager
    {
        private VerificationFunctionContext functionContext;

        public DeviceInfo DeviceInfo
        {
            get { return functionContext.DeviceInfo; }
        }
        private List<ADeviceResoureImageProvider> imageResources = new List<ADeviceResoureImageProvider>();
        public ResourceImageProviderManager(VerificationFunctionContext functionContext)
        {
            this.functionContext = functionContext;
           
        }

        /// <summary>
        /// Adds the CA provider on the first read while the list is empty. This fills the list
        /// without a constructor step and does not duplicate the provider on later reads.
        /// </summary>
        public List<ADeviceResoureImageProvider> ImageResources
        {
            get
            {
                if (imageResources.Count == 0)
                {
                    imageResources.Add(new CAResourceImage());
                }
                return imageResources;
            }
        }

        /// <summary>
        /// DeviceInfo is read from the context at call time, so the match uses the current device.
        /// Returns null when no provider matches, for example when TypeInfo is null or DeviceType
        /// differs.
        /// </summary>
        public IProvideResourceImage GetImageResouce()
        {
            IProvideResourceImage currentResource = null;
            if (ImageResources != null && ImageResources.Count > 0)
            {
                foreach(ADeviceResoureImageProvider resource in ImageResources)
                {
                    if (resource.DeviceMatch.IsMatchDevice(DeviceInfo))
                    {
                        currentResource = resource;
                        break;
                    }
                }
            }
            return currentResource;

        }
    }
}
