using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace DSPLibrary
{
	/// <summary>
	/// Registered with one argument; it never rewrites the expression symbolically.
	/// </summary>
	public class dspl_cfft : IFunction
	{
		public static int[] Arguments = { 1 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_cfft(int childCount)
		{
			Info = new Term("dspl_cfft", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_cfft(x): fast DFT of complex vector x of any length",
				ArgumentConverter.Convert(ArgumentSections.Matrix));
		}
	}
}
