using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_phase_delay with five arguments. No evaluation is defined in this class.
	/// </summary>
	public class dspl_phase_delay : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_phase_delay(int childCount)
		{
			this.Info = new Term("dspl_phase_delay", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_phase_delay(b, a, ord, flag, w): phase delay of the filter b, a of order ord at frequencies w; flag 1 analog",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public static int[] Arguments = new int[]
		{
			5
		};
	}
}
