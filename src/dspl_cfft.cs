/*
 * Runs Module1.fft_cmplx on a complex vector. NumericEvaluation converts the argument into n
 * complex entries, allocates n more for the output, and returns that output as a matrix when the
 * status is 0. The input and output buffers are both freed before any nonzero status becomes an
 * exception.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_cfft : IFunction
	{
		public static int[] Arguments = { 1 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_cfft(int childCount)
		{
			Info = new Term("dspl_cfft", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_cfft(x): fast DFT of complex vector x of any length",
				ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			var n = vec0.unit.GetLength(0);
			var x = Module1.MatToComplexVecAlloc(vec0);
			// Sized like the input at 16 bytes per entry, so a 1000-entry vector takes 16000
			// bytes; counts above 268435455 request uint.MaxValue.
			var y = (complex_t*)Module1.malloc((uint)n <= 268435455u ? (uint)(sizeof(double) * (n * 2)) : uint.MaxValue);
			var status = Module1.fft_cmplx(x, n, y);
			if (status == 0)
			{
				result = Module1.VecToMat(y, n);
			}
			Module1.free(x);
			Module1.free(y);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}
	}
}
