/*
 * Defines two modes, Actual and Simulation, with the values 0 and 1.
 */
namespace CondensedStatus.UI
{
    public enum SimulationEnum
    {
        Actual,
        Simulation
    }
}
