namespace ElteNex
{
   /// <summary>
   /// ActX symbol definitions
   /// </summary>
   public class LocalDefinitions
   {
      #region Fields, Constants
      // plugin Class ID
      public const string DTM_CLASSID = "8656FB87-2540-4741-94AD-122256FB49CE";
      // plugin ProgID
      public const string DTM_PROGID = "LANNOVEXHartSdkDevStatus.modDeviceStatus";
     #endregion Fields, Constants
   } // class LocalDefinitions
} // namespace ElteNex
