using System;


namespace Welbetor.Dtm.QualeNor.TORSADEX
{
  /// <summary>
  /// FLG Temperature Tuning UIのアプリケーション部分。
  /// データバインドするのはFTC、FT、CT、AT、TempUnitの5つ。
  /// </summary>
  public class FlgTempTuningDialogViewModel
  {
    /// <summary>
    /// 現補正温度
    /// </summary>
    private float ftc;
    public float FTC
    {
      get
      {
        // FTC is (FT - CT) / (CT - AT), worked out again on each read. Example: FT 30, CT 25, AT
        // 20 gives 5 / 5 = 1.
        float a = FT - CT;
        float b = CT - AT;
        // A divisor under 0.1 in magnitude yields 0 and not a very large ratio.
        if( Math.Abs(b) < 0.1f )
        {
          // ゼロ割を避ける
          ftc = 0.0f;
        }
        else
        {
          ftc = a / b;
        }
        return ftc;
      }
      private set
      {
        ftc = value;
      }
    }
    /// <summary>
    /// 付加温度
    /// </summary>
    public float FT { get; set; }
    /// <summary>
    /// 現補正温度
    /// </summary>
    public float CT { get; set; }
    /// <summary>
    /// 現環境温度
    /// </summary>
    public float AT { get; set; }

    /// <summary>
    /// 温度単位
    /// </summary>
    public string TempUnit { get; set; }

  }
}
