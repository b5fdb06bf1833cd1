/*
 * Exposes dspl_scale_lin. It copies a column x into a native buffer and has
 * Module1.array_scale_lin write each value, mapped from one range onto another, into a second
 * buffer of the same length, which it returns. Both buffers are freed before a nonzero status is
 * thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_scale_lin : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_scale_lin(int childCount)
		{
			this.Info = new Term("dspl_scale_lin", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_scale_lin(x, inMin, inMax, outMin, outMax): vector x mapped linearly from inMin..inMax onto outMin..outMax",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			TMatrix inputMatrix = (TMatrix)args[0];
			int length = inputMatrix.unit.GetLength(0);
			// The four bounds are read as doubles in the order the native call takes them, after
			// the input length.
			double inMin = args[1].obj.ToDouble();
			double inMax = args[2].obj.ToDouble();
			double outMin = args[3].obj.ToDouble();
			double outMax = args[4].obj.ToDouble();
			double* input = Module1.MatToDoubleVecAlloc(inputMatrix);
			int outputBytes;
			// 8 bytes per value, e.g. 96 bytes for 12 values. Above 536870911 values, or for a
			// negative length, the size is -1, which is uint.MaxValue once cast.
			if ((uint)length <= 536870911U)
			{
				outputBytes = length << 3;
			}
			else
			{
				outputBytes = -1;
			}
			double* output = (double*)Module1.mem_alloc((uint)outputBytes);
			int error = Module1.array_scale_lin(input, length, inMin, inMax, outMin, outMax, output);
			if (error == 0)
			{
				result = Module1.VecToMat(output, length);
			}
			// Both buffers are freed after conversion and before the status check.
			Module1.mem_free(input);
			Module1.mem_free(output);
			if (error != 0)
			{
				throw new Exception(string.Format("error code: 0x{0:X8}", error));
			}
			return true;
		}

		/// <summary>
		/// Holds 5, matching the five argument sections listed in GetTermInfo.
		/// </summary>
		public static int[] Arguments = new int[]
		{
			5
		};
	}
}
