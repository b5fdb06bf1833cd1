/*
 * Exposes dspl_freqz, which mirrors dspl_freqs step for step but calls Module1.freqz. It takes
 * columns b and a, an order and a frequency column w, and returns one complex value per entry of
 * w. Arguments that are not exactly TMatrix become null before conversion. Every buffer is freed
 * before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_freqz : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_freqz(int childCount)
		{
			this.Info = new Term("dspl_freqz", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_freqz(b, a, ord, w): complex response of the digital filter b, a of order ord at frequencies w",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			TMatrix numeratorMatrix;
			// The test reads the runtime type of the argument object; only an exact TMatrix keeps
			// b, and anything else leaves numeratorMatrix null.
			if (args[0].obj.GetType() == typeof(TMatrix))
			{
				numeratorMatrix = (TMatrix)args[0];
			}
			else
			{
				numeratorMatrix = null;
			}
			TMatrix denominatorMatrix;
			if (args[1].obj.GetType() == typeof(TMatrix))
			{
				denominatorMatrix = (TMatrix)args[1];
			}
			else
			{
				denominatorMatrix = null;
			}
			int order = (int)args[2].obj.ToDouble();
			TMatrix frequencyMatrix = (TMatrix)args[3];
			double* numerator = Module1.MatToDoubleVecAlloc(numeratorMatrix);
			double* denominator = Module1.MatToDoubleVecAlloc(denominatorMatrix);
			double* frequencies = Module1.MatToDoubleVecAlloc(frequencyMatrix);
			// The row count of w alone sizes the response.
			int length = frequencyMatrix.unit.GetLength(0);
			uint responseBytes;
			// Each complex_t takes 16 bytes, so 32 frequencies ask for 512 bytes. A negative
			// length, or more than 268435455, asks for uint.MaxValue.
			if (length >= 0 && (uint)(length << 1) <= 536870911U)
			{
				responseBytes = (uint)(length << 1 << 3);
			}
			else
			{
				responseBytes = uint.MaxValue;
			}
			complex_t* response = (complex_t*)Module1.mem_alloc(responseBytes);
			int error = Module1.freqz(numerator, denominator, order, frequencies, length, response);
			if (error == 0)
			{
				result = Module1.VecToMat(response, length);
			}
			// Freed after the response has been converted, so the result never depends on these
			// buffers.
			Module1.mem_free(numerator);
			Module1.mem_free(denominator);
			Module1.mem_free(frequencies);
			Module1.mem_free(response);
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
