/*
 * Provides one shared list of service parameter names. The list is built on the first access of
 * ServiceParameters and returned unchanged on every later access. It holds 50 names. The first 38
 * repeat, as literals, the StandardVFParameterNames values from VFAlarm0 to IndicatorStatus. The
 * remaining 12 have no constant in that class.
 */
using System.Collections.Generic;

namespace Welbetor.IA.VerificationTool.Datatypes.Parameters
{
    public class VerificationToolServiceParameter
    {

        /// <summary>
        /// Null until the first get. After that it holds the list that every caller receives.
        /// </summary>
        private static List<string> serviceParameters;
        public static List<string> ServiceParameters 
        {
            get 
            {
                // The list is built only once, and later gets skip this block. Names that callers
                // add or remove through the returned reference therefore persist for all callers.
                if (serviceParameters == null) 
                {
                    serviceParameters = new List<string>();
                    serviceParameters.Add("VF alarm 0");
                    serviceParameters.Add("VF alarm 1");
                    serviceParameters.Add("VF alarm 2");
                    serviceParameters.Add("VF alarm 3");
                    serviceParameters.Add("VF alarm 4");
                    serviceParameters.Add("VF alarm 5");
                    serviceParameters.Add("VF alarm 6");
                    serviceParameters.Add("VF alarm history 0");
                    serviceParameters.Add("VF alarm history 1");
                    serviceParameters.Add("VF alarm history 2");
                    serviceParameters.Add("VF alarm history 3");
                    serviceParameters.Add("VF alarm history 4");
                    serviceParameters.Add("VF alarm history 5");
                    serviceParameters.Add("Cable connect status");
                    serviceParameters.Add("Reverse calc result");
                    serviceParameters.Add("VF Timer");
                    serviceParameters.Add("Electrode insulation status");
                    serviceParameters.Add("Coil insulation status");
                    serviceParameters.Add("Zero(L) check result");
                    serviceParameters.Add("Zero(H) check result");
                    serviceParameters.Add("Elec(A) DCV result");
                    serviceParameters.Add("Elec(B) DCV result");
                    serviceParameters.Add("Adhesive R result");
                    serviceParameters.Add("DF(L) flow");
                    serviceParameters.Add("DF(H) flow");
                    serviceParameters.Add("Iex check result");
                    serviceParameters.Add("Vex check result");
                    serviceParameters.Add("Adhesive ratio");
                    serviceParameters.Add("Iex average 1");
                    serviceParameters.Add("Iex average 2");
                    serviceParameters.Add("Vpeak excitation on");
                    serviceParameters.Add("Vpeak excitation off");
                    serviceParameters.Add("Electrode  check AB");
                    // Here check B comes before check A, the reverse of the constants' order. Both
                    // entries keep the doubled space of the constant values.
                    serviceParameters.Add("Electrode  check B");
                    serviceParameters.Add("Electrode  check A");
                    serviceParameters.Add("VF Module Status");
                    serviceParameters.Add("Disp install");
                    serviceParameters.Add("Indicator status");
                    // The blank lines below only group the entries visually. The list itself is a
                    // flat sequence in insertion order.
                    serviceParameters.Add("Velocity check AO2");
                    serviceParameters.Add("Select flow sensor");

                    serviceParameters.Add("Calib low MF");
                    serviceParameters.Add("Calib high MF");
                    serviceParameters.Add("Adj Inp");
                    serviceParameters.Add("Adj timer");
                    serviceParameters.Add("Adj Exe");

                    serviceParameters.Add("L avg");
                    serviceParameters.Add("H avg"); 

                    serviceParameters.Add("iex_output");

                    serviceParameters.Add("Sensor type");
                    serviceParameters.Add("DC noise cut");
                }
                
                // This returns the live List itself, not a copy, so callers can change the shared
                // contents.
                return serviceParameters;
            }
        }
    }
}
