using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_iir with six arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_iir : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_iir(int childCount)
		{
			this.Info = new Term("dspl_iir", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_iir(rp, rs, ord, w0, w1, type): [b; a], digital IIR filter of order ord, ripple rp dB, stopband rs dB, band edges w0 and w1 (1 is half the sampling rate), type a band or an approximation",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			6
		};
	}
}
