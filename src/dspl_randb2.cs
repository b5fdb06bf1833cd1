/*
 * Exposes dspl_randb2, which allocates n doubles, has Module1.randb2 fill them, and returns them
 * as a column. The buffer is freed before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_randb2 with one argument.
	/// </summary>
	public class dspl_randb2 : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_randb2(int childCount)
		{
			this.Info = new Term("dspl_randb2", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_randb2(n): n random values, each -1 or +1",
				ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// n is truncated, so 3.5 gives 3 values.
			var n = (int)args[0].obj.ToDouble();
			// 3 values take 24 bytes. A negative n, or one above 536870911, asks for
			// uint.MaxValue.
			var x = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			var status = Module1.randb2(x, n);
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
			1
		};
	}
}
