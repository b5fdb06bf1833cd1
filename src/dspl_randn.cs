using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_randn with three arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_randn : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_randn(int childCount)
		{
			this.Info = new Term("dspl_randn", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public static int[] Arguments = new int[]
		{
			3
		};
	}
}
