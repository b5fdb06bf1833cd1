/*
 * Exposes dspl_phase_delay, which follows dspl_group_delay step for step but calls
 * Module1.phase_delay. It takes columns b and a, an order, a flag and a frequency column w, and
 * returns one real value per entry of w. All four buffers are freed on both paths.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_phase_delay with five arguments.
	/// </summary>
	public class dspl_phase_delay : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_phase_delay(int childCount)
		{
			this.Info = new Term("dspl_phase_delay", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_phase_delay(b, a, ord, flag, w): phase delay of the filter b, a of order ord at frequencies w; flag 1 analog",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec4 = (TMatrix)args[4];
			// Only the row count of w sizes the output; b and a lengths play no part.
			var n = vec4.unit.GetLength(0);
			var b = Module1.MatToDoubleVecAlloc((TMatrix)args[0]);
			var a = Module1.MatToDoubleVecAlloc((TMatrix)args[1]);
			var w = Module1.MatToDoubleVecAlloc(vec4);
			// n doubles, e.g. 160 bytes for 20 frequencies.
			var tau = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			// The order and flag are truncated to int and passed ahead of w and n.
			var status = Module1.phase_delay(b, a, (int)args[2].obj.ToDouble(), (int)args[3].obj.ToDouble(), w, n, tau);
			if (status == 0)
			{
				result = Module1.VecToMat(tau, n);
			}
			Module1.free(b);
			Module1.free(a);
			Module1.free(w);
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
