/*
 * Exposes dspl_fir_linphase. It takes six numbers, has Module1.fir_linphase fill one buffer of ord
 * + 1 doubles, and returns it as a column. No input buffers are needed, so only that one buffer is
 * allocated and freed.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_fir_linphase with six arguments.
	/// </summary>
	public class dspl_fir_linphase : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fir_linphase(int childCount)
		{
			this.Info = new Term("dspl_fir_linphase", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_fir_linphase(ord, w0, w1, filter_type, win_type, win_param): ord+1 taps of a linear-phase FIR filter of band filter_type with edges w0 and w1, by window win_type with parameter win_param",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// The order arrives as a real and is truncated, so 20.7 becomes 20.
			var n = (int)args[0].obj.ToDouble();
			// One more value than the order: order 20 yields 21 values and asks for 168 bytes.
			var N = n + 1;
			var h = (double*)Module1.malloc((uint)N <= 536870911u ? (uint)(sizeof(double) * N) : uint.MaxValue);
			// Arguments 3 and 4 are truncated to int before the call, while the two edges and the
			// window parameter stay doubles.
			var status = Module1.fir_linphase(n, args[1].obj.ToDouble(), args[2].obj.ToDouble(), (int)args[3].obj.ToDouble(), (int)args[4].obj.ToDouble(), args[5].obj.ToDouble(), h);
			if (status == 0)
			{
				result = Module1.VecToMat(h, N);
			}
			Module1.free(h);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}

		/// <summary>
		/// Holds 6, matching the six real-number sections in GetTermInfo.
		/// </summary>
		public static int[] Arguments = new int[]
		{
			6
		};
	}
}
