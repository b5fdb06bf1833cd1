using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_randinit with two arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_randinit : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_randinit(int childCount)
		{
			this.Info = new Term("dspl_randinit", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_randinit(type, seed): selects generator type, 1 MRG32k3a or 2 MT19937, seeds it and returns seed",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			2
		};
	}
}
