namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART
{
    /// <summary>
    /// 保守管理DTMファンクション(HART用)
    /// </summary>
    public class SensorPrognosisDtmFunction : MaintenanceDtmFunction
    {
    }
}
