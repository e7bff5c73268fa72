/*
 * Byte-sized enum with two members: MA as 0, PERCENT as 1.
 */
namespace  DTMLoopTestModule
{
	public enum TMAPERCENT1 : byte 
	{
		MA=0,
		PERCENT=1,
	}
}
