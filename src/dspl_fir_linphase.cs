using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_fir_linphase with six arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_fir_linphase : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fir_linphase(int childCount)
		{
			this.Info = new Term("dspl_fir_linphase", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_fir_linphase(ord, w0, w1, filter_type, win_type, win_param): ord+1 taps of a linear-phase FIR filter of band filter_type with edges w0 and w1, by window win_type with parameter win_param",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			6
		};
	}
}
