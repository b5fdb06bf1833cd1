/*
 * Keeps a subset of a real vector through Module1.decimate. The input is copied into n unmanaged
 * doubles, the output buffer is also sized n, and the second argument is truncated to an int step.
 * The address of count goes to the native call, and on status 0 the result takes count values from
 * the output. Both buffers are freed before a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_decimate : IFunction
	{
		public static int[] Arguments = { 2 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_decimate(int childCount)
		{
			Info = new Term("dspl_decimate", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_decimate(x, d): every d-th value of vector x, from the first",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			var n = vec0.unit.GetLength(0);
			var x = Module1.MatToDoubleVecAlloc(vec0);
			var y = (double*)Module1.malloc((uint)n <= 536870911u ? (uint)(sizeof(double) * n) : uint.MaxValue);
			int count;
			// A step entered as 2.9 is passed as 2, since the cast truncates.
			var status = Module1.decimate(x, n, (int)args[1].obj.ToDouble(), y, &count);
			if (status == 0)
			{
				result = Module1.VecToMat(y, count);
			}
			Module1.free(x);
			Module1.free(y);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}
	}
}
