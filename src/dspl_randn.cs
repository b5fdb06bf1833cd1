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

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_randn(n, mu, sigma): n normal random numbers of mean mu and deviation sigma",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			3
		};
	}
}
