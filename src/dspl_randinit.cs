/*
 * Exposes dspl_randinit, which passes a generator type and a seed to Module1.randinit and returns
 * the seed as a number on success. No buffers are involved, so a nonzero status throws at once.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_randinit with two arguments.
	/// </summary>
	public class dspl_randinit : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_randinit(int childCount)
		{
			this.Info = new Term("dspl_randinit", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_randinit(type, seed): selects generator type, 1 MRG32k3a or 2 MT19937, seeds it and returns seed",
				ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public unsafe virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// The seed is truncated before use, and this truncated value is both passed and
			// returned.
			var seed = (int)args[1].obj.ToDouble();
			var status = Module1.randinit((int)args[0].obj.ToDouble(), seed);
			if (status == 0)
			{
				// The result echoes the seed after int truncation, e.g. 42.7 returns 42.
				result = new TNumber(seed);
			}
			if (status != 0) throw new Exception(string.Format("error code: 0x{0:X8}", status));
			return true;
		}

		public static int[] Arguments = new int[]
		{
			2
		};
	}
}
