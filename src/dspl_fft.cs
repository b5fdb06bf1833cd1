/*
 * Exposes dspl_fft, which copies a real column x into a native buffer, calls Module1.fft for n
 * complex outputs, and returns them as a column. Both buffers are freed before a nonzero status is
 * thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers the name dspl_fft with one argument.
	/// </summary>
	public class dspl_fft : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fft(int childCount)
		{
			this.Info = new Term("dspl_fft", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_fft(x): fast DFT of real vector x of any length",
				ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			// n is the row count of x, and the output holds n complex values.
			var n = vec0.unit.GetLength(0);
			var x = Module1.MatToDoubleVecAlloc(vec0);
			// Each complex value takes two doubles, 16 bytes. 268435455 is the largest n whose 16
			// times n fits in 32 unsigned bits; a larger or negative n asks for uint.MaxValue. For
			// n 8 the size is 128 bytes.
			var y = (complex_t*)Module1.malloc((uint)n <= 268435455u ? (uint)(sizeof(double) * (n * 2)) : uint.MaxValue);
			var status = Module1.fft(x, n, y);
			if (status == 0)
			{
				result = Module1.VecToMat(y, n);
			}
			Module1.free(x);
			Module1.free(y);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}

		public static int[] Arguments = new int[]
		{
			1
		};
	}
}
