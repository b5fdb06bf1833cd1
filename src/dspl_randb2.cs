using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_randb2 with one argument. No evaluation is defined in this class.
	/// </summary>
	public class dspl_randb2 : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_randb2(int childCount)
		{
			this.Info = new Term("dspl_randb2", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public static int[] Arguments = new int[]
		{
			1
		};
	}
}
