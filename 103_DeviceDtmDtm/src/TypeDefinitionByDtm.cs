namespace DeviceDtm.Dtm
{
    using System.Xml.Serialization;

    #region Dataset
    public enum MethodType
    {
        DisplayMessage = 0, SelectFromMenu = 2, EditDeviceValue = 1
    }
    public enum DatasetType
    {
        Online,
        Offline
    }
    #endregion
}
