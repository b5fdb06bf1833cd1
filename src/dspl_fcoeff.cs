/*
 * Exposes dspl_fcoeff as an SMath function. It takes sample times t, samples x, a period and a
 * coefficient count, and returns a two-row column of frequencies and complex coefficients from
 * Module1.fourier_series_dec. NumericEvaluation copies both vectors into native buffers, allocates
 * the two outputs and calls the routine. It builds the result only on status zero, frees every
 * buffer, and only then throws on a nonzero status, so a failure leaves nothing allocated. The [w;
 * S] shape it returns is the one dspl_fseries unpacks in its two-argument form.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_fcoeff : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fcoeff(int childCount)
		{
			this.Info = new Term("dspl_fcoeff", TermType.Function, childCount);
		}

		/// <summary>
		/// Always returns false, declining symbolic evaluation; values come only from
		/// NumericEvaluation.
		/// </summary>
		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_fcoeff(t, x, T, nw): [w; S], nw Fourier series coefficients of x sampled at times t over period T",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			TMatrix tMatrix = (TMatrix)args[0];
			TMatrix xMatrix = (TMatrix)args[1];
			double period = args[2].obj.ToDouble();
			int count = (int)args[3].obj.ToDouble();
			int length = tMatrix.unit.GetLength(0);
			// t and x are matched by row count, and a mismatch throws before any native buffer
			// exists.
			if (xMatrix.unit.GetLength(0) != length)
			{
				throw new Exception("the sizes of vectors t and x differ");
			}
			double* t = Module1.MatToDoubleVecAlloc(tMatrix);
			double* x = Module1.MatToDoubleVecAlloc(xMatrix);
			int frequencyBytes;
			// 536870911 is the largest count whose 8-byte size fits in 32 unsigned bits. A
			// negative count cast to uint is huge, so it also takes the -1 path, which becomes
			// uint.MaxValue when cast for mem_alloc. Count 5 asks for 40 bytes.
			if ((uint)count <= 536870911U)
			{
				frequencyBytes = count << 3;
			}
			else
			{
				frequencyBytes = -1;
			}
			double* frequencies = (double*)Module1.mem_alloc((uint)frequencyBytes);
			uint coefficientBytes;
			// Each complex_t takes 16 bytes, so the size is count times 16, e.g. 80 bytes for
			// count 5. Negative counts, or counts above 268435455, ask for uint.MaxValue.
			if (count >= 0 && (uint)(count << 1) <= 536870911U)
			{
				coefficientBytes = (uint)(count << 1 << 3);
			}
			else
			{
				coefficientBytes = uint.MaxValue;
			}
			complex_t* coefficients = (complex_t*)Module1.mem_alloc(coefficientBytes);
			int error = Module1.fourier_series_dec(t, x, length, period, count, frequencies, coefficients);
			if (error == 0)
			{
				// Frequencies go in row 0 and coefficients in row 1, each as a column of count
				// entries.
				TNumber[,] items = new TNumber[2, 1];
				items[0, 0] = Module1.VecToMat(frequencies, count);
				items[1, 0] = Module1.VecToMat(coefficients, count);
				result = new TMatrix(items);
			}
			// Buffers are freed after VecToMat has read them and before the error check, so both
			// paths release all four.
			Module1.mem_free(t);
			Module1.mem_free(x);
			Module1.mem_free(frequencies);
			Module1.mem_free(coefficients);
			if (error != 0)
			{
				throw new Exception(string.Format("error code: 0x{0:X8}", error));
			}
			return true;
		}

		/// <summary>
		/// Holds the single count 4, matching the four argument sections GetTermInfo lists.
		/// </summary>
		public static int[] Arguments = new int[]
		{
			4
		};
	}
}
