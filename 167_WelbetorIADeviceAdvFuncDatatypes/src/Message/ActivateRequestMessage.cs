/*
 * Carries a license key in an activation request; the key is marked required for data-contract
 * serialization and is set only by the constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class ActivateRequestMessage : AdvFuncRequestMessage
    {
        [DataMember(IsRequired = true)]
        public string LicenseKey { get; private set; }

        public ActivateRequestMessage(Guid invokeId
                                                            ,string licenseKey)            
                                                {             
            LicenseKey = licenseKey;
        }
    }
}
