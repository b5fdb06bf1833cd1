using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace DSPLibrary
{
	/// <summary>
	/// Registered with two arguments; it never rewrites the expression symbolically.
	/// </summary>
	public class dspl_butter_ap_zp : IFunction
	{
		public static int[] Arguments = { 2 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_butter_ap_zp(int childCount)
		{
			Info = new Term("dspl_butter_ap_zp", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_butter_ap_zp(rp, ord): [z; p], zeros and poles of the Butterworth analog lowpass of order ord, rp dB down at w = 1",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}
	}
}
