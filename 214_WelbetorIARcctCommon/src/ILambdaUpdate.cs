namespace Welbetor.IA.Rcct.Common
{
	/// <summary>
	/// This adjusts a damping factor during iterative fitting. Reset restores the starting state
	/// before a new solve.
	/// </summary>
	public interface ILambdaUpdate
	{
		void Increase();
		void Decrease();
		double AlphaUpdate();
		void Reset();
	}
}
