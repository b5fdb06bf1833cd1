using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_randu with one argument. No evaluation is defined in this class.
	/// </summary>
	public class dspl_randu : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_randu(int childCount)
		{
			this.Info = new Term("dspl_randu", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_randu(n): n random numbers uniform on [0, 1)",
				ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			1
		};
	}
}
