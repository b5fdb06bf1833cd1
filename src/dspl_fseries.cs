using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_fseries for two or three arguments. No evaluation is defined in this class.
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

		public static int[] Arguments = new int[]
		{
			2,
			3
		};
	}
}
