/*
 * Exposes dspl_linspace. It takes two end points, a count n and a type, has Module1.linspace fill
 * n doubles, and returns them as a column. The single output buffer is freed before a nonzero
 * status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_linspace with four arguments.
	/// </summary>
	public class dspl_linspace : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_linspace(int childCount)
		{
			this.Info = new Term("dspl_linspace", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_linspace(x0, x1, n, type): n evenly spaced points from x0 to x1, type 0 symmetric or 1 periodic",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// n is truncated, so 10.9 yields 10 points.
			var n = (int)args[2].obj.ToDouble();
			// 10 points take 80 bytes. A negative n cast to uint exceeds 536870911 and asks for
			// uint.MaxValue.
			var x = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			// The type argument is also truncated to int before it reaches the native call.
			var status = Module1.linspace(args[0].obj.ToDouble(), args[1].obj.ToDouble(), n, (int)args[3].obj.ToDouble(), x);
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
			4
		};
	}
}
