namespace Welbetor.IA.Fcw.Datatypes.Units
{
	/// <summary>
	/// The codes match the SI subset; 34 (degR) is used by the wizard's range checks.
	/// </summary>
	public enum TemperatureUnits
	{
		[YDisplay("None")]
		None = 0,
		[YDisplay("degC")]
		Celsius = 32,
		[YDisplay("degF")]
		Fahrenheit = 33,
		[YDisplay("degR")]
		Rankine = 34,
		[YDisplay("K")]
		Kelvin = 35
	}
}
