/*
 * Samples a tank at evenly spaced heights between its zero and full points and stores volume and
 * pressure as percentages of their zero-to-full spans. Calculate evaluates both ends once, then
 * the interior heights, and appends to a shared list. When the static IsDebugMode flag is set, it
 * also appends a height/volume table to a log file beside the entry assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.BL.Tanks;

namespace Welbetor.IA.DRS.BL
{
    public class TankCalculation
    {
        public static bool IsDebugMode { get; set; }

        public BaseTank Tank { get; private set; }

        /// <summary>
        /// The list is never cleared, so calling Calculate twice leaves the results of both runs in
        /// it.
        /// </summary>
        private List<TankCalculationResult> results = new List<TankCalculationResult>();

        public IList<TankCalculationResult> Results
        {
            get
            {
                return this.results;
            }
        }

        public TankCalculation(BaseTank tank)
        {
            this.Tank = tank;
        }

        private double CalculateVolumePercentage(double height, double v0, double v100)
        {
            double v = this.Tank.CalculateVolume(height);
            // Maps v0..v100 onto 0..1; for example, v0 2, v100 10 and v 6 give 0.5. Equal end
            // values give NaN or infinity from double division rather than an exception.
            return (v - v0) / (v100 - v0);
        }

        private double CalculatePressurePercentage(double height, double p0, double p100)
        {
            double p = this.Tank.CalculatePressure(height);
            return (p - p0) / (p100 - p0);
        }

        public bool Calculate(int count)
        {
            if (count < 1)
            {
                throw new ArgumentException("count");
            }

            double zeroHeight = this.Tank.ZeroHeight;
            double fullHeight = this.Tank.FullHeight;
            double v0 = this.Tank.CalculateVolume(zeroHeight);
            double v100 = this.Tank.CalculateVolume(fullHeight);
            double p0 = this.Tank.CalculatePressure(zeroHeight);
            double p100 = this.Tank.CalculatePressure(fullHeight);
            // Dividing by count + 1 keeps both ends out of the samples; for example, zero 0, full
            // 4 and count 3 give step 1 and heights 1, 2 and 3.
            double step = (fullHeight - zeroHeight) / (count + 1);
            for (int i = 1; i <= count; i++)
            {
                double h = zeroHeight + step * i;
                var vp = 100 * CalculateVolumePercentage(h, v0, v100);
                var pp = 100 * CalculatePressurePercentage(h, p0, p100);
                results.Add(new TankCalculationResult(vp, pp));
                // The line prints pressure first, then volume.
                Console.WriteLine("{0},{1}", pp, vp);
            }

            if (TankCalculation.IsDebugMode)
            {
                StreamWriter w = null;
                try
                {
                    w = new StreamWriter(Assembly.GetEntryAssembly().Location + ".log", true);
                    w.WriteLine(this.Tank.GetType().Name);
                    // This loop runs from 0 to count + 1, so the log includes the zero and full
                    // heights; any failure while writing is swallowed.
                    for (int i = 0; i <= count + 1; i++)
                    {
                        double h = zeroHeight + step * i;
                        double v = this.Tank.CalculateVolume(h);
                        double p = this.Tank.CalculatePressure(h);
                        w.WriteLine("{0:F6}, {1:F6}", h, v);
                    }
                }
                catch { }
                finally
                {
                    if (w != null) w.Close();
                }
            }

            return true;
        }
    }
}
