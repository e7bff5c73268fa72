/*
 * Builds the ordered list of service parameters for service1, each identified by a name string.
 * The first two entries, Tag and Serial_No, are created as PackedASCIIServiceParameter and every
 * other entry as plain ServiceParameter, so the type chosen here sets how those two values are
 * handled wherever the list is used. Every name in the list also appears as a key in the
 * dictionary built by Service1ReadCommands, spelled character for character the same, whitespace
 * included, and in the same order; that dictionary pairs each name with the command that reads it.
 * Adding, removing or renaming a parameter therefore means changing both collections together,
 * because a name edited in only one place no longer matches its partner.
 */
namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters
{
    using System.Collections.Generic;
    using Welbetor.IA.Service.Datatypes;

    /// <summary>
    /// The parameter collection of service1.
    /// </summary>
    internal class Service1Parameters
    {
        /// <summary>
        /// Returns the parameter collection.
        /// </summary>
        /// <returns>The parameter collection.</returns>
        public List<ServiceParameter> GetParameters()
        {
            /// The parameter collection. The order of items in this collection should be the same as the one defined in the table.
            List<ServiceParameter> parameters = new List<ServiceParameter>
            {
                new PackedASCIIServiceParameter("Tag"),
                new PackedASCIIServiceParameter("Serial_No"),
                new ServiceParameter("Mftr_Date"),
                new ServiceParameter("Software_rev"),
                new ServiceParameter("DP_Max_Range"),
                new ServiceParameter("SP_Max_Range"),
                new ServiceParameter("Current_Error"),
                new ServiceParameter("Runtime"),
                new ServiceParameter("Runtime_Count"),
                new ServiceParameter("ErrRec_Point"),
                new ServiceParameter("ErrRec_Count"),
                new ServiceParameter("ErrRec_User_Point"),
                new ServiceParameter("MaxMin_Count"),
                new ServiceParameter("Runtime_LatestError"),
                new ServiceParameter("ErrRec_1A"),
                new ServiceParameter("ErrRec_1B"),
                new ServiceParameter("ErrRec_2A"),
                new ServiceParameter("ErrRec_2B"),
                new ServiceParameter("ErrRec_3A"),
                new ServiceParameter("ErrRec_3B"),
                new ServiceParameter("ErrRec_4A"),
                new ServiceParameter("ErrRec_4B"),
                new ServiceParameter("ErrRec_5A"),
                new ServiceParameter("ErrRec_5B"),
                new ServiceParameter("ErrRec_6A"),
                new ServiceParameter("ErrRec_6B"),
                new ServiceParameter("ErrRec_7A"),
                new ServiceParameter("ErrRec_7B"),
                new ServiceParameter("ErrRec_8A"),
                new ServiceParameter("ErrRec_8B"),
                new ServiceParameter("Interval_1"),
                new ServiceParameter("Interval_2"),
                new ServiceParameter("Interval_3"),
                new ServiceParameter("Interval_4"),
                new ServiceParameter("Interval_5"),
                new ServiceParameter("Interval_6"),
                new ServiceParameter("Interval_7"),
                new ServiceParameter("Interval_8"),
                new ServiceParameter("Dpcomp_Max"),
                new ServiceParameter("Dpcomp_Min"),
                new ServiceParameter("Spcomp_Max"),
                new ServiceParameter("Spcomp_Min"),
                new ServiceParameter("CapTemp_Max"),
                new ServiceParameter("CapTemp_Min"),
                new ServiceParameter("AmpTemp_Max"),
                new ServiceParameter("AmpTemp_Min"),
                new ServiceParameter("ExtTemp_Max"),
                new ServiceParameter("ExtTemp_Min "),
                new ServiceParameter("FlowRate_Max"),
                new ServiceParameter("FlowRate_Min"),
                new ServiceParameter("Fc_Error"),
                new ServiceParameter("Fr_Error"),
                new ServiceParameter("Fts_Error"),
                new ServiceParameter("Fta_Error"),
                new ServiceParameter("Fc_Unosc_Count"),
                new ServiceParameter("Fr_Unosc_Count"),
                new ServiceParameter("Fc_Outside_Count"),
                new ServiceParameter("Fr_Outside_Count"),
                new ServiceParameter("AL01_Sensor_Recover_Cnt"),
                new ServiceParameter("AL01_Unosc_Recover_Cnt")
            };

            // Each call builds a new list of new parameter objects and keeps no reference to it,
            // so a caller may add to, remove from or reorder its copy without affecting the list
            // another call returns. Positions follow the order written above: index 0 is Tag,
            // index 1 is Serial_No, the ErrRec entries run 1A, 1B, 2A, 2B and so on up to 8B, and
            // the list ends with the two AL01 counters.
            return parameters;
        }
    }
}
