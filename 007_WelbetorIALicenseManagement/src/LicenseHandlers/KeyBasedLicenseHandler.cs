/*
 * Validates key-based license info by passing its serial to the native decoder and wrapping the
 * returned code and decoded fields in a KeyBasedLicenseResult. Any other kind of info is handed
 * down the successor chain.
 */
namespace Welbetor.IA.License.Management.LicenseHandlers
{
    using System;
    using Marshalling;
    using Info;
    using Results;
    using DataTypes;

    public class KeyBasedLicenseHandler : LicenseHandler
    {
        public KeyBasedLicenseHandler(LicenseHandler successor)
            : base(successor)
        {
        }
        public override LicenseResult Validate(LicenseInfo licenseInfo)
        {
            var keyBasedLicenseInfo = licenseInfo as KeyBasedLicenseInfo;
            // Input that is not key-based goes to the next handler, or gives null when this
            // handler is last, so callers must expect a null result.
            if (keyBasedLicenseInfo == null)
            {
                if (Successor == null)
                {
                    return null;
                }
                return Successor.Validate(licenseInfo);
            }
            var structSerialInfo = new KeyBasedMarshalling.PRMSerialNoInfo();
            var ret = KeyBasedMarshalling.PRMGetSerialNoInfo(keyBasedLicenseInfo.Serial, out structSerialInfo);
            // Casting int to an enum never throws, so a native return outside the named codes
            // stays as an unnamed ResultCode value.
            var result = (KeyBasedLicenseResult.ResultCode)ret;
            // Left at its defaults (null strings, zero numbers) unless decoding succeeds, so
            // failed results still carry an info struct.
            var resultInfo = new KeyBasedLicenseResult.KeyCodeInfo();
            if (result.Equals(KeyBasedLicenseResult.ResultCode.SUCCEED))
            {
                resultInfo.Date = structSerialInfo.szDATE;
                resultInfo.CustName = structSerialInfo.szCustNAME;
                resultInfo.Product1 = structSerialInfo.szProduct1;
                // Each single signed byte becomes the char with the same numeric value;
                // Convert.ToChar(sbyte) throws OverflowException for negative bytes.
                resultInfo.Product2 = Convert.ToChar(structSerialInfo.szProduct2);
                resultInfo.Add = Convert.ToChar(structSerialInfo.szAdd);
                // The int fields widen to long without loss.
                resultInfo.LangID = structSerialInfo.nLangID;
                resultInfo.TrialFlag = structSerialInfo.nTrialFlag;
                resultInfo.Ver = structSerialInfo.nVer;
                resultInfo.Rev = structSerialInfo.nRev;
                resultInfo.Code = structSerialInfo.nCode;
                resultInfo.Place = structSerialInfo.nPlace;
                resultInfo.Total = structSerialInfo.nTotal;
            }
            return new KeyBasedLicenseResult(result, resultInfo);
        }
    }
}
