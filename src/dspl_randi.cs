/*
 * Exposes dspl_randi, which allocates n doubles, has Module1.randi fill them between the two
 * bounds, and returns them as a column. The one buffer is freed before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_randi with three arguments.
	/// </summary>
	public class dspl_randi : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_randi(int childCount)
		{
			this.Info = new Term("dspl_randi", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_randi(n, start, stop): n random integers from start to stop",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var n = (int)args[0].obj.ToDouble();
			// 16 values take 128 bytes. A negative n, or one above 536870911, asks for
			// uint.MaxValue.
			var x = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			// Both bounds are truncated to int, so start 1.8 becomes 1.
			var status = Module1.randi(x, n, (int)args[1].obj.ToDouble(), (int)args[2].obj.ToDouble());
			if (status == 0)
			{
				result = Module1.VecToMat(x, n);
			}
			Module1.free(x);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}

		public static int[] Arguments = new int[]
		{
			3
		};
	}
}
