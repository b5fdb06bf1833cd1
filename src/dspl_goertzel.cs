using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_goertzel with two arguments. No evaluation is defined in this class.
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

		public static int[] Arguments = new int[]
		{
			2
		};
	}
}
