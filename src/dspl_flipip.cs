/*
 * Exposes dspl_flipip. It copies a column into a complex buffer, has Module1.flipip_cmplx reorder
 * that same buffer in place, and returns it as a column. Only one buffer exists, and it is freed
 * before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_flipip : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_flipip(int childCount)
		{
			this.Info = new Term("dspl_flipip", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_flipip(x): complex vector x in reverse order",
				ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			int length = ((TMatrix)args[0]).unit.GetLength(0);
			complex_t* data = Module1.MatToComplexVecAlloc((TMatrix)args[0]);
			// No output buffer is allocated; data is both input and output, so it is read back
			// with the same length.
			int error = Module1.flipip_cmplx(data, length);
			if (error == 0)
			{
				result = Module1.VecToMat(data, length);
			}
			Module1.mem_free(data);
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
