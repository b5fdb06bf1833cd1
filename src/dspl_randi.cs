using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_randi with three arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_randi : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_randi(int childCount)
		{
			this.Info = new Term("dspl_randi", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_randi(n, start, stop): n random integers from start to stop",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			3
		};
	}
}
