using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_fir_linphase with six arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_fir_linphase : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fir_linphase(int childCount)
		{
			this.Info = new Term("dspl_fir_linphase", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public static int[] Arguments = new int[]
		{
			6
		};
	}
}
