/*
 * Exposes dspl_fseries, which rebuilds a complex signal at times t from frequencies w and complex
 * coefficients s with Module1.fourier_series_rec. The three-argument form takes w, s and t
 * directly. The two-argument form takes the [w; S] column from dspl_fcoeff and pulls its two rows
 * apart. The result has one complex value per entry of t.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_fseries for two or three arguments.
	/// </summary>
	public class dspl_fseries : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fseries(int childCount)
		{
			this.Info = new Term("dspl_fseries", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			if (Info.ArgsCount == 2)
			{
				return new TermInfo(Info.Text, TermType.Function, "dspl_fseries(ws, t): the signal at times t rebuilt from the [w; S] of dspl_fcoeff",
					ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix));
			}
			return new TermInfo(Info.Text, TermType.Function, "dspl_fseries(w, s, t): the signal at times t rebuilt from frequencies w and coefficients s",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// Two arguments: the [w; S] that dspl_fcoeff returns, then t.
			var vec0 = (TMatrix)(args.Length == 3 ? args[0] : ((TMatrix)args[0]).unit[0, 0]);
			var vec1 = (TMatrix)(args.Length == 3 ? args[1] : ((TMatrix)args[0]).unit[1, 0]);
			// t is always the last argument, index 1 or 2, so the same line serves both forms.
			var vec2 = (TMatrix)args[args.Length - 1];
			// nw sizes the coefficient set and n the output; the two need not be equal. Five
			// coefficients at 100 times give 100 outputs, 1600 bytes.
			var nw = vec0.unit.GetLength(0);
			var n = vec2.unit.GetLength(0);
			// The check runs before anything is allocated, so a mismatch leaves nothing to free.
			if (vec1.unit.GetLength(0) != nw) throw new Exception("the sizes of vectors w and s differ");
			var w = Module1.MatToDoubleVecAlloc(vec0);
			// s is copied as complex values, unlike w and t.
			var s = Module1.MatToComplexVecAlloc(vec1);
			var t = Module1.MatToDoubleVecAlloc(vec2);
			var y = (complex_t*)Module1.malloc((uint)n <= 268435455u ? (uint)(sizeof(double) * (n * 2)) : uint.MaxValue);
			var status = Module1.fourier_series_rec(w, s, nw, t, n, y);
			if (status == 0)
			{
				result = Module1.VecToMat(y, n);
			}
			Module1.free(w);
			Module1.free(s);
			Module1.free(t);
			Module1.free(y);
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}

		public static int[] Arguments = new int[]
		{
			2,
			3
		};
	}
}
