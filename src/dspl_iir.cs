using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_iir with six arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_iir : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_iir(int childCount)
		{
			this.Info = new Term("dspl_iir", TermType.Function, childCount);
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
