/*
 * Exposes dspl_goertzel. It copies a real column x and an index column ind into native buffers,
 * and has Module1.goertzel return one complex value per index. The output is sized by ind, not by
 * x, and all buffers are freed before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_goertzel with two arguments.
	/// </summary>
	public class dspl_goertzel : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_goertzel(int childCount)
		{
			this.Info = new Term("dspl_goertzel", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_goertzel(x, ind): DFT of real vector x at the bins of vector ind, by Goertzel's recursion",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			var vec1 = (TMatrix)args[1];
			var n = vec0.unit.GetLength(0);
			// k, the row count of ind, sets the output size: 3 indices over 1024 samples give 3
			// values, 48 bytes.
			var k = vec1.unit.GetLength(0);
			var x = Module1.MatToDoubleVecAlloc(vec0);
			var ind = Module1.MatToDoubleVecAlloc(vec1);
			// 16 bytes per complex value. A negative k, or one above 268435455, asks for
			// uint.MaxValue.
			var y = (complex_t*)Module1.malloc((uint)k <= 268435455u ? (uint)(sizeof(double) * (k * 2)) : uint.MaxValue);
			var status = Module1.goertzel(x, n, ind, k, y);
			if (status == 0)
			{
				result = Module1.VecToMat(y, k);
			}
			Module1.free(x);
			Module1.free(ind);
			Module1.free(y);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}

		public static int[] Arguments = new int[]
		{
			2
		};
	}
}
