/*
 * AO1 and AO2 are the only two values, and every other name is an alias of one of them.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel {
    public enum AOTypes {
        AO1,
		AO2,
		AnalogOutput1 = AO1,
		PulseOutput1 = AO1,
		PO1 = AO1,
		PO2 = AO2,
		Transmitter1_Ctem = AO1
	}
}
