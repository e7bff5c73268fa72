/*
 * Runs through connection, switch setup and span setup, then gives each knob position (0, 25, 50,
 * 75, 100) four steps in this order: Result, Set, Verificating, Completed. Each position's block
 * starts four values after the one before it.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter {
    public enum TransmitterSteps {
        Connection,
		SetFunctionSwitch,
		SetAm012Span,
		/// <summary>
		/// Value 3; the later Result steps are 7, 11, 15 and 19, and the final Completed is 23.
		/// </summary>
		VerificationResultOutputKnob0,
		VerificationSetOutputKnob0,
		VerificatingOutputKnob0,
		VerificationCompletedOutputKnob0,
		VerificationResultOutputKnob25,
		VerificationSetOutputKnob25,
		VerificatingOutputKnob25,
		VerificationCompletedOutputKnob25,
		VerificationResultOutputKnob50,
		VerificationSetOutputKnob50,
		VerificatingOutputKnob50,
		VerificationCompletedOutputKnob50,
		VerificationResultOutputKnob75,
		VerificationSetOutputKnob75,
		VerificatingOutputKnob75,
		VerificationCompletedOutputKnob75,
		VerificationResultOutputKnob100,
		VerificationSetOutputKnob100,
		VerificatingOutputKnob100,
		VerificationCompletedOutputKnob100,
		Completed
	}
}
