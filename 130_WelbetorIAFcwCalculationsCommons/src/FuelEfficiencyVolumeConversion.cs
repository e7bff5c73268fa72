using System;

namespace Welbetor.IA.Fcw.Calculations.Commons.Conversion
{
   /// <summary>
   /// Converts volumetric heating values, mostly into MJ/m3. Despite the parameter name, every
   /// input is an energy per volume, not a pressure.
   /// </summary>
   public static class FuelEfficiencyVolumeConversion
   {
       #region Public Methods




        #region MJ/m3

       /// <summary>
       /// Convert KJ/m3 to MJ/m3
       /// </summary>
       /// <param name="HeatingValue">KJ/m3</param>
       /// <returns>MJ/m3</returns>
       public static double Convert_KJCuM_To_MjCuM(double HeatingValue)
       {
           // 1 MJ = 1000 kJ, so dividing by 1000 gives MJ/m3.
           return HeatingValue / 1000;
       }

        /// <summary>
        /// Convert BTU/cu.in to MJ/m3
        /// </summary>
        /// <param name="HeatingValue">value in BTU/cu.in</param>
        /// <returns>value in MJ/m3</returns>
        public static double Convert_BTUCuIn_To_MJCuM(double HeatingValue)
        {
            // This uses 1055 J per BTU and a cubic inch of 0.0254^3 m3. The 1,000,000 turns joules
            // into MJ.
            return (HeatingValue * 1055) / (1000000 * (Math.Pow(0.0254, 3)));
        }

        /// <summary>
        /// Convert BTU/cu.ft to MJ/m3
        /// </summary>
        /// <param name="HeatingValue">BTU/cu.ft</param>
        /// <returns>MJ/m3</returns>
        public static double Convert_BTUCuFt_To_MJCuM(double HeatingValue)
        {
            // 1.055056 / 1000 gives MJ per BTU, and dividing by 0.3048^3 turns per cubic foot into
            // per cubic metre. Example: 1000 BTU/cu.ft gives about 37.26 MJ/m3.
            return (HeatingValue * 1.055056 / 1000) / (Math.Pow(0.3048, 3));
        }

        /// <summary>
        /// Convert KJ/dm3 to MJ/m3
        /// </summary>
        /// <param name="HeatingValue">Value in KJ/dm3</param>
        /// <returns>Value in MJ/m3</returns>
        public static double Convert_KJCuDM_To_MJCuM(double HeatingValue)
        {
            // 1 kJ/dm3 equals 1000 kJ / 0.001 m3, which is 1 MJ/m3, so the value passes through
            // unchanged.
            return HeatingValue;
        }
 
        /// <summary>
        /// Convert KCal/m3 to MJ/m3
        /// </summary>
        /// <param name="HeatingValue">KCal/m3</param>
        /// <returns>MJ/m3</returns>
        public static double Convert_KCalCuM_To_MJCuM(double HeatingValue)
        {
            double value = 1000000;
            return (HeatingValue) * 1055 / (value * 0.2519);
        }
        
        /// <summary>
        /// Convert MJ/m3 to BTU/cu.ft
        /// </summary>
        /// <param name="HeatingValue">value in MJ/m3</param>
        /// <returns>value in BTU/cu.ft</returns>
        public static double Convert_MJCuM_To_BTUCuFt(double HeatingValue)
        {
            double value = 1.055056;
            // This is the inverse of Convert_BTUCuFt_To_MJCuM and uses the same 1.055056 kJ per
            // BTU. Example: 37.26 MJ/m3 gives about 1000 BTU/cu.ft.
            return HeatingValue * (Math.Pow(0.3048, 3)) * (1000/value);
        }
        #endregion


        #endregion
   }
}
