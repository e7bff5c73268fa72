using Welbetor.IA.VerificationTool.Datatypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Picks the wiring image to show for each check. Each image depends on which enhanced check
    /// type is valid, except the transmitter image, which takes no argument. Each method returns
    /// the image as a string.
    /// </summary>
    public interface IProvideResourceImage
    {
        /// <summary>
        /// Gets the analog output target image.
        /// </summary>
        string GetAOTargetImage(EnhancedVerificationTypeValid enhancedVFType);

        /// <summary>
        /// Gets the analog input target image.
        /// </summary>
        string GetAITargetImage(EnhancedVerificationTypeValid enhancedVFType);

        /// <summary>
        /// Gets the pulse output target image.
        /// </summary>
        string GetPOTargetImage(EnhancedVerificationTypeValid enhancedVFType);

        //get transmitter target image
        string GetTransmitterTargetImage();
    }
}
