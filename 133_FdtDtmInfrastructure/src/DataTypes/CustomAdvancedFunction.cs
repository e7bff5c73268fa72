/*
 * Holds a function id with enabled and visible flags, defaulting to id -1, disabled and hidden.
 */
namespace Fdt.Dtm.Infrastructure.DataTypes
{
	public class CustomAdvancedFunction
	{
		public int FunctionId { get; set; }
		public bool Enabled { get; set; }
		public bool Visible { get; set; }

		public CustomAdvancedFunction()
		{
			FunctionId = -1;
			Enabled = false;
			Visible = false;
		}
	}
}
