/*
 * Declares MethodType with explicit codes, where Message aliases DisplayMessage as 0, and
 * DatasetType, which picks online or offline data.
 */
namespace DeviceDtm.Dtm
{
    using System.Xml.Serialization;

    #region Dataset
    public enum MethodType
    {
        DisplayMessage = 0, SelectFromMenu = 2, EditDeviceValue = 1,
        Message = DisplayMessage
    }
    public enum DatasetType
    {
        Online,
        Offline
    }
    #endregion
}
