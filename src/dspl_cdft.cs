/*
 * Transforms a complex vector in native code. The matrix argument is copied into an unmanaged
 * buffer of n complex entries, an output buffer of n entries is allocated, and Module1.dft_cmplx
 * fills it. On status 0 that output becomes the result, and both buffers are freed before a
 * nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_cdft : IFunction
	{
		public static int[] Arguments = { 1 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_cdft(int childCount)
		{
			Info = new Term("dspl_cdft", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_cdft(x): DFT of complex vector x",
				ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			var n = vec0.unit.GetLength(0);
			var x = Module1.MatToComplexVecAlloc(vec0);
			var y = (complex_t*)Module1.malloc((uint)n <= 268435455u ? (uint)(sizeof(double) * (n * 2)) : uint.MaxValue);
			var status = Module1.dft_cmplx(x, n, y);
			if (status == 0)
			{
				// The output length equals the input length n, so 8 samples give 8 values.
				result = Module1.VecToMat(y, n);
			}
			Module1.free(x);
			Module1.free(y);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}
	}
}
