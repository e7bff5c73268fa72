/*
 * Maps a connected device to the image resource paths shown for its analog output, analog input,
 * pulse output and transmitter verification targets. ResourceImageProviderManager holds a list of
 * three providers that it fills on first read. Each provider pairs a device matcher with fixed
 * resource paths. GetImageResouce asks each matcher in list order whether the context's DeviceInfo
 * belongs to it, and returns the first provider that accepts it or null. Each matcher compares
 * DeviceInfo.TypeInfo.DeviceType against its own fixed string, so at most one provider can accept
 * a device. Two providers return identical paths, and the third returns the same file names under
 * an AXG1A subfolder.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Model
{
    /// <summary>
    /// Base for the device-specific providers. DeviceMatch decides whether a provider applies to a
    /// device. The Get methods turn an EnhancedVerificationTypeValid value into a resource path
    /// once GetImageResouce has chosen the provider; the transmitter path needs no value.
    /// </summary>
    public abstract class ADeviceResoureImageProvider : IProvideResourceImage
    {
        /// <summary>
        /// The manager queries this matcher with the current DeviceInfo and selects the provider
        /// only when it returns true.
        /// </summary>
        public abstract IMatchDevice DeviceMatch { get; }
        public abstract string GetAOTargetImage(EnhancedVerificationTypeValid enhancedVFType);
        public abstract string GetAITargetImage(EnhancedVerificationTypeValid enhancedVFType);
        public abstract string GetPOTargetImage(EnhancedVerificationTypeValid enhancedVFType);
        public abstract string GetTransmitterTargetImage();
    }

    public class ResourceImageProviderManager
    {
        /// <summary>
        /// Set at construction. DeviceInfo is read through it on every access, so each
        /// GetImageResouce call sees whatever DeviceInfo the context holds at that moment.
        /// </summary>
        VerificationFunctionContext functionContext;
        public DeviceInfo DeviceInfo { get { return functionContext.DeviceInfo; } }
        /// <summary>
        /// Starts empty and is filled by the ImageResources getter on first read. The order of
        /// insertion is the order in which providers are tried.
        /// </summary>
        private List<ADeviceResoureImageProvider> imageResources = new List<ADeviceResoureImageProvider>();

        public ResourceImageProviderManager(VerificationFunctionContext functionContext)
        {
            this.functionContext = functionContext;
        }

        public List<ADeviceResoureImageProvider> ImageResources
        {
            get
            {
                // The list is filled only while it is empty, so the three providers are created
                // once per manager. A caller that clears the returned list, which is this same
                // instance, causes them to be recreated on the next read.
                if (imageResources.Count == 0)
                {
                    imageResources.Add(new AXG4AResourceImage());
                    imageResources.Add(new AXG4WResourceImage());
                    imageResources.Add(new AXG1AResourceImage());
                }
                return imageResources;
            }
        }

        public IProvideResourceImage GetImageResouce()
        {
            IProvideResourceImage imageResouce = null;
            if (ImageResources != null && ImageResources.Count > 0)
            {
                // Walks providers in insertion order and stops at the first whose matcher accepts
                // the device. For example, a DeviceType of "371B" fails the first matcher and is
                // taken by the second.
                foreach (ADeviceResoureImageProvider provider in ImageResources)
                {
                    if (provider.DeviceMatch.IsMatchDevice(DeviceInfo))
                    {
                        imageResouce = provider;
                        break;
                    }
                }
            }
            // Null when no provider matches, as when TypeInfo is null or DeviceType equals none of
            // the three strings. Callers must check for null before asking for paths.
            return imageResouce;
        }
    }

    public class AXG4AResourceImage : ADeviceResoureImageProvider
    {
        /// <summary>
        /// One matcher instance per provider, created with the provider and returned by DeviceMatch
        /// on every read.
        /// </summary>
        private AXG4ADevice deviceMatch = new AXG4ADevice();
        public override IMatchDevice DeviceMatch
        {
            get
            {
                return deviceMatch;
            }
        }

        /// <summary>
        /// Returns the active or the passive input image. Any other EnhancedVerificationTypeValid
        /// value leaves the empty string in place, and that empty string is returned instead of a
        /// path.
        /// </summary>
        public override string GetAITargetImage(EnhancedVerificationTypeValid aiType)
        {
            string imageName = string.Empty;
            if (aiType == EnhancedVerificationTypeValid.Activate)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogInput_Active.png";
            }
            else if (aiType == EnhancedVerificationTypeValid.Passive)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogInput_Passive.png";
            }
            return imageName;
        }

        /// <summary>
        /// Same rule as the input image: Activate and Passive get paths, and every other value
        /// returns an empty string.
        /// </summary>
        public override string GetAOTargetImage(EnhancedVerificationTypeValid aoType)
        {
            string imageName = string.Empty;
            if (aoType == EnhancedVerificationTypeValid.Activate)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Active.png";
            }
            else if (aoType == EnhancedVerificationTypeValid.Passive)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Passive.png";
            }
            return imageName;
        }
        /// <summary>
        /// Sorts the verification types into three images. Activate and SourceEqualAnalogOutput
        /// share Active1, SourceDiffFromAnalogOutput gets Active2, and Passive, SourcePassive1 and
        /// SourcePassive2 get the passive image.
        /// </summary>
        public override string GetPOTargetImage(EnhancedVerificationTypeValid pulseOutputType)
        {
            string imageName = string.Empty;
            if (pulseOutputType == EnhancedVerificationTypeValid.Activate ||
                pulseOutputType == EnhancedVerificationTypeValid.SourceEqualAnalogOutput)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Active1.png";
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.SourceDiffFromAnalogOutput)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Active2.png";
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.Passive ||
                pulseOutputType == EnhancedVerificationTypeValid.SourcePassive1 ||
                pulseOutputType == EnhancedVerificationTypeValid.SourcePassive2)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Passive.png";
            }
            else
            {
                // Any value not listed above also falls back to the passive image, so unlike the
                // analog methods this one never returns an empty string.
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Passive.png";
            }

            return imageName;
        }

        public override string GetTransmitterTargetImage()
        {
            string imageName = string.Empty;
            // The same path is returned on every call; it does not depend on any verification
            // type.
            imageName = @"/Welbetor.IA.VerificationTool.Resources;component/Transmitter_Connection.png";
            return imageName;
        }
    }

    /// <summary>
    /// Returns exactly the same paths as AXG4AResourceImage; only its matcher and the DeviceType it
    /// accepts differ.
    /// </summary>
    public class AXG4WResourceImage : ADeviceResoureImageProvider
    {
        private AXG4WDevice deviceMatch = new AXG4WDevice();
        public override IMatchDevice DeviceMatch
        {
            get
            {
                return deviceMatch;
            }
        }

        public override string GetAITargetImage(EnhancedVerificationTypeValid aiType)
        {
            string imageName = string.Empty;
            if (aiType == EnhancedVerificationTypeValid.Activate)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogInput_Active.png";
            }
            else if (aiType == EnhancedVerificationTypeValid.Passive)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogInput_Passive.png";
            }
            return imageName;
        }

        public override string GetAOTargetImage(EnhancedVerificationTypeValid aoType)
        {
            string imageName = string.Empty;
            if (aoType == EnhancedVerificationTypeValid.Activate)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Active.png";
            }
            else if (aoType == EnhancedVerificationTypeValid.Passive)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Passive.png";
            }
            return imageName;
        }
        public override string GetPOTargetImage(EnhancedVerificationTypeValid pulseOutputType)
        {
            string imageName = string.Empty;
            if (pulseOutputType == EnhancedVerificationTypeValid.Activate ||
                pulseOutputType == EnhancedVerificationTypeValid.SourceEqualAnalogOutput)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Active1.png";
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.SourceDiffFromAnalogOutput)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Active2.png";
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.Passive ||
                pulseOutputType == EnhancedVerificationTypeValid.SourcePassive1 ||
                pulseOutputType == EnhancedVerificationTypeValid.SourcePassive2)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Passive.png";
            }
            else
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Passive.png";
            }

            return imageName;
        }

        public override string GetTransmitterTargetImage()
        {
            string imageName = string.Empty;
            imageName = @"/Welbetor.IA.VerificationTool.Resources;component/Transmitter_Connection.png";
            return imageName;
        }
    }

    /// <summary>
    /// Uses the same selection rules as the other two providers, but every path points into the
    /// AXG1A subfolder of the resources component.
    /// </summary>
    public class AXG1AResourceImage : ADeviceResoureImageProvider
    {
        private AXG1ADevice deviceMatch = new AXG1ADevice();
        public override IMatchDevice DeviceMatch
        {
            get
            {
                return deviceMatch;
            }
        }

        public override string GetAITargetImage(EnhancedVerificationTypeValid aiType)
        {
            string imageName = string.Empty;
            if (aiType == EnhancedVerificationTypeValid.Activate)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AXG1A/AnalogInput_Active.png";
            }
            else if (aiType == EnhancedVerificationTypeValid.Passive)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AXG1A/AnalogInput_Passive.png";
            }
            return imageName;
        }

        public override string GetAOTargetImage(EnhancedVerificationTypeValid aoType)
        {
            string imageName = string.Empty;
            if (aoType == EnhancedVerificationTypeValid.Activate)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AXG1A/AnalogOutput_Active.png";
            }
            else if (aoType == EnhancedVerificationTypeValid.Passive)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AXG1A/AnalogOutput_Passive.png";
            }
            return imageName;
        }
        public override string GetPOTargetImage(EnhancedVerificationTypeValid pulseOutputType)
        {
            string imageName = string.Empty;
            if (pulseOutputType == EnhancedVerificationTypeValid.Activate ||
                pulseOutputType == EnhancedVerificationTypeValid.SourceEqualAnalogOutput)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AXG1A/PulseOutput_Active1.png";
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.SourceDiffFromAnalogOutput)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AXG1A/PulseOutput_Active2.png";
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.Passive ||
                pulseOutputType == EnhancedVerificationTypeValid.SourcePassive1 ||
                pulseOutputType == EnhancedVerificationTypeValid.SourcePassive2)
            {
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AXG1A/PulseOutput_Passive.png";
            }
            else
            {
                // Unlisted values fall back to the passive image here as well, within the AXG1A
                // subfolder.
                imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AXG1A/PulseOutput_Passive.png";
            }

            return imageName;
        }

        public override string GetTransmitterTargetImage()
        {
            string imageName = string.Empty;
            imageName = @"/Welbetor.IA.VerificationTool.Resources;component/AXG1A/Transmitter_Connection.png";
            return imageName;
        }
    }

    /// <summary>
    /// Matches only when TypeInfo is present and DeviceType equals the string exactly. String == in
    /// C# is ordinal and case-sensitive, so "371a" or a value with surrounding spaces does not
    /// match.
    /// </summary>
    public class AXG4ADevice : IMatchDevice
    {
        public bool IsMatchDevice(DeviceInfo devInfo)
        {
            return (devInfo.TypeInfo != null && devInfo.TypeInfo.DeviceType == "371A") ? true : false;
        }
    }

    /// <summary>
    /// Same check as AXG4ADevice, against its own DeviceType string.
    /// </summary>
    public class AXG4WDevice : IMatchDevice
    {
        public bool IsMatchDevice(DeviceInfo devInfo)
        {
            return (devInfo.TypeInfo != null && devInfo.TypeInfo.DeviceType == "371B") ? true : false;
        }
    }

    /// <summary>
    /// Same check again, against the string for the provider that uses the AXG1A subfolder.
    /// </summary>
    public class AXG1ADevice : IMatchDevice
    {
        public bool IsMatchDevice(DeviceInfo devInfo)
        {
            return (devInfo.TypeInfo != null && devInfo.TypeInfo.DeviceType == "371C") ? true : false;
        }
    }
}
