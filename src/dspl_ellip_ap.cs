/*
 * Designs an analog lowpass with Module1.ellip_ap from two real parameters and an order, returning
 * [b; a]. rp and rs pass through as doubles, the third argument is truncated to n, and both
 * coefficient buffers hold n + 1 doubles. On status 0 each buffer becomes a vector of the 2×1
 * result, and both are freed before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_ellip_ap : IFunction
	{
		public static int[] Arguments = { 3 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_ellip_ap(int childCount)
		{
			Info = new Term("dspl_ellip_ap", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_ellip_ap(rp, rs, ord): [b; a], elliptic analog lowpass of order ord, passband ripple rp dB, stopband rs dB",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var rp = args[0].obj.ToDouble();
			var rs = args[1].obj.ToDouble();
			// Unlike the two-argument designs, the order is the third argument; 4.9 truncates to 4
			// and gives N = 5.
			var n = (int)args[2].obj.ToDouble();
			var N = n + 1;
			var b = (double*)Module1.malloc((uint)N <= 536870911u ? (uint)(sizeof(double) * N) : uint.MaxValue);
			var a = (double*)Module1.malloc((uint)N <= 536870911u ? (uint)(sizeof(double) * N) : uint.MaxValue);
			var status = Module1.ellip_ap(rp, rs, n, b, a);
			if (status == 0)
			{
				var m = new TNumber[2, 1];
				m[0, 0] = Module1.VecToMat(b, N);
				m[1, 0] = Module1.VecToMat(a, N);
				result = new TMatrix(m);
			}
			Module1.free(b);
			Module1.free(a);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}
	}
}
