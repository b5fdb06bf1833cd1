/*
 * Returns the zeros and poles of an analog lowpass design as a 2×1 matrix [z; p].
 * NumericEvaluation allocates two complex buffers of n entries and passes them, with the addresses
 * of nz and np, to Module1.butter_ap_zp. On status 0 it turns each buffer into a vector of the
 * stored count. Both buffers are then freed, and a nonzero status is thrown.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	public class dspl_butter_ap_zp : IFunction
	{
		public static int[] Arguments = { 2 };

		private Term _Info;

		public virtual Term Info
		{
			get { return _Info; }
			set { _Info = value; }
		}

		public dspl_butter_ap_zp(int childCount)
		{
			Info = new Term("dspl_butter_ap_zp", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_butter_ap_zp(rp, ord): [z; p], zeros and poles of the Butterworth analog lowpass of order ord, rp dB down at w = 1",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var n = (int)args[1].obj.ToDouble();
			// Each entry is sized as two doubles, 16·n bytes in all; 268435455 is the largest n
			// whose 16·n fits in uint.
			var z = (complex_t*)Module1.malloc((uint)n <= 268435455u ? (uint)(sizeof(double) * (n * 2)) : uint.MaxValue);
			var p = (complex_t*)Module1.malloc((uint)n <= 268435455u ? (uint)(sizeof(double) * (n * 2)) : uint.MaxValue);
			int nz, np;
			var status = Module1.butter_ap_zp(args[0].obj.ToDouble(), n, z, &nz, p, &np);
			if (status == 0)
			{
				var m = new TNumber[2, 1];
				// The vector lengths come from nz and np, not from n.
				m[0, 0] = Module1.VecToMat(z, nz);
				m[1, 0] = Module1.VecToMat(p, np);
				result = new TMatrix(m);
			}
			Module1.free(z);
			Module1.free(p);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}
	}
}
