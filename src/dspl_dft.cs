/*
 * Transforms a real vector into complex values through Module1.dft. The input is copied into n
 * unmanaged doubles, while the output holds n complex entries of two doubles each. On status 0 the
 * output becomes the result matrix, and both buffers are freed before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_dft : IFunction
	{
		public static int[] Arguments = { 1 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_dft(int childCount)
		{
			Info = new Term("dspl_dft", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_dft(x): DFT of real vector x",
				ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			var n = vec0.unit.GetLength(0);
			var x = Module1.MatToDoubleVecAlloc(vec0);
			// The output takes twice the input's bytes: 10 real inputs take 80 bytes, and the 10
			// complex outputs take 160.
			var y = (complex_t*)Module1.malloc((uint)n <= 268435455u ? (uint)(sizeof(double) * (n * 2)) : uint.MaxValue);
			var status = Module1.dft(x, n, y);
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
