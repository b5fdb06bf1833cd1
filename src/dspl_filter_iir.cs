/*
 * Exposes dspl_filter_iir. It runs a column x through the filter given by columns b and a of a set
 * order via Module1.filter_iir, and returns an output column as long as x. Coefficient and input
 * buffers are copied in and one output buffer is allocated. All four are freed before a nonzero
 * status becomes an exception.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_filter_iir : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_filter_iir(int childCount)
		{
			this.Info = new Term("dspl_filter_iir", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_filter_iir(b, a, ord, x): vector x through the digital filter b, a of order ord",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			TMatrix numeratorMatrix = (TMatrix)args[0];
			TMatrix denominatorMatrix = (TMatrix)args[1];
			TMatrix inputMatrix = (TMatrix)args[3];
			int order = (int)args[2].obj.ToDouble();
			// The output length follows the row count of x; the sizes of b and a play no part in
			// it.
			int length = inputMatrix.unit.GetLength(0);
			double* numerator = Module1.MatToDoubleVecAlloc(numeratorMatrix);
			double* denominator = Module1.MatToDoubleVecAlloc(denominatorMatrix);
			double* input = Module1.MatToDoubleVecAlloc(inputMatrix);
			int outputBytes;
			// Each sample takes 8 bytes, e.g. 800 bytes for 100 samples. Above 536870911 samples,
			// or for a negative count, the size becomes -1, which is uint.MaxValue once cast.
			if ((uint)length <= 536870911U)
			{
				outputBytes = length << 3;
			}
			else
			{
				outputBytes = -1;
			}
			double* output = (double*)Module1.mem_alloc((uint)outputBytes);
			int error = Module1.filter_iir(numerator, denominator, order, input, length, output);
			if (error == 0)
			{
				result = Module1.VecToMat(output, length);
			}
			// Freed only after VecToMat has copied the output into the result.
			Module1.mem_free(numerator);
			Module1.mem_free(denominator);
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
			4
		};
	}
}
