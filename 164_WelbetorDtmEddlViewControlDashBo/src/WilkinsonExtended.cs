using System;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// ゲージ目盛の最適化（Wilkinson's Extended Algorithm）。
    /// Chooses tidy scale limits and a tick step for a value range, after Talbot, Lin and Hanrahan,
    /// "An Extension of Wilkinson's Algorithm for Positioning Tick Labels on Axes" (2010): every
    /// candidate labelling is scored for simplicity, coverage, density and legibility and the best
    /// one is kept. For example 0..97 with 5 labels and only loose labellings gives 0..100, step 25.
    /// </summary>
    public class WilkinsonExtended
    {
        /// <summary>
        /// Nice step numbers, most preferred first.
        /// </summary>
        private static readonly double[] Q = { 1, 5, 2, 2.5, 4, 3 };

        /// <summary>
        /// Weights of simplicity, coverage, density and legibility.
        /// </summary>
        private static readonly double[] W = { 0.25, 0.2, 0.5, 0.05 };

        private const double Eps = 2.220446049250313e-16 * 100;

        /// <summary>
        /// 目盛の最適な範囲と間隔を求める（既定の候補と重みを使う）。
        /// </summary>
        /// <param name="dmin">データ範囲の下限</param>
        /// <param name="dmax">データ範囲の上限</param>
        /// <param name="m">目標の目盛数</param>
        /// <param name="onlyLoose">0 以外: 目盛範囲がデータ範囲を必ず含む結果だけを選ぶ（-1 は TRUE）</param>
        /// <param name="lmin">目盛の下限</param>
        /// <param name="lmax">目盛の上限</param>
        /// <param name="lstep">目盛の間隔</param>
        /// <returns>目盛が見つかった場合 true。範囲が空か数値でない場合などは false で、出力は 0。</returns>
        public bool Easy_wilk_ext(double dmin, double dmax, int m, int onlyLoose, out double lmin, out double lmax, out double lstep)
        {
            lmin = 0;
            lmax = 0;
            lstep = 0;

            if (dmin > dmax)
            {
                double temp = dmin;
                dmin = dmax;
                dmax = temp;
            }

            if (double.IsNaN(dmin) || double.IsNaN(dmax) || double.IsInfinity(dmax - dmin) || dmax - dmin < Eps || m < 2)
            {
                return false;
            }

            bool found = false;
            double bestScore = -2;
            int n = Q.Length;

            for (int j = 1; ; j++)
            {
                bool stop = false;
                for (int qi = 0; qi < n; qi++)
                {
                    double q = Q[qi];
                    double sm = SimplicityMax(qi, n, j);
                    if (W[0] * sm + W[1] + W[2] + W[3] < bestScore)
                    {
                        stop = true;
                        break;
                    }

                    for (int k = 2; ; k++)
                    {
                        double dm = DensityMax(k, m);
                        if (W[0] * sm + W[1] + W[2] * dm + W[3] < bestScore)
                        {
                            break;
                        }

                        double delta = (dmax - dmin) / (k + 1) / j / q;
                        for (double z = Math.Ceiling(Math.Log10(delta)); z < double.PositiveInfinity; z++)
                        {
                            double step = j * q * Math.Pow(10, z);
                            double cm = CoverageMax(dmin, dmax, step * (k - 1));
                            if (W[0] * sm + W[1] * cm + W[2] * dm + W[3] < bestScore)
                            {
                                break;
                            }

                            double minStart = Math.Floor(dmax / step) * j - (k - 1) * j;
                            double maxStart = Math.Ceiling(dmin / step) * j;
                            for (double start = minStart; start <= maxStart; start++)
                            {
                                double candidateMin = start * (step / j);
                                double candidateMax = candidateMin + step * (k - 1);
                                double s = Simplicity(qi, n, j, candidateMin, candidateMax, step);
                                double c = Coverage(dmin, dmax, candidateMin, candidateMax);
                                double g = Density(k, m, dmin, dmax, candidateMin, candidateMax);
                                double l = 1;
                                double score = W[0] * s + W[1] * c + W[2] * g + W[3] * l;
                                if (score > bestScore && (onlyLoose == 0 || (candidateMin <= dmin && candidateMax >= dmax)))
                                {
                                    bestScore = score;
                                    lmin = candidateMin;
                                    lmax = candidateMax;
                                    lstep = step;
                                    found = true;
                                }
                            }
                        }
                    }
                }

                if (stop)
                {
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Prefers early entries of Q, small skip j, and labellings that include zero.
        /// </summary>
        private static double Simplicity(int qi, int n, int j, double lmin, double lmax, double lstep)
        {
            double rem = ((lmin % lstep) + lstep) % lstep;
            double v = ((rem < Eps || lstep - rem < Eps) && lmin <= 0 && lmax >= 0) ? 1 : 0;
            return 1 - (double)qi / (n - 1) - j + v;
        }

        private static double SimplicityMax(int qi, int n, int j)
        {
            return 1 - (double)qi / (n - 1) - j + 1;
        }

        /// <summary>
        /// 1 when the labels span exactly the data; falls as the ends move away from it.
        /// </summary>
        private static double Coverage(double dmin, double dmax, double lmin, double lmax)
        {
            double range = dmax - dmin;
            return 1 - 0.5 * (Math.Pow(dmax - lmax, 2) + Math.Pow(dmin - lmin, 2)) / Math.Pow(0.1 * range, 2);
        }

        private static double CoverageMax(double dmin, double dmax, double span)
        {
            double range = dmax - dmin;
            if (span > range)
            {
                double half = (span - range) / 2;
                return 1 - 0.5 * (half * half + half * half) / Math.Pow(0.1 * range, 2);
            }

            return 1;
        }

        /// <summary>
        /// 1 when k labels give the same density as the target m labels over the shown range.
        /// </summary>
        private static double Density(int k, int m, double dmin, double dmax, double lmin, double lmax)
        {
            double r = (k - 1) / (lmax - lmin);
            double rt = (m - 1) / (Math.Max(lmax, dmax) - Math.Min(dmin, lmin));
            return 2 - Math.Max(r / rt, rt / r);
        }

        private static double DensityMax(int k, int m)
        {
            if (k >= m)
            {
                return 2 - (double)(k - 1) / (m - 1);
            }

            return 1;
        }
    }
}
