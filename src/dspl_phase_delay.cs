using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_phase_delay with five arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_phase_delay : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_phase_delay(int childCount)
		{
			this.Info = new Term("dspl_phase_delay", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public static int[] Arguments = new int[]
		{
			5
		};
	}
}
