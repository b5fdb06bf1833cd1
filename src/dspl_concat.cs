/*
 * Joins two vectors into one complex vector through Module1.concat. Both arguments are converted
 * to unmanaged complex buffers, and an output buffer of vec0Count + vec1Count entries is
 * allocated. The native call receives each input with its size in bytes rather than in entries. On
 * status 0 the joined buffer becomes the result, and all three buffers are freed before a nonzero
 * status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_concat : IFunction
	{
		public static int[] Arguments = { 2 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_concat(int childCount)
		{
			Info = new Term("dspl_concat", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_concat(a, b): the complex values of vector a, then those of vector b",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var vec0 = (TMatrix)args[0];
			var vec1 = (TMatrix)args[1];
			var vec0Count = vec0.unit.GetLength(0);
			var vec1Count = vec1.unit.GetLength(0);
			var valueCount = vec1Count + vec0Count;
			var vec0Ptr = Module1.MatToComplexVecAlloc(vec0);
			var vec1Ptr = Module1.MatToComplexVecAlloc(vec1);
			var valuePtr = (complex_t*)Module1.malloc((uint)valueCount <= 268435455u ? (uint)(sizeof(double) * (valueCount * 2)) : uint.MaxValue);
			// Sizes are 16 bytes per entry: inputs of 3 and 2 entries pass 48 and 32 bytes, and
			// the result has 5 entries.
			var status = Module1.concat(
				vec0Ptr, (uint)(sizeof(double) * 2 * vec0Count), 
				vec1Ptr, (uint)(sizeof(double) * 2 * vec1Count), 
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
