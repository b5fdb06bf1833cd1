/*
 * Convolves two complex vectors through Module1.conv_cmplx. Both arguments are copied into
 * unmanaged complex buffers, and the output holds vec0Count + vec1Count − 1 entries. The native
 * call takes both lengths as entry counts, unlike the byte sizes given to Module1.concat. On
 * status 0 the output becomes the result, and all three buffers are freed before a nonzero status
 * is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_conv : IFunction
	{
		public static int[] Arguments = { 2 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_conv(int childCount)
		{
			Info = new Term("dspl_conv", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_conv(a, b): full linear convolution of complex vectors a and b",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			var vec1 = (TMatrix)args[1];
			var vec0Count = vec0.unit.GetLength(0);
			var vec1Count = vec1.unit.GetLength(0);
			// Full convolution length: inputs of 4 and 3 entries give 4 + 3 − 1 = 6 outputs.
			var valueCount = vec0Count + vec1Count - 1;
			var vec0Ptr = Module1.MatToComplexVecAlloc(vec0);
			var vec1Ptr = Module1.MatToComplexVecAlloc(vec1);
			var valuePtr = (complex_t*)Module1.malloc((uint)valueCount <= 268435455u ? (uint)(sizeof(double) * (valueCount * 2)) : uint.MaxValue);
			var status = Module1.conv_cmplx(
				vec0Ptr, vec0Count,
				vec1Ptr, vec1Count,
				valuePtr
			);
			if (status == 0)
			{
				result = Module1.VecToMat(valuePtr, valueCount);
			}
			Module1.free(vec0Ptr);
			Module1.free(vec1Ptr);
			Module1.free(valuePtr);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}
	}
}
