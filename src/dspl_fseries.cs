using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_fseries for two or three arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_fseries : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fseries(int childCount)
		{
			this.Info = new Term("dspl_fseries", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public static int[] Arguments = new int[]
		{
			2,
			3
		};
	}
}
