/*
 * Exposes dspl_ones, which allocates count doubles, has Module1.ones fill them, and returns them
 * as a column. The buffer is freed before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_ones : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_ones(int childCount)
		{
			this.Info = new Term("dspl_ones", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_ones(n): a column of n ones",
				ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			int count = (int)args[0].obj.ToDouble();
			int outputBytes;
			// A count of 4 asks for 32 bytes. Negative counts cast to uint exceed 536870911, so
			// outputBytes is -1 and the cast request becomes uint.MaxValue.
			if ((uint)count <= 536870911U)
			{
				outputBytes = count << 3;
			}
			else
			{
				outputBytes = -1;
			}
			double* output = (double*)Module1.mem_alloc((uint)outputBytes);
			int error = Module1.ones(output, count);
			if (error == 0)
			{
				// The result has count rows, the same count that sized the buffer.
				result = Module1.VecToMat(output, count);
			}
			Module1.mem_free(output);
			if (error != 0)
			{
				throw new Exception(string.Format("error code: 0x{0:X8}", error));
			}
			return true;
		}

		public static int[] Arguments = new int[]
		{
			1
		};
	}
}
