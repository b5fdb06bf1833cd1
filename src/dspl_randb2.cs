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

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_randb2(n): n random values, each -1 or +1",
				ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			1
		};
	}
}
