/*
 * Backup scope choices; by declaration order UserParameters is 0 and None is 3.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request
{
	#region BackupScope
	public enum BackupScope
	{
		UserParameters,
		SensorParameters,
		Both,
        None
	}
	#endregion
}
