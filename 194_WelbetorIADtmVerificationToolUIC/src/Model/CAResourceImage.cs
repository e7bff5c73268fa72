/*
 * Provides WPF pack-relative image paths, in the shared resources assembly, that illustrate
 * connections for this device family. DeviceMatch returns a CADevice, which
 * ResourceImageProviderManager uses to decide whether this provider applies. Each target-image
 * method maps an EnhancedVerificationTypeValid value to one of these paths.
 */
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    public class CAResourceImage:ADeviceResoureImageProvider
    {

        /// <summary>
        /// One matcher instance per provider, returned on every read of DeviceMatch.
        /// </summary>
        CADevice deviceMatch = new CADevice();
        public override IMatchDevice DeviceMatch
        {
            get {  return deviceMatch; }
        }

        /// <summary>
        /// Activate and Passive map to their analog input images. Any other value returns an empty
        /// string.
        /// </summary>
        public override string GetAITargetImage(EnhancedVerificationTypeValid aiType)
        {
            var aitarget = string.Empty;
            if (aiType == EnhancedVerificationTypeValid.Activate)
            { aitarget = "/Welbetor.IA.VerificationTool.Resources;component/AnalogInput_Active.png";}
            else if (aiType == EnhancedVerificationTypeValid.Passive)
            { aitarget = "/Welbetor.IA.VerificationTool.Resources;component/AnalogInput_Passive.png"; }
            return aitarget;
        }

        /// <summary>
        /// Same mapping as the analog input method but with analog output images. Other values also
        /// yield an empty string.
        /// </summary>
        public override string GetAOTargetImage(EnhancedVerificationTypeValid aoType)
        {
            var aotarget = string.Empty;
            if (aoType == EnhancedVerificationTypeValid.Activate)
            { aotarget = "/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Active.png"; }
            else if (aoType == EnhancedVerificationTypeValid.Passive)
            { aotarget = "/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Passive.png"; }
            return aotarget;
        }

        /// <summary>
        /// Unlike the analog methods, this one never returns an empty string. Activate and
        /// SourceEqualAnalogOutput share the first active image, and StatusOutput uses the second.
        /// The three passive kinds, and any other value, fall back to the passive image.
        /// </summary>
        public override string GetPOTargetImage(EnhancedVerificationTypeValid pulseOutputType)
        {
            var potarget = string.Empty;
            if (pulseOutputType == EnhancedVerificationTypeValid.Activate ||
                pulseOutputType == EnhancedVerificationTypeValid.SourceEqualAnalogOutput)
            {
                potarget = "/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Active1.png";
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.StatusOutput)
            {
                potarget = "/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Active2.png";
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.Passive ||
                    pulseOutputType== EnhancedVerificationTypeValid.SourcePassive1 ||
                    pulseOutputType == EnhancedVerificationTypeValid.SourcePassive2)
            {
                potarget = "/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Passive.png";
            }
            else {
                potarget = "/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Passive.png"; 
            }
            return potarget;
        }

        /// <summary>
        /// Returns the same connection image on every call, and no input affects it.
        /// </summary>
        public override string GetTransmitterTargetImage()
        {
            
            var targetImg = string.Empty;
            targetImg = "/Welbetor.IA.VerificationTool.Resources;component/Transmitter_Connection.png";
           
            return targetImg;
        }
    }
}
