using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_randb with one argument. No evaluation is defined in this class.
	/// </summary>
	public class dspl_randb : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_randb(int childCount)
		{
			this.Info = new Term("dspl_randb", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_randb(n): n random values, each 0 or 1",
				ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			1
		};
	}
}
