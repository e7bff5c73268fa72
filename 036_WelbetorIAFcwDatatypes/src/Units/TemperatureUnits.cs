namespace Welbetor.IA.Fcw.Datatypes.Units
{
	/// <summary>
	/// The codes match the SI subset. Value 34 is not used.
	/// </summary>
	public enum TemperatureUnits
	{
		[YDisplay("None")]
		None = 0,
		[YDisplay("degC")]
		Celsius = 32,
		[YDisplay("degF")]
		Fahrenheit = 33,
		[YDisplay("K")]
		Kelvin = 35
	}
}
