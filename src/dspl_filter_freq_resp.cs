/*
 * Exposes dspl_filter_freq_resp with five arguments: coefficient columns b and a, an order, a
 * frequency column w and a flag. NumericEvaluation copies b, a and w into native buffers and has
 * Module1.filter_freq_resp fill three n-long buffers. These come back as the three-row column
 * [mag; phi; tau].
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_filter_freq_resp with five arguments.
	/// </summary>
	public class dspl_filter_freq_resp : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_filter_freq_resp(int childCount)
		{
			this.Info = new Term("dspl_filter_freq_resp", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_filter_freq_resp(b, a, ord, w, flag): [mag; phi; tau] of the filter b, a of order ord at frequencies w; flag 1 analog, 2 log magnitude, 4 unwrapped phase",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec3 = (TMatrix)args[3];
			// n, the length of every output, is the row count of w alone; the sizes of b and a do
			// not enter the allocations.
			var n = vec3.unit.GetLength(0);
			var b = Module1.MatToDoubleVecAlloc((TMatrix)args[0]);
			var a = Module1.MatToDoubleVecAlloc((TMatrix)args[1]);
			var w = Module1.MatToDoubleVecAlloc(vec3);
			// Each of the three outputs holds n doubles, e.g. 80 bytes for 10 frequencies. A
			// negative n, or one above 536870911, asks for uint.MaxValue.
			var mag = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			var phi = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			var tau = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			// The order and flag are truncated to int. The flag, fifth in the SMath call, comes
			// after n in the native call.
			var status = Module1.filter_freq_resp(b, a, (int)args[2].obj.ToDouble(), w, n, (int)args[4].obj.ToDouble(), mag, phi, tau);
			if (status == 0)
			{
				var m = new TNumber[3, 1];
				m[0, 0] = Module1.VecToMat(mag, n);
				m[1, 0] = Module1.VecToMat(phi, n);
				m[2, 0] = Module1.VecToMat(tau, n);
				result = new TMatrix(m);
			}
			// All six buffers are freed on both paths before a nonzero status is thrown.
			Module1.free(b);
			Module1.free(a);
			Module1.free(w);
			Module1.free(mag);
			Module1.free(phi);
			Module1.free(tau);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}

		public static int[] Arguments = new int[]
		{
			5
		};
	}
}
