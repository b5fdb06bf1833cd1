using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace DSPLibrary
{
	/// <summary>
	/// Registered with three arguments; it never rewrites the expression symbolically.
	/// </summary>
	public class dspl_ellip_ap_zp : IFunction
	{
		public static int[] Arguments = { 3 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_ellip_ap_zp(int childCount)
		{
			Info = new Term("dspl_ellip_ap_zp", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_ellip_ap_zp(rp, rs, ord): [z; p], zeros and poles of the elliptic analog lowpass of order ord, passband ripple rp dB, stopband rs dB",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}
	}
}
