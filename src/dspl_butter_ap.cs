/*
 * Designs analog lowpass polynomial coefficients in native code and returns them as a 2×1 matrix
 * with b above a. NumericEvaluation reads the first value and the order, allocates two double
 * buffers of n + 1 entries, and lets Module1.butter_ap fill them. The nested result is built only
 * when the status is 0, and both buffers are freed before any nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_butter_ap : IFunction
	{
		public static int[] Arguments = { 2 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_butter_ap(int childCount)
		{
			Info = new Term("dspl_butter_ap", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_butter_ap(rp, ord): [b; a], Butterworth analog lowpass of order ord, rp dB down at w = 1",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// The cast truncates, so an order entered as 3.7 becomes 3.
			var n = (int)args[1].obj.ToDouble();
			// An order-n polynomial has n + 1 coefficients, so order 4 fills five values in each
			// of b and a.
			var N = n + 1;
			var b = (double*)Module1.malloc((uint)N <= 536870911u ? (uint)(sizeof(double) * N) : uint.MaxValue);
			var a = (double*)Module1.malloc((uint)N <= 536870911u ? (uint)(sizeof(double) * N) : uint.MaxValue);
			var status = Module1.butter_ap(args[0].obj.ToDouble(), n, b, a);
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
