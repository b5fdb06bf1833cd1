using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace DSPLibrary
{
	/// <summary>
	/// Registered with two arguments; it never rewrites the expression symbolically.
	/// </summary>
	public class dspl_cgoertzel : IFunction
	{
		public static int[] Arguments = { 2 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_cgoertzel(int childCount)
		{
			Info = new Term("dspl_cgoertzel", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_cgoertzel(x, ind): DFT of complex vector x at the bins of vector ind, by Goertzel's recursion",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix));
		}
	}
}
