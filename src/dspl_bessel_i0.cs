/*
 * Computes a native-library function over a real vector. NumericEvaluation copies the matrix
 * argument into an unmanaged double buffer and allocates an output buffer of the same length n. It
 * then calls Module1.bessel_i0 and wraps the output as a matrix when the status is 0.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_bessel_i0 : IFunction
	{
		public static int[] Arguments = { 1 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_bessel_i0(int childCount)
		{
			Info = new Term("dspl_bessel_i0", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_bessel_i0(x): the modified Bessel function I0 of each element of x",
				ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			var n = vec0.unit.GetLength(0);
			var x = Module1.MatToDoubleVecAlloc(vec0);
			// The guard keeps 8·n within uint, since 536870911·8 = 4294967288; a larger or
			// negative n requests uint.MaxValue instead.
			var y = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			var status = Module1.bessel_i0(x, n, y);
			if (status == 0)
			{
				result = Module1.VecToMat(y, n);
			}
			Module1.free(x);
			Module1.free(y);
			// Both buffers are freed before this throw, so a failing call releases them too;
			// status 5 would read 0x00000005.
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}
	}
}
