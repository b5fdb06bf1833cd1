/*
 * Exposes dspl_iir. It takes six numbers, has Module1.iir fill numerator and denominator buffers
 * of equal length, and returns them as the two-row column [b; a]. The buffer length depends on
 * both the order and the type bits, so it is computed before the call.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_iir with six arguments.
	/// </summary>
	public class dspl_iir : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_iir(int childCount)
		{
			this.Info = new Term("dspl_iir", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_iir(rp, rs, ord, w0, w1, type): [b; a], digital IIR filter of order ord, ripple rp dB, stopband rs dB, band edges w0 and w1 (1 is half the sampling rate), type a band or an approximation",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var n = (int)args[2].obj.ToDouble();
			// The order and type are truncated to int, so the bit test below sees whole numbers.
			var type = (int)args[5].obj.ToDouble();
			// Band pass and band stop filters have twice the order.
			var N = ((type & 0xC) != 0 ? 2 * n : n) + 1;
			// Order 4 with bit 4 or bit 8 set in type gives N 9, 72 bytes per buffer; with neither
			// bit set, N is 5.
			var b = (double*)Module1.malloc((uint)N <= 536870911u ? (uint)(sizeof(double) * N) : uint.MaxValue);
			var a = (double*)Module1.malloc((uint)N <= 536870911u ? (uint)(sizeof(double) * N) : uint.MaxValue);
			var status = Module1.iir(args[0].obj.ToDouble(), args[1].obj.ToDouble(), n, args[3].obj.ToDouble(), args[4].obj.ToDouble(), type, b, a);
			if (status == 0)
			{
				// Both outputs are read back with the same N used to allocate them.
				var m = new TNumber[2, 1];
				m[0, 0] = Module1.VecToMat(b, N);
				m[1, 0] = Module1.VecToMat(a, N);
				result = new TMatrix(m);
			}
			Module1.free(b);
			Module1.free(a);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}

		public static int[] Arguments = new int[]
		{
			6
		};
	}
}
