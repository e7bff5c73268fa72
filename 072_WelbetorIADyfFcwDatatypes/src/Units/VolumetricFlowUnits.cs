namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the VolumetricFlow units.
    /// </summary>
    public enum VolumetricFlowUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = 0,

        /// <summary>
        /// CubicMeterPerSecond
        /// </summary>
        [YDisplay("m3/s")]
        CubicMeterPerSecond = 1347, 

        /// <summary>
        /// CubicMeterPerMinute
        /// </summary>
        [YDisplay("m3/min")]
        CubicMeterPerMinute = 1348, 

        /// <summary>
        /// CubicMeterPerHour
        /// </summary>
        [YDisplay("m3/h")]
        CubicMeterPerHour = 1349, 

        /// <summary>
        /// CubicMeterPerDay
        /// </summary>
        [YDisplay("m3/d")]
        CubicMeterPerDay = 1350, 

        /// <summary>
        /// LiterPerSecond
        /// </summary>
        [YDisplay("L/s")]
        LiterPerSecond = 1351, 

        /// <summary>
        /// LiterPerMinute
        /// </summary>
        [YDisplay("L/min")]
        LiterPerMinute = 1352, 

        /// <summary>
        /// LiterPerHour
        /// </summary>
        [YDisplay("L/h")]
        LiterPerHour = 1353, 

        /// <summary>
        /// LiterPerDay
        /// </summary>
        [YDisplay("L/d")]
        LiterPerDay = 1354, 

        /// <summary>
        /// CubicFeetPerSecond
        /// </summary>
        [YDisplay("CFS")]
        CubicFeetPerSecond = 1356, 

        /// <summary>
        /// CubicFeetPerMinute
        /// </summary>
        [YDisplay("CFM")]
        CubicFeetPerMinute = 1357, 

        /// <summary>
        /// CubicFeetPerHour
        /// </summary>
        [YDisplay("CFH")]
        CubicFeetPerHour = 1358, 

        /// <summary>
        /// CubicFeetPerDay
        /// </summary>
        [YDisplay("ft3/d")]
        CubicFeetPerDay = 1359, 

        /// <summary>
        /// GallonPerSecond
        /// </summary>
        [YDisplay("gal/s")]
        GallonPerSecond = 1362,

        /// <summary>
        /// GallonPerMinute
        /// </summary>
        [YDisplay("GPM")]
        GallonPerMinute = 1363, 

        /// <summary>
        /// GallonPerHour
        /// </summary>
        [YDisplay("gal/h")]
        GallonPerHour = 1364,

        /// <summary>
        /// GallonPerDay
        /// </summary>
        [YDisplay("gal/d")]
        GallonPerDay = 1365, 

        /// <summary>
        /// ImperialGallonPerSecond
        /// </summary>
        [YDisplay("ImpGal/s")]
        ImperialGallonPerSecond = 1367, 

        /// <summary>
        /// ImperialGallonPerMinute
        /// </summary>
        [YDisplay("ImpGal/min")]
        ImperialGallonPerMinute = 1368, 

        /// <summary>
        /// ImperialGallonPerHour
        /// </summary>
        [YDisplay("ImpGal/h")]
        ImperialGallonPerHour = 1369, 

        /// <summary>
        /// ImperialGallonPerDay
        /// </summary>
        [YDisplay("ImpGal/d")]
        ImperialGallonPerDay = 1370, 

        /// <summary>
        /// BarrelPerSecond
        /// </summary>
        [YDisplay("bbl/s")]
        BarrelPerSecond = 1371, 

        /// <summary>
        /// BarrelPerMinute
        /// </summary>
        [YDisplay("bbl/min")]
        BarrelPerMinute = 1372, 

        /// <summary>
        /// BarrelPerHour
        /// </summary>
        [YDisplay("bbl/h")]
        BarrelPerHour = 1373, 

        /// <summary>
        /// BarrelPerDay
        /// </summary>
        [YDisplay("bbl/d")]
        BarrelPerDay = 1374 
    }

}
