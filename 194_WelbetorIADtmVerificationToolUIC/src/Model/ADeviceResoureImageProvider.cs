/*
 * Abstract base for IProvideResourceImage: each subclass gives the device it matches and one
 * string per target, which varies with the enhanced verification type for AO, AI and PO.
 */
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    public abstract class ADeviceResoureImageProvider : IProvideResourceImage
    {
        public abstract IMatchDevice DeviceMatch { get; }
        public abstract string GetAOTargetImage(EnhancedVerificationTypeValid enhancedVFType);
        public abstract string GetAITargetImage(EnhancedVerificationTypeValid enhancedVFType);
        public abstract string GetPOTargetImage(EnhancedVerificationTypeValid enhancedVFType);
        /// <summary>
        /// Unlike the three getters above, this one takes no verification type.
        /// </summary>
        public abstract string GetTransmitterTargetImage();
    }
}
