using SDKTYPELIBLib;

namespace BelneDor
{
    /// <summary>
    /// What changed in a parameter when SdkActXParList notifies a display: the observed SDK
    /// attribute, passed as int to IActXDisplayParameter.UpdateParamDisplay.
    /// </summary>
    public enum TParamObserveItem
    {
        LABEL = enumSDKStdAttributeObserver.ID_STD_ATTRIB_IDENTIFICATION,
        VALUE = enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALUE,
        UNIT = enumSDKStdAttributeObserver.ID_STD_ATTRIB_SCALING,
        // The display format (GUI properties) decides the size of the shown text.
        SIZE = enumSDKStdAttributeObserver.ID_STD_ATTRIB_GUIPROPS,
        // The measurement type sets the status bits and the state.
        STATUS = enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEASTYP
    }
}
