/*
 * Exposes dspl_fft_shift. It copies a real column into a native buffer, has Module1.fft_shift
 * write a reordered copy of the same length into a second buffer, and returns that copy. The input
 * buffer is passed separately from the output, and both are freed before any error is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_fft_shift : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fft_shift(int childCount)
		{
			this.Info = new Term("dspl_fft_shift", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_fft_shift(x): real vector x with zero frequency moved to the middle",
				ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			TMatrix inputMatrix = (TMatrix)args[0];
			int length = inputMatrix.unit.GetLength(0);
			double* input = Module1.MatToDoubleVecAlloc(inputMatrix);
			int outputBytes;
			// Each value takes 8 bytes, up to 536870911 values; beyond that, or for a negative
			// length, the size is -1, which becomes uint.MaxValue once cast. Ten values ask for 80
			// bytes.
			if ((uint)length <= 536870911U)
			{
				outputBytes = length << 3;
			}
			else
			{
				outputBytes = -1;
			}
			double* output = (double*)Module1.mem_alloc((uint)outputBytes);
			int error = Module1.fft_shift(input, length, output);
			if (error == 0)
			{
				result = Module1.VecToMat(output, length);
			}
			// Freed on both paths, after the output has been turned into the result matrix.
			Module1.mem_free(input);
			Module1.mem_free(output);
			if (error != 0)
			{
				throw new Exception(string.Format("error code: 0x{0:X8}", error));
			}
			return true;
		}

		public static int[] Arguments = new int[]
		{
			1
		};
	}
}
