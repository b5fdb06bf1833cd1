/*
 * Produces analog lowpass coefficients from Module1.cheby1_ap and returns b and a stacked in a 2×1
 * matrix of vectors. The first argument passes through as a double, and the second is truncated to
 * the order n, which sets both buffers to n + 1 doubles. The result is built only on status 0, and
 * both buffers are freed before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_cheby1_ap : IFunction
	{
		public static int[] Arguments = { 2 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_cheby1_ap(int childCount)
		{
			Info = new Term("dspl_cheby1_ap", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_cheby1_ap(rp, ord): [b; a], Chebyshev type I analog lowpass of order ord with passband ripple rp dB",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var n = (int)args[1].obj.ToDouble();
			// Each polynomial gets n + 1 entries, so order 5 gives 6 coefficients in b and 6 in a.
			var N = n + 1;
			var b = (double*)Module1.malloc((uint)N <= 536870911u ? (uint)(sizeof(double) * N) : uint.MaxValue);
			var a = (double*)Module1.malloc((uint)N <= 536870911u ? (uint)(sizeof(double) * N) : uint.MaxValue);
			var status = Module1.cheby1_ap(args[0].obj.ToDouble(), n, b, a);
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
