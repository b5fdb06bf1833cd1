/*
 * Exposes dspl_fft_mag with two or three arguments: a real column x, a rate fs and an optional
 * flag. NumericEvaluation passes them to Module1.fft_mag, which fills two n-long real buffers.
 * These are returned as the two-row column [mag; freq]. GetTermInfo picks the help text and
 * argument list by Info.ArgsCount.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_fft_mag for two or three arguments.
	/// </summary>
	public class dspl_fft_mag : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fft_mag(int childCount)
		{
			this.Info = new Term("dspl_fft_mag", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			// The two-argument form lists no flag section; any other count gets the three-section
			// signature.
			if (Info.ArgsCount == 2)
			{
				return new TermInfo(Info.Text, TermType.Function, "dspl_fft_mag(x, fs): [mag; freq], the DFT magnitude of real vector x sampled at rate fs",
					ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber));
			}
			return new TermInfo(Info.Text, TermType.Function, "dspl_fft_mag(x, fs, flag): [mag; freq], the DFT magnitude of real vector x sampled at rate fs; flag 2 log magnitude, 8 zero frequency in the middle",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			var n = vec0.unit.GetLength(0);
			// With only two arguments the flag is 0. A fractional flag is truncated by the int
			// cast, so 2.9 becomes 2.
			var flag = args.Length > 2 ? (int)args[2].obj.ToDouble() : 0;
			var x = Module1.MatToDoubleVecAlloc(vec0);
			// mag and freq each hold n doubles, 8 times n bytes, e.g. 64 bytes for n 8. A negative
			// n, or one above 536870911, asks for uint.MaxValue.
			var mag = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			var freq = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			var status = Module1.fft_mag(x, n, args[1].obj.ToDouble(), flag, mag, freq);
			if (status == 0)
			{
				var m = new TNumber[2, 1];
				m[0, 0] = Module1.VecToMat(mag, n);
				m[1, 0] = Module1.VecToMat(freq, n);
				result = new TMatrix(m);
			}
			// All three buffers are released whether or not the call succeeded, and only after
			// VecToMat has read mag and freq.
			Module1.free(x);
			Module1.free(mag);
			Module1.free(freq);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}

		/// <summary>
		/// Lists both accepted counts, 2 and 3, which the args.Length test in NumericEvaluation
		/// tells apart.
		/// </summary>
		public static int[] Arguments = new int[]
		{
			2,
			3
		};
	}
}
