using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_linspace with four arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_linspace : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_linspace(int childCount)
		{
			this.Info = new Term("dspl_linspace", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public static int[] Arguments = new int[]
		{
			4
		};
	}
}
