using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_filter_freq_resp with five arguments. No numeric evaluation is defined in
	/// this class.
	/// </summary>
	public class dspl_filter_freq_resp : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_filter_freq_resp(int childCount)
		{
			this.Info = new Term("dspl_filter_freq_resp", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_filter_freq_resp(b, a, ord, w, flag): [mag; phi; tau] of the filter b, a of order ord at frequencies w; flag 1 analog, 2 log magnitude, 4 unwrapped phase",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			5
		};
	}
}
